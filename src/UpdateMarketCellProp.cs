/*
 * Shows one product in a prop-style market cell. For pay type 1, VIP players see the original
 * price with a strike line and a discounted price. InitCell's order matters: Pathid loads the
 * prop's PropBin into bin, which Name reads for grade styling. PayType and Price must both come
 * before ConvertPropID, which branches on the pay type and parses Price for the discount.
 * ShowIntroduce and HideIntroduce toggle an introduction panel filled from the product.
 */
using UnityEngine;

public class UpdateMarketCellProp : MonoBehaviour {
	public ProductElement product;
	public GameObject nameLabel;
	public GameObject priceLabel;
	public GameObject nowpricelabel;
	public GameObject priceremove;
	
	public GameObject moneyIcon;
	public GameObject goldIcon;
	public GameObject convertIcon;
	public GameObject prop;
	public GameObject introduce;
	
	private int payType;
	private string payName; //item id
	/// <summary>
	/// Holds the cell prop's PropBin after Pathid runs; for pay type 3, ConvertPropID replaces it
	/// with the exchange prop's entry.
	/// </summary>
	private PropBin bin;
	
	private string name;
	private string price;
	private int convertPropID;
	private int pathid;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable ()
	{
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	#region Method
	public void InitCell (ProductElement e)
	{
		product = e;
		Pathid = e.Pathid;
		Name = e.name;
		PayType = e.payType;
		Price = string.Empty + e.price;
		ConvertPropID = e.Convert;
	}
	#endregion
	
	#region Property

	public int Pathid {
		set { 
			pathid = value;
			string id = "0";
			bin = Player.GetInstance().Bin_props [pathid];
			id = string.Empty + bin.Resource;
			prop.GetComponent<UISprite> ().spriteName = "prop" + id;
			prop.GetComponent<UISprite> ().MakePixelPerfect ();
			
		}	
		get {
			return pathid;	
		}
	}
	
	public int PayType {
		set { 
			payType = value;
			switch (payType) {
			case 1:
				moneyIcon.SetActive (true);
				goldIcon.SetActive (false);
				convertIcon.SetActive (false);
				break;
			case 2:
				moneyIcon.SetActive (false);
				goldIcon.SetActive (true);
				convertIcon.SetActive (false);
				// Pay types 2 and 3 hide the discount label and strike line and place the price at
				// y 8. Type 1 leaves this to ConvertPropID, which knows the discount.
				nowpricelabel.SetActive (false);
				priceremove.SetActive (false);
				priceLabel.transform.localPosition = new Vector3 (135, 8, 0);
				break;	
			case 3:
				moneyIcon.SetActive (false);
				goldIcon.SetActive (false);
				convertIcon.SetActive (true);
				nowpricelabel.SetActive (false);
				priceremove.SetActive (false);
				priceLabel.transform.localPosition = new Vector3 (135, 8, 0);
				break;
			default:

				break;	
			}

		}	
		get {
			return payType;	
		}
	}
	
	public string Name {
		set { 
			name = value;
			UILabel label = nameLabel.GetComponent<UILabel>();
			// Relies on the bin loaded by the Pathid setter, so Pathid must run first.
			ITools.setLabelGrade(label,bin.Grade);
			label.text = name;
		}	
		get {
			return name;	
		}
	}
	
	public int ConvertPropID {
		set { 
			convertPropID = value;
			if (payType == 3) {
				bin=Player.GetInstance().Bin_props[value];
				string id=string.Empty+bin.Resource;
				
				convertIcon.GetComponent<UISprite>().spriteName="prop"+id;
				convertIcon.transform.localScale=new Vector3(28,28,1);
			} 
			else if(payType == 1)
			{
				float  discount=ITools.getVIPShopSale(Player.GetInstance ().Vip_level);
				// A discount below 1 shows both labels, raises the original price to y 15 and
				// writes the reduced price. For example, Price "199" with discount 0.5 gives 99.5,
				// which is truncated to "99".
				if(discount<1)
				{
					nowpricelabel.SetActive (true);
					priceremove.SetActive (true);
					priceLabel.transform.localPosition = new Vector3 (135, 15, 0);
					float ff=float.Parse(Price)*discount;
				    nowPrice=((int)ff).ToString();
				}
				else
				{
					nowpricelabel.SetActive (false);
					priceremove.SetActive (false);
					priceLabel.transform.localPosition = new Vector3 (135, 8, 0);
				}
			}

		}	
		get {
			return convertPropID;	
		}
	}
	
	public string Price {
		set { 
			price = value;
			priceLabel.GetComponent<UILabel> ().text = price;
		}	
		get {
			return price;	
		}
	}
	
	public string nowPrice {
		set { 
			// Shares the price field with Price, so afterwards Price returns the discounted text
			// while priceLabel keeps showing the original.
			price = value;
			nowpricelabel.GetComponent<UILabel> ().text = price;
		}	
		get {
			return price;	
		}
	}
	
	#endregion
	
	#region Event
	void ShowIntroduce ()
	{
		// The introduction text comes from ProductElement's Pathid setter, which copied it from
		// Bin_props.
		introduce.GetComponent<UpdateEquipIntroduce> ().InitIntroduce (product.name,product.introduce,product);
		introduce.SetActive (true);
	}
	
	void HideIntroduce ()
	{
		introduce.SetActive (false);
	}
	#endregion
}
