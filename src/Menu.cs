/*
 * Runs the main menu screen: on start it picks a day or night background, may open the free
 * lottery once, and shows tutorial guides chosen by the player's FreshLevel. Buttons either load
 * another scene through the Loading scene, with GlobeScene.LoadName set first, or open a panel
 * after DisableTouch has switched off every BoxCollider under scene. DisableTouch records each
 * collider's prior enabled flag in bcDic, and EnableTouch restores and clears them, so the two
 * calls must alternate. During the day, Update drifts three clouds left and wraps them.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Menu : MonoBehaviour {

    /// <summary>
    /// Index 0 is the day background and index 1 the night one.
    /// </summary>
    public GameObject[] menuBg = new GameObject[2];
    public GameObject[] menuBgCloud = new GameObject[3];
    
    public GameObject scene;
    /// <summary>
    /// The guide currently shown by the second switch in InitDiaFresh; a new guide replaces it
    /// rather than stacking on it.
    /// </summary>
    private GameObject diaPrefab;
    public GameObject panelFight;    
    public GameObject panelLott;    
    public GameObject MainMenu;
    public GameObject DiaFreshPanel;
    public GameObject[] lockScreenButtons;
    
    private bool isDay;
    private System.Random rand;
    /// <summary>
    /// Distance each cloud moves per 0.05-second tick, set once in InitBg.
    /// </summary>
    private float cloudVec;
    /// <summary>
    /// Accumulated frame time for the cloud ticks.
    /// </summary>
    private float time;
    
    /// <summary>
    /// Maps each collider to its enabled state before DisableTouch, so colliders that were already
    /// off stay off after EnableTouch.
    /// </summary>
    private Dictionary<BoxCollider, bool> bcDic = new Dictionary<BoxCollider, bool>();

	// Use this for initialization
	void Start () {
        InitBg();
        InitLott();
        InitDiaFresh();
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Night has no moving clouds.
        if(isDay) updateDay();
    }

    void Shop()
    {
        // Scene changes go through the Loading scene, which learns the target from LoadName.
        GlobeScene.LoadName = GlobeScene.Market;
        Application.LoadLevel(GlobeScene.Loading);
    }
    
    void openLockMons()
    {
        DisableTouch();  
        panelFight.GetComponent<PanelFight>().showFight(true, 2);
    }
    
    void lottTree()
    {
        DisableTouch();
        // Lottery.Init gets a second argument here, unlike the free draw in InitLott.
        panelLott.GetComponent<Lottery>().Init(2, 2);
    }
    
    void CheckPoint()
    {
        if(Player.GetInstance().Last_copyid > 0){
            // A stored level past AreaID falls back to 1 before loading; with 0 or less, nothing
            // happens.
            if(Player.GetInstance().Last_copyid > CheckPointData.getInstance().AreaID){
                Player.GetInstance().Last_copyid = 1;
            }
            Player.GetInstance().NowCopyId = Player.GetInstance().Last_copyid;
            GlobeScene.LoadName = GlobeScene.CheckPoint;
            Application.LoadLevel(GlobeScene.Loading);
        }
    }
    private void openFight()
    {
        DisableTouch();  
        panelFight.GetComponent<PanelFight>().showFight(true, 1);
    }
    
    private void DisableTouch()
    {
        BoxCollider[] bcs = scene.GetComponentsInChildren<BoxCollider>();
        for(int i =0 , length = bcs.Length; i<length; i++){
            // Dictionary.Add throws on a collider that is already recorded, so each DisableTouch
            // must be followed by EnableTouch before the next one.
            bcDic.Add(bcs[i], bcs[i].enabled);
            bcs[i].enabled = false;
        }        
    }
    public void EnableTouch()
    {
        foreach (BoxCollider key in bcDic.Keys) {
            // Destroyed colliders compare equal to null in Unity and are skipped.
            if(key != null) key.enabled = bcDic[key];
        }
        bcDic.Clear();
        
    }
    void InitBg(){
        rand = new System.Random();
        // Next(10) gives 0 to 9, so the speed runs from 10/800 = 0.0125 to 19/800 = 0.02375 per
        // tick.
        cloudVec = (rand.Next(10)+10)/800.0f;
        DateTime dt = Player.GetInstance().Dt;
        int hour = dt.Hour;
        // Hours 6 through 17 of Player.Dt count as day.
        if(hour>=6 && hour < 18){
            isDay = true;
            menuBg[0].SetActive(true);
            menuBg[1].SetActive(false);
            InitDay();
        }
        else{
            isDay = false;
            menuBg[0].SetActive(false);
            menuBg[1].SetActive(true);
            InitNight();
        }
    }
    void InitLott(){
        // ShowLott is cleared before the count check, so this auto-open is tried only once, even
        // when no free draws are left.
        if(Player.GetInstance().FreshLevel==13 && Player.GetInstance().ShowLott){
            Player.GetInstance().ShowLott = false;
            if(Player.GetInstance().FreeLott >0){
                DisableTouch();
                panelLott.GetComponent<Lottery>().Init(0);
            }
        }
    }
    void InitDay(){
        // Random start spots: cloud 0 at x -300 to -201, y 60 to 159; cloud 1 at x -300 to -1, y
        // 246 to 265; cloud 2 at x -80 to 79, y 80 to 159.
        Vector3 pos1 =new Vector3(rand.Next(100) - 300, rand.Next(100)+60,0);
        menuBgCloud[0].transform.localPosition = pos1;
        
        Vector3 pos2 =new Vector3(rand.Next(300) - 300, rand.Next(20)+246,0);
        menuBgCloud[1].transform.localPosition = pos2;
        
        Vector3 pos3 =new Vector3(rand.Next(160) - 80, rand.Next(80)+80,0);
        menuBgCloud[2].transform.localPosition = pos3;
    }
    void InitNight(){}
    void updateDay(){
        time += Time.deltaTime;
        // Subtracting rather than zeroing keeps the remainder, but at most one tick runs per
        // frame, so a long frame catches up over the following frames. At 20 ticks per second and
        // a cloudVec of 0.02, a cloud moves 0.4 units per second.
        if(time >0.05f){
            time -= 0.05f;
            menuBgCloud[0].transform.localPosition = new Vector3( menuBgCloud[0].transform.localPosition.x-cloudVec,  menuBgCloud[0].transform.localPosition.y, 0);
            menuBgCloud[1].transform.localPosition = new Vector3( menuBgCloud[1].transform.localPosition.x-cloudVec,  menuBgCloud[1].transform.localPosition.y, 0);
            menuBgCloud[2].transform.localPosition = new Vector3( menuBgCloud[2].transform.localPosition.x-cloudVec,  menuBgCloud[2].transform.localPosition.y, 0);
            // Each cloud jumps back to the right once it passes its own left limit, keeping its y.
            if(menuBgCloud[0].transform.localPosition.x<-450){
                menuBgCloud[0].transform.localPosition = new Vector3( 180,  menuBgCloud[0].transform.localPosition.y, 0);
            }
            if(menuBgCloud[1].transform.localPosition.x<-520){
                menuBgCloud[1].transform.localPosition = new Vector3( 300,  menuBgCloud[1].transform.localPosition.y, 0);
            }
            if(menuBgCloud[2].transform.localPosition.x<-480){
                menuBgCloud[2].transform.localPosition = new Vector3( 190,  menuBgCloud[2].transform.localPosition.y, 0);
            }
        }
    }
    public void InitDiaFresh(){
        // freshLevel is read once, so FreshLevel changes made below do not trigger another case in
        // this call.
        int freshLevel = Player.GetInstance().FreshLevel;  
        switch(freshLevel){
            // Level 1 shows the first dialogue; when it ends, OnDiafinish is called by name, so
            // that method name must match the string.
            case 1:
                DialogueBin db = ITools.getFirstDialogNow();
                if(db!=null){
                    GameObject prefab = InitPerfab.Initprefab(DiaFreshPanel, "FreshDialog");
                    prefab.GetComponent<UpdateDialogUI>().InitDiaElement(new DialogElement(db), this.gameObject, "OnDiafinish");
                }
                break;
        }
        switch(freshLevel){
            // Each guide case removes the previous guide, instantiates FreshGuard under
            // DiaFreshPanel at zero position and unit scale, and points it at one
            // lockScreenButtons entry; 301 then sets FreshLevel to 3.
            case 301:
                GameObject freshGuardPerfab;
                freshGuardPerfab = Resources.Load("Perfabs/FreshGuard") as GameObject;
                if(diaPrefab != null){
                    Destroy(diaPrefab);
                    diaPrefab = null;
                }
                diaPrefab = (GameObject)Instantiate(freshGuardPerfab);
                diaPrefab.transform.parent=DiaFreshPanel.transform;
                diaPrefab.transform.localPosition = new Vector3(0,0,0);
                diaPrefab.transform.localScale = new Vector3(1,1,1);
                diaPrefab.GetComponent<UpdateFreshButton>().InitFreshPageData(1, lockScreenButtons[6],MainMenu, true);
                Player.GetInstance().FreshLevel = 3;
                break;
            // 5 and 502 share a case and move FreshLevel to 503, which the next call of this
            // method handles in the case below.
            case 502:
            case 5:
                GameObject freshGuardPerfab2;
                freshGuardPerfab2 = Resources.Load("Perfabs/FreshGuard") as GameObject;
                if(diaPrefab != null){
                    Destroy(diaPrefab);
                    diaPrefab = null;
                }
                diaPrefab = (GameObject)Instantiate(freshGuardPerfab2);
                diaPrefab.transform.parent=DiaFreshPanel.transform;
                diaPrefab.transform.localPosition = new Vector3(0,0,0);
                diaPrefab.transform.localScale = new Vector3(1,1,1);
                diaPrefab.GetComponent<UpdateFreshButton>().InitFreshPageData(1, lockScreenButtons[4],MainMenu, true);
                Player.GetInstance().FreshLevel = 503;
                break;
            // 503 advances to 504, so this guide appears once.
            case 503:
                GameObject freshGuardPerfab3;
                freshGuardPerfab3 = Resources.Load("Perfabs/FreshGuard") as GameObject;
                if(diaPrefab != null){
                    Destroy(diaPrefab);
                    diaPrefab = null;
                }
                diaPrefab = (GameObject)Instantiate(freshGuardPerfab3);
                diaPrefab.transform.parent=DiaFreshPanel.transform;
                diaPrefab.transform.localPosition = new Vector3(0,0,0);
                diaPrefab.transform.localScale = new Vector3(1,1,1);
                diaPrefab.GetComponent<UpdateFreshButton>().InitFreshPageData(1, lockScreenButtons[5],MainMenu, true);
                Player.GetInstance().FreshLevel = 504;
                break;
            // Cases 7 and 12 leave FreshLevel unchanged, so this method shows their guide again on
            // each call while the level stays the same.
            case 7:
                GameObject freshGuardPerfab4;
                freshGuardPerfab4 = Resources.Load("Perfabs/FreshGuard") as GameObject;
                if(diaPrefab != null){
                    Destroy(diaPrefab);
                    diaPrefab = null;
                }
                diaPrefab = (GameObject)Instantiate(freshGuardPerfab4);
                diaPrefab.transform.parent=DiaFreshPanel.transform;
                diaPrefab.transform.localPosition = new Vector3(0,0,0);
                diaPrefab.transform.localScale = new Vector3(1,1,1);
                diaPrefab.GetComponent<UpdateFreshButton>().InitFreshPageData(1, lockScreenButtons[3], MainMenu, true);
                break;
            case 12:
                GameObject freshGuardPerfab5;
                freshGuardPerfab5 = Resources.Load("Perfabs/FreshGuard") as GameObject;
                if(diaPrefab != null){
                    Destroy(diaPrefab);
                    diaPrefab = null;
                }
                diaPrefab = (GameObject)Instantiate(freshGuardPerfab5);
                diaPrefab.transform.parent=DiaFreshPanel.transform;
                diaPrefab.transform.localPosition = new Vector3(0,0,0);
                diaPrefab.transform.localScale = new Vector3(1,1,1);
                diaPrefab.GetComponent<UpdateFreshButton>().InitFreshPageData(1, lockScreenButtons[1], MainMenu, true);
                break;
        }
        // The level-10 page wins when both flags are set; either page calls ReachLevel by name
        // when it closes.
        if(Player.GetInstance().ReachLevel10){
            GameObject infoPage = InitPerfab.Initprefab(DiaFreshPanel,"guideinfopage");
            GuideInfoPage ginfo = infoPage.GetComponent<GuideInfoPage>();
            GameObject back = this.gameObject;
            List<GuideInfoPage.guide> desc = new List<GuideInfoPage.guide>();
            desc.Add(new GuideInfoPage.guide(GuideInfo.Direct.Left, new Vector3(-100, 80,0), "破除阵法,获取装备",10));
            ginfo.Init(back, desc);
            infoPage.GetComponent<GuideInfoPage>().setCallBack(this.gameObject, "ReachLevel");
        }
        else if(Player.GetInstance().ReachLevel15){
            GameObject infoPage = InitPerfab.Initprefab(DiaFreshPanel,"guideinfopage");
            GuideInfoPage ginfo = infoPage.GetComponent<GuideInfoPage>();
            GameObject back = this.gameObject;
            List<GuideInfoPage.guide> desc = new List<GuideInfoPage.guide>();
            desc.Add(new GuideInfoPage.guide(GuideInfo.Direct.Right, new Vector3(160, 150,0), "挑战仙魔,名扬三界",10));
            ginfo.Init(back, desc);
            infoPage.GetComponent<GuideInfoPage>().setCallBack(this.gameObject, "ReachLevel");
        }
    }
    
    private void OnDiafinish()
    {
        int freshLevel = Player.GetInstance().FreshLevel;
        switch(freshLevel){
            case 1:
                GameObject freshGuardPerfab;
                // Unlike the guides in InitDiaFresh, this one is not kept in diaPrefab.
                freshGuardPerfab = InitPerfab.Initprefab(DiaFreshPanel, "FreshGuard"); 
                freshGuardPerfab.GetComponent<UpdateFreshButton>().InitFreshPageData(1, lockScreenButtons[0], MainMenu, true);
                Player.GetInstance().FreshLevel = 102;
                break;
        }
    }
    public void OnRecfinish(string nxtcopy){
        // Int32.Parse throws on text that is not a number; only ids from 1 to Opencopy are
        // accepted, and others are ignored.
        int id2 = Int32.Parse(nxtcopy);
        if(id2>0 && id2 <= Player.GetInstance().Opencopy){
            Player.GetInstance().Last_copyid = id2;
            // The chosen level is saved before the scene switches.
            ITools.saveCopyData();
            Player.GetInstance().NowCopyId = id2;
            GlobeScene.LoadName = GlobeScene.CheckPoint;
            Application.LoadLevel(GlobeScene.Loading);
        }
    }
    void ReachLevel(){
        // Both flags are cleared, so after either page closes, InitDiaFresh shows neither page
        // again.
        if(Player.GetInstance().ReachLevel10){
            Player.GetInstance().ReachLevel10 = false;
        }
        if(Player.GetInstance().ReachLevel15){
            Player.GetInstance().ReachLevel15 = false;
        }
    }
}
