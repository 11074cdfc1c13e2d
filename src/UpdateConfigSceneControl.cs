/*
 * Drives a four-tab screen whose tabs 1 to 4 pair setbut, equipbut, unlockbut and detailbut with
 * setscene, equipscene, unlockscene and detailscene. Start opens the tab given by Define.tabID and
 * then sets up the guide. Button handlers change tab and call freshTabs. freshTabs highlights the
 * chosen button, shows only its scene, initialises that scene's controller and refreshes the gold
 * and vcoin labels. OnlyFreshTabs updates the same visuals without initialising anything, for
 * callers that have already filled the target scene. Exit loads the loading scene with a
 * destination chosen by Player.NowCopyId.
 */
using UnityEngine;

public class UpdateConfigSceneControl : MonoBehaviour {

	public GameObject setbut;

	public GameObject equipbut;//装备按钮

	public GameObject unlockbut;//解锁

	public GameObject detailbut;

	public GameObject setscene;

	public GameObject setControler;

	public GameObject equipscene;

	public GameObject equipControler;

	public GameObject unlockscene;

	public GameObject unlocklogic;

	//详细
	public GameObject detailscene;
	public GameObject detailcontrol;

	public GameObject vcoin;
	
	public GameObject gold;
	
	public GameObject selfPanel;

    GameObject diaPrefab;
	
	/// <summary>
	/// Selected tab, 1 to 4; any other value highlights no button and switches no scene.
	/// </summary>
	int tab;

	//首次进入建筑
	bool firstload = true;
	
	
	
	// Use this for initialization
	void Start () {
		InitPage(Define.tabID);

        InitDiaFresh();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	#region pageInit
	
	public void InitPage(int select)
	{
		tab = select;
		
		freshTabs();
	}
	
	#endregion
	
	#region listener
	void OnSetEnter()
	{
		tab = 1;
		
		freshTabs();
	}
	
	void OnEquipEnter()
	{
		tab = 2;
		
		freshTabs();
	}

    void OnUnlockEnter()
    {
        tab = 3;

        freshTabs();

        // Entering tab 3 removes the guide created by InitDiaFresh, if there is one.
        DestoryFreshLock();
    }		

    void OnDetailEnter()
    {
        // Already on the details tab: returning here keeps init_card from running again.
        if (tab == 4)
        {
            return;
        }
        tab = 4;

        freshTabs();     
    }

    
	
	void Exit()
	{
        // A NowCopyId of 0 leads to GlobeScene.Menu and any other value to GlobeScene.CheckPoint;
        // both go through GlobeScene.Loading, with LoadName set first.
        if (Player.GetInstance().NowCopyId == 0)
        {
            GlobeScene.LoadName = GlobeScene.Menu;
            Application.LoadLevel(GlobeScene.Loading);
        }
        else
        {
            GlobeScene.LoadName = GlobeScene.CheckPoint;
            Application.LoadLevel(GlobeScene.Loading);
        }
	}
	
	#endregion
	
	#region switchscenes

	void freshTabs()
	{
 		// Each button uses its _02 sprite when selected and its _01 sprite otherwise;
 		// MakePixelPerfect resizes the sprite to the new image.
 		setbut.GetComponent<UISprite>().spriteName = (tab == 1)?"cdcfg_ui_setbut_02":"cdcfg_ui_setbut_01";

		setbut.GetComponent<UISprite>().MakePixelPerfect();
				
		equipbut.GetComponent<UISprite>().spriteName = (tab == 2)?"cdcfg_ui_equipbut_02":"cdcfg_ui_equipbut_01";
		equipbut.GetComponent<UISprite>().MakePixelPerfect();
		
		unlockbut.GetComponent<UISprite>().spriteName = (tab == 3)?"cdcfg_ui_unlockbut_02":"cdcfg_ui_unlockbut_01";
		unlockbut.GetComponent<UISprite>().MakePixelPerfect();
		
		detailbut.GetComponent<UISprite>().spriteName = (tab == 4)?"cdcfg_ui_detailbut_02":"cdcfg_ui_detailbut_01";
		detailbut.GetComponent<UISprite>().MakePixelPerfect();
		
		
		if(tab == 1)
		{
			setscene.SetActive(true);
			equipscene.SetActive(false);
            unlockscene.SetActive(false);
            detailscene.SetActive(false);

            // Reset, then InitConfigUi, then InitFresh rebuild the card setup page each time tab 1
            // is entered.
            setControler.GetComponent<UpdateCardConfigControl>().Reset();
			setControler.GetComponent<UpdateCardConfigControl>().InitConfigUi();
			setControler.GetComponent<UpdateCardConfigControl>().InitFresh();

		}
		else if(tab == 2)
		{
			setscene.SetActive(false);
            unlockscene.SetActive(false);
            equipscene.SetActive(true);
            detailscene.SetActive(false);

            equipControler.GetComponent<UpdateEquipSceneControl>().InitEquipUI();
		}
        else if (tab == 3)
        {
            setscene.SetActive(false);
            equipscene.SetActive(false); 
            unlockscene.SetActive(true);
            detailscene.SetActive(false);
            
            // All_main is assigned before init_card, so the unlock logic already has this screen's
            // object when it initialises.
            unlocklogic.GetComponent<CardSeal>().All_main = this.gameObject;
			unlocklogic.GetComponent<CardSeal>().init_card(1);
        }
		else if(tab == 4)
		{
			setscene.SetActive(false);
            unlockscene.SetActive(false);
            equipscene.SetActive(false);
            detailscene.SetActive(true);
			
			detailcontrol.GetComponent<CardDataShow>().All_main = this.gameObject;
			detailcontrol.GetComponent<CardDataShow>().init_card();
		}

        // Runs for every tab value, including values outside 1 to 4.
        freshMoney();
	}
	
	/// <summary>
	/// Unlike freshTabs, this neither initialises the shown scene nor refreshes the money labels.
	/// </summary>
	public void OnlyFreshTabs(int tab)
	{
		this.tab = tab;
		setbut.GetComponent<UISprite>().spriteName = (tab == 1)?"cdcfg_ui_setbut_02":"cdcfg_ui_setbut_01";
		setbut.GetComponent<UISprite>().MakePixelPerfect();
				
		equipbut.GetComponent<UISprite>().spriteName = (tab == 2)?"cdcfg_ui_equipbut_02":"cdcfg_ui_equipbut_01";
		equipbut.GetComponent<UISprite>().MakePixelPerfect();
		
		unlockbut.GetComponent<UISprite>().spriteName = (tab == 3)?"cdcfg_ui_unlockbut_02":"cdcfg_ui_unlockbut_01";
		unlockbut.GetComponent<UISprite>().MakePixelPerfect();
		
		detailbut.GetComponent<UISprite>().spriteName = (tab == 4)?"cdcfg_ui_detailbut_02":"cdcfg_ui_detailbut_01";
		detailbut.GetComponent<UISprite>().MakePixelPerfect();
		
		
		if(tab == 1)
		{
			setscene.SetActive(true);
			equipscene.SetActive(false);
            unlockscene.SetActive(false);
            detailscene.SetActive(false);
		}
		else if(tab == 2)
		{
			setscene.SetActive(false);
            unlockscene.SetActive(false);
            equipscene.SetActive(true);
            detailscene.SetActive(false);
		}
        else if (tab == 3)
        {
            setscene.SetActive(false);
            equipscene.SetActive(false);
            unlockscene.SetActive(true);
            detailscene.SetActive(false);
            
        }
        else if (tab == 4)
        {
            setscene.SetActive(false);
            unlockscene.SetActive(false);
            equipscene.SetActive(false);
            detailscene.SetActive(true);
            
        }

	}
	
	#endregion
	
	#region fresh weapon


	public void freshMoney() 
	{
		// Reads Gold and Vcoin from the Player instance on each call; UpdateStrPage.freshMoney
		// also reaches this method through allcontroler.
		gold.GetComponent<UILabel>().text = Player.GetInstance().Gold.ToString();
		vcoin.GetComponent<UILabel>().text = Player.GetInstance().Vcoin.ToString();
	}
	
	
	#endregion

    #region 解锁引导

    public void DestoryFreshLock() 
    {
        // Does nothing when InitDiaFresh created no guide.
        if (diaPrefab != null)
        {
            Destroy(diaPrefab);
        }
    }
    public void InitDiaFresh()
    {
        int fresh = Player.GetInstance().FreshLevel;

        // Any FreshLevel other than 13 makes ITools.closeBoxCollider act on this screen's object.
        // A FreshLevel of 7 also spawns the FreshGuard prefab under selfPanel and points it at
        // unlockbut and detailscene.
        if(fresh != 13)
        {
            ITools.closeBoxCollider(gameObject);
        }

        if (fresh == 7)
        {
            diaPrefab = InitPerfab.Initprefab(selfPanel, "FreshGuard");
            diaPrefab.GetComponent<UpdateFreshButton>().InitFreshPageData(1, unlockbut, detailscene,true);
        }
    }

    #endregion
}
