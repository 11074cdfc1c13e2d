/*
 * Holds one dialogue entry (id, group, speaker name, portrait index and text), either filled with
 * -1 and empty strings or copied from a DialogueBin record.
 */
using UnityEngine;

public class DialogElement
{
	
	public DialogElement()
	{
		id = -1;
		group = -1;
		name = string.Empty;
		headpic = -1;
		dialogue = string.Empty;		
	}

	/// <summary>
	/// Copies each field straight from the record, so later edits to this element do not write back
	/// through these properties.
	/// </summary>
	public DialogElement(DialogueBin db)
    {
        this.Id=db.Id;
        this.name = db.Name;
        this.headpic = db.Head;
        this.dialogue = db.Dialogue;
        this.group= db.Group;
    }
	
	public int Id
	{
		set{id = value;}
		get{return id;}
	}

	public string Name
	{
		set{name = value;}
		get{return name;}		
	}
	
	public int Headpic
	{
		set{headpic = value;}
		get{return headpic;}
	}
	
	public string Dialogue
	{
		set{dialogue = value;}
		get{return dialogue;}
	}
	
	public int Group
	{
		set{group = value;}
		get{return group;}
	}

	int id;
	int group;
	
	string name;
	int headpic;
	string dialogue;
}
