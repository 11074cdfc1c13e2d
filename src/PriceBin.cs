/*
 * Holds one row of the price table; PriceBinReader fills Id, Name, Currency, Exchangeid and Price
 * from columns 0 to 4, and Id is the key it is stored under.
 */
using UnityEngine;

public class PriceBin {

    private int id;
    private string name;
    private int currency;
    private int exchangeid;
    private int price;

    public int Id
    {
        get { return id; }
        set { id = value; }
    }

    public string Name
    {
        get { return name; }
        set { name = value; }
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
}
