/*
 * Holds two integers, groupcard and posi, exposed through read-write properties; the parameterless
 * constructor leaves both at zero.
 */
using UnityEngine;

public class CardGroup {

	private int groupcard;
	
	private int posi;
	
	public CardGroup()
	{
		
	}
	
	public CardGroup(int groupcard, int posi)
	{
		this.groupcard = groupcard;
		this.posi = posi;
	}
	
	/// <summary>
	/// A null cg throws here, since both of its properties are read.
	/// </summary>
	public CardGroup(CardGroup cg)
	{
		this.groupcard = cg.Groupcard;
		this.posi = cg.Posi;
	}

    public int Groupcard
    {
        set
        {
            this.groupcard = value;
        }
        get
        {
            return this.groupcard;
        }
    }

    public int Posi
    {
        set
        {
            this.posi = value;
        }
        get
        {
            return this.posi;
        }
    }


}
