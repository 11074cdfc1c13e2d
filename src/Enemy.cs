/*
 * Lazily created singleton that holds the opponent for the current fight: name, face, level, vip,
 * maximum and current hp, cards and equipment. Battle refills it on every parse. Cards are
 * replaced first, then clearEquip zeroes the equipment totals, and calculat adds each item's
 * bonuses in turn.
 */
using System.Collections.Generic;

	public class Enemy
	{
		
		private static Enemy enemy;
		
		private string name;
		
		private int	 face;
		
		private int level;
		
		/// <summary>
		/// health is the maximum hp, and Battle copies it into hp when it parses the enemy.
		/// </summary>
		private int health;
		
		private int hp;
		
		private int vip;
		
		public List<Card> attCards = new List<Card>();
		
		public List<Prop> attEquip = new List<Prop>();
		
		//装备加成值
		private int equipAtt;
		/// <summary>
		/// These three fields and equipAtt are running sums built by calculat and reset only by
		/// clearEquip.
		/// </summary>
		private int equipDef;
		private int equipHp;
		private int equipVec;
		
		private Enemy ()
		{
		}
		
		public static Enemy GetInstance(){
			// The instance is created on the first call and reused after that.
			if(enemy == null){
				enemy = new Enemy();
			}
			return enemy;
		}
		
		public string Name{
			get{
				return name;
			}
			set{
				name = value;
			}
		}
		
		public int Face{
			get{
				return face;
			}
			set{
				face = value;
			}
		}
		
		public int Level{
			get{
				return level;
			}
			set{
				level = value;
			}
		}
		
		public int Health{
			get{
				return health;
			}
			set{
				health = value;
			}
		}
		
		public int Hp{
			get{
				return hp;
			}
			set{
				hp = value;
			}
		}
		
		public int Vip{
			get{
				return vip;
			}
			set{
				vip = value;
			}
		}
		
		 
    	
    	public int EquipAtt
    	{
        	get { return equipAtt; }
        	set { equipAtt = value; }
    	}
		
		public int EquipDef
    	{
        	get { return equipDef; }
        	set { equipDef = value; }
    	}
		
		public int EquipHp
    	{
        	get { return equipHp; }
        	set { equipHp = value; }
    	}
		
		public int EquipVec
    	{
        	get { return equipVec; }
        	set { equipVec = value; }
    	}
		
		public void clearEquip(){
				attEquip.Clear();
				equipAtt = 0;
				equipDef = 0;
				equipHp = 0;
				equipVec = 0;
		}
		
		//装备属性计算
		public void calculat(int att, int def, int hp, int vec) {
			
			// Adds to the totals without resetting them. For example, two items of +5 attack after
			// clearEquip leave EquipAtt at 10.
			equipAtt += att;
			equipDef += def;
			equipHp += hp;
			equipVec += vec;
			
		}
	}
