/*
 * Holds an Id, a Reference string, three int values Evolution1 to Evolution3 and a Name, each
 * behind a plain get and set with no checks.
 */
using UnityEngine;

public class TujianBin {
	
	private int id;
	private string reference;
	private int evolution1;
	private int evolution2;
	private int evolution3;
	private string name;
	
	public int Id
	{
		get{return id;}
		set{id = value;}
	}
	
	public string Reference
	{
		get{return reference;}
		set{reference = value;}
	}
	
	public int Evolution1
	{
		get{return evolution1;}
		set{evolution1 = value;}
	}
	
	public int Evolution2
	{
		get{return evolution2;}
		set{evolution2 = value;}
	}
	
	public int Evolution3
	{
		get{return evolution3;}
		set{evolution3 = value;}
	}
	
	public string Name
	{
		get{return name;}
		set{name = value;}
	}
}
