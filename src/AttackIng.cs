	/// <summary>
	/// Plain data record for one step inside an Attack. Battle.AttackResolve parses each of its
	/// nine integer fields from the matching JSON key with int.Parse, then enqueues the record on
	/// Attack.attackIngs so the steps replay in the order the server sent them.
	/// </summary>
	public class AttackIng
	{
		
		private int attStage;//攻击阶段
		private int attType;//攻击类型
		private int attArea;//攻击区域
		private int attValue;//攻击力
		private int attcardid;//攻击牌id
		private int defcardid;//防御牌id
		private int skillid;//攻击技id
		private int buffid;//变更buffid
		private int buffindex;//变更buff顺序
		/// <summary>
		/// Every field stays zero until AttackResolve assigns all nine of them from the JSON entry.
		/// </summary>
		public AttackIng ()
		{
		}
		
		public int AttStage{
			get{
				return attStage;
			}
			set{
				attStage = value;
			}
		}
		
		public int AttType{
			get{
				return attType;
			}
			set{
				attType = value;
			}
		}
		
		public int AttArea{
			get{
				return attArea;
			}
			set{
				attArea = value;
			}
		}
		
		public int AttValue{
			get{
				return attValue;
			}
			set{
				attValue = value;
			}
		}
		
		public int Attcardid{
			get{
				return attcardid;
			}
			set{
				attcardid = value;
			}
		}
		
		public int Defcardid{
			get{
				return defcardid;
			}
			set{
				defcardid = value;
			}
		}
		
		public int Skillid{
			get{
				return skillid;
			}
			set{
				skillid = value;
			}
		}
		
		public int Buffid{
			get{
				return buffid;
			}
			set{
				buffid = value;
			}
		}
		
		public int Buffindex{
			get{
				return buffindex;
			}
			set{
				buffindex = value;
			}
		}
	}
