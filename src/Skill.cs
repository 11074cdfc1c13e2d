/*
 * Holds one skill's settings as plain integers and two strings, each behind a get/set property
 * that stores and returns the value with no checks. All fields are ints or strings, and strings
 * are immutable. So a skill built by the copy constructor shares no mutable state with its source,
 * and later changes to either one do not affect the other.
 */
using System;
public class Skill
{
	#region FIELDS
	/// <summary>
	/// Every field starts at 0 or null, depending on its type, until a constructor or property sets
	/// it. No field is validated or limited to any range.
	/// </summary>
	private int closed; 
	private int id; 
	private String name;
	private String illustration;
	private int skillIcon;
	private int grade; 
	private int type; 
	private int level;
	private int range; 
	private int target; 
	private int atkorheal; 
	private int hpchange;
	private int effect; 
	private int exchance; 
	private int exchange; 
	private int extime;
	private int exelement; 
	private int exnumber; 
	private int reskillid; 
	private int maeffect;
	#endregion
	#region CONSTRUCTOR 
	/// <summary>
	/// Leaves all twenty fields at their defaults, so Name and Illustration are null until they are
	/// assigned.
	/// </summary>
	public Skill ()
	{}
	/// <summary>
	/// Sets only name, icon, illustration, grade and level. The last two are written straight to
	/// the fields, which has the same effect as the trivial setters. Every other field stays 0.
	/// </summary>
	public Skill (String name, int skillIcon, String illus, int grade, int level){ 
	this.Name = name;
	this.SkillIcon = skillIcon;
	this.Illustration = illus;
	this.grade = grade; 	
	this.level = level;
	}
	/// <summary>
	/// Copies all twenty fields from s through the properties, so a Skill built this way is a full,
	/// independent duplicate. Passing null throws a NullReferenceException on the first read.
	/// </summary>
	public Skill (Skill s)
	{
		this.Atkorheal = s.Atkorheal;
		this.Closed = s.Closed;
		this.Effect = s.Effect;
		this.Exchance = s.Exchance;
		this.Exchange = s.Exchange;
		this.Exelement = s.Exelement;
		this.Exnumber = s.Exnumber;
		this.Extime = s.Extime;
		this.Grade = s.Grade;
		this.Hpchange = s.Hpchange;
		this.Id = s.Id;
		this.Illustration = s.Illustration;
		this.Level = s.Level;
		this.Maeffect = s.Maeffect;
		this.Name = s.Name;
		this.Range = s.Range;
		this.Reskillid = s.Reskillid;
		this.SkillIcon = s.SkillIcon;
		this.Target = s.Target;
		this.Type = s.Type;
}
#endregion
#region PROPERTIES 
/// <summary>
/// Every property below is a plain pass-through to its backing field.
/// </summary>
public int Closed { 
    get { return this.closed; } 
    set { this.closed = value; } 
} 

public int Id { 
    get { return this.id; } 
    set { this.id = value; } 
} 

public String Name { 
    get { return this.name; } 
    set { this.name = value; } 
} 

public String Illustration { 
    get { return this.illustration; } 
    set { this.illustration = value; } 
}

public int SkillIcon { 
    get { return this.skillIcon; } 
    set { this.skillIcon = value; } 
} 

public int Grade { 
    get { return this.grade; } 
    set { this.grade = value; } 
} 

public int Type { 
    get { return this.type; } 
    set { this.type = value; } 
} 

public int Level { 
    get { return this.level; } 
    set { this.level = value; } 
} 

public int Range { 
    get { return this.range; } 
    set { this.range = value; } 
} 

public int Target { 
    get { return this.target; } 
    set { this.target = value; } 
}
 
public int Atkorheal { 
    get { return this.atkorheal; } 
    set { this.atkorheal = value; } 
} 

public int Hpchange { 
    get { return this.hpchange; } 
    set { this.hpchange = value; } 
} 

public int Effect { 
    get { return this.effect; } 
    set { this.effect = value; } 
} 

public int Exchance { 
    get { return this.exchance; } 
    set { this.exchance = value; } 
} 

public int Exchange { 
    get { return this.exchange; } 
    set { this.exchange = value; } 
} 

public int Extime { 
    get { return this.extime; } 
    set { this.extime = value; } 
} 

public int Exelement { 
    get { return this.exelement; } 
    set { this.exelement = value; } 
} 

public int Exnumber { 
    get { return this.exnumber; } 
    set { this.exnumber = value; } 
} 

public int Reskillid { 
    get { return this.reskillid; } 
    set { this.reskillid = value; } 
} 

public int Maeffect { 
    get { return this.maeffect; } 
    set { this.maeffect = value; } 
} 


#endregion

}
