using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
/// <summary>
/// this script is the script of check point window,handle the event and data of check point window
/// </summary>
public class UpdateCheckPointWindow : MonoBehaviour 
{

		//打开关闭动画回调类型
		private enum ScaleCallBack{NoScale,CloseWindow};
		private ScaleCallBack scb;
		
		public GameObject title;           	//check point title gameobject
		public GameObject[] levels = new GameObject[5];//instance of the all levels
		public GameObject frameSel;//选中框
		
		private UpdateCheckPointElement[] levelsElement = new UpdateCheckPointElement[5];
		
		private enum BattleMode {CommonMode = 1,HardMode = 2};
		public GameObject commonButtonFrame;//普通模式的按钮和文字
		public GameObject hardButtonFrame; //英雄模式的按钮和文字
		public GameObject refreshButton;
		public GameObject fightButton;
		
		private int areaID;				//the area id，类似1,2,3,4
		private int placeID;               //the place id，类似1..6..挑战完后可编辑改变其值
		private int currentID;             //the current npc id,handle the event when click npc
		
		private int unLockedAmount;        //the unlocked amount for common battlemode
		private int unLockedLevel;    //the unlocked amount for hard battlemode
		
		private BattleMode bMode = BattleMode.CommonMode; //default mode is cammon mode
		
		public GameObject commonModeButton;
		public GameObject hardModeButton;
		
		private GameObject dialogLayer;
		
		private GameObject noDialogLayer;
		
		private GameObject ui;
		
		/// <summary>
		/// Components are cached here because InitWindow runs right after Instantiate, before
		/// Start. The window grows from scale 0 to 1 over 0.1 s.
		/// </summary>
		void OnEnable(){
			for(int i=0;i<5;i++){
				levelsElement[i]=levels[i].GetComponent<UpdateCheckPointElement>();
			}
			this.gameObject.transform.localScale=new Vector3(0,0,0);
			TweenScale.Begin(this.gameObject,0.1f,new Vector3(1,1,1));
		}
		
		private void Start () 
		{
		}
		
		/// <summary>
		/// Inits the window
		/// </summary>
		/// <param name='area'>
		/// Window's AreaID.
		/// </param>
		/// <param name='place'>
		/// Place id.
		/// </param>
		/// <param name='enemyID'>
		/// Enemy I.
		/// </param>
		public void InitWindow(int area,int place,int enemyID,int hardModeRate){
			areaID=area;
			placeID=place;
			currentID = enemyID;
			// enemyID doubles as the number of open normal enemies; 6 opens all five.
			unLockedAmount=enemyID;
			unLockedLevel=hardModeRate;
			
			// Each area holds 30 enemies, 5 per stage. Area 2 stage 3 gives 40, so ids 41–45.
			int _st=30*(area-1)+5*(place-1);
			for(int i=0;i<5;i++){
				string name = GetEnemyName(_st+i+1);
				string str = GetEnemySpriteName(_st+i+1);
				levelsElement[i].label.GetComponent<UILabel>().text=name;
				// Uiresource must be numeric; int.Parse throws otherwise.
				int _cardIndex=int.Parse(str);
				levelsElement[i].icon.GetComponent<UISprite>().atlas=ITools.getCardAtlas(_cardIndex);
				levelsElement[i].icon.GetComponent<UISprite>().spriteName="c_body_"+str;
				
				//文字进行调整.
				Vector3 tempscale=levelsElement[i].label.transform.localScale;
                 			// Label width shrinks with name length. Other lengths keep the prefab
                 			// scale.
                 			if(name.Length==3 || name.Length==4){
					tempscale.x=20;
				}else if(name.Length==5){
					tempscale.x=18;
				}else if(name.Length==6){
					tempscale.x=16;
				}
                levelsElement[i].label.transform.localScale=tempscale;
			}
			initTitle();
			// Set last so the lock frames and selection reflect the values above.
			BMode = BattleMode.CommonMode;
		}
		public void SetParent(GameObject obj){
			dialogLayer = obj.GetComponent<CheckPointUI>().systemDialog;
			noDialogLayer = this.gameObject;
			ui = obj;
		}
		private void Update () 
		{
			
		}
		/// <summary>
		/// Closes the button.
		/// </summary>
		private void OnCloseButton ()
		{
			// Recorded so OnFinished destroys the window once the closing tween ends.
			scb = ScaleCallBack.CloseWindow;
			TweenScale.Begin(this.gameObject,0.1f,new Vector3(0,0,0)).onFinished = OnFinished;
		}
		private void OnFinished(UITweener tweener){ 
			switch(scb){
				case ScaleCallBack.NoScale:break;
				case ScaleCallBack.CloseWindow:Dialog.DestroyCommonDialog(this.gameObject);break;
				default:break;
			}
		}
		
		/// <summary>
		/// Raises the common mode button event.
		/// </summary>
		private void OnCommonModeButton ()
		{
			BMode = BattleMode.CommonMode;
		}
 
		/// <summary>
		/// Raises the hard mode button event.
		/// </summary>
		private void OnHardModeButton ()
		{
			if(Define.DEBUG_LOG) Debug.Log("---------- unLockedLevel:"+unLockedLevel);
			if(unLockedLevel < 1) {
				Dialog.ShowContinueDialog("解锁英雄模式需要您先完成本关卡所有普通模式的战斗!",noDialogLayer, dialogLayer);
				return;
			}
			BMode = BattleMode.HardMode;
		}
		
		/// <summary>
		/// Sets the button enable.
		/// </summary>
		/// <param name='button'>
		/// Button.
		/// </param>
		/// <param name='b'>
		/// B.
		/// </param>
		private void SetButtonEnable(GameObject button,bool b){
			if(b == false)
			{	
				button.GetComponent<UISprite>().color = new Color(0.4f,0.4f,0.4f,255);
				button.GetComponent<BoxCollider>().enabled = false;
			}else
			{
				button.GetComponent<UISprite>().color = new Color(1.0f,1.0f,1.0f,255);
				button.GetComponent<BoxCollider>().enabled = true;
			}
		}
		
		private void setSel(int num){
			// Only enemies 1..5 show the frame; -1, 0 or 6 hide it.
			if(num>0 && num<6){
				frameSel.SetActive(true);
				frameSel.transform.localPosition=new Vector3(levels[num-1].transform.localPosition.x,levels[num-1].transform.localPosition.y,levels[num-1].transform.localPosition.z);
			}else{
				frameSel.SetActive(false);
			}
		}
		public int CurrentID{
				get{return currentID;}
				set{ currentID = value;setSel(currentID);}
		}
		
		/// <summary>
		///Sets the unLockedAmount of LockedLevels
		/// </summary>
		public int UnLockedAmount{
				get{return unLockedAmount;}
				set{
						unLockedAmount = value;
						// The first unLockedAmount slots are open and the rest locked. Any
						// positive amount selects enemy 1.
						for(int i = 0;i<5;i++){
							if(i < unLockedAmount) {
								levelsElement[i].setLocked(2);
							}else{
								levelsElement[i].setLocked(3);
							}
						}
						if(unLockedAmount > 0) CurrentID = 1;
				}
		}
		public int UnLockedLevel{
				get{return unLockedLevel;}
				set{
					unLockedLevel = value;
					for(int i = 0;i<5;i++){
						// Rate 3: slots 1–2 cleared, slot 3 current and selected. Rate 6 clears
						// all five and selects 6, which hides the frame and makes Fight report the
						// stage as cleared.
						if(i < unLockedLevel - 1) {
							levelsElement[i].setLocked(1);
						}else if(i == unLockedLevel - 1)
						{
							levelsElement[i].setLocked(2);
						}else{
							levelsElement[i].setLocked(3);
						}
					}
					currentID = unLockedLevel;
					setSel(currentID);
				}
		}
		
		public void SetMode(int mode){
			if(mode==1){
			    BMode = BattleMode.CommonMode;
			 }else{
			 	BMode = BattleMode.HardMode;
			 }
		}
		
		/// <summary>
		/// Sets the battel mode of current checkPointWindow
		/// </summary>
		private BattleMode BMode{
				get{
					return bMode;
				}
				set{
					// Each switch reapplies the lock frames, which resets CurrentID.
					bMode = value;
					switch(value){
						case BattleMode.CommonMode:
								commonButtonFrame.SetActive(true);
								hardButtonFrame.SetActive(false);
								refreshButton.SetActive(false);
								UnLockedAmount = unLockedAmount;
							break;
						case BattleMode.HardMode:
								hardButtonFrame.SetActive(true);
								commonButtonFrame.SetActive(false);
								refreshButton.SetActive(true);
								UnLockedLevel = unLockedLevel;
							break;
						default:break;
					}
				}
		}
		
		/// <summary>
		/// Inits the title.
		/// </summary>
		private void initTitle(){
			UIAtlas atlas = Resources.Load("Atlas/copy/copy"+areaID,typeof(UIAtlas)) as UIAtlas;
			title.GetComponent<UISprite>().atlas = atlas;
			title.GetComponent<UISprite>().spriteName = "copy_title_"+placeID;
			title.GetComponent<UISprite>().MakePixelPerfect();
		}
		/// <summary>
		/// Gets the name of the enemy.
		/// </summary>
		/// <returns>
		/// The enemy name.
		/// </returns>
		/// <param name='id'>
		/// enemy id
		/// </param>
		private string GetEnemyName(int id){
			CopynpcBin nbin = Player.GetInstance().Bin_copynpcs[id];
			return nbin.Name;
		}
		
		/// <summary>
		/// Gets the name of the enemy sprite.
		/// </summary>
		/// <returns>
		/// The enemy sprite name.
		/// </returns>
		/// <param name='id'>
		/// Id.
		/// </param>
		private string GetEnemySpriteName(int id){
			CopynpcBin nbin = Player.GetInstance().Bin_copynpcs[id];
			return string.Empty + nbin.Uiresource;
		}
		
		/// <summary>
		/// Raises the refresh button event.
		/// </summary>
		public void OnRefreshButton(){
			int reqnum=CheckPointData.getInstance().GetHaveRefreshRate(areaID,placeID);
			// Refreshes left = vip+1-used, capped at 10. VIP 3 with 1 used gives 3.
			int canrereq=Player.GetInstance().Vip_level+1-reqnum;
			if(canrereq>10){
				canrereq=10;
			}
			// Cost grows with uses: price*(used+1).
			Dialog.ShowConfirmDialog("消费提示","是否花费"+Player.GetInstance().Bin_prices[24].Price*(reqnum+1)+"元宝重置该区域英雄副本?\n今日还可以刷新"+canrereq+"次",this.gameObject,"OnRefreshOKButton",noDialogLayer,dialogLayer);
		}
		
		/// <summary>
		/// Raises the refresh ok button event.
		/// </summary>
		public void OnRefreshOKButton(){
			StartCoroutine (AskForResetPlace ());
		}
		
		/// <summary>
		/// Raises the fight button event.
		/// </summary>
		private void OnFightButton(){
			if(CurrentID == -1) {
				Dialog.ShowContinueDialog("请选择关卡！",noDialogLayer, dialogLayer);
				return;
			}
			if(CurrentID > 5) {
				Dialog.ShowContinueDialog("当前英雄副本已通关！",noDialogLayer, dialogLayer);
				return;
			}
			int packageNumLast = Package.GetInstance().getPackageNumLast();
			// With 3 or fewer bag slots left, a confirmation calls OnFightButtonNow by name.
			if(packageNumLast <= 3)
			{
				Dialog.ShowConfirmDialog("消息提示","您的背包快满了,继续战斗可能无法获得战利品!",this.gameObject,"OnFightButtonNow",noDialogLayer, dialogLayer);
			}else{
				OnFightButtonNow();
			}
		}
		
		private void OnFightButtonNow(){
			StartCoroutine (AskForBattleResult ());
		}
		
		/// <summary>
		/// Ask the result from server
		/// </summary>
		/// <returns>
		/// The for battle result.
		/// </returns>
		private IEnumerator AskForBattleResult(){
			Dictionary<string,string> dic = new Dictionary<string, string>();
			dic.Add ("playerid",string.Empty+Player.GetInstance().PlayerId);
			dic.Add ("a",string.Empty+areaID);
			dic.Add ("s",string.Empty+placeID);
			if(bMode == BattleMode.CommonMode){
				dic.Add ("n",string.Empty+currentID);
				CheckPointData.getInstance().CommonEnemy(areaID,placeID,currentID);
                if (Define.DEBUG_LOG) Debug.Log("--------------- areaId:" + areaID + " plaeId:" + placeID + " enemyId:" + currentID);
			}else if(bMode == BattleMode.HardMode){
				// The server numbers hard-mode enemies 6–10, so selection 2 is sent as 7.
				dic.Add ("n",string.Empty+(5+currentID));
				CheckPointData.getInstance().HardEnemy(areaID,placeID,5+currentID);
                if (Define.DEBUG_LOG) Debug.Log("--------------- areaId:" + areaID + " plaeId:" + placeID + " enemyId:" + (5+currentID));
			}
			yield return StartCoroutine (HttpRequest.POST (URL.URL_CHECKPOINT_RESULT1, dic));
			// The reply is read from the shared HttpRespone.respone after the POST coroutine ends.
			JSONNode json = JSONNode.Parse (HttpRespone.respone.text);
			JSONNode result = json ["body"] ["e"];
			int r = result.AsInt;
			// e == 0 is success; other codes go to resolveWrongM.
			if (r == 0) {
				Battle _battle=Battle.getInstance();
				if (bMode == BattleMode.CommonMode) {
					_battle.setFight(json,Battle.FightMode.FuBen,areaID,placeID,currentID);
				} else {
					_battle.setFight(json,Battle.FightMode.FuBen,areaID,placeID,currentID+5);
				}
			} else {
				resolveWrongM(r);
			}
		}
		
		private void resolveWrongM(int r){
				string str=WrongMess.Mess(WrongMess.URL.URL_BATTLE_ALL,r);
				if(r==1){
				Dialog.ShowContinueDialog(str,noDialogLayer, dialogLayer,true);
				}else{
				Dialog.ShowContinueDialog(str,noDialogLayer, dialogLayer);
				}
		}
		
		/// <summary>
		/// Ask the result of reset area from server
		/// </summary>
		/// <returns>
		/// The for reset place.
		/// </returns>
		private IEnumerator AskForResetPlace ()
		{
			Dictionary<string,string> dic = new Dictionary<string, string>();
			dic.Add ("playerid",string.Empty+Player.GetInstance().PlayerId);
			dic.Add ("a",string.Empty+areaID);
			dic.Add ("s",string.Empty+placeID);
			yield return StartCoroutine (HttpRequest.POST (URL.URL_CHECKPOINT_RESET1, dic));
			JSONNode json = JSONNode.Parse (HttpRespone.respone.text);
			int res = int.Parse(json["body"]["e"].Value);
			if(res==0){
				// A successful reset reopens only hard enemy 1.
				UnLockedLevel=1;
				setSel(unLockedLevel);//set frameSel
				CheckPointData.getInstance().ResetRate(areaID,placeID);
				//check star and update the star
				ui.GetComponent<CheckPointUI>().resetStars();
				CheckPointData.getInstance().AddHaveRefreshNum(areaID,placeID);//check the reftesh time data..record it.
				// The local balance and gold display change only after the server accepts.
				Player.GetInstance().Vcoin-=Player.GetInstance().Bin_prices[24].Price;
				ui.GetComponent<CheckPointUI>().refreshGold();
				Dialog.ShowContinueDialog("重置成功",noDialogLayer, dialogLayer);
			}else{
				resolveWrongM(res);
			}
		}
}
