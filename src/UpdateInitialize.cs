/*
 * Runs the startup screen: a random background, a timed logo sequence and one coroutine per .bin
 * data table read from streaming assets. The logo tweens move state from 1 to 4, and only at state
 * 4 does Update check the Player Init_ flags; when the checked flags are all true it pushes
 * progress past the cap. The Progress setter then clamps it, sets the ready message and fills the
 * bar, and after TIME_LOGO more seconds the Load scene is started once.
 */
using UnityEngine;

/*
 * 更新界面调用的初始化脚本（更新界面的初始化应为立即加载）
 */


public class UpdateInitialize : MonoBehaviour {
	//页面ID
	public static int INIT_PropBin = 1;			//道具
	public static int INIT_CardBin = 2;			//卡牌
	public static int INIT_AnounceBin = 3;		//公告
	public static int INIT_SkillBin = 4;		//技能
	public static int INIT_CopynpcBin = 5;		//副本npc
	public static int INIT_CzdropBin = 6;		//掉落
	public static int INIT_TaskBin = 7;			//任务
	public static int INIT_VipBin = 8;			//Vip
	public static int INIT_ExpBin = 9;			//经验
	public static int INIT_CopyBin = 10;		//副本
	public static int INIT_SenceBin = 11;		//场景
	public static int INIT_ShopBin = 12;		//商店
	public static int INIT_TujianBin = 13;		//图鉴
	public static int INIT_Copy4UIBin = 14;		//副本界面
	public static int INIT_PriceBin = 15;		//价格信息
	public static int INIT_BannedlistBin = 16;	//开放列表
	public static int INIT_LoginRewardBin = 17; //签到
	public static int INIT_TipsBin = 18;		//开场Tips
	public static int INIT_DialogueBin = 19;	//开场Dialogue
	public static int INIT_Help = 20;	
	//点亮部分
	public GameObject logoPic;
	public GameObject logoBg;
	/// <summary>
	/// Also sets the logo timing: the three steps take a quarter, a half and a quarter of it, 0.5,
	/// 1 and 0.5 seconds.
	/// </summary>
	private static float TIME_LOGO = 2.0f;
	private int state;
	//进度
    public static float rate;
    private int MAX_PROGRESS = 95;	
	public GameObject bar;
	public GameObject rateLabel;
	public GameObject explainLabel;
	public GameObject bgPic;
	private float SPEED = 25.0f/2.0f;
	private static string explain;
	/// <summary>
	/// Static, so other code can write it directly; prePro holds the last value written through
	/// Progress, which RefreshRate compares against to spot such writes.
	/// </summary>
	public static int progress = 0;
	private int prePro;
	private float waiting;
	private bool isloaded;
	
	/*
	 * 重置进度
	 */
	void OnEnable(){
		// Goes through the setter, so prePro is zeroed as well.
		Progress = 0;
		waiting = 0;
	}
	
	/*
	 * 初始化
	 */ 
	// Use this for initialization
	void Start () {
		initBg ();
		InitData ();
		initAlpha ();
	}
	
	private void InitData(){
		//解析数值文件
		string path = string.Empty;
		if(Application.platform==RuntimePlatform.Android){
			path = Application.streamingAssetsPath;
		}else{
			path = "file://" + Application.streamingAssetsPath;
		}
		
		progress = 0;
		//道具
		StartCoroutine (PropBinReader.loadData(path + "/prop.bin"));
		//卡牌
		StartCoroutine (CardBinReader.loadData(path + "/card.bin"));
		//技能
		StartCoroutine (SkillBinReader.loadData(path + "/skill.bin"));
		//副本npc
		StartCoroutine (CopynpcBinReader.loadData(path + "/copynpc.bin"));
		//掉落
		StartCoroutine (CzdropBinReader.loadData(path + "/czdrop.bin"));
		//任务
		StartCoroutine (TaskBinReader.loadData(path + "/task.bin"));
		//VIP
		StartCoroutine (VipBinReader.loadData(path + "/vip.bin"));
		//经验
		StartCoroutine (ExpBinReader.loadData(path + "/exp.bin"));
		//副本
		StartCoroutine (CopyBinReader.loadData(path + "/copy.bin"));
		//场景
		StartCoroutine (SenceBinReader.loadData(path + "/sence.bin"));
		//商店
		StartCoroutine (ShopBinReader.loadData(path + "/shop.bin"));
		//图鉴
		StartCoroutine (TujianBinReader.loadData(path + "/tujian.bin"));
		//副本界面
		StartCoroutine (Copy4UIBinReader.loadData(path + "/copy4ui.bin"));
		//价格信息
		StartCoroutine (PriceBinReader.loadData(path + "/price.bin"));
		//开放列表
		StartCoroutine (BannedlistBinReader.loadData(path + "/bannedlist.bin"));
		//签到
		StartCoroutine (LoginRewardBinReader.loadData(path + "/loginReward.bin"));
		//开场Tips
		StartCoroutine (TipsBin.loadData(path + "/tips.bin"));
		//开场对白
		StartCoroutine (DialogueBinReader.loadData(path + "/dialogue.bin"));
		//主界面帮助
		StartCoroutine (MainHelpBinReader.loadData(path + "/mainhelp.bin"));
	}
	
	// Update is called once per frame
	void Update () {
		// Tips and dialogue loads are not among the flags waited on here.
		if(state==4){
			if (Player.GetInstance().Init_props
				&& Player.GetInstance().Init_cards
				&& Player.GetInstance().Init_skills
				&& Player.GetInstance().Init_copynpcs
				&& Player.GetInstance().Init_czdrops
				&& Player.GetInstance().Init_tasks
				&& Player.GetInstance().Init_vips
				&& Player.GetInstance().Init_exps
				&& Player.GetInstance().Init_copys
				&& Player.GetInstance().Init_sences
				&& Player.GetInstance().Init_shops
				&& Player.GetInstance().Init_tujians
				&& Player.GetInstance().Init_copy4uis
				&& Player.GetInstance().Init_prices
				&& Player.GetInstance().Init_bannedlist
				&& Player.GetInstance().Init_logins
			    && Player.GetInstance().Init_help) {
				// 96, one past the cap, so RefreshRate sees a change and runs the clamping setter.
				progress = MAX_PROGRESS + 1;
			}
			
			RefreshRate();
			RefreshExplain();
		}
	}
	
	private void RefreshRate(){
		// Trace: progress 96 and prePro 0 run the setter, leaving prePro 96 and progress 95; next
		// frame Update sets 96 again, which now equals prePro, so only Waiting runs.
		if (prePro != progress) {
			Progress = progress;
		}
		if (progress >= MAX_PROGRESS) {
			Waiting();
			return;
		}
		
		// Re-assigning rate through the setter pushes values written straight to the static field
		// into the bar and label.
		Rate = rate;		
	}
	
	private void RefreshExplain(){
		if (explainLabel == null) {
			return;
		}
		if(!explainLabel.GetComponent<UILabel>().text.Equals(explain)){
			explainLabel.GetComponent<UILabel>().text = explain;
		}
	}
	
	private void Waiting(){
		waiting += Time.deltaTime;
		// isloaded lets ToLogin run once even though Waiting is called every frame after the cap.
		if (waiting > TIME_LOGO && !isloaded) {
			ToLogin();
		}
	}
	
	public int Progress{
		get{
			return progress;
		}
		set{
			prePro = value;
			progress = value;
			if(progress >= MAX_PROGRESS){
				progress = MAX_PROGRESS;
				explain = "当前数据已为最新，进入游戏……";
				Rate = 100;
			}
		}
		
	}
	
	public static string Explain{
		set{
			explain = value;
		}
	}
	
	public float Rate
    {
        get
        {
            return rate;
        }
        set
        {
            rate = value;
            if (bar != null)
            {
                // rate is a percent: 37.6 fills 0.376 of the bar and shows 37% since the cast
                // truncates.
                bar.GetComponent<UIFilledSprite>().fillAmount = rate/100.0f;
            }
            if (rateLabel != null)
            {
                rateLabel.GetComponent<UILabel>().text = "" + (int)(rate) + "%";
            }
        }
    }
    
    private void ToLogin()
    {
		isloaded = true;
		Application.LoadLevelAsync ("Load");
	}
	
	private void initAlpha(){
		state = 1;
		logoPic.SetActive(true);
		logoBg.SetActive(true);
		// The alpha goes from 1.0 to 1.0, so the tween only times the step; its finish callback
		// advances the sequence.
		ActionTweenAlpha (logoPic, TIME_LOGO / 4.0f, 1.0f, 1.0f);
	}
	
	private void initBg(){
		int index = Random.Range (2, 4);
		bgPic.GetComponent<UISprite> ().spriteName = "s_bg"+index;
	}
	
	private void ActionTweenAlpha(GameObject obj,float time,float fromA,float toA){
		TweenAlpha ta = UITweener.Begin<TweenAlpha> (obj, time);
		ta.from = fromA;
		ta.to = toA;
		ta.onFinished = new UITweener.OnFinished(ActionFinish);
	}
	
	private void ActionFinish(UITweener uiTween){
		// Each finish starts the next tween and bumps state; after state 3 the logo is hidden, no
		// tween follows, and state stays at 4.
		switch(state){
		case 1:
			ActionTweenAlpha (logoPic, TIME_LOGO / 2.0f, 1.0f, 1.0f);
			state++;
			break;
		case 2:
			ActionTweenAlpha (logoPic, TIME_LOGO / 4.0f, 1.0f, 1.0f);
			state++;
			break;
		case 3:
			logoPic.SetActive (false);
			logoBg.SetActive (false);
			state++;
			break;
		}
	}
}
