/*
 * Runs the strengthening page for one MDataEquip. freshWeapon stores the item and fills its icon,
 * name, upgrade costs, the stock of its book prop and its current and next-level stat bonuses.
 * NormalStr, SuperStr and Close hand the chosen action back to the UpdateEquipSceneControl on
 * controler, and MergeBook opens a compose window for the book. Costs come from
 * ITools.getstrMoney, type 1 for gold and type 2 for vcoin.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpdateStrPage : MonoBehaviour
{
    public GameObject allcontroler;

    public GameObject equipscene;

    public GameObject systemdialogue;

    public GameObject selfdia;

    public GameObject controler;

    public GameObject weaponprop;

    public GameObject bookprop;

    public UILabel weaponlevel;

    public GameObject gold;

    public GameObject vcoin;

    public UILabel bookname;

    public UILabel bookamount;

    public List<GameObject> attrlist = new List<GameObject>();
    public List<GameObject> attrlistafter = new List<GameObject>();

    public List<GameObject> attrpagelist = new List<GameObject>();

    /// <summary>
    /// Set by freshWeapon and read by NormalStr, SuperStr and MergeBook, so freshWeapon must run
    /// first.
    /// </summary>
    public MDataEquip mequip;
	
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

    /// <summary>
    /// 初始化页面
    /// </summary>
    /// <param name="eq">Eq.</param>
    public void InitUI(MDataEquip eq)
    {
        freshWeapon(eq);
    }

    /// <summary>
    /// 关闭本页面
    /// </summary>
    private void Close()
    {
        controler.GetComponent<UpdateEquipSceneControl>().OnStrCancle();
    }

    /// <summary>
    /// 普通强化
    /// </summary>
    private void NormalStr() 
    {
        // Reads the count freshWeapon wrote into bookamount rather than the inventory, so the
        // check reflects the last refresh.
        if (bookamount.text.Equals("0"))
        {
            Dialog.ShowContinueDialog("强化卷轴不足", gameObject, selfdia);
        }
        else if (Player.GetInstance().Gold < ITools.getstrMoney(mequip, 1))
        {
            Dialog.ShowContinueDialog("铜钱不足", gameObject, selfdia);
        }
        else 
        {
            // Type 1 passes the gold cost and the book prop id; SuperStr instead passes type 2,
            // the vcoin cost and 0.
            controler.GetComponent<UpdateEquipSceneControl>().OnStrOk(1, ITools.getstrMoney(mequip, 1), ITools.getEquipStrPropId4excel(mequip));
        }
    }

    /// <summary>
    /// 超级强化 直接调用
    /// </summary>
    private void SuperStr() 
    {
        if (Player.GetInstance().Vcoin < ITools.getstrMoney(mequip, 2))
        {
            Dialog.ShowContinueDialog("元宝不足", gameObject, selfdia);
        }
        else
        {
            controler.GetComponent<UpdateEquipSceneControl>().OnStrOk(2, ITools.getstrMoney(mequip, 2), 0);
        }
    }

    /// <summary>
    /// 合成
    /// </summary>
    private void MergeBook() 
    {
        int tid = ITools.getEquipStrPropId4excel(mequip);//获取卷轴tid

        PropBin prop = Player.GetInstance().Bin_props[tid];

        // resid is computed with integer division: ids 36 to 39 give 1 and 40 to 43 give 2, and 44
        // gives (44 - 36) / 4 + 1 = 3.
        int id = prop.Id;
        // 根据图标来确定名称
        int resid = (id - 36) / 4 + 1;

        GameObject prefab = Resources.Load("Perfabs/BookComposeWindow") as GameObject;
        GameObject com = Instantiate(prefab) as GameObject;
        //修改层级关系
        Dialog.ShowCommonDialog(com, gameObject, selfdia);


        UpdateBookComposeWindow ubc = com.GetComponent<UpdateBookComposeWindow>();

        com.GetComponent<UpdateBookComposeWindow>().effectfont = controler.GetComponent<UpdateEquipSceneControl>().effectfont;

        ubc.InitWindow(resid);

        // These fields are assigned after InitWindow, so InitWindow runs before the window holds
        // its scene, dialog and target objects.
        ubc.scene = gameObject;
        ubc.MainFurnace = selfdia;
        ubc.SystemDialog = systemdialogue;
        ubc.systemWindow = systemdialogue;
        ubc.target = allcontroler;
    }
	
	#region fresh weapon

    public void freshMoney()
    {
        allcontroler.GetComponent<UpdateConfigSceneControl>().freshMoney();
    }
	
	public void freshWeapon(MDataEquip equip)
	{	
        mequip = equip;
		weaponprop.GetComponent<UISprite>().spriteName = "prop" + equip.Resource;
		int propid = ITools.getEquipStrPropId4excel(equip);

        // Level 1 shows the bare name; Level 3 shows the name followed by +2.
        weaponlevel.text = equip.Name + (equip.Level > 1 ? "+" + (equip.Level - 1) : string.Empty);
        ITools.setLabelGrade(weaponlevel, equip.Grade);

        gold.GetComponent<UILabel>().text = ITools.getstrMoney(equip, 1).ToString();
        vcoin.GetComponent<UILabel>().text = ITools.getstrMoney(equip, 2).ToString();

        //book

		
		PropBin bin = Player.GetInstance().Bin_props[propid];
        
		Prop prop = ITools.getPropByID(propid);
		
		// When getPropByID returns null the stock is shown as 0, and NormalStr then refuses.
		if(prop != null)
		{
			bookamount.text = prop.Amount.ToString();
		}
		else
		{
			bookamount.text = "0";
		}
		
        bookprop.GetComponent<UISprite>().spriteName = "prop" + bin.Resource;

        bookname.GetComponent<UILabel>().text = "【" + bin.Name + "】";

        ITools.setLabelGrade(bookname, bin.Grade);

        int[] attr1 = ITools.getEquipIncrease(equip);

        // Bonuses at the level after the current one, for the "after" column.
        int[] attr2 = ITools.getEquipIncrease(equip, equip.Level + 1);
	
		int cur = 0;
        int cur2 = 0;

        for (int i = 0; i < attr1.Length; i++)
		{
		    // Only nonzero bonuses are shown, packed into consecutive slots. For example, bonuses
		    // {5, 0, 3, 0} put +5 with the att word in slot 0 and +3 with hel in slot 1. attrlist
		    // and attrpagelist need one slot per nonzero bonus.
		    if(attr1[i] != 0)
			{
				string na = i == 0?"att":
							i == 1?"def":
							i == 2?"hel":
							i == 3?"speed":string.Empty;
		    	attrlist[cur].GetComponent<UILabel>().text = "+" + attr1[i].ToString();
				attrpagelist[cur].GetComponent<UISprite>().spriteName = "equip_ui_word" + na + "_01";
				cur++;
			}
		}

        for (int j = 0; j < attr2.Length; j++) 
        {
            // Fills attrlistafter in the same packed way but sets no page sprite.
            if (attr2[j] != 0) 
            {
                string na = j == 0 ? "att" : j == 1 ? "def" : j == 2 ? "hel" : j == 3 ? "speed" : string.Empty;
                attrlistafter[cur2].GetComponent<UILabel>().text = "+" + attr2[j].ToString();
                
                cur2++;
            }
        }
	}
	#endregion
}
