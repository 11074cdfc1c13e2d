/*
 * Holds one row of the shop table; ShopBinReader fills the eight properties from columns 0 to 7 in
 * field order, and Id is its key in Player.GetInstance().Bin_shops.
 */
using UnityEngine;

public class ShopBin {

    private int id;
    private int type;
    private string commodityname;
    private int itemid;
    private int currency;
    private int exchangeid;
    private int price;
    /// <summary>
    /// Never holds the cell text "1", because the reader stores an empty string in its place; any
    /// other value, including "11", is kept as read.
    /// </summary>
    private string commodityinstruction;

    public int Id
    {
        get { return id; }
        set { id = value; }
    }

    public int Type
    {
        get { return type; }
        set { type = value; }
    }

    public string Commodityname
    {
        get { return commodityname; }
        set { commodityname = value; }
    }

    public int Itemid
    {
        get { return itemid; }
        set { itemid = value; }
    }

    public int Currency
    {
        get { return currency; }
        set { currency = value; }
    }

    public int Exchangeid
    {
        get { return exchangeid; }
        set { exchangeid = value; }
    }

    public int Price
    {
        get { return price; }
        set { price = value; }
    }

    public string Commodityinstruction
    {
        get { return commodityinstruction; }
        set { commodityinstruction = value; }
    }


}
