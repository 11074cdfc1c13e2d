/*
 * Builds a list of shop products from the player's shop table and shares it through a lazily
 * created singleton. The first GetInstance call runs the constructor, which turns each ShopBin
 * into a ProductElement, so the list is built only at that moment. ProductElement holds one
 * product. Its Id and Pathid setters reset both ids to -1 together when either is negative, and
 * its Pathid and Convert setters look up PropBin entries to fill the introduction text and the
 * exchange prop name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class ProductData
{
	private static ProductData data;
	
	private List<ProductElement> allProduct;
	
	#region constructor
	private ProductData ()
	{
		initAllProduct ();	
	}
	#endregion
	
	public static ProductData GetInstance ()
	{
		if (data == null) {
			data = new ProductData ();
		}
		return data;
	}
	
	void initAllProduct ()
	{
		allProduct = new List<ProductElement> ();	
		// Products come in the enumeration order of the dictionary's values, which is not
		// guaranteed to follow key order.
		Dictionary<int,ShopBin>.ValueCollection col = Player.GetInstance ().Bin_shops.Values;
		foreach (ShopBin sb in col) {
			int id = sb.Id;
			int path = sb.Itemid;
			int type = sb.Type;
			int currency = sb.Currency;
			int exchangeID = sb.Exchangeid;
			int ptice = sb.Price;
			string name = sb.Commodityname;
			string info = sb.Commodityinstruction;
			
			// Itemid becomes pathid, the prop looked up in Bin_props, and Exchangeid becomes
			// convert, the exchange prop id.
			ProductElement pe = new ProductElement (id, path, type, currency, exchangeID, ptice, name, info);
			
			allProduct.Add (pe);	
		}
	}
	
	#region Property
	public List<ProductElement> AllProduct {
		get {
			return allProduct;	
		}
	}
	#endregion
}


public class ProductElement
{
	#region Parameter
	private int id;
	private int pathid;
	public int type;
	public int payType;
	private int convert;
	private string convertName;
	public int price;
	public string name;
	public string info;
	public string introduce;
	#endregion
	
	#region Constructor
	/// <summary>
	/// Builds an empty element with both ids at -1; no table lookups run, so convertName stays
	/// null.
	/// </summary>
	public ProductElement ()
	{
		id = -1;
		pathid = -1;
		type = 0;
		payType = 0;
		convert = 0;
		price = 0;
		name = string.Empty;
		info = string.Empty;
		introduce = string.Empty;
	}
	
	/// <summary>
	/// Id, Pathid and Convert go through their setters. A non-negative pathid and a non-zero
	/// convert must therefore be keys of Bin_props. Because Pathid runs after Id, a negative pathid
	/// also resets the id just assigned to -1.
	/// </summary>
	public ProductElement (int id, int pathid, int type, int payType, int convert, int price, string name, string info)
	{
		this.Id = id;
		this.Pathid = pathid;
		this.type = type;
		this.payType = payType;
		this.Convert = convert;
		this.price = price;
		this.name = name;
		this.info = info;
	}
	
	#endregion
	
	#region Method
	/// <summary>
	/// Sorts by Id in descending order: it returns -1 when x has the larger Id and 1 otherwise,
	/// including equal Ids. Both arguments are cast with as, so each must be a ProductElement.
	/// </summary>
	public int Compare (object x, object y)
	{
		int i;
		ProductElement x1 = x as ProductElement;
		ProductElement y1 = y as ProductElement;
		if (x1.Id > y1.Id) {
			i = -1;	
		} else {
			i = 1;	
		}
		return i;	
	}
	#endregion

	
	#region Property
	public int Id {
		get {
			return id;	
		}
		set {
			id = value;
			// A negative id also clears pathid and introduce, so either id being -1 marks the
			// element as empty.
			if (id < 0) {
				id = -1;
				pathid = -1;
				introduce = string.Empty;
			}
		}	
	}
	
	public int Pathid {
		get {
			return pathid;	
		}
		set {
			pathid = value;
			if (pathid < 0) {
				pathid = -1;
				id = -1;
				introduce = string.Empty;	
			} else {
				PropBin pb = Player.GetInstance().Bin_props[pathid];
				introduce = pb.Introductions;
			}
		}	
	}
	
	public int Convert {
		get {
			return convert;	
		}
		set {
			convert = value;
			// Zero means no exchange prop, and convertName keeps its previous value.
			if (convert != 0) {
				PropBin pb = Player.GetInstance ().Bin_props [convert];
				convertName = pb.Name;	
			}
		}	
	}
	
	public string ConvertName {
		get {
			return convertName;	
		}	
	}
	#endregion
}
