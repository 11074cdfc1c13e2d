/*
 * Drives the purchase popup. InitBuyWindow shows the chosen product's prop, sets the amount to 1
 * and picks the currency icon. The amount then changes by single clicks, by holding the left or
 * right button, or by typed input, and each change updates the total price. Holding sets pressmode
 * through the Start handlers; Update then steps the amount every 0.2 seconds until an End handler
 * resets it. OK passes the product and amount to UpdateMarketUI.BuyProp; both OK and Cancel
 * re-enable the scene and hide the window.
 */
using UnityEngine;

public class UpdateMarketBuyWindow : MonoBehaviour {
	public UpdateMarketUI ui;
	public GameObject prop;
	public GameObject amountLabel;
	public UILabel propName;
	public GameObject buyCurrency1;
	public GameObject buyCurrency2;
	public GameObject buyPrice;
	private int amount;
	private ProductElement product;
	
	private int pressmode;//0.none 1.left 2.right
    private float currTime;
	/// <summary>
	/// InitVar sets currTime to this value, so after the first release a new hold steps on its
	/// first frame.
	/// </summary>
	private static float COUNT_TIME = 0.2f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(pressmode != 0){
		     currTime += Time.deltaTime;
             if(currTime > COUNT_TIME){
               // Subtracting instead of zeroing keeps the leftover time: for example, 0.23 leaves
               // 0.03 toward the next step.
               currTime -= COUNT_TIME;
                if(pressmode == 1){
					// The Amount setter ignores values below 1, so holding left stops at 1.
					Amount = amount-1;
				}else if(pressmode == 2){
					Amount = amount+1;
				}
			}
		}
	}
	
	private void InitVar(){
		pressmode = 0;
		currTime = COUNT_TIME;
	}
	
	public void InitBuyWindow (ProductElement e)
	{
		Product = e;
		Amount = 1;
		updateCurrency ();
	}
	
	public int Amount {
		set { 
			// Values below 1 are dropped without touching the label, so this setter never lets
			// amount fall under 1.
			if (value < 1) 
			{
				return;	
			}
			amount = value;
			amountLabel.GetComponent<UILabel> ().text = string.Empty + amount;
			updatePriceLabel ();
		}
		get {
			return amount;	
		}
	}
	
	void updateCurrency ()
	{
		int id = product.payType;
		if (id == 1 || id == 2)//market_ui_my_01//gold
		{
			buyCurrency1.SetActive (true);
			buyCurrency2.SetActive (false);	
			UISprite sp = buyCurrency1.GetComponent<UISprite> ();
			if (id == 1) {
				sp.spriteName = "market_ui_my_01";	
			} else if (id == 2) {
				sp.spriteName = "gold";	
			}
			sp.MakePixelPerfect ();
		} else {
			buyCurrency1.SetActive (false);
			buyCurrency2.SetActive (true);	
			// Pay types other than 1 and 2 show the exchange prop's sprite, found in the player's
			// Package by product.Convert.
			Prop exchangeBin = Package.GetInstance ().GetProp (product.Convert);
			UISprite sp = buyCurrency2.GetComponent<UISprite> ();
			sp.spriteName = "prop" + exchangeBin.Resource;
		}
	}
	
	void updatePriceLabel ()
	{
		int money1Price=product.price;
		if(product.payType == 1)
		{
					// Only pay type 1 gets the VIP discount. For example, price 99 with discount
					// 0.5 gives 49.5, the int cast truncates it to 49, and amount 3 shows 147.
					float  discount=ITools.getVIPShopSale(Player.GetInstance ().Vip_level);
			float ff=product.price*discount;
			money1Price=(int)ff;
			
		}
		
		buyPrice.GetComponent<UILabel> ().text = (money1Price * amount) + string.Empty;
	}
	
	public ProductElement Product {
		get {
			return product;	
		}
		set {
			product = value;
			// Product must be set before Amount, because updatePriceLabel reads product; its
			// Pathid must also be a key of Bin_props.
			PropBin pbin = Player.GetInstance ().Bin_props [product.Pathid];
			string sp = string.Empty + pbin.Resource;
			prop.GetComponent<UISprite> ().spriteName = "prop" + sp;
			propName.text = pbin.Name;
			ITools.setLabelGrade(propName,pbin.Grade);
		}
	}
	
	void OnOKButton ()
	{
		ui.EnableScene ();
		ui.BuyProp (product, amount);
		gameObject.SetActive (false);
	}
	
	void OnCancelButton ()
	{
		ui.EnableScene ();
		gameObject.SetActive (false);
	}
	
	void OnLeftButton ()
	{
		Amount = amount - 1;
		
	}
	
	void OnLeftStart ()
	{
		pressmode=1;
	}
	
	void OnLeftEnd ()
	{
		InitVar ();
	}
	
	void OnRightStart ()
	{
		pressmode=2;
	}
	
	void OnRightEnd ()
	{
		InitVar ();
	}
	
	void OnRightButton ()
	{
		Amount = amount + 1;
	}
	
	/// <summary>
	/// Typed input bypasses the Amount setter. A positive number updates amount and the total but
	/// leaves the label as typed; any other text restores the label to the current amount.
	/// </summary>
	void OnSubmit (string inputstring)
	{
		if (ITools.IsPositiveNumber (inputstring)) {
			int temp = int.Parse (inputstring);
			if (temp > 0) {
				amount = int.Parse (inputstring);
				updatePriceLabel ();
			}
			
		} else {
			amountLabel.GetComponent<UILabel> ().text = string.Empty + amount;
		}
	}
}
