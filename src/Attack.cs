/*
 * Holds one attack round parsed from battle JSON. It stores the attacking and defending player
 * ids, an attack count, and a FIFO queue of AttackIng steps that Battle.AttackResolve fills in
 * JSON order.
 */
using System.Collections.Generic;

	public class Attack
	{
		private long attPlId;
		private long defPlId;
		private int attacknum;
		
		public Queue<AttackIng> attackIngs = new Queue<AttackIng>();
		
		public Attack ()
		{
		}

    	public long AttPlId
    	{
        	get { return attPlId; }
        	set { attPlId = value; }
    	}

    	public long DefPlId
    	{
        	get { return defPlId; }
        	set { defPlId = value; }
    	}

    	public int Attacknum
    	{
        	get { return attacknum; }
        	set { attacknum = value; }
    	}
	}
