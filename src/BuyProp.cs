/*
 * Shows one shop item in a buy dialog, lets the player pick a quantity from 1 to 100 and sends the
 * purchase to the server. Init fills the picture, name, quantity and price from the shop table,
 * and the quantity handlers keep num and the total price label in step. On a zero result the
 * bought item goes into the package, the currency is deducted locally and the dialog closes;
 * otherwise an error dialog is shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BuyProp : MonoBehaviour {
	
	public enum BuyPropKind{
		Strength = 1,
		Other
	}

	public GameObject propPic;
	public GameObject propName;
	public GameObject propNum;
	public GameObject buyCurrency;
	public GameObject buyPrice;
	private const int PROP_BUY_MAX = 100;

	private GameObject dealObj;
	private GameObject messWarn;

	private BuyPropKind kind;
	private ShopBin shopBin;
	private Prop p;
	private int num;
	
	
	private bool updateFlag; 
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(updateFlag){
			updateFlag = false;
			setNum(PROP_BUY_MAX);
			updatePriceLabel();
		}
	}
	
	/// <summary>
	/// The shop entry and its item are looked up first because every later Init step reads them.
	/// </summary>
	public void Init(int shopId, BuyPropKind kind, GameObject dealObj, GameObject systemDialog){
		shopBin = Player.GetInstance().Bin_shops[shopId];
		p = ITools.getPropById4Excel(shopBin.Itemid);
		
		
		this.kind = kind;
		this.dealObj = dealObj;
		messWarn = systemDialog;
		
		InitVar ();
		InitPic ();
		InitName ();
		setNum (1);
		InitPrice ();
	}
	
	private void InitVar(){
		
		num = 1;
		updateFlag = false;
	}
	
	/// <summary>
	/// Clamps to 1..PROP_BUY_MAX, so SubNum at 1 stays at 1 and AddNum at 100 stays at 100.
	/// </summary>
	private void setNum(int i){
		if(i < 1){
			num = 1;
		}else if (i >= PROP_BUY_MAX){
			num = PROP_BUY_MAX;
		}else{
			num = i;
		}
		propNum.GetComponent<UILabel>().text = num + "" ;
	}
	
	private void InitPic(){
		propPic.GetComponent<UISprite>().spriteName = "prop"+p.Resource;
	}
	private void InitName(){
		UILabel nameLabel = propName.GetComponent<UILabel>();
		// Grades 2 to 5 each get their own name colour; any other grade is white.
		switch(p.Grade){
		case 2: nameLabel.color = new Color(0.133f,0.675f,0.22f);
			break;
		case 3: nameLabel.color = new Color(0.00f,0.631f,0.914f);
			break;
		case 4: nameLabel.color = new Color(0.573f,0.027f,0.514f);
			break;
		case 5: nameLabel.color = new Color(1f,0.392f,0.00f);
			break;
		default:
			nameLabel.color = new Color(1,1,1);
			break;
		}
		nameLabel.text = p.Name;
	}
	
	private void InitPrice(){
		int currency = shopBin.Currency;
		//1 gold ;  2 coin;
		if(currency == 1){
			buyCurrency.GetComponent<UISprite>().spriteName ="gold";
		}else if (currency==2){
			buyCurrency.GetComponent<UISprite>().spriteName = "coin";					
		}else{
		}
		buyCurrency.GetComponent<UISprite>().MakePixelPerfect();
		updatePriceLabel();
	}

	private void updatePriceLabel(){
		int p = shopBin.Price;
		// Currency 1 gets the VIP discount, truncated to an int before the quantity is applied:
		// price 50 at 0.9 gives 45, times 3 is 135.
		if(shopBin.Currency == 1){
			float p1 = shopBin.Price * ITools.getVIPShopSale(Player.GetInstance().Vip_level);
			p = (int)p1;
		}
		buyPrice.GetComponent<UILabel>().text =""+p*num;
	}
	
	
	
	private IEnumerator ButOk(){
		Dictionary<string,string> dic = new Dictionary<string,string>();

		dic.Add("id",shopBin.Id+"");
		dic.Add("amount",num+"");

		yield return StartCoroutine(HttpRequest.POST(URL.URL_MARKET_BUY1,dic));
		SimpleJSON.JSONNode json = SimpleJSON.JSONNode.Parse(HttpRespone.respone.text);
		SimpleJSON.JSONNode result = json["body"]["res"];

		// A res of 0 means success; any other value goes to resolveWrongM.
		int r = result.AsInt;
		if(r == 0){	
			AddProp(json["body"]["props"]);
			ButCancel();
		}else{
			resolveWrongM(r);
		}
	}
	
	private void AddProp(SimpleJSON.JSONNode json){
		if(json[0] != null){
			Prop p = JsonTools.InitProp(json[0]);  
			Package.GetInstance().AddProp(p);
			if(shopBin.Currency == 1){
				// The charge uses the same discounted unit price as the label but multiplies it by
				// the amount the server returned, not by num.
				float p1 = shopBin.Price * ITools.getVIPShopSale(Player.GetInstance().Vip_level);
				int p2 = (int)p1;
				int price = p2 * p.Amount;
				Player.GetInstance().Gold -= price;

			}else if (shopBin.Currency == 2){
				Player.GetInstance().Vcoin -= shopBin.Price * p.Amount;
			}
			
		}
	}
	
	private void ButCancel(){
		// Only the Strength kind notifies its caller before the dialog destroys itself.
		if(kind == BuyPropKind.Strength){
			
			dealObj.GetComponent<StrengthOpen>().BuyOverRefresh();
			
		}else if (kind == BuyPropKind.Other){
		}
		Destroy (this.gameObject);
	}
	
	
	
	void AddNum(){
		setNum (++num);
		updatePriceLabel();
	}
	
	void SubNum(){
		setNum (--num);
		updatePriceLabel();
	}
	
	void inputNum(string text){
		if(ITools.IsPositiveNumber(text)){
			num = int.Parse(text);
			// Values above the max are not clamped here; updateFlag makes the next Update clamp
			// num to 100 and redraw the label.
			if(num > PROP_BUY_MAX){
				updateFlag = true;
			}else{
				updatePriceLabel();
			}
		}
	}
	
	
	
	private void resolveWrongM(int r){
		string mess = WrongMess.Mess(WrongMess.URL.URL_MARKET_BUY,r);
		// Codes up to 4 pass the extra true flag to the dialog; higher codes use the plain call.
		if(r<=4){
			Dialog.ShowContinueDialog(mess,this.gameObject,messWarn,true);
		}else{
			Dialog.ShowContinueDialog(mess,this.gameObject,messWarn);
		}
	}
	
}
