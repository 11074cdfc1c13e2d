/*
 * Holds one row of the skill table as twenty get/set properties over private fields.
 * SkillBinReader fills them from columns 0 to 19 in the order the fields are declared. The int
 * columns go through int.Parse, Name, Illustration, Specialefficacy and Buffefficacy are copied as
 * raw text, and Time is read as a float. Id is the key in Player.GetInstance().Bin_skills, so
 * changing it after the load leaves the entry under its old key.
 */
using UnityEngine;

public class SkillBin {

    private int id;
    private string name;
    private int type;
    private int element;
    private int grade;
    /// <summary>
    /// Level is read from column 5 and Grade from column 4; both are plain ints with no range
    /// check.
    /// </summary>
    private int level;
    private int skillicon;
    private string illustration;
    private int range;
    private int target;
    private int leveltarget;
    private int effect;
    private int exchance;
    private int exchange;
    private int extime;
    private int exelement;
    private int maeffect;
    /// <summary>
    /// Copied verbatim from column 17; nothing here splits or checks the text.
    /// </summary>
    private string specialefficacy;
    private string buffefficacy;
    /// <summary>
    /// The only non-integer number in the row; the cell may hold a fraction such as 0.5.
    /// </summary>
    private float time;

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

    public int Type
    {
        get { return type; }
        set { type = value; }
    }

    public int Element
    {
        get { return element; }
        set { element = value; }
    }

    public int Grade
    {
        get { return grade; }
        set { grade = value; }
    }

    public int Level
    {
        get { return level; }
        set { level = value; }
    }

    public int Skillicon
    {
        get { return skillicon; }
        set { skillicon = value; }
    }

    public string Illustration
    {
        get { return illustration; }
        set { illustration = value; }
    }

    public int Range
    {
        get { return range; }
        set { range = value; }
    }

    public int Target
    {
        get { return target; }
        set { target = value; }
    }

    public int Leveltarget
    {
        get { return leveltarget; }
        set { leveltarget = value; }
    }

    public int Effect
    {
        get { return effect; }
        set { effect = value; }
    }

    public int Exchance
    {
        get { return exchance; }
        set { exchance = value; }
    }

    public int Exchange
    {
        get { return exchange; }
        set { exchange = value; }
    }

    public int Extime
    {
        get { return extime; }
        set { extime = value; }
    }

    public int Exelement
    {
        get { return exelement; }
        set { exelement = value; }
    }

    public int Maeffect
    {
        get { return maeffect; }
        set { maeffect = value; }
    }

    public string Specialefficacy
    {
        get { return specialefficacy; }
        set { specialefficacy = value; }
    }

    public string Buffefficacy
    {
        get { return buffefficacy; }
        set { buffefficacy = value; }
    }

    /// <summary>
    /// Filled with float.Parse in the invariant culture.
    /// </summary>
    public float Time
    {
        get { return time; }
        set { time = value; }
    }

}
