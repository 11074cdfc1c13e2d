/*
 * Describes one item instance. Table data (name, price, grade, order, type and similar) is copied
 * from a PropBin row, and per-instance values such as Amount, Level and the four combat stats sit
 * alongside it. There are three constructors: one copies another Prop, one reads a PropBin alone,
 * and one takes an id plus stats and looks up the row in Player's Bin_props. CompareTo orders
 * items by Order, then Id4excel, then larger Amount first, so sorting a list of Props groups them
 * by table order.
 */
using UnityEngine;
using System;
public class Prop :System.IComparable {
    private int id;
    public int Id
    {
        get { return id; }
        set { id = value; }
    }
    private int id4excel;
    public int Id4excel
    {
        get { return id4excel; }
        set { id4excel = value; }
    }

	    private string name;
    public string Name
    {
        get { return name; }
        set { name = value; }
    }
	private int sellprice;	//出售价格
    public int Sellprice
    {
        get { return sellprice; }
        set { sellprice = value; }
    }
	private int grade;	//品级
	public int Grade
    {
        get { return grade; }
        set { grade = value; }
    }
    private int unl;
    public int Unl
    {
        get { return unl; }
        set { unl = value; }
    }
	private int resource;
	public int Resource{
		get{return resource;}
		set{resource=value;}
	}
	private int amount;
	public int Amount{
		get{return amount;}
		set{amount=value;}
	}
	private int pile;
	public int Pile{
		get{return pile;}
		set{pile=value;}
	}
	
	private int level;
    public int Level
    {
        get { return level; }
        set { level = value; }
    }
	private int order;
    public int Order
    {
        get { return order; }
        set { order = value; }
    }

	private string intro;
    public string Intro
    {
        get { return intro; }
        set { intro = value; }
    }
    private bool unlocktoday;
    public bool Unlocktoday
    {
        get { return unlocktoday; }
        set { unlocktoday = value; }
    }
    private int remainunlock;
    public int Remainunlock
    {
        get { return remainunlock; }
        set { remainunlock = value; }
    }

	private int type;	//种类
    public int Type
    {
        get { return type; }
        set { type = value; }
    }
	private string element;	//属性
    public string Element
    {
        get { return element; }
        set { element = value; }
    }
	private int state;	//状态
    public int State
    {
        get { return state; }
        set { state = value; }
    }
	private int le5lo;	//等级
    public int Le5lo
    {
        get { return le5lo; }
        set { le5lo = value; }
    }
    //headup和modle
    private int somedata;
    public int Somedata
    {
        get { return somedata; }
        set { somedata = value; }
    }
    private int att;
    public int Att
    {
        get { return att; }
        set { att = value; }
    }
    private int def;
    public int Def
    {
        get { return def; }
        set { def = value; }
    }
    private int hp;
    public int Hp
    {
        get { return hp; }
        set { hp = value; }
    }
    private int speed;
    public int Speed
    {
        get { return speed; }
        set { speed = value; }
    }
	private int body;
    public int Body
    {
        get { return body; }
        set { body = value; }
    }


	private int use;
    public int Use
    {
        get { return use; }
        set { use = value; }
    }
    public Prop()
    {

    }
    /// <summary>
    /// Copies all 25 properties one by one. A property added later must also be added here, or
    /// copies will silently keep its default value.
    /// </summary>
    public Prop(Prop p)
    {
        Id = p.Id;
        Id4excel = p.Id4excel;
        Name = p.Name;
        Sellprice = p.Sellprice;
        Grade = p.Grade;
        Unl = p.Unl;
        Resource = p.Resource;
        Amount = p.Amount;
        Pile = p.Pile;
        Level = p.Level;
        Order = p.Order;
        Intro = p.Intro;
        Unlocktoday = p.Unlocktoday;
        Remainunlock = p.Remainunlock;
        Type = p.Type;
        Element = p.Element;
        State = p.State;
        Le5lo = p.Le5lo;
        Somedata = p.Somedata;
        Att = p.Att;
        Def = p.Def;
        Hp = p.Hp;
        Speed = p.Speed;
        Body = p.Body;
        Use = p.Use;
    }
    /// <summary>
    /// Fills only the table-derived fields, so Id, Amount, Level and the combat stats stay 0.
    /// Somedata arrives as text, and int.Parse throws FormatException on non-numeric text and
    /// ArgumentNullException on null.
    /// </summary>
    public Prop(PropBin bin)
    {
        Id4excel = bin.Id;
        Order = bin.Order;
        Type = bin.Type;
        Resource = bin.Resource;
        Name = bin.Name;
        Sellprice = bin.Sellprice;
        Intro = bin.Introductions;
        Grade = bin.Grade;
        Body = bin.Body;
        Use = bin.Use;
        Pile = bin.Pile;
        Somedata = int.Parse(bin.Somedata);
    }

    /// <summary>
    /// Requires id4excel to already be a key of Player.GetInstance().Bin_props, because the
    /// Dictionary indexer throws KeyNotFoundException for a missing key. When the stored row is
    /// non-null, the same table fields as in the PropBin constructor are copied, except Somedata,
    /// which stays 0.
    /// </summary>
    public Prop(int id4excel,int level,int att,int def,int hp,int speed)
    {
        Id4excel = id4excel;
        Level = level;
        Att = att;
        Def = def;
        Hp = hp;
        Speed = speed;
        PropBin pbin = Player.GetInstance().Bin_props[id4excel];
        if (pbin != null)
        {
            Order = pbin.Order;
            Type = pbin.Type;
            Resource = pbin.Resource;
            Name = pbin.Name;
            Sellprice = pbin.Sellprice;
            Intro = pbin.Introductions;
            Grade = pbin.Grade;
            Body = pbin.Body;
            Use = pbin.Use;
            Pile = pbin.Pile;
        }
    }

    /// <summary>
    /// Sorts ascending by Order, breaks ties by Id4excel, then sorts descending by Amount through
    /// the negated comparison. Example: two items with equal Order and Id4excel and Amounts 5 and 3
    /// give -(5.CompareTo(3)) = -1, so the stack of 5 sorts first. A null or non-Prop argument
    /// fails the is-check and throws.
    /// </summary>
    public int CompareTo(System.Object obj)
    {
        if (obj is Prop)
        {
            Prop p = obj as Prop;
            int flag = this.Order.CompareTo(p.Order);
            if (flag != 0) return flag;
            flag = this.Id4excel.CompareTo(p.Id4excel);
            if (flag != 0) return flag;
            return -this.Amount.CompareTo(p.Amount);
        }
        else
        {
            throw new System.NotImplementedException("not prop");
        }
    }

}
