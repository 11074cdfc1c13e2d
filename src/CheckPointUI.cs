/*
 * Drives the area screen. Setting AreaID loads that area's atlas and lays out six place buttons. A
 * place click or a saved return state opens one shared check point window, and its content depends
 * on area*6+place compared against CheckPointData's current place rate. Player.FreshLevel acts as
 * a tutorial step counter shared with the window. The freshButtons and freshselects fields hold
 * the objects the guide overlay points at, and diaPrefab keeps a single overlay.
 */
using UnityEngine;

/// <summary>
/// 副本界面，包含切换副本按钮，关卡按钮，奖励显示
/// </summary>
public class CheckPointUI : MonoBehaviour
{
		
		/// <summary>
		/// Must hold six objects, each with an UpdateCheckPointBut; InitArea gives entry i the
		/// place number i+1.
		/// </summary>
		public GameObject[] place = new GameObject[6];
		
		public GameObject panelFight;//战斗环境容器
		public GameObject menuCommon;//主菜单脚本对象
		public GameObject scene;//场景对象
		public GameObject systemDialog;//场景顶层对话框对象
		public GameObject bg;//背景对象
		public GameObject DiaFreshPanel;//新手指引对话框
		public GameObject[] freshButtons;//新手指引按键数组
		
		private GameObject freshselects;//新手指引关卡框
		public GameObject mainMenu;//菜单管理对象
		
		private GameObject diaPrefab;//新手指引预设体
		
		private GameObject checkPointWindow;//关卡详细信息界面
		
		private int areaID;//从大关卡信息界面传过来的大关卡id
		private int placeID;//从大关卡信息界面传过来的小关卡id
	
		/// <summary>
		/// 设置大关卡id并初始化界面
		/// </summary>
		public int AreaID {
		    	get{
		    		return areaID;
		    	}
		    	set{
                        areaID = value;
						
		    			// Assigning the id immediately rebuilds the background and the buttons, so
		    			// ResumeState sets it before any window is reopened.
		    			InitArea(areaID);
		    			
		    		}
		}
		
		/// <summary>
		/// 初始化UI
		/// </summary>
		/// <param name='areaId'>
		/// 当前页数
		/// </param>
		private void InitArea(int areaId){
				string _str = "copy"+areaId;
				UIAtlas atlas = Resources.Load("Atlas/copy/"+_str,typeof(UIAtlas)) as UIAtlas;
				bg.GetComponent<UISprite>().atlas = atlas;
				bg.GetComponent<UISprite>().spriteName = "copy_bg"+areaId;
				for (int i=0;i<6;i++){
					place[i].GetComponent<UpdateCheckPointBut>().Init(areaId,i+1,atlas);
				}
		}
		
		/// <summary>
		/// 恢复弹出保存的关卡窗口
		/// </summary>
		private void ResumeWindow(int id,int selNpc){
			// The window is not reopened while FreshLevel is 6, and a second window is never
			// created while one is open.
			if(Player.GetInstance().FreshLevel!=6){
				if(checkPointWindow==null){
					placeID=id;
					GameObject loaded = Resources.Load("Perfabs/CheckPointWindow") as GameObject;
					checkPointWindow = Instantiate(loaded) as GameObject;
					
					Dialog.ShowCommonDialog(checkPointWindow,scene,panelFight);
					//check enemyID
					if(AreaID*6+id<GetCurrentPlaceRate()){
						checkPointWindow.GetComponent<UpdateCheckPointWindow>().InitWindow(AreaID,id,6,GetHardModeRate(AreaID,id));
					}else if(AreaID*6+id==GetCurrentPlaceRate()){
						checkPointWindow.GetComponent<UpdateCheckPointWindow>().InitWindow(AreaID,id,GetCurrentEnemyID(),GetHardModeRate(AreaID,id));
					}
						
					checkPointWindow.GetComponent<UpdateCheckPointWindow>().SetMode(CheckPointData.getInstance().SaveMode);
					// Mode 1 restores the saved selected npc; in hard mode the selection comes
					// from the rate given to InitWindow instead.
					if(CheckPointData.getInstance().SaveMode==1){
						checkPointWindow.GetComponent<UpdateCheckPointWindow>().CurrentID=selNpc;
					}
					
					// At tutorial step 504 the window's fight button becomes guide target 4, which
					// InitDiaFresh then uses.
					if(Player.GetInstance().FreshLevel==504){
						freshButtons[4]=checkPointWindow.GetComponent<UpdateCheckPointWindow>().fightButton;
					}
					
					freshselects=checkPointWindow.GetComponent<UpdateCheckPointWindow>().frameSel;
					
					checkPointWindow.GetComponent<UpdateCheckPointWindow>().SetParent(this.gameObject);
				}
			}
		}
		
		/// <summary>
		/// 点击关卡弹出对话框
		/// </summary>
		/// <param name='place'>
		/// Place.
		/// </param>
		public void OnCheckPointPop(int place){
			if(checkPointWindow==null){
				placeID=place;
				GameObject loaded = Resources.Load("Perfabs/CheckPointWindow") as GameObject;
				checkPointWindow = Instantiate(loaded) as GameObject;
				
				Dialog.ShowCommonDialog(checkPointWindow,scene,panelFight);
				//check enemyID
				if(areaID*6+place<GetCurrentPlaceRate()){
					checkPointWindow.GetComponent<UpdateCheckPointWindow>().InitWindow(areaID,place,6,GetHardModeRate(areaID,place));
				}else if(areaID*6+place==GetCurrentPlaceRate()){
					checkPointWindow.GetComponent<UpdateCheckPointWindow>().InitWindow(areaID,place,GetCurrentEnemyID(),GetHardModeRate(areaID,place));
					// Here frameSel is taken only for the current place, while ResumeWindow takes
					// it in every case.
					freshselects=checkPointWindow.GetComponent<UpdateCheckPointWindow>().frameSel;
				}
					
				checkPointWindow.GetComponent<UpdateCheckPointWindow>().SetParent(this.gameObject);
			}
			//关卡弹出框的逻辑流程
			if(Player.GetInstance().FreshLevel==103){
				DestoryFreshLock ();
				freshButtons[0]=checkPointWindow.GetComponent<UpdateCheckPointWindow>().fightButton;
				InitLockPrefab(0,freshselects);
				Player.GetInstance().FreshLevel=104;
			}
		}
		
		public void OnMissionJump(){
			CheckPointData _data=CheckPointData.getInstance();
			if(_data.SaveState==true){
					ResumeWindow(_data.SavePlace,_data.SaveNpc);
					_data.InitPopState();
			}
		}
		
		private void Start () {
			// ResumeState runs first because reopening the window fills freshButtons[4] and
			// freshselects, which InitDiaFresh reads at step 504.
			ResumeState();//弹出界面
			InitDiaFresh();
		}
		
		private void ResumeState(){
			AreaID=Player.GetInstance().Last_copyid;
			CheckPointData _data=CheckPointData.getInstance();
			if(_data.SaveState==true){
				// At tutorial step 2 the saved window is not reopened, but the saved state is
				// still cleared below.
				if(Player.GetInstance().FreshLevel!=2){
					if(CheckPointData.getInstance().UnlockNum>0){
							popMess(CheckPointData.getInstance().UnlockNum);
							CheckPointData.getInstance().UnlockNum=0;
					}else{
						ResumeWindow(_data.SavePlace,_data.SaveNpc);
					}
				}
				_data.InitPopState();
			}
		}		
		
		
		private void popMess(int num){
			if(num>0){
				// A multiple of 6 marks the last place of an area. For example, num 12 gives
				// areano 2, which names Bin_copys[2] and unlocks Bin_copys[3]. A num of 36 reports
				// all areas cleared, and values above 36 show nothing.
				if(num%6==0){
					int areano=num/6;
					
					if(areano<6){
						
						Dialog.ShowContinueDialog("恭喜你打通了"+Player.GetInstance().Bin_copys[areano].Name+",解锁了新场景"+Player.GetInstance().Bin_copys[areano+1].Name+"!",scene,systemDialog);
					}else if(areano==6){
						Dialog.ShowContinueDialog("恭喜你打通了"+Player.GetInstance().Bin_copys[areano].Name+",通关了全部场景!",scene,systemDialog);
					}
				}else{
					Dialog.ShowContinueDialog("恭喜你打通了"+Player.GetInstance().Bin_copy4uis[num].Name+",解锁了新副本"+Player.GetInstance().Bin_copy4uis[num+1].Name+"!",scene,systemDialog);
				}
			}
		}
		
		private void Update () {
		}
		
		public void resetStars(){
			// placeID is the 1-based place last opened through a popup, hence the -1.
			place[placeID-1].GetComponent<UpdateCheckPointBut>().resetStar();
		}
		
		
		public void refreshGold(){
			menuCommon.GetComponent<MenuCommon>().updateGold();
		}
		
		private void Back(){
			Player.GetInstance().NowCopyId=0;
			GlobeScene.LoadName=GlobeScene.Menu;
			Application.LoadLevel(GlobeScene.Loading);
		}
		
		
		
		/// <summary>
		/// 获得副本精英级别
		/// </summary>
		private int GetHardModeRate(int area,int place){
			return CheckPointData.getInstance().GetHardModeRate(area,place);
		}
		
		private int GetCurrentPlaceRate(){
			return CheckPointData.getInstance().GetCurrentPlaceRate();
		}
		
		private int GetCurrentEnemyID(){
			return CheckPointData.getInstance().EnemyID;
		}
		
		
		public void DestoryFreshLock(){
			if(diaPrefab!=null ){Destroy(diaPrefab);}
		}
		
		public void InitDiaFresh(){
			// Two chains each advance the tutorial at most one step per call. The second is
			// checked after the first, but it matches no value the first one sets. Steps 7 and 12
			// show a guide without advancing.
			if(Player.GetInstance().FreshLevel==102){
				DialogueBin dialogueBin = ITools.getFirstDialogNow();
				if(dialogueBin!=null){
					GameObject newdia=InitPerfab.Initprefab(DiaFreshPanel,"FreshDialog");
					newdia.GetComponent<UpdateDialogUI>().InitDiaElement(new DialogElement(dialogueBin),this.gameObject,"OnDiafinish");
				}
			}else if(Player.GetInstance().FreshLevel==2){
					InitLockPrefab(1);
					Player.GetInstance().FreshLevel=106;
			}else if(Player.GetInstance().FreshLevel==106){
					InitLockPrefab(2);
					Player.GetInstance().FreshLevel=3;
			}else if(Player.GetInstance().FreshLevel==3){
					InitLockPrefab(3);
					Player.GetInstance().FreshLevel=301;
			}
			
			if(Player.GetInstance().FreshLevel==504){
					InitLockPrefab(4,freshselects);
					Player.GetInstance().FreshLevel=6;
			}else if(Player.GetInstance().FreshLevel==6){
					InitLockPrefab(1);
					Player.GetInstance().FreshLevel=601;
			}else if(Player.GetInstance().FreshLevel==601){
					InitLockPrefab(2);
					Player.GetInstance().FreshLevel=602;
			}else if(Player.GetInstance().FreshLevel==7){
					InitLockPrefab(4);
			}else if(Player.GetInstance().FreshLevel==12){
					InitLockPrefab(3);
			}
		}
		
		public void OnDiafinish(){
		// Called by the name passed to InitDiaElement when the first tutorial dialogue ends. Step
		// 102 then guides to button 0 and becomes 103, which OnCheckPointPop handles.
		switch(Player.GetInstance().FreshLevel){
				case 102:
					InitLockPrefab(0);
					Player.GetInstance().FreshLevel=103;
					break;
			}
		}
		
		public void OnRecfinish(string nxtcopy){
			int _copy=int.Parse(nxtcopy);
			// int.Parse throws on non-numeric text, and ids outside 1..Opencopy are ignored.
			if(_copy>0 && _copy<=Player.GetInstance().Opencopy)
			{
				Player.GetInstance().Last_copyid=_copy;
				ITools.saveCopyData();
				Player.GetInstance().NowCopyId=_copy;
				GlobeScene.LoadName=GlobeScene.CheckPoint;
				Application.LoadLevel(GlobeScene.Loading);
			}
		}
		
		private void InitLockPrefab(int index){
			DestoryFreshLock();
			diaPrefab=InitPerfab.Initprefab(DiaFreshPanel,"FreshGuard");
			diaPrefab.GetComponent<UpdateFreshButton>().InitFreshPageData(1,freshButtons[index],mainMenu,true);
		}
		private void InitLockPrefab(int index1,GameObject gb){
			DestoryFreshLock();
			diaPrefab=InitPerfab.Initprefab(DiaFreshPanel,"FreshGuard");
			GameObject[] _gb=new GameObject[2];
			_gb[0]=freshButtons[index1];
			_gb[1]=gb;
			// Mode 3 receives both the button and the extra object, and ITools.openBoxCollider is
			// then called on the button.
			diaPrefab.GetComponent<UpdateFreshButton>().InitFreshPageData(3,_gb,mainMenu,true,1);
			ITools.openBoxCollider(freshButtons[index1]);
		}
}
