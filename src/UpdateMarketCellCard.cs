/*
 * Shows one product in a card-style market cell, and UpdateMarketBuyButton reads the product field
 * from it. InitCell stores the product and passes its fields through setters, each of which
 * updates its own label or sprite. PayType must be set before PayName, because PayName swaps in
 * the exchange prop's sprite only when the stored pay type is 3.
 */
using UnityEngine;

public class UpdateMarketCellCard : MonoBehaviour {
	public ProductElement product;
	public GameObject infoLabel;
	public GameObject nameLabel;
	public GameObject priceLabel;
	public GameObject goldIcon;
	public GameObject moneyIcon;
	public GameObject convertIcon;
	public GameObject payButton;
	public GameObject prop;
	
	private int pathid;
	private string name;
	private int payType;
	private int payName; //item id
	private string price;
	private string introduce;
	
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
		// The info label shows the shop entry's description, not the prop introduction held in
		// e.introduce.
		Introduce = e.info;
		PayName = e.Convert;
		Price = string.Empty + e.price;
	}
	#endregion
	
	#region Property

	public int Pathid {
		set { 
			pathid = value;
			string id = "0";
			// Pathid must be a key of Bin_props. The sprite is "prop" plus Resource, so Resource
			// 12 gives "prop12", and MakePixelPerfect then sizes it to the sprite.
			PropBin pbin = Player.GetInstance ().Bin_props [pathid];
			id = string.Empty + pbin.Resource;
			prop.GetComponent<UISprite> ().spriteName = "prop" + id;
			prop.GetComponent<UISprite> ().MakePixelPerfect ();
			
		}	
		get {
			return pathid;	
		}
	}
	
	public string Name {
		set { 
			name = value;
			nameLabel.GetComponent<UILabel> ().text = name;
		}	
		get {
			return name;	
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
				break;	
			case 3:
				moneyIcon.SetActive (false);
				goldIcon.SetActive (false);
				convertIcon.SetActive (true);
				break;
			// Other pay types leave all three icons as they were, so a reused cell keeps the icons
			// from its previous product.
			default:

				break;	
			}

		}	
		get {
			return payType;	
		}
	}
	
	public int PayName {
		set { 
			payName = value;
			if (payType == 3)
            {
			 PropBin pbin=Player.GetInstance().Bin_props[value];
		     string id=string.Empty+pbin.Resource;
		     
		     convertIcon.GetComponent<UISprite>().spriteName="prop"+id;
		     // Uses a fixed 28 by 28 scale instead of pixel-perfect sizing.
		     convertIcon.transform.localScale=new Vector3(28,28,1);
			}

		}	
		get {
			return payName;	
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
	
	public string Introduce {
		set { 
			introduce = value;
			infoLabel.GetComponent<UILabel> ().text = introduce;
		}	
		get {
			return introduce;	
		}
	}
	#endregion
}
