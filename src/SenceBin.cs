/*
 * Holds one row of the Sence table: an Id, a Name and six int values Site1 to Site6, which
 * SenceBinReader fills from columns 0 to 7 in that order. Id is the key the row is stored under in
 * Player.GetInstance().Bin_sences.
 */
using UnityEngine;

public class SenceBin {

    private int id;
    private string name;
    private int site1;
    private int site2;
    private int site3;
    private int site4;
    private int site5;
    private int site6;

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

    public int Site1
    {
        get { return site1; }
        set { site1 = value; }
    }

    public int Site2
    {
        get { return site2; }
        set { site2 = value; }
    }

    public int Site3
    {
        get { return site3; }
        set { site3 = value; }
    }

    public int Site4
    {
        get { return site4; }
        set { site4 = value; }
    }

    public int Site5
    {
        get { return site5; }
        set { site5 = value; }
    }

    public int Site6
    {
        get { return site6; }
        set { site6 = value; }
    }


}
