/*
 * Fills the item info panel opened by PackProp. It shows the name coloured by grade, a plain
 * description or weapon stat rows, and a sell price only for backpack items. Init stores the item
 * and kind first, and the three helpers then read them in turn.
 */
using UnityEngine;

public class PackPropInfo : MonoBehaviour
{
    public GameObject propName;
    public GameObject propPrice;
    public GameObject propPriceAll;
    public GameObject otherInfo;
    public GameObject weapInfo;
    /// <summary>
    /// Three stat rows filled from the top; weapPtyNum holds the matching value labels.
    /// </summary>
    public GameObject[] weapPty = new GameObject[3];
    public GameObject[] weapPtyNum = new GameObject[3];
    private PackProp.PropKind kind;
    private Prop prop;

    void Start()
    {

    }

    void Update()
    {

    }

    public void Init(Prop p, PackProp.PropKind kind)
    {
        prop = p;
        this.kind = kind;
        InitName();
        InitInfo();
        InitPrice();
    }

    private void InitName()
    {
        UILabel lbl = propName.GetComponent<UILabel>();
        // Grades 2 to 5 get their own colours; any other grade shows white.
        switch (prop.Grade)
        {
            case 2:
                lbl.color = new Color(34 / 255.0f, 172 / 255.0f,57/255.0f);
                break;
            case 3:
                lbl.color = new Color(0, 161 / 255.0f, 233 / 255.0f);
                break;
            case 4:
                lbl.color = new Color(146 / 255.0f, 7 / 255.0f, 131 / 255.0f);
                break;
            case 5:
                lbl.color = new Color(255 / 255.0f,100/255.0f,0);
                break;
            default:
                lbl.color = new Color(1, 1, 1);
                break;
        }
        // Type 2 items above level 1 show their level minus one, so Level 3 reads "Name + 2".
        if (prop.Type == 2 && prop.Level > 1)
        {
            lbl.text = prop.Name + " + " + (prop.Level - 1);
        }
        else
        {
            lbl.text = prop.Name;
        }
    }

    private void InitInfo()
    {
        // Items that are not type 2, and type 2 items with neither attack nor defence, show only
        // the Intro text.
        if (prop.Type != 2 || (prop.Type == 2 && prop.Att <= 0 && prop.Def <= 0))
        {
            weapInfo.SetActive(false);
            otherInfo.SetActive(true);
            otherInfo.GetComponent<UILabel>().text = prop.Intro;
        }
        else
        {
            weapInfo.SetActive(true);
            otherInfo.SetActive(false);
            int count = 0;
            // pty is read as 0 attack, 1 defence, 2 hp and 3 speed. count points at the next free
            // row, so present stats fill rows in order with no gaps.
            int[] pty = ITools.getWeaponAdd(prop);
            if (prop.Att > 0)
            {
                weapPty[count].GetComponent<UILabel>().text = "[卡牌攻击] +";
                weapPtyNum[count].GetComponent<UILabel>().text = pty[0] + "";
                count++;
            }
            if (prop.Def > 0)
            {
                weapPty[count].GetComponent<UILabel>().text = "[卡牌防御] +";
                weapPtyNum[count].GetComponent<UILabel>().text = pty[1] + "";
                count++;
            }
            if (prop.Hp > 0)
            {
                weapPty[count].GetComponent<UILabel>().text = "[卡牌生命] +";
                weapPtyNum[count].GetComponent<UILabel>().text = pty[2] + "";
                count++;
            }
            // Speed goes into the first free row, if any. Attack and defence alone put speed in
            // row 2; with all three stats present, speed is not shown.
            if (count < 3)
            {
                weapPty[count].GetComponent<UILabel>().text = "[英雄速度] +";
                weapPtyNum[count].GetComponent<UILabel>().text = pty[3] + "";
            }
        }
    }

    private void InitPrice()
    {
        // Only backpack items show a price, and type 2 items get theirs from
        // ITools.priceOfSellWeapon. Elsewhere the whole price group is hidden.
        if (kind == PackProp.PropKind.P_Package)
        {
            if (prop.Type == 2)
            {
                propPrice.GetComponent<UILabel>().text = ITools.priceOfSellWeapon(prop) + "";
            }
            else
            {
                propPrice.GetComponent<UILabel>().text = prop.Sellprice + "";
            }
        }
        else {
            propPriceAll.SetActive(false);
        }
    }
}
