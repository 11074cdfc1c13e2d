/*
 * Holds the backpack as a single shared instance. prop_store has one entry per item record with
 * its total Amount. props is the display list rebuilt by SortPackage, which splits each entry into
 * stacks of at most Pile items. PackageNum counts unlocked pages of 12 slots. AddProp and SubProp
 * match entries by Id, while the lookups by Id4excel return the first entry that matches.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class Package
{
    private Package()
    {}
    /// <summary>
    /// Created once when the class is first used and returned by every GetInstance call.
    /// </summary>
    private static Package pack = new Package();

    /// <summary>
    /// 获得包裹的实例
    /// </summary>
    /// <returns></returns>
    public static Package GetInstance()
    {
        return pack;
    }

    private int packageNum;

    public int PackageNum
    {
        get { return packageNum; }
        set { packageNum = value; }
    }

    public List<Prop> prop_store = new List<Prop>();
    /// <summary>
    /// Derived from prop_store and cleared on each SortPackage; changes made here are not written
    /// back.
    /// </summary>
    public List<Prop> props = new List<Prop>();
    
    /// <summary>
    /// 对背包内的物品进行整理
    /// </summary>
    public void SortPackage() 
    {
        props.Clear();
        for (int i=0;i< GetInstance().prop_store.Count;i++)
        {
            // Records with a non-zero Unl or a positive State get no slot; getPackageNum skips the
            // same records, so both counts agree.
            if (GetInstance().prop_store[i].Unl != 0 || GetInstance().prop_store[i].State > 0)
                continue;
            int rest = GetInstance().prop_store[i].Amount;
            int pile = GetInstance().prop_store[i].Pile;
            // Each pass takes up to Pile items. For example, Amount 25 with Pile 10 yields slots
            // of 10, 10 and 5; an Amount of 0 yields none.
            while (rest>0)
            {
                int num = (rest >= pile) ? pile : rest;
                rest -= pile;
				Prop newProp = new Prop(GetInstance().prop_store[i]);
				newProp.Amount = num;
                GetInstance().props.Add(newProp);
            }
        }
        // Ordering comes from Prop's own comparison.
        props.Sort();
    }

    /// <summary>
    /// 获得背包中物品的个数
    /// </summary>
    /// <returns></returns>
    public int getPackageNum() 
    {
        int sum = 0;
        for (int i = 0; i < GetInstance().prop_store.Count; i++)
        {
            if (GetInstance().prop_store[i].Unl != 0 || GetInstance().prop_store[i].State > 0)
                continue;
            int rest = GetInstance().prop_store[i].Amount;
            int pile = GetInstance().prop_store[i].Pile;
            // Integer ceiling of Amount over Pile for a positive Amount: 25 with Pile 10 gives 24
            // / 10 + 1 = 3 slots.
            sum += (rest - 1) / pile + 1;
        }
        return sum;
    }

    public int getPackageNumLast()
    {
        int r = getPackageNum();
        // Free slots are pages times 12 minus used slots, clamped at zero. For example, 3 pages
        // with 30 used slots leave 6.
        int rest = packageNum * 12 - r;
        if (rest < 0) rest = 0;
        return rest;
    }

    public int GetProp4excelId(int excelId)
    {
        for (int i = 0; i < GetInstance().prop_store.Count; i++)
        {
            // Returns the Amount of the first record with this Id4excel, or 0 when there is none.
            if (GetInstance().prop_store.ElementAt(i).Id4excel == excelId)
                return GetInstance().prop_store.ElementAt(i).Amount;
        }
        return 0;
    }

    public Prop GetProp(int excelId)
    {
        for (int i = 0; i < GetInstance().prop_store.Count; i++)
        {
            if (GetInstance().prop_store.ElementAt(i).Id4excel == excelId)
                return GetInstance().prop_store.ElementAt(i);
        }
        return null;
    }

    public void AddProp(Prop p) 
    {
        int i = 0;
        for (;i< prop_store.Count;i++)
        {
            // Merges into the entry with the same Id. If none matches, the loop ends with i equal
            // to Count and the passed object itself is stored.
            if (p.Id == prop_store[i].Id)
            {
                prop_store[i].Amount += p.Amount;
                break;
            }
        }
        if (i == prop_store.Count)
            prop_store.Add(p);
    }

    public void SubProp(Prop p,int num) 
    {
        for (int i = 0; i < prop_store.Count;i++ )
        {
            if (p.Id == prop_store[i].Id)
            {
                // Removes the whole entry when num reaches or exceeds its Amount; an Id that is
                // not present changes nothing.
                if (prop_store[i].Amount > num)
                {
                    prop_store[i].Amount -= num;
                }
                else
                {
                    prop_store.RemoveAt(i);
                }
                break;
            }
        }
    }
    
    public Prop CreateBookProp(long id, SimpleJSON.JSONNode js) 
    {
        // Stores the parsed item first, then returns what ITools.getPropByID gives for id.
        AddProp(JsonTools.InitProp(js));
        Prop prop = ITools.getPropByID((int)id);
        return prop;
    }
}
