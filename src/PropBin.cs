/*
 * Holds one row of the prop table as seventeen plain get/set properties over private fields.
 * PropBinReader fills them from columns 0 to 16 in the order the fields are declared. It parses
 * each int column with int.Parse and copies Name, Introductions and Somedata as raw strings. Id is
 * also the key under which the row sits in Player.GetInstance().Bin_props, so changing it
 * afterwards does not move the entry.
 */
using System;
using UnityEngine;


public class PropBin
{
    /// <summary>
    /// Read from column 0; it must be unique within the file because the reader adds it with
    /// Dictionary.Add.
    /// </summary>
    private int id;
    private string name;
    private int grade;
    private int resource;
    private int type;
    private int order;
    private string introductions;
    private int pile;
    private int sellprice;
    private int use;
    private int sell;
    /// <summary>
    /// Kept as the raw cell text; nothing in the reader splits or parses it.
    /// </summary>
    private string somedata;
    private int attackbase;
    private int defensebase;
    private int healthbase;
    private int herohpbase;
    private int body;
    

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

    public int Grade
    {
        get { return grade; }
        set { grade = value; }
    }

    public int Resource
    {
        get { return resource; }
        set { resource = value; }
    }

    public int Type
    {
        get { return type; }
        set { type = value; }
    }

    public int Order
    {
        get { return order; }
        set { order = value; }
    }

    public string Introductions
    {
        get { return introductions; }
        set { introductions = value; }
    }

    public int Pile
    {
        get { return pile; }
        set { pile = value; }
    }

    public int Sellprice
    {
        get { return sellprice; }
        set { sellprice = value; }
    }

    public int Use
    {
        get { return use; }
        set { use = value; }
    }

    public int Sell
    {
        get { return sell; }
        set { sell = value; }
    }

    public string Somedata
    {
        get { return somedata; }
        set { somedata = value; }
    }

    public int Attackbase
    {
        get { return attackbase; }
        set { attackbase = value; }
    }

    public int Defensebase
    {
        get { return defensebase; }
        set { defensebase = value; }
    }

    public int Healthbase
    {
        get { return healthbase; }
        set { healthbase = value; }
    }

    public int Herohpbase
    {
        get { return herohpbase; }
        set { herohpbase = value; }
    }

    public int Body
    {
        get { return body; }
        set { body = value; }
    }

    
}
