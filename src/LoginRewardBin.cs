/*
 * Holds one row of the login reward table; LoginRewardBinReader sets Id, Item and Number from
 * columns 0, 1 and 2.
 */
using UnityEngine;

public class LoginRewardBin {

    private int id;
    private int item;
    private int number;

    public int Id
    {
        get { return id; }
        set { id = value; }
    }

    public int Item
    {
        get { return item; }
        set { item = value; }
    }

    public int Number
    {
        get { return number; }
        set { number = value; }
    }
}
