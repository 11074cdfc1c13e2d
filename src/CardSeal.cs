/*
 * Drives a three-slot sealing panel in which each slot holds a fragment prop that is sealed step
 * by step and then exchanged for a card. The active slot number lives in select, and init_card
 * redraws the panel for that slot from the slot's prop, reading its star count and remaining-step
 * counter Le5lo. Each server action (placing a prop, stopping, sealing, quick sealing, receiving
 * the card) posts the prop id and slot number, then reads the shared HttpRespone after the request
 * coroutine finishes. On a "0" result it patches the local package through updatejflist and
 * redraws with init_card. Every redraw also calls init_help, which advances a step-by-step
 * new-player guide while FreshLevel is 7 to 9.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using SimpleJSON;

public class CardSeal : MonoBehaviour
{
    public GameObject All_main;

    public GameObject jf_main;

    public GameObject jf_logic;

    public GameObject name;

    public GameObject star1;

    public GameObject star2;

    public GameObject star3;

    public GameObject star4;

    public GameObject star5;

    public GameObject wx;



    public GameObject jd;

    /// <summary>
    /// Prop in the slot last drawn by init_card, taken from ITools.getSealPropFromCao; null when
    /// that slot is empty.
    /// </summary>
    private Prop jfprop;

    
    /// <summary>
    /// Active slot, kept between 1 and 3 by buttonright and buttonlift, and sent as the slot number
    /// in every request below.
    /// </summary>
    private int select;

    public GameObject dian1;

    public GameObject dian2;


    public GameObject dian3;

    public GameObject ScrollView;

    public GameObject MainFurnace;

    public GameObject SystemDialog;

    public GameObject button1;
    public GameObject button2;
    public GameObject button3;
    public GameObject button4;

    public GameObject button7;
    public GameObject button72;
    public GameObject button73;
    
    public GameObject tx7;
    public GameObject tx72;
    public GameObject tx73;

    public GameObject kslab;
    public GameObject kskuang;
    public GameObject ksyuanbao;

    public GameObject BTFont;

    public GameObject cardget;
    /// <summary>
    /// Guide overlay built by init_help. Guide step 1 destroys it, and because the check below uses
    /// Unity's null comparison, the next init_help call builds a new one.
    /// </summary>
    GameObject helpobj;
    public GameObject helpcard;
    public GameObject helpcardpos;
    public AudioClip soundS;
    public AudioClip soundE;


    public bool isbuttondown;//是否可以点击按钮
    public GameObject help; //引导页
    public int helpindex; //引导页
    public GameObject helpdailogbutton; //引导页


    public GameObject mainhelp;

    public GameObject effectfont;

    private GameObject ronghe;
    /// <summary>
    /// The single slot particle effect kept alive; each PlayRonghe method destroys it before
    /// spawning a new one, so effects never pile up.
    /// </summary>
    private GameObject LiZiOpen;





    void Start()
    {
       
        // The panel opens on the first slot.
        select = 1;

    }

    /// <summary>
    /// Builds a four-step guide page under help, with arrow directions, positions and text per
    /// step, and links it to jf_logic. It then runs the next step of the collider-based guide on
    /// jf_logic's CardSeal.
    /// </summary>
    void openhelp()
    {
        GameObject a = InitPerfab.Initprefab(help, "guideinfopage");
        a.GetComponent<GuideInfoPage>().jf_main = jf_logic;
        GuideInfoPage b = a.GetComponent<GuideInfoPage>();
        GameObject jf_logic2 = help;
        List<GuideInfoPage.guide> list = new List<GuideInfoPage.guide>();
        list.Add(new GuideInfoPage.guide(GuideInfo.Direct.Down, new Vector3(-220f, 120f, -2f), Strings.CardManager_Seal1, 8));
        list.Add(new GuideInfoPage.guide(GuideInfo.Direct.Right, new Vector3(150f, 180f, -2f), Strings.CardManager_Seal2, 8));
        list.Add(new GuideInfoPage.guide(GuideInfo.Direct.Down, new Vector3(140f, -80f, -2f), Strings.CardManager_Seal3, 11));
        list.Add(new GuideInfoPage.guide(GuideInfo.Direct.Right, new Vector3(80f, -170f, -2f), Strings.CardManager_Seal4, 8));
        b.Init(jf_logic2, list);
        this.jf_logic.GetComponent<CardSeal>().init_help();
    }

    public void init_help()
    {
        // The guide runs only for FreshLevel 7, 8 or 9. Steps 4, 5 and 7 raise FreshLevel to 8, 9
        // and 10, and 10 ends the guide for good.
        if (Player.GetInstance().FreshLevel > 6 && Player.GetInstance().FreshLevel < 10)
        {
            if (this.helpobj == null)
            {
                GameObject m = Resources.Load("Perfabs/FreshGuard") as GameObject;
                this.helpobj = (UnityEngine.Object.Instantiate(m) as GameObject);
                this.helpobj.transform.parent = this.jf_main.transform;
                this.helpobj.transform.localPosition = new Vector3(0f, 0f, -150f);
                this.helpobj.transform.localScale = new Vector3(1f, 1f, 1f);
                this.helpobj.name = "help";
                // The starting step depends on the level only while helpindex is still 0: level 7
                // starts at step 0, level 8 at step 4, level 9 at step 5. So a player who left
                // mid-guide resumes at the step that last raised the level.
                if (Player.GetInstance().FreshLevel == 7 && this.helpindex == 0)
                {
                    this.helpindex = 0;
                }
                if (Player.GetInstance().FreshLevel == 8 && this.helpindex == 0)
                {
                    this.helpindex = 4;
                }
                if (Player.GetInstance().FreshLevel == 9 && this.helpindex == 0)
                {
                    this.helpindex = 5;
                }
            }
            // Each call performs one step and then increments helpindex. Most steps turn off
            // colliders on All_main and jf_main, turn on only the target's collider, and point the
            // overlay at that target. This leaves the highlighted control as the only thing the
            // player can press.
            switch (this.helpindex)
            {
                case 0:
                    ITools.closeBoxCollider(this.All_main);
                    ITools.closeBoxCollider(this.jf_main);
                    ITools.openBoxCollider(this.helpdailogbutton);
                    this.helpobj.GetComponent<UpdateFreshButton>().InitFreshPageData(1, this.helpdailogbutton, this.jf_main, false);
                    this.helpindex++;
                    break;
                case 1:
                    ITools.closeBoxCollider(this.All_main);
                    ITools.closeBoxCollider(this.jf_main);

                    // Step 1 removes the overlay without highlighting anything, so the player is
                    // free to act until the next init_card or selection call runs step 2.
                    if(this.helpobj)
                        GameObject.Destroy(this.helpobj);

                    this.helpindex++;
                    break;
                case 2:
                    ITools.closeBoxCollider(this.All_main);
                    ITools.closeBoxCollider(this.jf_main);
                    ITools.openBoxCollider(this.button7);
                    this.helpobj.GetComponent<UpdateFreshButton>().InitFreshPageData(1, this.button7, this.jf_main, false);
                    this.helpindex++;
                    break;
                case 3:
                    // Step 3 does nothing and does not advance until helpcard is set, so it
                    // repeats on later calls until the card to point at exists.
                    if (this.helpcard != null)
                    {
                        ITools.closeBoxCollider(this.All_main);
                        ITools.closeBoxCollider(this.jf_main);
                        ITools.closeBoxCollider(this.ScrollView);
                        ITools.openBoxCollider(this.helpcard);
                        this.helpobj.GetComponent<UpdateFreshButton>().InitFreshPageData(1, this.helpcardpos, this.jf_main, false);
                        this.helpindex++;
                    }
                    break;
                case 4:
                    ITools.closeBoxCollider(this.All_main);
                    ITools.closeBoxCollider(this.jf_main);
                    ITools.openBoxCollider(this.ScrollView);
                    ITools.openBoxCollider(this.button1);
                    this.helpobj.GetComponent<UpdateFreshButton>().InitFreshPageData(1, this.button1, this.jf_main, false);
                    Player.GetInstance().FreshLevel = 8;
                    this.helpindex++;
                    break;
                case 5:
                    // Forces the finished-slot layout (only button4 visible, price hidden),
                    // whatever the slot's real progress, so the guide can point at button4.
                    this.button1.SetActive(false);
                    this.button2.SetActive(false);
                    this.button3.SetActive(false);
                    this.kslab.SetActive(false);
                    this.kskuang.SetActive(false);
                    this.ksyuanbao.SetActive(false);
                    this.button4.SetActive(true);
                    ITools.closeBoxCollider(this.All_main);
                    ITools.closeBoxCollider(this.jf_main);
                    ITools.openBoxCollider(this.button4);
                    this.helpobj.GetComponent<UpdateFreshButton>().InitFreshPageData(1, this.button4, this.jf_main, false);
                    Player.GetInstance().FreshLevel = 9;
                    this.helpindex++;
                    break;
                case 6:
                    ITools.closeBoxCollider(this.All_main);
                    ITools.closeBoxCollider(this.jf_main);
                    ITools.openBoxCollider(this.cardget);
                    this.helpobj.GetComponent<UpdateFreshButton>().InitFreshPageData(1, this.cardget, this.jf_main, false);
                    this.helpindex++;
                    break;
                case 7:
                    ITools.closeBoxCollider(this.All_main);
                    ITools.closeBoxCollider(this.jf_main);
                    // The last step points at the detail button of the UpdateConfigSceneControl on
                    // All_main. Setting FreshLevel to 10 makes the range check above fail, so the
                    // guide stops.
                    ITools.openBoxCollider(this.All_main.GetComponent<UpdateConfigSceneControl>().detailbut);
                    this.helpobj.GetComponent<UpdateFreshButton>().InitFreshPageData(1, this.All_main.GetComponent<UpdateConfigSceneControl>().detailbut, this.jf_main, false);
                    Player.GetInstance().FreshLevel = 10;
                    this.helpindex++;                                   
                    break;
            }
        }
    }

    /// <summary>
    /// Redraws the panel for slot i (1 to 3). It resets dots, title sprite, per-slot button and
    /// stars to a default, then fills them from the slot's prop. Finally it refreshes money and
    /// advances the guide, so each action that ends in init_card also moves the guide one step.
    /// </summary>
    public void init_card(int i)
    {
        // Re-enables this panel's colliders and clicks, which the guide or the scroll list may
        // have turned off.
        ITools.openBoxCollider(this.gameObject);
        this.isbuttondown = true;
        dian1.SetActive(false);
        dian2.SetActive(false);
        dian3.SetActive(false);
        // Slot number picks the page dot, the title sprite and the one of
        // button7/button72/button73 that is shown; other values leave all three dots off.
        switch (i)
        {
            case 1:
                {
                    this.dian1.SetActive(true);
                    this.BTFont.GetComponent<UISprite>().spriteName = "Furnace_jf_Sprite_04";
                    this.button7.SetActive(true);
                    this.button72.SetActive(false);
                    this.button73.SetActive(false);
                    break;
                }
            case 2:
                {
                    this.BTFont.GetComponent<UISprite>().spriteName = "Furnace_jf_Sprite_12";
                    this.button7.SetActive(false);
                    this.button72.SetActive(true);
                    this.button73.SetActive(false);
                    this.dian2.SetActive(true);
                    break;
                }
            case 3:
                {
                    this.dian3.SetActive(true);
                    this.BTFont.GetComponent<UISprite>().spriteName = "Furnace_jf_Sprite_13";
                    this.button7.SetActive(false);
                    this.button72.SetActive(false);
                    this.button73.SetActive(true);
                    break;
                }
        }

        this.star1.SetActive(false);
        this.star2.SetActive(false);
        this.star3.SetActive(false);
        this.star4.SetActive(false);
        this.star5.SetActive(false);
        // Default layout for an unfinished or empty slot: the three action buttons and the
        // quick-seal price shown, the receive-state button4 hidden.
        button1.SetActive(true);
        button2.SetActive(true);
        button3.SetActive(true);
        this.kslab.SetActive(true);
        this.kskuang.SetActive(true);
        this.ksyuanbao.SetActive(true);
        // Quick-seal price shown on the panel; the same Bin_prices entry is quoted in quickSeal
        // and charged in quickSeals.
        this.kslab.GetComponent<UILabel>().text = "" + Player.GetInstance().Bin_prices[19].Price;
        button4.SetActive(false);
        this.jfprop = ITools.getSealPropFromCao(i);

        this.tx7.SetActive(false);
        this.tx72.SetActive(false);
        this.tx73.SetActive(false);
        if (this.jfprop != null)
        {
            this.name.GetComponent<UILabel>().text = this.jfprop.Name;
            this.wx.SetActive(true);
            // Element icon sprite name is built by appending the card's Element value to the
            // prefix; Somedata indexes the card table entry for this fragment.
            this.wx.GetComponent<UISprite>().spriteName = "card_sm_five" + Player.GetInstance().Bin_cards[this.jfprop.Somedata].Element;
            // Le5lo of 0 means no sealing steps remain, so the action buttons are swapped for
            // button4.
            if (this.jfprop.Le5lo == 0)
            {
                button1.SetActive(false);
                button2.SetActive(false);
                button3.SetActive(false);
                this.kslab.SetActive(false);
                this.kskuang.SetActive(false);
                this.ksyuanbao.SetActive(false);
                button4.SetActive(true);
            }
            // Progress text is total steps minus remaining Le5lo over total. The total depends on
            // star count: 1 for one or two stars, 2 for three, 4 for four, 6 for five. Example: a
            // three-star card with Le5lo 1 shows "1/ 2". Other star values leave jd unchanged from
            // its last text.
            switch (Player.GetInstance().Bin_cards[this.jfprop.Somedata].Star)
            {
                case 1:
                    this.star1.SetActive(true);
                    this.jd.GetComponent<UILabel>().text = (1 - this.jfprop.Le5lo).ToString() + "/ 1";
                    break;
                case 2:
                    this.star1.SetActive(true);
                    this.star2.SetActive(true);
                    this.jd.GetComponent<UILabel>().text = (1 - this.jfprop.Le5lo).ToString() + "/ 1";
                    break;
                case 3:
                    this.star1.SetActive(true);
                    this.star2.SetActive(true);
                    this.star3.SetActive(true);
                    this.jd.GetComponent<UILabel>().text = (2 - this.jfprop.Le5lo).ToString() + "/ 2";
                    break;
                case 4:
                    this.star1.SetActive(true);
                    this.star2.SetActive(true);
                    this.star3.SetActive(true);
                    this.star4.SetActive(true);
                    this.jd.GetComponent<UILabel>().text = (4 - this.jfprop.Le5lo).ToString() + "/ 4";
                    break;
                case 5:
                    this.star1.SetActive(true);
                    this.star2.SetActive(true);
                    this.star3.SetActive(true);
                    this.star4.SetActive(true);
                    this.star5.SetActive(true);
                    this.jd.GetComponent<UILabel>().text = (6 - this.jfprop.Le5lo).ToString() + "/ 6";
                    break;
                default:
                    break;
            }

            // The slot-specific effect object is only shown when the slot holds a prop.
            switch (i)
            {
                case 1:
                     tx7.SetActive(true);
                    break;
                case 2:
                    tx72.SetActive(true);
                    break;
                case 3:
                    tx73.SetActive(true);
                    break;
                default:
                    break;
            }
        }
        else
        {
            // Empty slot: progress, name and element icon are cleared.
            this.jd.GetComponent<UILabel>().text = string.Empty;
            this.name.GetComponent<UILabel>().text = string.Empty;
            this.wx.SetActive(false);
        }
        this.All_main.GetComponent<UpdateConfigSceneControl>().freshMoney();
        this.init_help();
    }
    ////向右滑动
    public void buttonright()
    {
        // Both checks together clamp select into 1..3, so pressing right on slot 3 just redraws
        // slot 3.
        if ((this.select < 3))
        {
            this.select = (this.select + 1);
        }
        if ((this.select >= 3))
        {
            this.select = 3;
        }
        this.init_card(this.select);
    }
    ////向左滑动
    public void buttonlift()
    {
        // Mirror of buttonright: pressing left on slot 1 redraws slot 1.
        if ((this.select > 1))
        {
            this.select = (this.select - 1);
        }
        if ((this.select <= 1))
        {
            this.select = 1;
        }
        this.init_card(this.select);
    }

    /// <summary>
    /// Opens the fragment picker only when clicks are allowed and the active slot is empty. A
    /// filled slot does nothing here.
    /// </summary>
    void jfselectprop()
    {
        if (!isbuttondown)
        {
            return;
        }
        if (ITools.getSealPropFromCao(select) == null)
        {
            // Candidates are seal props not already placed in any slot. With none, the player gets
            // a notice dialog instead of an empty list.
            List<Prop> allprops = ITools.getAllPropSealNOCao();
            if (allprops.Count > 0)
            {
                ScrollView.SetActive(true);
                ScrollView.GetComponentInChildren<CardScrollView>().type = 12;//显示封印中的碎片
                ScrollView.GetComponentInChildren<CardScrollView>().isStart = true;
                // The list needs these panel references to report the chosen prop back and restore
                // colliders; the panel's own colliders are turned off below so only the list
                // responds.
                ScrollView.GetComponentInChildren<CardScrollView>().togter_main = jf_main;
                ScrollView.GetComponentInChildren<CardScrollView>().fathermain = jf_main;
                ScrollView.GetComponentInChildren<CardScrollView>().All_main = All_main;
                ScrollView.GetComponentInChildren<CardScrollView>().fatherlogic = jf_logic;
                ScrollView.GetComponentInChildren<CardScrollView>().StartOk();
                ScrollView.GetComponentInChildren<CardScrollView>().initListNode();
                ITools.closeBoxCollider(jf_main);
                ITools.closeBoxCollider(All_main);
                this.init_help();
            }
            else
            {
                Dialog.ShowContinueDialog(Strings.CardManager_Seal5,
                        MainFurnace, SystemDialog);
            }
        }
    }
    /// <summary>
    /// Non-coroutine entry point, so a caller such as the list can start the selectprop request
    /// without yielding.
    /// </summary>
    public void selectprops(Prop prop)
    {
        StartCoroutine(selectprop(prop));
    }
    /// <summary>
    /// Asks the server to put prop into the active slot. On success the local copy gets this slot
    /// and a full step count for its star rating, and the panel is redrawn. Any non-"0" result
    /// shows the generic failure dialog.
    /// </summary>
    public IEnumerator selectprop(Prop prop)
    {
        Dictionary<String, String> dic = new Dictionary<string, string>();
        dic.Add("id4prop", "" + prop.Id);
        dic.Add("unlockpool", "" + select);
        yield return StartCoroutine(HttpRequest.POST(URL.URL_SETUNLOCK1, dic));
        // HttpRespone.respone is read only after the POST coroutine has finished, so it holds this
        // request's reply.
        JSONNode set_data = JSONNode.Parse(HttpRespone.respone.text);
        if (set_data["body"]["res"].Value.Equals("0"))
        {
            updatejflist(Player.GetInstance().Bin_cards[prop.Somedata].Star, prop.Id, select);
            this.init_card(select);
        }
        else
        {
            Dialog.ShowContinueDialog(Strings.CardManager_Att2,
                        MainFurnace, SystemDialog, true);
        }
    }
    /// <summary>
    /// Asks for confirmation before stopping a filled slot. The dialog is given this object and the
    /// name stopSeal along with the panels to manage; an empty slot shows nothing.
    /// </summary>
    void jfstop()
    {
        Prop p = ITools.getSealPropFromCao(select);
        if (p != null)
        {
            Dialog.ShowConfirmDialog("", Strings.CardManager_Seal6, base.gameObject, "stopSeal", new List<GameObject>(){MainFurnace,All_main}, SystemDialog);
        }
    }
    /// <summary>
    /// Patches the matching entry in Package.prop_store, setting its slot to select, its remaining
    /// steps and its Unlocktoday flag. With jian 0, steps reset to the star total (example: four
    /// stars gives 4). With jian 1, the stored count drops by one, floored at 0 (example: 1 becomes
    /// 0). Any other jian sets 0. Only the first entry with the given id is changed; with no match
    /// nothing changes.
    /// </summary>
    void updatejflist(int Star, int id, int select, bool Unlocktoday = false, int jian = 0)
    {
        int Le5lo = 0;
        if (jian == 0)
        {
            // Star values outside 1 to 5 leave Le5lo at 0, which the loop then keeps at 0 for jian
            // 0.
            switch (Star)
            {
                case 1:
                case 2:
                    Le5lo = 1;
                    break;
                case 3:
                    Le5lo = 2;
                    break;
                case 4:
                    Le5lo = 4;
                    break;
                case 5:
                    Le5lo = 6;
                    break;
            }
        }
        for (int i = 0; i < Package.GetInstance().prop_store.Count; i++)
        {
            if (Package.GetInstance().prop_store[i].Id == id)
            {
                Package.GetInstance().prop_store[i].Unl = select;
                if (Le5lo == 0)
                {
                    if (jian == 1)
                    {
                        Le5lo = Package.GetInstance().prop_store[i].Le5lo - 1;
                        if (Le5lo <= 0)
                        {
                            Le5lo = 0;
                        }
                    }
                    else
                    {
                        Le5lo = 0;
                    }

                }
                // Written even when unchanged, so Unlocktoday is overwritten on every call, false
                // by default.
                Package.GetInstance().prop_store[i].Le5lo = Le5lo;
                Package.GetInstance().prop_store[i].Unlocktoday = Unlocktoday;
                break;
            }
        }
    }
    /// <summary>
    /// Tells the server to take the active slot's prop out of sealing. Result "1" and other
    /// failures get different dialogs, and nothing local changes on failure.
    /// </summary>
    IEnumerator stopSeal()
    {
        Prop prop = ITools.getSealPropFromCao(select);
        if (prop != null)
        {
            Dictionary<String, String> dic = new Dictionary<string, string>();
            dic.Add("id4prop", "" + prop.Id);
            dic.Add("unlockpool", "" + select);
            yield return StartCoroutine(HttpRequest.POST(URL.URL_STOPSEAL1, dic));
            JSONNode data = JSONNode.Parse(HttpRespone.respone.text);
            if (data["body"]["res"].Value.Equals("0"))
            {
                // Slot 0 marks the prop as no longer in a slot, and jian 0 restores its full step
                // count, so resealing starts from the beginning.
                updatejflist(Player.GetInstance().Bin_cards[prop.Somedata].Star, prop.Id, 0);
                this.init_card(select);
            }
            else if (data["body"]["res"].Value.Equals("1"))
            {
                Dialog.ShowContinueDialog(Strings.CardManager_Seal7,
                        MainFurnace, SystemDialog);
            }
            else
            {
                Dialog.ShowContinueDialog(Strings.CardManager_Att2,
                        MainFurnace, SystemDialog, true);
            }
        }
    }

    /// <summary>
    /// Performs one normal sealing step (type 1) on the active slot. On success it plays that
    /// slot's particle effect, lowers the local step count by one and redraws.
    /// </summary>
    IEnumerator seal()
    {
        Prop prop = ITools.getSealPropFromCao(select);
        if (prop != null)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("id4prop", "" + prop.Id);
            dic.Add("type", "1");
            dic.Add("position", "" + select);
            yield return StartCoroutine(HttpRequest.POST(URL.URL_UNLOCKCARD1, dic));
            JSONNode data = JSONNode.Parse(HttpRespone.respone.text);
            if (data["body"]["res"].Value.Equals("0"))
            {
                // Checked before updatejflist runs, so it reflects the prop's count as it was
                // before this step.
                if (prop.Le5lo == 0)
                {
                    this.effectfont.SetActive(true);
                    this.effectfont.GetComponent<effectfont>().init_effectfont(5);
                }
                switch (select)
                {
                    case 1:
                        PlayRonghe1();
                        break;
                    case 2:
                        PlayRonghe2();
                        break;
                    case 3:
                        PlayRonghe3();
                        break;
                    default:
                        break;
                }
                // jian 1 takes one step off the stored count; Unlocktoday true is recorded with
                // it.
                updatejflist(Player.GetInstance().Bin_cards[prop.Somedata].Star, prop.Id, select, true, 1);
                this.init_card(select);
            }
            else if (data["body"]["res"].Value.Equals("1"))
            {
                Dialog.ShowContinueDialog(Strings.CardManager_Seal8,
                        MainFurnace, SystemDialog);
            }
            else
            {
                Dialog.ShowContinueDialog(Strings.CardManager_Att2,
                        MainFurnace, SystemDialog, true);
            }
        }
    }
    /// <summary>
    /// Shows the quick-seal confirmation with the current price appended to the message, naming
    /// quickSeals for the confirm action; an empty slot shows nothing.
    /// </summary>
    void quickSeal()
    {
        Prop p = ITools.getSealPropFromCao(select);
        if (p != null)
        {
            Dialog.ShowConfirmDialog("", Strings.CardManager_Seal9 + Player.GetInstance().Bin_prices[19].Price, base.gameObject, "quickSeals", new List<GameObject>(){MainFurnace,All_main}, SystemDialog);
        }
    }

    /// <summary>
    /// Finishes the active slot's sealing at once (type 2) for the quick-seal price. On success the
    /// local count is set to 0 and the panel redrawn with the finished layout. Results "1" and "6"
    /// and other failures each show their own dialog.
    /// </summary>
    IEnumerator quickSeals()
    {
        Prop prop = ITools.getSealPropFromCao(select);
        if (prop != null)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("id4prop", "" + prop.Id);
            dic.Add("type", "2");
            dic.Add("position", "" + select);
            yield return StartCoroutine(HttpRequest.POST(URL.URL_UNLOCKCARD1, dic));
            JSONNode data = JSONNode.Parse(HttpRespone.respone.text);
            if (data["body"]["res"].Value.Equals("0"))
            {
                PriceBin b = Player.GetInstance().Bin_prices[19];
                // Deducts the price from the local Vcoin balance, clamping at 0 instead of going
                // negative when the balance is smaller than the price.
                if (b.Price <= Player.GetInstance().Vcoin)
                {
                    Player.GetInstance().Vcoin -= b.Price;
                }
                else
                {
                    Player.GetInstance().Vcoin = 0;
                }

                NGUITools.PlaySound(soundS, ITools.setSelfVol());
                // jian 2 sets the remaining steps straight to 0. The redraw therefore happens
                // before the effects, so they play over the finished layout.
                updatejflist(Player.GetInstance().Bin_cards[prop.Somedata].Star, prop.Id, select, true, 2);
                this.init_card(select);
                this.effectfont.SetActive(true);
                this.effectfont.GetComponent<effectfont>().init_effectfont(5);
                switch (select)
                {
                    case 1:
                        PlayRonghe1();
                        break;
                    case 2:
                        PlayRonghe2();
                        break;
                    case 3:
                        PlayRonghe3();
                        break;
                    default:
                        break;
                }
            }
            else if (data["body"]["res"].Value.Equals("1"))
            {
                Dialog.ShowContinueDialog(Strings.CardManager_Seal8,
                        MainFurnace, SystemDialog);
            }
            else if (data["body"]["res"].Value.Equals("6"))
            {
                Dialog.ShowContinueDialog(Strings.CardManager_Seal10,
                        MainFurnace, SystemDialog);
            }
            else
            {
                Dialog.ShowContinueDialog(Strings.CardManager_Att2,
                        MainFurnace, SystemDialog, true);
            }
        }
    }


    /// <summary>
    /// Exchanges the active slot's prop for a card. On success it builds the card from the reply
    /// and adds it to the player. It removes one unit of the prop, resets the prop's local entry
    /// and opens the card-get panel showing the new card.
    /// </summary>
    IEnumerator getSeal()
    {
        Prop prop = ITools.getSealPropFromCao(select);

        if (prop != null)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("id4prop", "" + prop.Id);
            dic.Add("unlockpool", "" + select);
            yield return StartCoroutine(HttpRequest.POST(URL.URL_RECEUNLOCK1, dic));
            JSONNode data = JSONNode.Parse(HttpRespone.respone.text);
            if (data["body"]["res"].Value.Equals("0"))
            {
                Card a = JsonTools.InitCard(data["body"]["card"]);
                Player.GetInstance().cards.Add(a);
                Package.GetInstance().SubProp(prop, 1);
                // jian defaults to 0 here, so the prop's entry gets its full star-based step count
                // back with Unlocktoday true.
                updatejflist(Player.GetInstance().Bin_cards[prop.Somedata].Star, prop.Id, select,true );
                this.cardget.SetActive(true);
                // The card-get panel is given jf_logic so it can refer back to this panel.
                this.cardget.GetComponent<Cardget>().main_cardseal = jf_logic;
                this.cardget.GetComponent<Cardget>().CardWithInfo.GetComponent<UpdateCardWithInfo>().InitCard(a);
                this.init_card(select);
            }
            else if (data["body"]["res"].Value.Equals("1"))
            {
                Dialog.ShowContinueDialog(Strings.CardManager_Seal11,
                        MainFurnace, SystemDialog);
            }
            else if (data["body"]["res"].Value.Equals("6"))
            {
                Dialog.ShowContinueDialog(Strings.CardManager_Seal12,
                        MainFurnace, SystemDialog);
            }
            else
            {
                Dialog.ShowContinueDialog(Strings.CardManager_Att2,
                        MainFurnace, SystemDialog, true);
            }
        }
    }



    /// <summary>
    /// Slot 3 effect. Each PlayRonghe method loads its own prefab and parents it under this object
    /// at a slot-specific local position. It names the effect "jf" and stores it in LiZiOpen so the
    /// next call removes it.
    /// </summary>
    private void PlayRonghe3()
    {
        if (LiZiOpen != null)
        {
            Destroy(LiZiOpen);
        }
        GameObject m = Resources.Load("Perfabs/particleother/jf-tx-tgl") as GameObject;
        ronghe = (UnityEngine.Object.Instantiate(m) as GameObject);
        ronghe.transform.parent = base.gameObject.transform;
        ronghe.transform.localPosition = new Vector3(-217f, -20f, -100f);
        ronghe.transform.localScale = new Vector3(1f, 1f, 1f);
        ronghe.name = "jf";
        LiZiOpen = ronghe;
    }
    /// <summary>
    /// Slot 2 effect, centered on the panel.
    /// </summary>
    private void PlayRonghe2()
    {
        if (LiZiOpen != null)
        {
            Destroy(LiZiOpen);
        }
        GameObject m = Resources.Load("Perfabs/particleother/jf-tx-bdl") as GameObject;
        ronghe = (UnityEngine.Object.Instantiate(m) as GameObject);
        ronghe.transform.parent = base.gameObject.transform;
        ronghe.transform.localPosition = new Vector3(0f, 0f, -100f);
        ronghe.transform.localScale = new Vector3(1f, 1f, 1f);
        ronghe.name = "jf";
        LiZiOpen = ronghe;
    }
    /// <summary>
    /// Slot 1 effect; like the others it first destroys whichever slot effect is still alive.
    /// </summary>
    private void PlayRonghe1()
    {
        if (LiZiOpen != null)
        {
            Destroy(LiZiOpen);
        }
        GameObject m = Resources.Load("Perfabs/particleother/jf-tx-bgl") as GameObject;
        ronghe = (UnityEngine.Object.Instantiate(m) as GameObject);
        ronghe.transform.parent = base.gameObject.transform;
        ronghe.transform.localPosition = new Vector3(-218f, 66f, -100f);
        ronghe.transform.localScale = new Vector3(1f, 1f, 1f);
        ronghe.name = "jf";
        LiZiOpen = ronghe;
    }
}
