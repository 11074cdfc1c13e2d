/*
 * Holds one card's display data, copied from a server Card or left empty, plus posDic, which maps
 * group IDs to line-up positions 1-10.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
///  CardElement
///  卡牌属性结构
/// </summary>
public class CardElement
{
	private int 						id;						//卡牌对应的服务器实例ID
	private int 						pathid;					//卡牌数据库path的ID
	public int 							resourceid;				//卡牌图集资源Id
	public string 						cname;					//卡牌的名字
	public int 							star;					//星数
    public int                          element; 				//元素类型
    public int 							type;					//卡牌类型
	public int 							atk;					//卡牌攻击力
	public int 							hp;						//卡牌血量
	public int 							exp;					//卡牌经验
	public int 							def;						//卡牌防御力
	public int							level;					//卡牌当前等级
	public int							savvy;					//是否有技能点
	public Dictionary<int,int>			posDic;					//卡牌在对应的卡组中的位置键值对，key——卡组ID，value——位置，例如key（1），value（3）第1卡组的第3个位置
	
	public CardElement()
	{
		id 				= -1;
		pathid 			= -1;
		cname 			= string.Empty;
		resourceid		= -1;
		star 			= 0 ;
		element			= 0 ;
		exp 			= 0 ;
		type 			= 0;
		atk 			= 0 ;
		hp 				= 0 ;
		def 			= 0 ;
		level 			= 0 ;
		savvy			= 0 ;
		// Id and Pathid of -1 mark an empty slot; CardData fills its grid with cards like this.
		posDic			= new Dictionary<int, int>(); 
	}
	
	public CardElement(Card c)
	{
		//初始化为读取服务器数据
		id 				= c.Id;
		pathid 			= c.Id4excel;
		resourceid		= c.Resource;
		cname 			= c.Name;
		star 			= c.Star ;
		element			= c.Element;
		exp 			= c.Exp;
		type 			= c.Type;
		atk 			= c.Attack;
		hp 				= c.Health ;
		def 			= c.Defense ;
		level 			= c.Level;
		savvy			= c.Allsavvyremain;
		posDic			= new Dictionary<int, int>(); 
	} 
	
	public CardElement(string s)
	{
		// Only this exact text sets the fields, with Id and Pathid of 1. Any other string leaves
		// every field at its language default, including a null posDic.
		if(s.Equals("shut up"))
		{
			id 				= 1;
			pathid 			= 1;
			cname 			= string.Empty;
			star 			= 0;
			element			= 0;
			exp 			= 0;
			type 			= 0;
			atk 			= 0 ;
			hp 				= 0 ;
			def 			= 0 ;
			level 			= 0 ;
			savvy			= 0 ;
			posDic			= new Dictionary<int, int>();
		}
	}
	public int Id
	{
		get{return id;}
		set{
			id = value;
			//判断条件：当卡牌id小于0时，则认为该卡牌位置不存在
			if (id < 0) {
				id = -1;
				pathid = -1;
			}
		}
	}
	
	public int Pathid
	{
		get{return pathid;}
		set{
			pathid = value;
			//判断条件：当卡牌Pathid小于0时，则认为该卡牌位置不存在
			if (pathid < 0) {
				pathid = -1;
				id = -1;
			}
		}
	}
}
