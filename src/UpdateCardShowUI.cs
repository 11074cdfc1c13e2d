/*
 * Drives the screen that shows the current card group and equipment group and lets the player
 * switch them or buy extra group slots. OnEnable refreshes the shared CardData and EquipData,
 * resets the view to the fight group, and pushes the current group IDs through the CardGroupID and
 * WeaponGroupID setters. Those setters redraw the number buttons, the card panel and the three
 * weapon slots, and post to the server only when the ID really changed. The pickers and the
 * buy-slot dialogs are prefabs opened through Dialog together with the name of the matching
 * private handler below. Start copies inspector objects into statics so that the static
 * newcomer-guide code can reach them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// 武将配比界面控制脚本
/// </summary>
public class UpdateCardShowUI : MonoBehaviour
{
	public GameObject wgBtnObj;										//切换武器卡组按钮
	public GameObject wgBtnNumObj;									//显示装备卡组编号
	public GameObject cgBtnObj;										//卡牌组切换按钮
	public GameObject cgBtnNumObj;									//显示卡牌组编号
	public GameObject ifBtnObj;										//上阵队卡关切换按钮
	public GameObject ifTitle;										//显示上阵队卡编号
	
	private EquipData equipData = null;
	private CardData cardData = null;
	private GameObject noticeDialog = null;
	private GameObject alertDialog = null;

	/// <summary>
	/// Group IDs as they were just before a setter runs, compared with the new value to decide
	/// whether to notify the server.
	/// </summary>
	private int wgid = 0;
	private int cgid = 0;																				//当前卡组ID
	private GameObject weaponWindow = null;
	private GameObject cardWindow = null;
    private GameObject alertWindow = null;

    private int starAmount = 20;
    public GameObject scene = null;
    public GameObject window = null;
    public GameObject cardPanel = null;
    public GameObject system = null;

	public GameObject headpic;
	
	//装备显示的3个武器对象
    public GameObject[] weapons = new GameObject[3];
    private GameObject openwindow;
    /// <summary>
    /// Static, so the fight/non-fight choice is shared by every instance and can be read through
    /// GetIsFightGroup.
    /// </summary>
    private static bool isFightGroup = true; //true是出战卡组，false是非出战卡组
    /// <summary>
    /// Price of the slot offered by whichever buy dialog was shown last; the weapon and card paths
    /// share it.
    /// </summary>
    private int costnow;

    /// <summary>
    /// Statics filled by Start so the static initNewPlayer can work without an instance.
    /// </summary>
    public static GameObject stNewPlayer = null;
    public static GameObject stcardPanel;
    public GameObject deploy_card_button;
    public static GameObject stdeploy_card_button;
    public GameObject ui;
    public static GameObject stui;
    public GameObject text_panel;
	/// <summary>
	/// Refresh runs before the setters below, which read the refreshed group data. Each setter is
	/// given its own current ID, so the captured previous value matches and no server request goes
	/// out.
	/// </summary>
	void OnEnable()
	{
		//获取全局信息单例
		equipData = EquipData.GetInstance();
		cardData = CardData.GetInstance();
		//先刷新
		equipData.Refresh();
		cardData.Refresh();
		headpic.GetComponent<UISprite>().spriteName="head" +Player.GetInstance().Face;
        IsFightGroup = true;
		CardGroupID = cardData.CurrentGroupID;
		WeaponGroupID = equipData.CurrentGroupID;
	}
	// Use this for initialization
	void  Start()
    {
        // These statics must be set before initNewPlayer, which parents the guide under stui and
        // toggles colliders on these objects.
        stcardPanel = cardPanel;
        stdeploy_card_button = deploy_card_button;
        stui = ui;
        initNewPlayer();

    }
	
	// Update is called once per frame
	void  Update()
    {

    }
	
	//点击改变组按钮的方法
	public void OnChangeGroup()
	{
		// Going through the setter also swaps the button sprites and redraws the card panel, not
		// only the flag.
		IsFightGroup = !isFightGroup;

	}
	
	//显示武器窗口
	public void ShowWeaponWindow()
	{
		// Opens on page 1 at the current weapon group; the string passed to ShowCommonDialog
		// matches OnWeaponWindowOK below.
		GameObject resource = Resources.Load("Perfabs/WeaponWindow") as GameObject;
		weaponWindow = Instantiate(resource) as GameObject;
		weaponWindow.GetComponent<UpdateWeaponWindow>().OriGroup = WeaponGroupID;
		weaponWindow.GetComponent<UpdateWeaponWindow>().panelUi = gameObject;
        weaponWindow.GetComponent<UpdateWeaponWindow>().OpPage = 1;
		Dialog.ShowCommonDialog(weaponWindow,scene,window,gameObject,"OnWeaponWindowOK");
	}
	
	//展示额外开启装备组
	public void ShowOpenTag4Weapon()
	{
		GameObject resource = Resources.Load("Perfabs/OpenTag") as GameObject;
		openwindow = Instantiate(resource) as GameObject;
		Dialog.ShowCommonDialog(openwindow,window,system,gameObject,"OnOpenSure4Weapon");
		openwindow.transform.localPosition = new Vector3(0,0,-15);
        int[] costWeapon = new int[3] { 5, 25, 50 };
        // Cost follows the unlocked count: 2 gives 5, 3 gives 25, 4 gives 50; any other count
        // indexes outside the table and throws.
        costnow = costWeapon[EquipData.GetInstance().UnlockedAmount - 2];
        openwindow.GetComponent<ExtendInfoTag>().InitMoney(costnow, "开启额外一个装备组");
    }

	private void OnOpenSure4Weapon()
	{
		if (Define.DEBUG_LOG)
		{
			Debug.Log("愿意开");
		}
		// The dialog closes before the coin check, so a shortfall leaves only the not-enough-coins
		// notice on screen.
		Dialog.DestroyCommonDialog(openwindow);
		openwindow = null;
		if (Player.GetInstance().Vcoin < costnow)
		{
			alertDialog = Dialog.ShowContinueDialog("您的元宝不足…… ", scene, system);
		}
		else
		{
			StartCoroutine(AskForExtWeapon());
		}
	}
	
    private IEnumerator AskForExtWeapon()
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        //加载装备组1
        yield return StartCoroutine(HttpRequest.POST(URL.URL_EQUIP_GROUP1, dic));
        // The POST coroutine has finished here, and its reply is read from the shared
        // HttpRespone.respone.
        JSONNode json = JSONNode.Parse(HttpRespone.respone.text);
        int res = int.Parse(json["body"]["res"].ToString());
        switch (res)
        {
            case 0:
                // On success the count and coins change only locally, and the weapon window
                // created by ShowWeaponWindow is switched to the group numbered by the new count.
                EquipData.GetInstance().UnlockedAmount = EquipData.GetInstance().UnlockedAmount + 1;
                Player.GetInstance().Vcoin = Player.GetInstance().Vcoin - costnow;
                weaponWindow.GetComponent<UpdateWeaponWindow>().ChangeGroup(EquipData.GetInstance().UnlockedAmount);
                break;
            default:
                // Any non-zero result leaves the count and coins as they were.
                Dialog.ShowContinueDialog("与服务器断开连接", scene, system, true);
                break;
        }
    }

    //武器窗口点击ok按钮
	private void OnWeaponWindowOK()
	{
		//获得当前的武器组
		int currentGroup = weaponWindow.GetComponent<UpdateWeaponWindow>().CurrentGroup;
		//销毁武器窗口
		Dialog.DestroyCommonDialog(weaponWindow);
		//设置武器编号,会通知服务器
		WeaponGroupID = currentGroup;
	
	}
	
	//设置窗口,窗口左下角数字选择框
	private void SetWeaponGroupNumber(int weaponGroupID)
	{

		// Only the button whose target is the number sprite gets new sprites: group 2 gives normal
		// and hover u_number_2 and pressed u_number_12. The line after the loop still sets the
		// sprite when the object has no UIImageButton.
		string baseButtonNameNormal = "u_number_";
		UIImageButton[] names = wgBtnObj.GetComponents<UIImageButton>();
		
		
		foreach(UIImageButton name in names)
		{
			if (name.target == wgBtnNumObj.GetComponent<UISprite>())
			{
				name.normalSprite = baseButtonNameNormal + weaponGroupID;
				name.hoverSprite = baseButtonNameNormal + weaponGroupID;
				//名称加10是选中状态
				name.pressedSprite = baseButtonNameNormal + (weaponGroupID + 10);
			}
			wgBtnNumObj.GetComponent<UISprite>().spriteName = baseButtonNameNormal + weaponGroupID;
			
		
			wgBtnNumObj.GetComponent<UISprite>().MakePixelPerfect();
		}

		wgBtnNumObj.GetComponent<UISprite>().spriteName = baseButtonNameNormal + weaponGroupID;
	}
	
	//显示卡牌窗口
	public void ShowCardWindow()
	{
		// Opens at cardData.CurrentGroupID; the callback name matches OnCardWindowOK below.
		GameObject resource = Resources.Load("Perfabs/CardWindow") as GameObject;
		cardWindow = Instantiate(resource) as GameObject;
		cardWindow.GetComponent<UpdateCardWindow>().OriGroup = cardData.CurrentGroupID; ;
		cardWindow.GetComponent<UpdateCardWindow>().panelUi = gameObject;
        cardWindow.GetComponent<UpdateCardWindow>().OpPage = 1;
        Dialog.ShowCommonDialog(cardWindow,scene,window,gameObject,"OnCardWindowOK");
	}
	
	//展示额外开启武将卡组
	public void ShowOpenTag()
	{
		GameObject resource = Resources.Load("Perfabs/OpenTag") as GameObject;
		openwindow = Instantiate(resource) as GameObject;
		Dialog.ShowCommonDialog(openwindow,window,system,gameObject,"OnOpenSure");
		openwindow.transform.localPosition = new Vector3(0,0,-15);
		int[] costCard = new int[3]{10,50,100};
		// Card slots cost 10, 50 or 100 for 2, 3 or 4 unlocked groups; any other count throws.
		costnow = costCard[CardData.GetInstance().UnlockedAmount - 2];
		openwindow.GetComponent<ExtendInfoTag>().InitMoney(costnow, "开启额外一个配置卡组");

	}
	
	private void OnOpenSure()
	{
		if(Define.DEBUG_LOG)
		{
			Debug.Log("愿意开");
		}
		Dialog.DestroyCommonDialog(openwindow);
		openwindow = null;
		if(Player.GetInstance().Vcoin<costnow)
		{
            alertDialog = Dialog.ShowContinueDialog("您的元宝不足…… ", scene, system);
		}
		else
		{
			StartCoroutine(AskForExt());
		}
	}
	
    private IEnumerator AskForExt()
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        //加载武将组1
        yield return StartCoroutine(HttpRequest.POST(URL.URL_CARD_GROUP1, dic));
        JSONNode json = JSONNode.Parse(HttpRespone.respone.text);
        int res = int.Parse(json["body"]["res"].ToString());
        switch (res)
        {
            case 0:
                // Unlike the weapon path, no open window is moved to the new group.
                CardData.GetInstance().UnlockedAmount = CardData.GetInstance().UnlockedAmount + 1;
                Player.GetInstance().Vcoin = Player.GetInstance().Vcoin - costnow;
                break;
            default:
                Dialog.ShowContinueDialog("与服务器断开连接", scene, system, true);
                break;
        }
    }
	
	//卡牌窗口点击ok按钮
	private void OnCardWindowOK()
	{
		//获得当前的卡牌组
		int currentGroup = cardWindow.GetComponent<UpdateCardWindow>().CurrentGroup;
		//销毁卡牌窗口
		Dialog.DestroyCommonDialog(cardWindow);
		//设置武将卡组,会通知服务器
		CardGroupID = currentGroup;
	
	}
	
	//设置窗口,窗口左下角数字选择框，cardgroup控制
	private void SetCardGroupNumber(int id)
	{

		string baseButtonNameNormal = "u_number_";
		UIImageButton[] names = cgBtnObj.GetComponents<UIImageButton>();
		
		
		foreach(UIImageButton name in names)
		{
			if (name.target == cgBtnNumObj.GetComponent<UISprite>())
			{
				name.normalSprite = baseButtonNameNormal + id;
				name.hoverSprite = baseButtonNameNormal + id;
				//名称加10是选中状态
				name.pressedSprite = baseButtonNameNormal + (id + 10);
			}
			cgBtnNumObj.GetComponent<UISprite>().spriteName = baseButtonNameNormal + id;
			cgBtnNumObj.GetComponent<UISprite>().MakePixelPerfect();
		}

		cgBtnNumObj.GetComponent<UISprite>().spriteName = baseButtonNameNormal + id;
	}
	
	public int CardGroupID
	{
		get
		{
			return cardData.CurrentGroupID;
		}
		set
		{
			// The old ID is captured before the assignment, so setting the same value sends
			// nothing.
			cgid = cardData.CurrentGroupID;
			cardData.CurrentGroupID = value;
			SetCardGroupNumber(value);
			//卡组变更了，重新绘制卡组内容，传入的是否为可编辑的卡组标志
			cardPanel.GetComponent<UpdateCardShowCard>().initCardGroup(isFightGroup);
			// Adds Pathid+1 over the five entries of the new group at second index 0. If all five
			// are -1, the sum is 0 and no change is posted even when the ID differs.
			int childpathID=0;
			for(int i=0; i<5;i++)
			{
				childpathID += cardData.CardGroup[cardData.CurrentGroupID-1,0,i].Pathid+1;
			}
			if(value != cgid && childpathID>0)
			{
				StartCoroutine(AskChangeCardGroup());
			}
		}
	}
	
	private IEnumerator AskChangeCardGroup()
	{
		Dictionary<string,string> dic = new System.Collections.Generic.Dictionary<string,string>();
		// Sends the ID as a decimal string under the key cardgroup.
		dic.Add("cardgroup",""+cardData.CurrentGroupID);
		
		yield return StartCoroutine(HttpRequest.POST(URL.URL_CARDSHOW_CHANGE_CG1,dic));
		JSONNode json = JSONNode.Parse(HttpRespone.respone.text);
		int res = int.Parse(json["body"]["res"].ToString());
		//res返回值为0是成功，其他不成功
		switch(res)
		{
		case 0:
			break;
		default:
			// On failure the local group stays switched; only an alert is shown.
			alertWindow = Dialog.ShowContinueDialog("与服务器断开连接", scene, window, true);
			break;
		}
	}
	
	public int CardGroupAmount
	{
		get
		{
			return  1;
		}
	}
	
	public int WeaponGroupID
	{
		get
		{
			return equipData.CurrentGroupID;
		}
		set
		{
			//先存起来用作判断是否改变了
			wgid = equipData.CurrentGroupID;
			//设置当前装备组
			equipData.CurrentGroupID = value;
			// Updates the number button before the slots, then each of the three slots is shown or
			// hidden in turn.
			SetWeaponGroupNumber(value);
			//设置三个武器
			for (int i = 0; i < 3; i++)
			{
				//如果装备ID等于-1那么就是没有装备
				if (equipData.EquipGroup[value - 1, i] != -1)
				{
                    // A slot is shown when EquipGroup holds anything other than -1. Its item is
                    // looked up from EquipGroupWithID and placed 100 units right per slot, so slot
                    // 2 sits at x 200.
                    weapons[i].GetComponent<PackProp>().Init(ITools.getPropByID4prop((int)equipData.EquipGroupWithID[value - 1, i]),text_panel,new Vector3(100*i,0,0));
					weapons[i].SetActive(true);
				}else
				{
					weapons[i].SetActive(false);
				}
			}
			//如果变更了，那么就通知服务器
			if (value != wgid)
			{
				// Only a real change is posted, so the assignment in OnEnable stays local.
				StartCoroutine(AskChangeWeaponGroup());
			}
		}
	}
	
	//请求改变装备组
	private IEnumerator AskChangeWeaponGroup()
	{
		Dictionary<string,string> dic = new System.Collections.Generic.Dictionary<string,string>();
		dic.Add("equipgroup",""+equipData.CurrentGroupID);
		
		yield return StartCoroutine(HttpRequest.POST(URL.URL_CARDSHOW_CHANGE_WG1,dic));
		JSONNode json = JSONNode.Parse(HttpRespone.respone.text);
		int res = int.Parse(json["body"]["res"].ToString());
		//res返回值为0是成功，其他不成功
		switch(res)
		{
		case 0:
			break;
		default:
			// On failure the local equipment group stays switched; only an alert is shown.
			alertWindow = Dialog.ShowContinueDialog("与服务器断开连接", scene, window, true);
			break;
		}
	}
	
	public int WeaponGroupAmount
	{
		get
		{
			return  equipData.UnlockedAmount;
		}
	}
	
	public int StarAmount
	{
		get
		{
			return starAmount;
		}
		set
		{
			starAmount = value;
		}
	}

    public static bool GetIsFightGroup()
    {
        return isFightGroup;
    }
	//修改改变出战武将组还是非出战武将组
	private bool IsFightGroup
	{
		get
		{
			return isFightGroup;
		}
        set
        {

            // The static flag is stored first because initCardGroup at the end is passed it.
            isFightGroup = value;

            var imageButton = ifBtnObj.GetComponent<UIImageButton>();

            // The fight group uses buttons 20/19 and label 2; the other uses buttons 22/21 and
            // label 1.
            if (isFightGroup)
            {
                ifBtnObj.GetComponent<UISprite>().spriteName = "u_button_20";

                imageButton.normalSprite = "u_button_20";
                imageButton.hoverSprite = "u_button_20";
                imageButton.pressedSprite = "u_button_19";
                ifTitle.GetComponent<UISprite>().spriteName="u_label_2";
            }
            else
            {
                ifBtnObj.GetComponent<UISprite>().spriteName = "u_button_22";

                imageButton.normalSprite = "u_button_22";
                imageButton.hoverSprite = "u_button_22";
                imageButton.pressedSprite = "u_button_21";
                ifTitle.GetComponent<UISprite>().spriteName="u_label_1";
            }
            cardPanel.GetComponent<UpdateCardShowCard>().initCardGroup(isFightGroup);
		}
	}
		
	//回到start
	private void backMenu()
	{
		// Writes cardData directly rather than through CardGroupID, so nothing is redrawn or
		// posted. NowCopyId 0 returns to the menu and any other value to the checkpoint scene,
		// both by way of the loading scene, which is given LoadName first.
		cardData.CurrentGroupID=cardData.EffectiveGroupID;
		//判断是刷新挑战来的还是菜单来的，跳回原来的地方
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
	
	private void CardConfig()
	{
		GlobeScene.LoadName = GlobeScene.CardConfig;
        Application.LoadLevel(GlobeScene.Loading);
	}
	
	private void Equip()
	{
		// Restores the effective group first, as backMenu does; CardConfig leaves the group as it
		// is.
		cardData.CurrentGroupID = cardData.EffectiveGroupID;
		GlobeScene.LoadName = GlobeScene.Equip;
        Application.LoadLevel(GlobeScene.Loading);
	}
	
	private void HandBook()
	{
		//先加载
		StartCoroutine(AskPhoto());

	}
	
	private IEnumerator AskPhoto()
	{
		Dictionary<string,string> dic = new System.Collections.Generic.Dictionary<string,string>();
		//加载武将图鉴
		yield return StartCoroutine(HttpRequest.POST(URL.URL_CARD_PHOTO1,dic));
		JSONNode json = JSONNode.Parse(HttpRespone.respone.text);
		int res = int.Parse(json["body"]["res"].ToString());
		//res返回值为0是成功，其他不成功
		switch(res)
		{
		case 0:
			JSONNode jsphoto = json["body"]["cards"];
			//初始化武将图鉴
			Player.GetInstance().cardphotos = new List<CardPhoto>();
			for(int i=0;i<jsphoto.Count;i++)
			{
				Player.GetInstance().cardphotos.Add(JsonTools.InitCardPhoto(jsphoto[i]));
			}
			//初始化完成，跳转到图鉴
            GlobeScene.LoadName = GlobeScene.CardBook;
            Application.LoadLevel(GlobeScene.Loading);
			
			break;
		default:
			Dialog.ShowContinueDialog("与服务器断开连接", scene, window, true);
			break;
		}
	}
    /// <summary>
    /// Runs only at guide step 105 and moves the step on to 106, so it acts once for that step. Any
    /// earlier guide object is destroyed and its closed colliders are reopened before a new
    /// FreshGuard is placed under stui at z -30 with unit scale.
    /// </summary>
    public static void initNewPlayer()
    {
        if (Player.GetInstance().FreshLevel == 105)
        {
            if (stNewPlayer != null)
            {
                Destroy(stNewPlayer);
                ITools.openBoxCollider(stui);
                ITools.openBoxCollider(stcardPanel);
            }
            GameObject resource = Resources.Load("Perfabs/FreshGuard") as GameObject;
            GameObject newplayer = Instantiate(resource) as GameObject;
            stNewPlayer = newplayer;
            newplayer.transform.parent = stui.transform;
            stNewPlayer.transform.localPosition = new Vector3(0, 0, -30);
            stNewPlayer.transform.localScale = new Vector3(1,1,1);
            stNewPlayer.name = "FreshGuard";

            switch (Player.GetInstance().FreshLevel)
            {
                case 105:
                    // Closes colliders under the ui and the card panel, then reopens the deploy
                    // button's, before guide page 1 is pointed at that button.
                    ITools.closeBoxCollider(stui);
                    ITools.closeBoxCollider(stcardPanel);
                    ITools.openBoxCollider(stdeploy_card_button);
                    stNewPlayer.GetComponent<UpdateFreshButton>().InitFreshPageData(1, stdeploy_card_button, stui,false);
                    Player.GetInstance().FreshLevel = 106;
                    break;
                default:
                    break;
            }
            
        }
    }
	
}
