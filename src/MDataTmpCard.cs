/*
 * Holds a smaller snapshot of a card: id, name, star, resource, element, state, attack, health,
 * defense, exp, level, Id4excel and four savvy values, plus skills. It has no Hp, evolution,
 * group, type, seal or born-savvy range. It is either filled field by field or taken from a Card.
 * The Card constructor copies State, which Card's own copy constructor does not, and builds a new
 * Skill for each of the card's skills.
 */
using System.Collections.Generic;

public class MDataTmpCard
{
	private int element;
	private int state;
	private int id;
	private string name;
	private int star;
	private int resource;
	private int attack;
	private int health;
	private int defense;
	private int exp;
	private int level;
	private int id4excel;
	private int inbornsavvy;
	private int extrasavvylv;
	private int extrasavvyexp;
	private int allsavvyremain;

	public List<Skill> skills = new List<Skill>();	
	
	public MDataTmpCard()
	{
	}
	
	/// <summary>
	/// Copies every field this class has from c and gives it new Skill objects; a null c throws.
	/// </summary>
	public MDataTmpCard(Card c)
	{
		foreach(Skill s in c.skills)
		{
			skills.Add(new Skill(s));
		}
		Allsavvyremain = c.Allsavvyremain;
		Attack = c.Attack;
		Defense = c.Defense;
		Element = c.Element;
		Exp = c.Exp;
		Extrasavvyexp = c.Extrasavvyexp;
		Extrasavvylv = c.Extrasavvylv;
		Health = c.Health; 
		Id = c.Id;
		Id4excel = c.Id4excel;
		Inbornsavvy = c.Inbornsavvy;
		Level = c.Level;
		Name = c.Name;
		Resource = c.Resource; 
		Star = c.Star;
		State = c.State;
	}
	/// <summary>
	/// The parameters run in a different order from Card's constructor: element and state come last
	/// and no evolution values are taken. The four savvy fields stay 0. A null skill array throws,
	/// and the given Skill objects are shared rather than rebuilt.
	/// </summary>
	public MDataTmpCard(int id, int star, string name, int resource, int attack, int defense, int health, int exp, Skill[] s, int level,int id4excel,int element,int state)
	{
		Id = id;
		Star = star;
		Name = name;
		Resource = resource;
		Attack = attack;
		Defense = defense;
		Health = health;
		Exp = exp;
		for(int i = 0; i < s.Length;i++)
		{
			skills.Add(s[i]);
		} 
		Level = level;
		Id4excel = id4excel;
		Element = element;
		State = state;
	}
	
	
	
	public int Element {
		get {
			return element;
		}
		set {
			element = value;
		}
	}

	public int State {
		get {
			return state;
		}
		set {
			state = value;
		}
	}

	
	public int Id
	{
		get
		{
			return id;	
		}
		set
		{
			id = value;
		}
	}
	
	public string Name
	{
		get
		{
			return name;
		}
		set
		{
			name = value;
		}
	}
	
	public int Star
	{
		get
		{
			return star;
		}
		set
		{
			star = value;	
		}
		
	}
	
	public int Resource
	{
		get
		{
			return resource;	
		}
		set
		{
			resource = value;	
		}
	}
	public int Attack
	{
		get
		{
			return attack;	
		}
		set
		{
			attack = value;	
		}
	}
	
	public int Health
	{
		get
		{
			return health;	
		}
		set
		{
			health = value;	
		}
	}
	
	public int Defense
	{
		get
		{
			return defense;	
		}
		set
		{
			defense = value;	
		}
	}
	
	public int Exp
	{
		get
		{
			return exp;	
		}
		set
		{
			exp = value;	
		}
		
	}
	
	public int Level
	{
		get
		{
			return level;	
		}
		set
		{
			level = value;	
		}
	}	
	
	public int Id4excel
	{
		get
		{
			return id4excel;	
		}
		set
		{
			id4excel = value;	
		}
	}	
	public int Inbornsavvy
	{
		get
		{
			return inbornsavvy;	
		}
		set
		{
			inbornsavvy = value;	
		}
	}	
	public int Extrasavvylv
	{
		get
		{
			return extrasavvylv;	
		}
		set
		{
			extrasavvylv = value;	
		}
	}	
	public int Extrasavvyexp
	{
		get
		{
			return extrasavvyexp;	
		}
		set
		{
			extrasavvyexp = value;	
		}
	}	
	public int Allsavvyremain
	{
		get
		{
			return allsavvyremain;	
		}
		set
		{
			allsavvyremain = value;	
		}
	}

}
