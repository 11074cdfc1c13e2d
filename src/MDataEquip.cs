/*
 * Holds one piece of equipment as plain ints and two strings behind get/set properties that do no
 * checks, so any value, including negatives or a null name, is stored as given. An object can be
 * filled property by property or copied from a Prop in one step.
 */
using UnityEngine;


public class MDataEquip{
	//装备对应物品的编号
	private int		id;  
	
	private	int		id4excel;
	
	//装备名称
	private	string	name;
	
	//品阶
	private int		grade;
	
	//图标编号
	private	int		resource;
	
	//装备阶层
	private int		level;

	//装备属性(描述)
	private	string	intro;
	
	//是否可用
	private	int		state;

	private int		att;		//物攻
	private	int		def;		//物防
	private	int		hp;			//强化值
	private int		speed;		//速度
	private int		body;		//元神加成
	

	
	/// <summary>
	/// Leaves every field at its default: zero for the ints and null for name and intro.
	/// </summary>
	public MDataEquip(){
		
	}
	
	
	/// <summary>
	/// Copies the thirteen values from the Prop when the object is built, so later changes to the
	/// Prop do not show up here.
	/// </summary>
	public MDataEquip(Prop p){
		Id = p.Id;
		Id4excel = p.Id4excel;
		Intro = p.Intro;
		Level = p.Level;
		Name = p.Name;
		Resource  = p.Resource;
		Speed = p.Speed;
		State = p.State;
		Att = p.Att;
		Body = p.Body;
		Def = p.Def;
		Grade = p.Grade;
		Hp = p.Hp;
	}
	
	public int Id{
		get{ return id; }
		set { id = value; }
	}

	public int Id4excel{
		get{ return id4excel; }
		set { id4excel = value; }
	}

	
	public string Name{
		get { return name; }
		set { name = value; }
	}
	
	public int Grade{
		get { return grade; }
		set { grade = value; }
	}
	
	public int Resource{
		get { return resource; }
		set { resource = value; }
	}
	
	public int Level{
		get { return level; }
		set { level = value; }
	}

	public string Intro{
		get { return intro; }
		set { intro = value; }
	}
	
	public int State{
		get { return state; }
		set { state = value; }
	}
	
	public int Att{
		get { return att; }
		set { att = value; }
	}
	
	public int Def{
		get { return def; }
		set { def = value; }
	}
		
	public int Hp{
		get { return hp; }
		set { hp = value; }
	}
	
	public int Speed{
		get { return speed; }
		set { speed = value; }
	}
	
	public int Body{
		get { return body; }
		set { body = value; }
	}
}
