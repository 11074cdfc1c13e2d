/*
 * Holds one row of the task table as fifteen get/set properties over private fields. TaskBinReader
 * fills them from columns 0 to 14 in declaration order, copying Name and Instruction as text and
 * parsing the other thirteen columns with int.Parse. Id is the key the row is stored under in
 * Player.GetInstance().Bin_tasks.
 */
using UnityEngine;

public class TaskBin {

    private int id;
    private string name;
    private string instruction;
    private int type;
    private int target;
    private int numerical;
    private int trigger2;
    private int dialogcompletion;
    private int experience;
    private int money;
    /// <summary>
    /// Dummyaward1 and Numberofprops1 sit in adjacent columns 10 and 11, as do Dummyaward2 and
    /// Numberofprops2 in 12 and 13; nothing but the column index pairs them.
    /// </summary>
    private int dummyaward1;
    private int numberofprops1;
    private int dummyaward2;
    private int numberofprops2;
    /// <summary>
    /// Read from the last mapped column, 14; any column after it is read and discarded.
    /// </summary>
    private int nextcopy;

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

    public string Instruction
    {
        get { return instruction; }
        set { instruction = value; }
    }

    public int Type
    {
        get { return type; }
        set { type = value; }
    }

    public int Target
    {
        get { return target; }
        set { target = value; }
    }

    public int Numerical
    {
        get { return numerical; }
        set { numerical = value; }
    }

    public int Trigger2
    {
        get { return trigger2; }
        set { trigger2 = value; }
    }

    public int Dialogcompletion
    {
        get { return dialogcompletion; }
        set { dialogcompletion = value; }
    }

    public int Experience
    {
        get { return experience; }
        set { experience = value; }
    }

    public int Money
    {
        get { return money; }
        set { money = value; }
    }

    public int Dummyaward1
    {
        get { return dummyaward1; }
        set { dummyaward1 = value; }
    }

    public int Numberofprops1
    {
        get { return numberofprops1; }
        set { numberofprops1 = value; }
    }

    public int Dummyaward2
    {
        get { return dummyaward2; }
        set { dummyaward2 = value; }
    }

    public int Numberofprops2
    {
        get { return numberofprops2; }
        set { numberofprops2 = value; }
    }

    public int Nextcopy
    {
        get { return nextcopy; }
        set { nextcopy = value; }
    }

}
