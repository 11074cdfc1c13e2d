/*
 * Drives the equipment screen. It rebuilds MDataEquip items from the package's Type 2 props, where
 * a State above zero marks an item worn in that slot. It shows player stats and three slot cells,
 * lets the player pick a replacement for slot operIndex from a sorted list, and handles
 * strengthening of the worn item. Each server call is a coroutine that POSTs and then reads the
 * shared HttpRespone.respone once the yield returns; on res 0 the local props are changed to
 * match. InitFresh runs the tutorial guide from Player.FreshLevel and is called after most panel
 * changes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class UpdateEquipSceneControl : MonoBehaviour {
    public GameObject allscene;
    public GameObject equipscene;
    public GameObject selfDia;
    public GameObject strpanel;

    public GameObject viplevel;
    public GameObject gold;
    public GameObject vcoin;

    public GameObject rolepic;
    public GameObject rolename;
    public GameObject rolespeed;
    public GameObject roleattack;
    public GameObject rolehealth;
    public GameObject roledefence;

    public GameObject equipname;
    public GameObject equipatt;
    public GameObject equipdef;
    public GameObject equiphealth;
    public GameObject equipdescription;

    public GameObject effectfont;

    public GameObject avagrid;
    public GameObject avapage;

    /// <summary>
    /// Rebuilt from the package in InitEquipUI and FrehUI. State 0 means not worn; 1 to 3 is the
    /// slot it is worn in.
    /// </summary>
    public List<MDataEquip> myequips = new List<MDataEquip>();
    public List<GameObject> equip3 = new List<GameObject>();
    /// <summary>
    /// Indexed by State - 1, so an item with State 2 is stored at selequips[1].
    /// </summary>
    public MDataEquip[] selequips = new MDataEquip[3];
    public List<GameObject> equipAttrList = new List<GameObject>();
    public List<GameObject> equipAttrImageList = new List<GameObject>();
    /// <summary>
    /// Cells currently shown in the replacement list. freshavaliablelist destroys and recreates
    /// them.
    /// </summary>
    public List<GameObject> availiableequips = new List<GameObject>();

    /// <summary>
    /// Slot number counted from 1, compared with Body when listing replacements and with State when
    /// finding the worn item.
    /// </summary>
    private int operIndex;
    /// <summary>
    /// Set by OnAvaliableEquipSelected. Cleared after a successful save or a cancel, and OnChangeOk
    /// treats null as a cancel.
    /// </summary>
    public MDataEquip chooseOne;
    /// <summary>
    /// Holds at most one guide instance; every guide step destroys the previous one before creating
    /// its own.
    /// </summary>
    private GameObject freshguard;
    public GameObject freshequip1;
    public GameObject freshequip2;
    public GameObject freshequip3;
    public GameObject freshequip4;
    public GameObject freshequip5;
    public GameObject freshequip6;
    public GameObject strmodule;

    public AudioClip success;
    public AudioClip selected;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Builds the whole screen: the equipment list, player stats, details of the slot 1 item, and
    /// the three slot cells with the first one selected.
    /// </summary>
    public void InitEquipUI()
    {
        myequips.Clear();

        rolepic.GetComponent<UISprite>().spriteName = "head"+Player.GetInstance().Face;

        foreach(Prop p in Package.GetInstance().prop_store)
        {
            if(p.Type == 2)
            {
                MDataEquip newEquip = new MDataEquip(p);
                myequips.Add(newEquip);
                if(newEquip.State > 0)
                {
                    // Turns the 1-based State into an array index; State 1 goes to selequips[0].
                    selequips[newEquip.State - 1] = newEquip;
                }
            }
        }

        freshPlayer();
        freshplayerequip();

        freshequipcell(selequips[0]);

        // Only i == 0 is marked selected and sets operIndex, so operIndex always ends as 1 here.
        for(int i = 0; i < 3; i++)
        {
            equip3[i].GetComponent<UpdateEquipCell>().InitEquip(selequips[i], i == 0 ? true : false);
            if(i == 0)
            {
                operIndex = i + 1;
            }
        }

        // Runs last so that the guide step works on the freshly built cells.
        InitFresh();
    }

    /// <summary>
    /// 刷新装备界面
    /// </summary>
    private void FrehUI(MDataEquip equip)
    {
        // Rebuilds the list just as InitEquipUI does, but re-initialises only the cell for equip's
        // slot and shows that item's details.
        myequips.Clear();
        foreach (Prop p in Package.GetInstance().prop_store)
        {
            if (p.Type == 2)
            {
                MDataEquip newEquip = new MDataEquip(p);
                myequips.Add(newEquip);
                if (newEquip.State > 0)
                {
                    selequips[newEquip.State - 1] = newEquip;
                }
            }
        }

        // Body counts from 1, so an item with Body 2 goes to equip3[1].
        equip3[equip.Body-1].GetComponent<UpdateEquipCell>().InitEquip(equip, true);

        freshPlayer();
        freshplayerequip();

        freshequipcell(equip);
    }

    /// <summary>
    /// index counts from 1. Cell i is filled with md and selected when i + 1 equals index; every
    /// other cell is deselected. operIndex is updated so that later change and strengthen actions
    /// apply to this slot.
    /// </summary>
    public void OnEquipSelected(int index, MDataEquip md)
    {
        for(int i = 0; i < equip3.Count; i++)
        {
            if(index == i + 1)
            {
                equip3[i].GetComponent<UpdateEquipCell>().InitEquip(md, true);
                operIndex = index;
            }
            else
            {
                equip3[i].GetComponent<UpdateEquipCell>().UpdateSelected(false);
            }
        }

        freshequipcell(md);
    }

    public void OnAvaliableEquipSelected(MDataEquip md)
    {
        foreach(GameObject cell in availiableequips)
        {
            // Compares by Id, so only the cell holding md is highlighted and stored in chooseOne.
            if(cell.GetComponent<UpdateEquipCell>().mequip != null && cell.GetComponent<UpdateEquipCell>().mequip.Id == md.Id)
            {
                chooseOne = md;
                cell.GetComponent<UpdateEquipCell>().UpdateSelected(true);
                NGUITools.PlaySound(selected, ITools.setSelfVol());
            }
            else
            {
                cell.GetComponent<UpdateEquipCell>().UpdateSelected(false);
            }
        }

        // Picking an entry saves it at once; there is no separate confirm step.
        OnChangeOk();
    }

    public void OnChangeClick() 
    {
        // Blocks input on the main screen while the replacement list is open.
        ITools.closeBoxCollider(allscene);
        ITools.closeBoxCollider(equipscene);

        avapage.SetActive(true);

        List<MDataEquip> avaliableList = new List<MDataEquip>();

        foreach (MDataEquip md in myequips)
        {
            // Lists only unworn items that belong to the current slot.
            if(md.Body == operIndex && md.State == 0)
            {
                avaliableList.Add(md);
            }
        }

        freshavaliablelist(avaliableList);

        InitFresh();
    }

    private void OnChangeOk()
    {
        if(chooseOne == null)
        {
            // With nothing chosen, the list just closes.
            OnChangeCancle();
        }
        else
        {
            StartCoroutine(AskForSaveSet());
        }
    }

    private IEnumerator AskForSaveSet()
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("id4equip", chooseOne.Id.ToString());
        // The response is read from the shared HttpRespone.respone after this yield. The chosen
        // item is sent as id4equip.
        yield return StartCoroutine(HttpRequest.POST(URL.URL_EQUIP_SET1, dic));
        JSONNode json = JSONNode.Parse(HttpRespone.respone.text);
        int res = int.Parse(json["body"]["res"].Value);
        if (res == 0)
        {
            equip3[chooseOne.Body - 1].GetComponent<UpdateEquipCell>().InitEquip(chooseOne, true);
            // Unequips whatever is worn in this slot first, then marks the chosen prop worn. In
            // the reverse order the first loop would reset the new item too, because its State
            // would already equal Body.
            foreach (Prop p in Package.GetInstance().prop_store)
            {
                if (p.Type == 2 && p.State == chooseOne.Body)
                {
                    p.State = 0;
                }
            }
            foreach (Prop p in Package.GetInstance().prop_store)
            {
                if (p.Type == 2 && p.Id == chooseOne.Id)
                {
                    p.State = p.Body;
                }
            }
            // Removes the current guide, then FrehUI rebuilds myequips from the updated props
            // before chooseOne is cleared.
            DestoryFresh();
            FrehUI(chooseOne);
            chooseOne = null;
            OnChangeCancle();
        }
        else
        {
              // Any non-zero res shows the disconnected-from-server dialog.
              Dialog.ShowContinueDialog("与服务器断开连接", equipscene, selfDia, true);
        }
    }

    private void OnChangeCancle()
    {
        // Input on the main screen is restored here only when FreshLevel is exactly 13.
        if (Player.GetInstance().FreshLevel == 13)
        {
            ITools.openBoxCollider(allscene);
            ITools.openBoxCollider(equipscene);
        }
        chooseOne = null;
        avapage.SetActive(false);

        InitFresh();
    }

    /// <summary>
    /// Finds the item worn in slot operIndex; if more than one matches, the last one wins. Nothing
    /// happens when the slot is empty.
    /// </summary>
    private void OnStrClick()
    {
        MDataEquip md = null;
        foreach(MDataEquip m in myequips)
        {
            if(m.State == operIndex)
            {
                md = m;
            }
        }

        if(md != null)
        {
            ITools.closeBoxCollider(allscene);
            ITools.closeBoxCollider(equipscene);

            strpanel.SetActive(true);
            strpanel.GetComponent<UpdateStrPage>().InitUI(md);

            InitFresh();
        }
        else{
            return;
        }
    }

    public void OnStrOk(int type,int consumeMoney,int propID4excel)
    {
        // Strengthens the first item found worn in slot operIndex. type is the payment kind sent
        // to the server and passed to ConsumeMoney.
        foreach (MDataEquip m in myequips)
        {
            if (m.State == operIndex)
            {
                StartCoroutine(AskForStrEquip(m,type,consumeMoney,propID4excel));
                break;
            }
        }
    }

    //consume 消耗道具
    private void ConsumeMoney(int type,int consume,int id4excel)
    {
        // type 1 takes Gold and type 2 takes Vcoin; any other type deducts no currency. It is
        // called only after the server returns res 0.
        if(type == 1)
        {
            Player.GetInstance().Gold -= consume;
        }
        else if (type == 2)
        {
            Player.GetInstance().Vcoin -= consume;
        }

        // A positive id4excel also uses up one of that prop.
        if (id4excel > 0)
        {
            ITools.getPropByID(id4excel).Amount -= 1;
        }
    }

    /// <summary>
    /// Raises the level on the MDataEquip and on its backing Prop, so a later rebuild from the
    /// package keeps the new level.
    /// </summary>
    private void AddLv(int lv,MDataEquip equip)
    {
        equip.Level += lv;

        ITools.getPropByID4prop(equip.Id).Level += lv;
        for(int i = 0; i < equip3.Count; i++)
        {
            MDataEquip de = equip3[i].GetComponent<UpdateEquipCell>().mequip;
            // Gives the slot cell with the same Body this equip instance, so the cell shows the
            // updated level.
            if(de != null && de.Body == equip.Body)
            {
                equip3[i].GetComponent<UpdateEquipCell>().mequip = equip;
            }
        }
    }

    private IEnumerator AskForStrEquip(MDataEquip mequip,int type,int consume ,int id4excel )
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("id", mequip.Id.ToString());
        dic.Add("pay", type.ToString());
        yield return StartCoroutine(HttpRequest.POST(URL.URL_EQUIP_STRENGTH1, dic));
        JSONNode json = JSONNode.Parse(HttpRespone.respone.text);
        int res = int.Parse(json["body"]["res"].Value);
        if (res == 0)
        {
            ConsumeMoney(type,consume,id4excel);
            int lvup = int.Parse(json["body"]["lvup"].Value);
            AddLv(lvup, mequip);
            // Spawns the strengthen particle effect under this object at a fixed local position.
            GameObject starPar = Resources.Load("Perfabs/particleother/zhbqh") as GameObject;
            GameObject starParObj = Instantiate(starPar)as GameObject;

            starParObj.transform.parent = gameObject.transform;
            starParObj.transform.localScale = new Vector3(1, 1, 1);
            starParObj.transform.localPosition = new Vector3(-200, 40, -100);

            // Blocks the strengthen panel for 1.4 seconds while the effect plays; it is reopened
            // only when FreshLevel is 13.
            ITools.closeBoxCollider(strpanel);
            yield return new WaitForSeconds(1.4f);

            if (Player.GetInstance().FreshLevel == 13)
            {
                ITools.openBoxCollider(strpanel);
            }
            NGUITools.PlaySound(success, ITools.setSelfVol());

            // A gain of one level uses effect preset 9. Any other gain builds a sprite list that
            // ends with the level count, so lvup 3 ends with FontImage3.
            if (lvup == 1)
            {
                effectfont.SetActive(true);
                effectfont.GetComponent<effectfont>().init_effectfont(9);
            }
            else
            {
                List<string> name = new List<string>();
                name.Add("FontImage26");
                name.Add("FontImage20");
                name.Add("FontImage15");
                name.Add("FontImage21");
                name.Add("FontImage0");
                name.Add("FontImage" + lvup);
                effectfont.SetActive(true);
                effectfont.GetComponent<effectfont>().init_effectfont(name);
            }

            // Finishing the strengthen step of the guide moves level 401 to 5. InitFresh then
            // shows step 5 and stores 501.
            if(Player.GetInstance().FreshLevel == 401)
            {
                Player.GetInstance().FreshLevel = 5;
                InitFresh();
            }

            freshPlayer();
            freshplayerequip();
            freshequipcell(mequip);

            strpanel.GetComponent<UpdateStrPage>().InitUI(mequip);
        }
        else if (res == 5)
        {
              Dialog.ShowContinueDialog("道具不足", equipscene, selfDia);
        }
        else if (res == 6)
        {
              Dialog.ShowContinueDialog("金钱不足", equipscene, selfDia);
        }
        else
        {
              Dialog.ShowContinueDialog("与服务器断开连接", equipscene, selfDia, true);
        }
    }

    public void OnStrCancle()
    {
        // Same rule as OnChangeCancle: input is restored only at FreshLevel 13, and the guide runs
        // again after the panel closes.
        if (Player.GetInstance().FreshLevel == 13)
        {
            ITools.openBoxCollider(allscene);
            ITools.openBoxCollider(equipscene);
        }
        strpanel.SetActive(false);

        InitFresh();
    }

    private void freshPlayer()
    {
        // The VIP sprite name is built from the level, so level 2 gives vip_num_2.
        viplevel.GetComponent<UISprite>().spriteName = "vip_num_" + Player.GetInstance().Vip_level;
        rolename.GetComponent<UILabel>().text = Player.GetInstance().Name;
        gold.GetComponent<UILabel>().text = Player.GetInstance().Gold.ToString();
        vcoin.GetComponent<UILabel>().text = Player.GetInstance().Vcoin.ToString();
    }

    /// <summary>
    /// Sorts higher Grade first and breaks ties with higher Id first; it returns 0 only when both
    /// are equal. A Grade 3 item comes before a Grade 2 item, and in the same grade Id 20 comes
    /// before Id 10.
    /// </summary>
    private class SortEquip : IComparer<MDataEquip>
    {
        public int Compare(MDataEquip x, MDataEquip y)
        {
            int re = 0;
            if (x.Grade > y.Grade)
            {
                re = -1;
            }
            else if (x.Grade < y.Grade)
            {
                re = 1;
            }
            else if (x.Grade == y.Grade)
            {
                if (x.Id > y.Id)
                {
                    re = -1;
                }
                else if (x.Id < y.Id)
                {
                    re = 1;
                }
            }
            return re;

        }
    }

    /// <summary>
    /// Adds up the bonuses of every worn item. The four totals go to the attack, defence, health
    /// and speed labels in that order, so getEquipIncrease must return at least four values.
    /// </summary>
    private void freshplayerequip()
    {
        int[] totalAttr = new int[4];
        foreach(MDataEquip m in myequips)
        {
            if(m.State > 0)
            {
                int[] equipAttr = ITools.getEquipIncrease(m);
                for (int i = 0; i < totalAttr.Length; i++)
                {
                    totalAttr[i] += equipAttr[i];
                }
            }
        }

        roleattack.GetComponent<UILabel>().text = "+"+totalAttr[0];
        roledefence.GetComponent<UILabel>().text = "+" + totalAttr[1];
        rolehealth.GetComponent<UILabel>().text = "+" + totalAttr[2];
        rolespeed.GetComponent<UILabel>().text = "+" + totalAttr[3];
    }

    private void freshequipcell(MDataEquip eq)
    {
        if(eq != null)
        {
            // A level above 1 adds a plus suffix of Level - 1, so Level 3 shows "Name +2" and
            // Level 1 shows only the name.
            equipname.GetComponent<UILabel>().text = eq.Name + (eq.Level > 1?" +"+(eq.Level-1):string.Empty);
            ITools.setLabelGrade(equipname.GetComponent<UILabel>(), eq.Grade);
            int[] equipAttr = new int[4];
            equipAttr = ITools.getEquipIncrease(eq);
            equipdescription.GetComponent<UILabel>().text = eq.Intro;

            int attrcount = 0;
            // Non-zero attributes are packed into consecutive label slots. If only defence and
            // speed are non-zero, slot 0 shows def and slot 1 shows speed.
            for(int i = 0; i < equipAttr.Length; i++)
            {
                if(equipAttr[i] != 0)
                {
                    string attr = i == 0 ? "att" : i == 1 ? "def" : i == 2 ? "hel" : i == 3 ? "speed" : string.Empty;
                    equipAttrList[attrcount].GetComponent<UILabel>().text = "+"+equipAttr[i].ToString();
                    equipAttrImageList[attrcount].GetComponent<UISprite>().spriteName = "equip_ui_word" + attr + "_01";
                    attrcount++;
                }
            }
            // Clears every slot after the last one used, up to the shorter of the two lists.
            for(int i = attrcount; i < equipAttrList.Count && i < equipAttrImageList.Count; i++)
            {
                equipAttrList[i].GetComponent<UILabel>().text = string.Empty;
                equipAttrImageList[i].GetComponent<UISprite>().spriteName = string.Empty;
            }
        }
        else
        {
            // With no item, the name, the separate att, def and health labels, and the description
            // are cleared.
            equipname.GetComponent<UILabel>().text = string.Empty;
            equipatt.GetComponent<UILabel>().text = string.Empty;
            equipdef.GetComponent<UILabel>().text = string.Empty;
            equiphealth.GetComponent<UILabel>().text = string.Empty;
            equipdescription.GetComponent<UILabel>().text = string.Empty;
        }
    }

    /// <summary>
    /// Replaces the replacement list: it destroys the old cells, sorts the items with SortEquip,
    /// and creates one cell per item under avagrid, passing this object so the cell can call back.
    /// </summary>
    private void freshavaliablelist(List<MDataEquip> avaliableList)
    {
        foreach(GameObject cell in availiableequips)
        {
            Destroy(cell);
        }
        availiableequips.Clear();

        avaliableList.Sort(new SortEquip());

        for(int i = 0; i < avaliableList.Count; i++)
        {
            GameObject equipSelectCell = Resources.Load("Perfabs/equipselectcell")as GameObject;
            GameObject equipSelectObj = Instantiate(equipSelectCell) as GameObject;

            equipSelectObj.transform.parent = avagrid.transform;
            equipSelectObj.GetComponent<UpdateEquipCell>().InitEquip(avaliableList[i], false,gameObject);
            equipSelectObj.transform.localPosition = new Vector3(0, 0, 0);
            equipSelectObj.transform.localScale = new Vector3(1, 1, 1);
            availiableequips.Add(equipSelectObj);
        }

        // Asks the grid to lay out the new cells again.
        avagrid.GetComponent<UIGrid>().repositionNow = true;
    }

    private void DestoryFresh()
    {
        if(freshguard != null)
        {
            Destroy(freshguard);
            freshguard = null;
        }
    }

    /// <summary>
    /// Steps through the guide. freshLevel is read once, so even though a step writes a new
    /// FreshLevel, only the step that matches the level at entry runs; the next call moves on. The
    /// order is 3 to 301 to 4 to 401; 401 waits for a successful strengthen to set 5, then 5 to 501
    /// to 502. Each step points the guide at a different target.
    /// </summary>
    private void InitFresh()
    {
        int freshLevel = Player.GetInstance().FreshLevel;
        GameObject fresh = Resources.Load("Perfabs/FreshGuard") as GameObject;

        // Levels from 300 up and level 3 block the main screen and the strengthen panel. Levels 4
        // and 5 do not.
        if (freshLevel >= 300 || freshLevel == 3)
        {
            ITools.closeBoxCollider(allscene);
            ITools.closeBoxCollider(strpanel);
        }

        if (freshLevel == 3)
        {
            freshguard = Instantiate(fresh) as GameObject;
            freshguard.transform.parent = selfDia.transform;
            freshguard.transform.localPosition = new Vector3(0, 0, -30);
            freshguard.transform.localScale = new Vector3(1, 1, 1);
            freshguard.name = "FreshGuard";
            freshguard.GetComponent<UpdateFreshButton>().InitFreshPageData(1, freshequip1, gameObject, true);
            Player.GetInstance().FreshLevel = 301;
        }

        if (freshLevel == 301)
        {
            ITools.closeBoxCollider(avapage);
            // Leaves only the first replacement cell clickable, so step 301 relies on the list
            // holding at least one cell.
            ITools.openBoxCollider(availiableequips[0]);
            if (freshguard != null)
            {
                Destroy(freshguard);
                freshguard = null;
            }
            freshguard = Instantiate(fresh) as GameObject;
            freshguard.transform.parent = selfDia.transform;
            freshguard.transform.localPosition = new Vector3(0, 0, -30);
            freshguard.transform.localScale = new Vector3(1, 1, 1);
            freshguard.name = "FreshGuard";
            freshguard.GetComponent<UpdateFreshButton>().InitFreshPageData(1, freshequip2, gameObject, true);
            Player.GetInstance().FreshLevel = 4;
        }

        if (freshLevel == 4)
        {
            if (freshguard != null)
            {
                Destroy(freshguard);
                freshguard = null;
            }
            freshguard = Instantiate(fresh) as GameObject;
            freshguard.transform.parent = selfDia.transform;
            freshguard.transform.localPosition = new Vector3(0, 0, -30);
            freshguard.transform.localScale = new Vector3(1, 1, 1);
            freshguard.name = "FreshGuard";
            freshguard.GetComponent<UpdateFreshButton>().InitFreshPageData(1, freshequip3, gameObject, true);
            Player.GetInstance().FreshLevel = 401;
        }

        if (freshLevel == 401)
        {
            if (freshguard != null)
            {
                Destroy(freshguard);
                freshguard = null;
            }
            freshguard = Instantiate(fresh) as GameObject;
            freshguard.transform.parent = selfDia.transform;
            freshguard.transform.localPosition = new Vector3(0, 0, -30);
            freshguard.transform.localScale = new Vector3(1, 1, 1);
            freshguard.name = "FreshGuard";
            freshguard.GetComponent<UpdateFreshButton>().InitFreshPageData(1, strmodule, gameObject, true);
            // Step 401 does not advance FreshLevel itself; it enables freshequip4 and waits for
            // AskForStrEquip to move it on.
            ITools.openBoxCollider(freshequip4);
        }

        if (freshLevel == 5)
        {
            if (freshguard != null)
            {
                Destroy(freshguard);
                freshguard = null;
            }
            freshguard = Instantiate(fresh) as GameObject;
            freshguard.transform.parent = selfDia.transform;
            freshguard.transform.localPosition = new Vector3(0, 0, -30);
            freshguard.transform.localScale = new Vector3(1, 1, 1);
            freshguard.name = "FreshGuard";
            freshguard.GetComponent<UpdateFreshButton>().InitFreshPageData(1, freshequip5, gameObject, true);
            Player.GetInstance().FreshLevel = 501;
        }

        if (freshLevel == 501)
        {
            if(freshguard != null)
            {
                Destroy(freshguard);
                freshguard = null;
            }
            freshguard = Instantiate(fresh) as GameObject;
            freshguard.transform.parent = selfDia.transform;
            freshguard.transform.localPosition = new Vector3(0, 0, -30);
            freshguard.transform.localScale = new Vector3(1, 1, 1);
            freshguard.name = "FreshGuard";
            freshguard.GetComponent<UpdateFreshButton>().InitFreshPageData(1, freshequip6, gameObject, true);
            Player.GetInstance().FreshLevel = 502;
        }
    }
}
