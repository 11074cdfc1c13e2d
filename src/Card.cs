/*
 * Holds one card's stats, evolution links, savvy values and skill list as plain fields behind
 * get/set properties, with no checks or derived values. A card is built empty, from the
 * field-by-field constructor, or as a copy of another card. The copy constructor builds a new
 * Skill for each skill, so the two cards hold separate skill objects. The field constructor stores
 * the Skill objects it is given as they are.
 */
using System;
using System.Collections.Generic;

//卡牌类需包含种类、name、pathid、等级、星级、属性、攻击力
public class Card
{
	private int state;
	private int stage;
	
	private int id;
	private string name;
	private int star;
	private int resource;
	private int element;
	private int evolution;
	private int evolutionlevel;
	private int evolutiontarget;
	private int group;
	private int type;
	private int seal;
	private int attack;
	private int health;
	private int hp;
	private int defense;
	private int exp;
	private int level;
	private int id4excel;
	private int inbornsavvy;
	private int extrasavvylv;
	private int extrasavvyexp;
	private int allsavvyremain;
	private int bornsavvymin;
	private int bornsavvymax;
	
	/// <summary>
	/// Initialised inline so every constructor, the empty one included, starts with an empty list
	/// that the constructor loops append to.
	/// </summary>
	public List<Skill> skills = new List<Skill>();	
	
	
	public Card()
	{
	}
	
	/// <summary>
	/// Copies every property except State, which stays 0; a null source throws on its first read.
	/// </summary>
	public Card(Card c)
	{	
		Allsavvyremain = c.Allsavvyremain;
		Attack = c.Attack;
		Bornsavvymax = c.Bornsavvymax;
		Bornsavvymin = c.Bornsavvymin;
		Defense = c.Defense;
		Element = c.Element;
		Evolution = c.Evolution;
		Evolutionlevel = c.Evolutionlevel;
		Evolutiontarget = c.Evolutiontarget;
		Exp = c.Exp;
		Extrasavvyexp = c.Extrasavvyexp;
		Extrasavvylv = c.Extrasavvylv;
		Group = c.Group;
		Health = c.Health;
		// Hp is taken from the source's Health, not its Hp, so the copy starts with Hp equal to
		// Health.
		Hp = c.Health;
		Id = c.Id;
		Id4excel = c.Id4excel;
		Inbornsavvy = c.Inbornsavvy;
		Level = c.Level;
		Name = c.Name;
		Resource = c.Resource;
		Seal = c.Seal;
		Stage = c.Stage;
		Star = c.Star;
		Type = c.Type;
		foreach(Skill s in c.skills)
		{
			// new Skill(s) gives the copy its own objects, so changing a copy's skill does not
			// touch the source card.
			skills.Add(new Skill(s));
		}
	}
	
	
	/// <summary>
	/// Sets only the listed values; State, Stage, Group, Type, Seal and all six savvy fields keep
	/// their default of 0.
	/// </summary>
	public Card(int id, int star, string name, int resource, int element,int evolution,int evolutionlevel,int evolutiontarget,int attack,int defense, int health, int exp, Skill[] s, int level,int id4excel)
	{
		Id = id;
		Star = star;
		Name = name;
		Resource = resource;
		Element = element;
		Evolution = evolution;
		Evolutionlevel = evolutionlevel;
		Evolutiontarget = evolutiontarget;
		Attack = attack;
		Defense = defense;
		Health = health;
		Hp = health;
		Exp = exp;
		// A null array throws here. The Skill objects are stored as given, so the card shares them
		// with the caller's array.
		for(int i = 0; i < s.Length;i++)
		{
			skills.Add(s[i]);
		} 
		Level = level;
		Id4excel = id4excel;
	}
	
	public int State {
		get {
			return state;
		}
		set {
			state = value;
		}
	}

	public int Stage {
		get {
			return stage;
		}
		set {
			stage = value;
		}
	}

	public int Id {
		get {
			return id;
		}
		set {
			id = value;
		}
	}

	public string Name {
		get {
			return name;
		}
		set {
			name = value;
		}
	}

	public int Star {
		get {
			return star;
		}
		set {
			star = value;
		}
	}

	public int Resource {
		get {
			return resource;
		}
		set {
			resource = value;
		}
	}

	public int Element {
		get {
			return element;
		}
		set {
			element = value;
		}
	}

	public int Evolution {
		get {
			return evolution;
		}
		set {
			evolution = value;
		}
	}

	public int Evolutionlevel {
		get {
			return evolutionlevel;
		}
		set {
			evolutionlevel = value;
		}
	}

	public int Evolutiontarget {
		get {
			return evolutiontarget;
		}
		set {
			evolutiontarget = value;
		}
	}

	public int Group {
		get {
			return group;
		}
		set {
			group = value;
		}
	}

	public int Type {
		get {
			return type;
		}
		set {
			type = value;
		}
	}

	public int Seal {
		get {
			return seal;
		}
		set {
			seal = value;
		}
	}

	public int Attack {
		get {
			return attack;
		}
		set {
			attack = value;
		}
	}

	public int Health {
		get {
			return health;
		}
		set {
			health = value;
		}
	}

	/// <summary>
	/// Kept separate from Health. Both constructors start it equal to Health, and nothing in this
	/// class keeps the two in step afterwards.
	/// </summary>
	public int Hp {
		get {
			return hp;
		}
		set {
			hp = value;
		}
	}

	public int Defense {
		get {
			return defense;
		}
		set {
			defense = value;
		}
	}

	public int Exp {
		get {
			return exp;
		}
		set {
			exp = value;
		}
	}

	public int Level {
		get {
			return level;
		}
		set {
			level = value;
		}
	}

	public int Id4excel {
		get {
			return id4excel;
		}
		set {
			id4excel = value;
		}
	}

	public int Inbornsavvy {
		get {
			return inbornsavvy;
		}
		set {
			inbornsavvy = value;
		}
	}

	public int Extrasavvylv {
		get {
			return extrasavvylv;
		}
		set {
			extrasavvylv = value;
		}
	}

	public int Extrasavvyexp {
		get {
			return extrasavvyexp;
		}
		set {
			extrasavvyexp = value;
		}
	}

	public int Allsavvyremain {
		get {
			return allsavvyremain;
		}
		set {
			allsavvyremain = value;
		}
	}

	public int Bornsavvymin {
		get {
			return bornsavvymin;
		}
		set {
			bornsavvymin = value;
		}
	}

	public int Bornsavvymax {
		get {
			return bornsavvymax;
		}
		set {
			bornsavvymax = value;
		}
	}

}
