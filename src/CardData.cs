/*
 * Keeps one shared view of the player's cards: a flat list of every owned card, and a 5 x 2 x 5
 * grid of line-ups indexed by group, row (front or back) and slot. InitCardGroup fills each grid
 * slot with an empty CardElement, then places each card whose State is above zero into the
 * currently viewed group, decoding the State into a row and a slot. RefreshCardGroup does the
 * reverse: it turns a group's grid back into per-card positions and writes them into the player's
 * Card states. Refresh must run after the player data changes, because the grid and the limits are
 * not read again otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardData
{
    private static CardData 				data;					//单例
	private int 							effectiveGroupID;		//可用卡组ID，用于保存最近的可用卡组ID
	private CardElement[,,]					cardGroup = new CardElement[5,2,5];		//卡组结构为[x,y,z]	x = 第几队(1-5)	y = 前排(0)/后排(1)	z = 位置(0-4)
	public CardGroupElement					groupElement;			//卡组实例
	private List<CardElement>				cardsAll = new List<CardElement>();//拥有的所有卡牌结构
	
	private int								currentGroupID = 1; 		//当前查看的卡组
	
	private int 							unlockedAmount = 2; 		//当前已解锁的卡组格子数（1-5）
	private int 							unlockedPrepareAmount; 		//当前已解锁预备上阵格子数
	private int 							maxStar; 					//最高星数
	private int 							maxAmount; 					//卡牌仓库最大值
	
	
    /// <summary>
    /// 构造函数。
    /// </summary>
    private CardData()
    {
        InitCardInformation();
    }
    /// <summary>
    /// 获取单例
    /// </summary>
    /// <returns>CardData单例。</returns>
    public static CardData GetInstance()
    {
        if (data == null)
        {
            data = new CardData();
        }

        return data;
    }

	/// <summary>
	/// 刷新CardData中的所有数据，通过玩家服务器数据
	/// </summary>
	public void Refresh()
	{
		// Resets the effective group to the one being viewed; after this, only the CurrentGroupID
		// setter moves it.
		effectiveGroupID = currentGroupID;
		unlockedPrepareAmount = Player.GetInstance().Pregr;
		maxAmount = Player.GetInstance ().Maxcard;
		InitCardGroup();
	}

	/// <summary>
	/// 初始化卡牌系统所有的需要显示的信息
	/// </summary>
    private void InitCardInformation()
    {
		effectiveGroupID = currentGroupID;
		unlockedPrepareAmount = Player.GetInstance().Pregr;
		maxAmount = Player.GetInstance().Maxcard;

		InitCardGroup();
    }
	
	/// <summary>
	/// 初始化卡组
	/// </summary>
	private void InitCardGroup()
	{
		// Building the wrapper overwrites all 50 slots with empty cards (Id -1), so slots from a
		// previous build are cleared before any card is placed.
		groupElement = new CardGroupElement(this);
		
		cardsAll.Clear ();
		cardsAll.Clear ();
		
		//从玩家结构中获取所有卡牌
		List<Card> list = Player.GetInstance().cards;

		for(int i=0; i<list.Count; i++)
		{
			CardElement value = new CardElement(list[i]);
			// The server sends one line-up, the cards' states: it is the group being looked at.
			if(list[i].State > 0) value.posDic.Add(currentGroupID, list[i].State);
			//在总卡牌的队伍中添加
			cardsAll.Add(value);
			//遍历所有该卡牌在卡组中的位置，并添加到卡组结构中
			foreach(int key in value.posDic.Keys)
			{
				int dic = value.posDic[key];
				// Positions 1-5 are the front row and 6-10 the back row, so 7 gives row (7-1)/5 =
				// 1 and slot (7-1)%5 = 1. A value outside 1-10, or a group ID outside 1-5, goes
				// past the array bounds.
				cardGroup[key-1, (dic-1)/5, (dic-1)%5] = value;
			}
		}
	}
	
	//------------------------------分割线---------------------------
	
	public int CurrentGroupID
	{
		get{ return currentGroupID; }
		set
		{
			currentGroupID = value;
			//计算该更改id的卡组是否有卡牌上阵，如果不为0，改变科卡组id
			int cardAmount = 0;
			for (int j=0; j<5; j++) {
				// An empty slot has Pathid -1 and adds 0, so the sum is above zero once any
				// front-row slot holds a card with Pathid 0 or more. Only the front row is
				// checked; otherwise effectiveGroupID keeps its previous value.
				cardAmount += cardGroup[currentGroupID - 1,0 , j].Pathid + 1;
			}
			
			if(cardAmount > 0)
			{
				effectiveGroupID = currentGroupID;
			}
		}
	}
	
	public int EffectiveGroupID
	{
		get{ return effectiveGroupID;}
	}
	
	public int UnlockedAmount
	{
		get{ return unlockedAmount;}
		set{ unlockedAmount = value;}
	}
	
	public int UnlockedPrepareAmount
	{
		get{ return unlockedPrepareAmount;}
		set{ 
			unlockedPrepareAmount = value;
            // Also writes through to the player data, so a later Refresh reads the same value
            // back.
            Player.GetInstance().Pregr = value;
		}
	}
	
	public int MaxStar
	{
		get{ return maxStar;}
		set{ maxStar = value;}
	}
	
	public int MaxAmount
	{
		get{ return maxAmount;}
		set{ maxAmount = value;}
	}
	
	public CardElement[,,] CardGroup
	{
		get{ return cardGroup;}
		set{ cardGroup = value;}
	}
	
	//-----------------------------分割线---------------------------------
	
	/// <summary>
	/// 更新卡组队伍。
	/// </summary>
	/// <param name="gid">队伍编号</param>
	public void RefreshCardGroup(int gid)
	{
		List<CardElement> tmp = new List<CardElement>();
		
		for(int k=0; k<2; k++) {
			for(int i=0; i<5; i++) {
				// Null slots and empty cards (Id -1) are skipped.
				if(cardGroup[gid-1,k,i] != null && cardGroup[gid-1,k,i].Id != -1)
				{
					CardElement element = cardGroup[gid-1,k,i];
					if(element.posDic.ContainsKey(gid))
					{
						// Encodes row and slot back into 1-10, the inverse of the decoding in
						// InitCardGroup: row 1, slot 1 gives 5*1+2 = 7.
						element.posDic[gid] = 5*k+(i+1);
					}
					else
					{
						element.posDic.Add(gid, 5*k+(i+1));
					}
					
					tmp.Add(element);
				}
			}
		}
		
		// The group's line-up goes back into the cards' states, as the server now holds it.
		for (int i=0; i<GlobalCards.Count; i++) {
			CardElement element = tmp.Find(e => e.Id == GlobalCards[i].Id);
			// Every owned card that is not in this group gets State 0.
			GlobalCards[i].State = element == null ? 0 : element.posDic[gid];
		}
	}
	
	//-------------------------------分割线------------------------------
	public List<CardElement> AllCards
	{
		get{ return cardsAll; }
		set{ cardsAll = value; }
	}

	public List<Card> GlobalCards
	{
		get{ return Player.GetInstance().cards;}
		set{ Player.GetInstance().cards = value;}
	}
	
	//内部类——卡组结构，可重写索引变量
	public class CardGroupElement
	{
		public CardGroupElement(CardData data)
		{
			for(int i=0; i<5; ++i)
				for(int j=0; j<2; ++j)
					for(int k=0; k<5; ++k)
						data.cardGroup[i,j,k] = new CardElement();
		}
		
		/// <summary>
		/// Reads and writes the grid of the static singleton, not of the CardData passed to the
		/// constructor.
		/// </summary>
		public CardElement this[int x, int y, int z]
		{
			get{return data.cardGroup[x,y,z];}
			set{data.cardGroup[x,y,z] = value;}
		}
	}
}
