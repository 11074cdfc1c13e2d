/*
 * Describes one equipment item for display, and pushes element and level changes straight back
 * into the matching props in Package.prop_store by instance ID.
 */
using UnityEngine;

public class EquipElement
{
    private long id;
    private int pathid;

    public int level;
    public int minlevel;

    public int hp;
    public int eatk;
    public int edef;
    public int ehp;
    public int state;//装备位1.装备2.未曾装备

    public int type;     // 0 treasure; 1 armor; 2 weapon.
    public int quality;

    public string states;
    string element;

    public int b_hp;
    public int b_eatk;
    public int b_edef;
    public int b_ehp;

    public EquipElement() {
        id = -1;
        pathid = -1;
        level = 0;
        minlevel = 0;

        hp = 0;
        eatk = 0;
        edef = 0;
        ehp = 0;

        state = 0;
        type = 0;
        quality = 0;

        element = string.Empty;
    }

    /// <summary>
    /// Copies only the IDs, level and element. Stats, bases, type, quality and states stay at their
    /// defaults until EquipData fills them in.
    /// </summary>
    public EquipElement(Prop p) {
        id = p.Id;
        pathid = p.Id4excel;
        level = p.Level;
        element = p.Element;
    }
    public string Element
    {
        get { return element; }
        set {
			element = value;
            // Every prop with the same ID gets the new element.
            foreach (Prop p in Package.GetInstance().prop_store)
            {
                if (p.Id == id)
                {
                    p.Element = value;
                }
            }
        }
    }

    public long Id
    {
        get { return id; }
        set
        {
            id = value;
            // A negative ID clears both IDs to -1, which marks no item.
            if (id < 0)
            {
                id = -1;
                pathid = -1;
            }
        }
    }

    public int Pathid
    {
        get { return pathid; }
        set
        {
            pathid = value;
            if (pathid < 0)
            {
                pathid = -1;
                id = -1;
            }
        }
    }

    public int Level
    {
        get { return level; }
        set
        {
            level = value;
            foreach (Prop p in Package.GetInstance().prop_store)
            {
                if (p.Id == id)
                {
                    p.Level = level;
                }
            }
            // Uses level + 1: level 2 with base 150 gives 3*150/15 = 30. The base values must be
            // set before Level, or the stats come out as 0.
            hp = (level + 1) * b_hp / 15;
            eatk = (level + 1) * b_eatk / 15;
            edef = (level + 1) * b_edef / 15;
            ehp = (level + 1) * b_ehp / 15;

        }
    }


}
