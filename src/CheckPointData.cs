/*
 * Holds campaign progress for 36 stages, 6 areas of 6 places, in one lazily created shared
 * instance. InitData loads a progress cursor (area, place, enemy) and three per-stage counters. A
 * caller then picks a stage with CommonEnemy or HardEnemy and asks the matching Check or Win
 * method, which reads that pick. Per-stage lookups map a 1-based area and place to
 * 6*(area-1)+place-1, so area 2, place 3 is slot 8; values outside 1–6 index past the 36 slots and
 * throw. Separate fields remember a popup's mode, area, place and npc.
 */
using UnityEngine;

//副本数据
public class CheckPointData
{
    private static CheckPointData nativeData;

    //数据是否已经下载
	private bool save;
    //当前ID
	private int areaID;
	private int placeID;
	private int enemyID;
	
	//怪物的战斗完成比例
	private int[] hardRate;
	//已经被打败的怪数
	private int[] hardCompleteRate;
	//每个关卡已经刷新的次数
	private int[] haveRefreshNum;
	
	/// <summary>
	/// Written by both CommonEnemy and HardEnemy, so whichever ran last decides what the Check and
	/// Win methods test.
	/// </summary>
	private int currentAreaID;
	private int currentPlaceID;
	private int currentEnemyID;

    //记录斗将界面弹出的状态
    private bool saveState;
    private int saveArea;
    private int savePlace;
    private int saveNpc;
    private int saveMode=1;
    private int unlockNum;

	private CheckPointData()
	{
		save = false;
		areaID = 0;
		placeID = 0;
		enemyID = 0;
		
		hardRate = new int[36];
		hardCompleteRate = new int[36];
		haveRefreshNum = new int[36];
		
		for (int i = 0; i < 36; i++) 
		{
			//难度战斗完成比例初始为0
			hardRate[i] = 0;
			//挑战难度完成0
			hardCompleteRate[i] = 0;
			haveRefreshNum[i] = 0;
		}
		
	}
	
	// 实现单例模式
	public static CheckPointData getInstance()
	{
		if(nativeData == null)
		{
			nativeData = new CheckPointData();
		}
		return nativeData;
	}
	
	public bool Save
	{
		get
		{
			return save;
		}
	}
	
	public int AreaID
	{
		get
		{
			return areaID;
		}
	}
	
	public int PlaceID
	{
		get
		{
			return placeID;
		}
	}
	
	public int EnemyID
	{
		get
		{
			return enemyID;
		}
	}
	
	public int[] HardRate
	{
		get
		{
			return hardRate;
		}
	}
	
	public int[] HardCompleteRate
	{
		get
		{
			return hardCompleteRate;
		}
	}
	
	public int[] HaveRefreshNum
	{
		get
		{
			return haveRefreshNum;
		}
	}
	
	/// <summary>
	/// Keeps the passed arrays themselves, not copies, and is the only place that sets save to
	/// true.
	/// </summary>
	public void InitData(int areaID, int placeID, int enemyID, int[] hardRate, int[] hardCompleteRate,int[] lastRefreshNum)
	{
		this.areaID = areaID;
		this.placeID = placeID;
		this.enemyID = enemyID;
		
		this.hardRate = hardRate;
		this.hardCompleteRate = hardCompleteRate;
		haveRefreshNum = lastRefreshNum;
		
		save = true;
	}
	
	public void CommonEnemy(int aID, int pID, int eID)
	{
		currentAreaID = aID;
		currentPlaceID = pID;
		currentEnemyID = eID;
	}
	
	/// <summary>
	/// Only a win against the cursor's own enemy advances it. Enemies 1–4 step to the next enemy.
	/// Enemy 5 lifts the place's hard rate to at least 1, then moves on to the next place or the
	/// next area. After area 6, place 6 the cursor becomes 7/6/5 and false is returned.
	/// </summary>
	public bool CommonWin()
	{

		if (areaID == currentAreaID && placeID == currentPlaceID && enemyID == currentEnemyID)
		{
			if (enemyID < 5)
			{
				enemyID ++;
				return true;
			}
			else
			{
				if (hardRate[6 * (currentAreaID - 1) + currentPlaceID - 1] < 1)
				{
					hardRate[6 * (currentAreaID - 1) + currentPlaceID - 1] = 1;
				}
				// 进行到下一个ID
				if (placeID < 6)
				{
					placeID++;
					enemyID = 1;
					return true;
				}
				else if (areaID < 6)
				{
					areaID ++;
					placeID = 1;
					enemyID = 1;
					return true;
				}
				else
				{
					areaID ++;
					placeID = 6;
					enemyID = 5;
					return false;
				}
			}
		}
		else
		{
			return false;
		}
		
	}
	
	/// <summary>
	/// With the cursor at 2/3/1, pick 2/2/5 gives true and pick 2/3/1 gives false.
	/// </summary>
	public bool CommonCheck()
	{
		// 判断是否已经打过当前的自然难度
		if (currentAreaID < areaID || (currentAreaID == areaID && currentPlaceID < placeID) 
		    || (currentAreaID == areaID && currentPlaceID == placeID && currentEnemyID < enemyID))
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	public void HardEnemy(int aID, int pID, int eID)
	{
		currentAreaID = aID;
		currentPlaceID = pID;
		currentEnemyID = eID;
	}
	
	/// <summary>
	/// Rate 1, complete 0: a win makes them 2 and 1 and returns true. If ResetRate has dropped the
	/// rate to 1 while complete is 3, a win makes the rate 2 and returns false.
	/// </summary>
	public bool HardWin()
	{
		int id = 6 * (currentAreaID - 1) + currentPlaceID - 1;
		hardRate[id]++;
        if (hardRate[id] > hardCompleteRate[id])
        {
            hardCompleteRate[id]++;
            return true;
        }
        return false;
	}
	
	/// <summary>
	/// Enemy N opens once complete reaches N-5: complete 0 allows 1–5, and complete 2 allows up to
	/// 7.
	/// </summary>
	public bool HardCheck()
	{
		// 判断是否可以挑战当前的困难难度
        int id = 6 * (currentAreaID - 1) + currentPlaceID - 1;
        if(Define.DEBUG_LOG)
        {
            Debug.Log("---------------  hardCompleteRate[id]:" + hardCompleteRate[id] + " currentEnemyIDHard:" + currentEnemyID);
        }
		if (hardCompleteRate[id] + 5 >= currentEnemyID)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	// 复位当前难度为破
	public void ResetRate(int areaID, int placeID)
	{
		// Sets 1 outright, unlike CommonWin, which only raises the value to 1.
		hardRate[6 * (areaID - 1) + placeID - 1] = 1;
	}
	
	// 增加刷新次数
	public void AddHaveRefreshNum(int areaID, int placeID)
	{
		haveRefreshNum[6 * (areaID - 1) + placeID - 1]++;
	}


    /// <summary>
    /// Leaves saveNpc unchanged.
    /// </summary>
    public void SavePopState(int mode, int area, int place)
    {
        saveState = true;
        saveMode = mode;
        saveArea = area;
        savePlace = place;
    }

    public void SavePopState(int mode, int area, int place,int npc)
    {
        saveState = true;
        saveMode = mode;
        saveArea = area;
        savePlace = place;
        saveNpc = npc;
    }

    /// <summary>
    /// Keeps saveMode, which starts at 1.
    /// </summary>
    public void InitPopState()
    {
        saveState = false;
        saveArea = 0;
        savePlace = 0;
        saveNpc = 0;
    }

    public bool SaveState
    {
        get
        {
            return saveState;
        }
    }
    

    public int SaveArea
    {
        get
        {
            return saveArea;
        }
    }

    public int SavePlace
    {
        get
        {
            return savePlace;
        }
    }

    public int SaveNpc
    {
        get
        {
            return saveNpc;
        }
    }

    public int SaveMode
    {
        get
        {
            return saveMode;
        }
    }

    public int UnlockNum
    {
        get
        {
            return unlockNum;
        }
        set
        {
            unlockNum = value;
        }
    }

    public int GetHardModeRate(int area, int place)
    {
        return hardRate[6 * (area - 1) + place - 1];
    }
    public int GetHardModeCompleteRate(int area, int place)
    {
        return hardCompleteRate[6 * (area - 1) + place - 1];
    }
    public int GetHaveRefreshRate(int area, int place)
    {
        return haveRefreshNum[6 * (area - 1) + place - 1];
    }

    //获取当前进度
    public int GetCurrentPlaceRate()
    {
        // Not the slot formula: area 2, place 3 gives 15.
        return AreaID * 6 + PlaceID;
    }

}
