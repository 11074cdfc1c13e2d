/*
 * Keeps the equipment side of the player's data: a list of EquipElement views built from the
 * package's props, and a 5 x 3 table of worn items indexed by group and body part. Only props
 * whose bin entry has Type 2 count as equipment. Building reads Package.prop_store and
 * Player.Bin_props. Edits (smelting, consuming, and resetting element or level) then change the
 * prop store, and for resets the list too, matching items by instance ID. Refresh rebuilds only
 * the list; the slot table is filled once, in the constructor.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 装备相关界面单例。
/// </summary>
public class EquipData
{
    private static EquipData data;                                  //装备相关界面单例
    private EquipGroupElement groupElement;                         //装备组，（暂时没有用到）
    private int currentGroupID = 1;                                 //当前查看的装备组ID
    private int unlockedAmount = 2;                                 //当前解锁的装备格子数
    private List<EquipElement> allList = new List<EquipElement>();  //拥有的所有装备的信息结构
    private int[,] equipGroup = new int[5, 3];                      //装备组，二维数组（5是固定大小，暂时没有用到）
    private long[,] equipGroupWithID = new long[5, 3]; 				//英雄id换装备id，二维数组 [id,part]

	public long[,] EquipGroupWithID
	{
		get{ return equipGroupWithID;}
		set{ equipGroupWithID = value;}
	}
    /// <summary>
    /// 构造函数
    /// </summary>
    private EquipData()
    {
        InitGroupInformation();
    }

    /// <summary>
    /// 装备相关界面单例
    /// </summary>
    /// <returns>整个游戏DataBase中独一无二的装备相关界面单例</returns>
    public static EquipData GetInstance()
    {
        if (data == null)
        {
            data = new EquipData();
        }

        return data;
    }
	
	public void Refresh()
	{
		InitEquipList();
	}

    /// <summary>
    /// 初始化装备信息,装备栏,装备列表视图
    /// </summary>
    private void InitGroupInformation()
    {
        InitEquipGroup();
        InitEquipList();
    }
	
    /// <summary>
    /// 初始化装备栏
    /// </summary>
    private void InitEquipGroup() 
	{
		// Sets all 15 path-ID slots to -1. equipGroupWithID is not reset, so its empty slots hold
		// 0.
		groupElement = new EquipGroupElement(this);
		
		List<Prop> list=Package.GetInstance().prop_store;

		for (int i=0;i<list.Count;i++) {
			PropBin b=Player.GetInstance().Bin_props[list[i].Id4excel];
            if (b.Type != 2) {
				continue;
			}

            int body = b.Body;
            int pathid = list[i].Id4excel;
            long id = list[i].Id;
            if (list[i].State > 0) {
                // Body 1-3 picks the column, and a body outside that range goes past the bounds.
                // Every worn item lands in the group being viewed at construction time.
                equipGroup[currentGroupID - 1, body - 1] = pathid;
                equipGroupWithID[currentGroupID - 1, body - 1] = id;
            }
        }
    }

    /// <summary>
    /// 初始化装备列表
    /// </summary>
    private void InitEquipList()
    {
        List<Prop> list = Package.GetInstance().prop_store;
		// Clearing first means each call rebuilds the list from scratch with new EquipElement
		// objects.
		allList.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            PropBin pb = Player.GetInstance().Bin_props[list[i].Id4excel];
            if (pb.Type != 2) {
                continue;
            }
            EquipElement element = new EquipElement(list[i]);
            element.b_hp 		= 	pb.Herohpbase;
            element.b_eatk 		= 	pb.Attackbase;
            element.b_edef 		= 	pb.Defensebase;
            element.b_ehp 		= 	pb.Healthbase;
            // Stats scale with level in integer steps of 1/15: level 3 with base 100 gives 300/15
            // = 20, and level 0 gives 0.
            element.hp 			= 	element.level * element.b_hp / 15;
            element.eatk 		= 	element.level * element.b_eatk / 15;
            element.edef 		= 	element.level * element.b_edef / 15;
            element.ehp 		= 	element.level * element.b_ehp / 15;
            element.type 		= 	pb.Body;
            element.quality 	= 	pb.Grade;
            // Quality 3 gives a minimum level of (3-1)*10 = 20.
            element.minlevel 	= 	(element.quality - 1) * 10;
            // A worn item (State > 0) is worn in the current group.
            element.states		=	list[i].State > 0 ? currentGroupID + "," : string.Empty;

            allList.Add(element);
        }
    }
	/// <summary>
	/// 熔炼装备
	/// </summary>
	/// <param name="id"> 装备ID</param>
    public void SmeltEquip(long id)
    {
        for (int i = 0; i < AllProp.Count; i++)
        {
            // Removes matching props from the package store only; allList keeps the item until the
            // next Refresh.
            if (AllProp[i].Id == id)
            {
                AllProp.RemoveAt(i);
            }
        }
    }
	/// <summary>
	/// 消费一个材料
	/// </summary>
	/// <param name="id"> 材料ID</param>
    public void ConsumeBook(long id)
    {
        for (int i = 0; i < AllProp.Count; i++)
        {
            if (AllProp[i].Id == id)
            {
                // Every prop with this ID loses one. Amount can drop below zero, and the entry is
                // not removed.
                AllProp[i].Amount -= 1;
            }
        }
    }
	/// <summary>
	/// 消费几个材料
	/// </summary>
	/// <param name="id"> 材料ID</param>
	/// <param name="amount"> 数量</param>
	public void ConsumeBook(long id,int amount)
    {
        for (int i = 0; i < AllProp.Count; i++)
        {
            if (AllProp[i].Id == id)
            {
                // Same as the single-item overload, but subtracts the given amount from each
                // matching prop.
                AllProp[i].Amount -= amount;
            }
        }
    }
	/// <summary>
	/// 重置一个装备的元素类型
	/// </summary>
	/// <param name="id"> 装备ID</param>
	/// <param name="element"> 新的元素字符串类型</param>
    public void ResetEquip(long id, string element)
    {
        for (int i = 0; i < allList.Count; i++)
        {
            if (allList[i].Id == id)
            {
                // The Element setter already copies the value into matching props, so the second
                // loop finds them updated.
                allList[i].Element = element;
            }
        }

        for (int i = 0; i < AllProp.Count; i++)
        {
            if (AllProp[i].Id == id)
            {
                AllProp[i].Element = element;
            }
        }
    }
	/// <summary>
	/// 重置某件装备的等级
	/// </summary>
	/// <param name="id"> 装备ID</param>
	/// <param name="level"> 装备等级</param>
    public void ResetEquip(long id, int level) 
	{
        for (int i = 0; i < allList.Count; i++)
        {
            if (allList[i].Id == id)
            {
                // The Level setter also syncs matching props and recomputes the element's stats
                // from level + 1.
                allList[i].Level = level;
            }
        }

        for (int i = 0; i < AllProp.Count; i++)
        {
            if (AllProp[i].Id == id)
            {
                AllProp[i].Level = level;
            }
        }
    }
	
	/// <summary>
	/// 获取或设置当前的装备组ID
	/// </summary>
    public int CurrentGroupID
    {
        get { return currentGroupID; }
        set { currentGroupID = value; }
    }
    /// <summary>
    /// 获取或设置当前的解锁装备数量
    /// </summary>
    public int UnlockedAmount
    {
        get { return unlockedAmount; }
        set { unlockedAmount = value; }
    }
    /// <summary>
    /// 获取或设置所有的装备列表
    /// </summary>
    public List<EquipElement> AllList
    {
        get { return allList; }
        set 
		{ 
			allList = value; 
			for (int i = 0; i < AllProp.Count; i++)
	        {
	            for (int j = 0; j < allList.Count; j++)
	            {
	                if (AllProp[i].Id == allList[j].Id)
	                {
	                }
	            }
	        }
		}
    }
	/// <summary>
    /// 获取或设置所有的装备列表持久性信息
    /// </summary>
    public List<Prop> AllProp
    {
        // A live view of the package store: changes made here change the player's props directly.
        get { return Package.GetInstance().prop_store; }
        set { Package.GetInstance().prop_store = value; }
    }
	
	/// <summary>
	/// 获取或设置装备栏信息
	/// </summary>
    public int[,] EquipGroup
    {
        get { return equipGroup; }
        set { equipGroup = value; }
    }
	
    private class EquipGroupElement//装备组类型
    {
        public EquipGroupElement(EquipData data) {
            for (int i = 0; i < 5; ++i)
            {
                for (int j = 0; j < 3; ++j)
                {
                    data.equipGroup[i, j] = -1;
                }
            }
        }

        /// <summary>
        /// Works on the singleton's table through the static field.
        /// </summary>
        public int this[int x, int y]
        {
            get { return EquipData.data.equipGroup[x, y]; }
            set { EquipData.data.equipGroup[x, y] = value; }
        }
    }
}
