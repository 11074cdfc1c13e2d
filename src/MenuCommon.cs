/*
 * Drives the shared main-menu bar. On Start it fills the player's portrait, name, currency, level
 * and VIP labels and the double-experience, mail and sound widgets from the Player singleton. Each
 * frame it pulses the event icons, redraws the mail badge when flagged and regenerates stamina.
 * Button handlers do one of three things: switch scenes through the loading scene, open a child
 * panel after DisableTouch, or run a coroutine that posts to the server and applies the JSON reply
 * to Player. Panels hand control back by calling the public EnableTouch, which restores the
 * colliders saved in bcDic, so each DisableTouch must be matched by one EnableTouch.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using System;
using SimpleDB;

public class MenuCommon : MonoBehaviour
{

		/// <summary>
		/// Seconds of accumulated frame time needed for each regenerated stamina point in
		/// updateStrength.
		/// </summary>
		private const float TIME_STRENGTH = 180;

		public GameObject scene;
		public GameObject vipInfo;
		public GameObject panelPack;
		public GameObject panelMap;
		public GameObject panelActiv;
		public GameObject panelStren;
		public GameObject panelMail;
		public GameObject panelHelp;
		public GameObject playHead;
		public GameObject playName;
		public GameObject playCoin;
		public GameObject playGold;
		public GameObject playLevel;
		public GameObject playVip;
		public GameObject playSetting;
		public GameObject doubleExp;
		public GameObject playStren;
		public GameObject mailIconBg;
		public GameObject mailIconNum;
		public GameObject mailIconPar;
		public GameObject systemDialog;
	
		public GameObject disObj;
		public GameObject peachIcon;
		public GameObject ruyiIcon;
		public GameObject redbagIcon;

		public GameObject musicIcon;	//音效开关

		/// <summary>
		/// Holds each collider that DisableTouch switched off, mapped to its enabled state just
		/// before, so EnableTouch can put back exactly that state.
		/// </summary>
		private Dictionary<BoxCollider,bool> bcDic = new Dictionary<BoxCollider, bool>();//屏蔽触碰

		// Use this for initialization
		void Start ()
		{		
				InitInfo ();
				InitDoubleExp ();
				InitMailIcon ();
				InitMusicIcon ();
		}
	
		// Update is called once per frame
		void Update ()
		{
				// These run every frame. Icon pulses follow the current activity state, the mail
				// badge is redrawn only when Player raises its change flag, and stamina
				// regenerates from Time.deltaTime.
				UpdatePeachIcon ();
				updateMailIcon ();
				updateStrength ();
		}
		
		private void LineUp ()
		{
				// Scene switches go through the loading scene, with GlobeScene.LoadName naming the
				// target. LineUp, CardShow and Equipment differ only in the tab number written to
				// Define.tabID.
				GlobeScene.LoadName = GlobeScene.CardCon;
				Application.LoadLevel (GlobeScene.Loading);
				Define.tabID = 1;//阵型
		}

		private void CardShow ()
		{
				GlobeScene.LoadName = GlobeScene.CardCon;
				Application.LoadLevel (GlobeScene.Loading);
				Define.tabID = 4;//武将
		}

		private void InitPackage ()
		{
				// The package is sorted before the panel builds itself from it, and the menu
				// colliders then stay off until the panel calls EnableTouch.
				Package.GetInstance ().SortPackage ();
				panelPack.GetComponent<PackageUi> ().Init ();
				DisableTouch ();
		}

		private void openMap ()
		{
				DisableTouch (); 
				panelMap.GetComponent<PanelMap> ().Init ();
		}

		private void Equipment ()
		{
				GlobeScene.LoadName = GlobeScene.CardCon;
				Application.LoadLevel (GlobeScene.Loading);
				Define.tabID = 2;		
		}
		

		//图鉴
		private void Achievement ()
		{
				StartCoroutine (AskPhoto ());
		}

		private IEnumerator AskPhoto ()
		{
				Dictionary<string, string> dic = new Dictionary<string, string> ();
				yield return StartCoroutine (HttpRequest.POST (URL.URL_CARD_PHOTO1, dic));
				JSONNode json = JSONNode.Parse (HttpRespone.respone.text);
				// Code 0 means success; any other code, including unlisted ones, is reported as a
				// lost connection.
				int res = int.Parse (json ["body"] ["res"].Value);
				switch (res) {
				case 0:
						JSONNode jsphoto = json ["body"] ["cards"];
						// The collection list is replaced rather than appended to, so opening the
						// book again does not duplicate entries.
						Player.GetInstance ().cardphotos = new List<CardPhoto> ();
						for (int i = 0; i < jsphoto.Count; i++) {
								Player.GetInstance ().cardphotos.Add (JsonTools.InitCardPhoto (jsphoto [i]));
						}

						GlobeScene.LoadName = GlobeScene.CardBook;
						Application.LoadLevel (GlobeScene.Loading);
						break;
		
				default:
						Dialog.ShowContinueDialog ("与服务器断开连接", scene, systemDialog, true);
						break;
				}
		}

		private void Friends ()
		{
				if (Game.FIGHT_MESS_GET) {
						string mess = string.Empty;
						JSONNode jsonBat = JSONNode.Parse (mess);
						Battle.getInstance ().setFight (jsonBat, Battle.FightMode.Debug);
				} else {
						Dialog.ShowContinueDialog ("即将开放", scene, systemDialog);
				}
		}


		//设置按钮开启
		private void InitSetting ()
		{
				playSetting.SetActive (true);
				DisableTouch ();
		}

		private void VipInfo ()
		{
				DisableTouch ();
				vipInfo.GetComponent<VIPShow> ().Init ();
		}

		private void OpenMail ()
		{
				DisableTouch ();
				panelMail.GetComponent<MailUI> ().Init ();
		}

		private void Strength ()
		{
				DisableTouch ();
				panelStren.GetComponent<StrengthOpen> ().Init ();
		}

		private void Activity ()
		{
				DisableTouch ();
				panelActiv.GetComponent<UpdateAnounceView> ().Init ();
		}

		//音效开关
		private void Sound ()
		{
				// Music works as a 0/1 switch: 0 becomes 1 and any other value becomes 0. MusicChg
				// is raised and the setting saved before the button sprites are swapped.
				if (Player.GetInstance ().Music == 0) {
						Player.GetInstance ().Music = 1;
						Player.GetInstance ().MusicChg = true;
						ITools.saveMusicData ();
						setImageButton (musicIcon, "b_soundon");
				} else {
						Player.GetInstance ().Music = 0;
						Player.GetInstance ().MusicChg = true;
						ITools.saveMusicData ();
						setImageButton (musicIcon, "b_soundoff");
				}
		}

		private void Help ()
		{
				DisableTouch ();
				panelHelp.SetActive (true);
	
		}

		private void UpdatePeachIcon ()
		{
				// Each icon pulses while its activity is active at the player's time Dt. Type
				// numbers 3, 5 and 1 are the same reward types that Peach, RedBag and Ruyi send to
				// the server.
				if (ITools.isActActive (Player.GetInstance ().Dt, 3)) {

						peachIcon.GetComponent<TweenScale> ().enabled = true;
				} else {

						peachIcon.GetComponent<TweenScale> ().enabled = false;
				}

				if (ITools.isActActive (Player.GetInstance ().Dt, 5)) {
						redbagIcon.GetComponent<TweenScale> ().enabled = true;
				} else {
						redbagIcon.GetComponent<TweenScale> ().enabled = false;
				}
	
				if (ITools.isActActive (Player.GetInstance ().Dt, 1)) {

						ruyiIcon.GetComponent<TweenScale> ().enabled = true;
				} else {

						ruyiIcon.GetComponent<TweenScale> ().enabled = false;
				}
		}

		private void updateMailIcon ()
		{
				// Clearing the flag first means the badge is redrawn once per change instead of
				// every frame.
				if (Player.GetInstance ().MailIconChg) {
			
						Player.GetInstance ().MailIconChg = false;
						updateMailIconPic ();
				}
		}

		private void updateMailIconPic ()
		{
				// MailIconState is both the badge switch and the number shown. 0 hides the
				// background, number and particle objects; any other value shows them with the
				// value as text, so 3 gives a badge reading 3.
				if (Player.GetInstance ().MailIconState == 0) {
			
						mailIconBg.SetActive (false);
						mailIconNum.SetActive (false);
						mailIconPar.SetActive (false);
				} else {
			
						mailIconBg.SetActive (true);
						mailIconNum.SetActive (true);
						mailIconPar.SetActive (true);
						mailIconNum.GetComponent<UILabel> ().text = Player.GetInstance ().MailIconState + "";
			
				}
		}

		private void updateStrength ()
		{
				// Frame time accumulates, and once past 180 seconds one point is added while below
				// MaxMobility, and the overshoot is kept. Example: 179.9 + 0.25 = 180.15 gives
				// Mobility +1 with the timer at 0.15. At most one point is added per frame.
				Player.GetInstance ().TimeStren += Time.deltaTime;
				if (Player.GetInstance ().TimeStren > TIME_STRENGTH) {
						Player.GetInstance ().TimeStren = Player.GetInstance ().TimeStren - TIME_STRENGTH;
						if (Player.GetInstance ().Mobility < Player.GetInstance ().MaxMobility) {
								Player.GetInstance ().Mobility++;
								Debug.Log ("add strength 1");
						}
				}

		}

		//领取桃子
		private void Peach ()
		{
				// Only the peach claim is checked on the client for full stamina; RedBag and Ruyi
				// always ask the server.
				if (Player.GetInstance ().Mobility == Player.GetInstance ().MaxMobility) {
						Dialog.ShowContinueDialog ("您的体力已满，无法领取仙桃", disObj, systemDialog);
				} else {
						StartCoroutine (AskForPeach (3));
				}
		}
		//领取红包
		private void RedBag ()
		{
				StartCoroutine (AskForPeach (5));
		}
		//领取元宝
		private void Ruyi ()
		{
				StartCoroutine (AskForPeach (1));
		}

		//1:元宝;3:体力;5:铜钱
		private IEnumerator AskForPeach (int type)
		{
				Dictionary<string, string> dic = new Dictionary<string, string> ();
				dic.Add ("type", type.ToString ());
				yield return StartCoroutine (HttpRequest.POST (URL.URL_USEPEACH1, dic));

				JSONNode json = JSONNode.Parse (HttpRespone.respone.text);
				JSONNode result = json ["body"] ["res"];
				int r = result.AsInt;
				switch (r) {
				case 0://成功
						string res = string.Empty;
						switch (type) {
						case 1:
								//设置领取时间
								Player.GetInstance ().Lastfillvcoin = DateTime.Parse (json ["body"] ["lastfill"].Value);
								int award = int.Parse (json ["body"] ["addv"].Value);
								int maxmo = int.Parse (json ["body"] ["maxmo"].Value);
								// addv and maxmo go to vipAffect, which adds the coins and, only
								// when ITools.addvcoin2Player returns true, applies maxmo as the
								// new stamina cap.
								vipAffect (award, maxmo);//增加元宝
								
								res += "恭喜您,获得" + award + "元宝!";
								// A coin particle prefab is loaded and parented under the dialog
								// layer with unit scale at local position (0, 320, 0).
								GameObject moneyPar = Resources.Load ("Perfabs/particleother/money") as GameObject;
								GameObject obj = Instantiate (moneyPar) as GameObject;
								obj.transform.parent = systemDialog.transform;
								obj.transform.localScale = new Vector3 (1, 1, 1);
								obj.transform.localPosition = new Vector3 (0, 320, 0);
								break;
						case 3:
								Player.GetInstance ().Lastfillmobi = DateTime.Parse (json ["body"] ["lastfill"].Value);
								res += "仙桃补满了您的体力!";
								// The peach fills stamina to the current cap locally rather than
								// reading a stamina value from the reply.
								Player.GetInstance ().Mobility = Player.GetInstance ().MaxMobility;
								break;
						case 5:
								Player.GetInstance ().Lastfillgold = DateTime.Parse (json ["body"] ["lastfill"].Value);
								int addgold= int.Parse (json ["body"] ["gold"].Value);
								Player.GetInstance ().Gold+=addgold;
								res += "恭喜您,获得" + addgold + "铜钱!";
								playGold.GetComponent<UILabel>().text=Player.GetInstance().Gold.ToString();
								break;
						}
						Dialog.ShowContinueDialog (res, disObj, systemDialog);
						break;
				case 1://时间未到
						Dialog.ShowContinueDialog ("您的体力已满，无法领取仙桃", disObj, systemDialog);
						break;
				case 2://未知错误
						Dialog.ShowContinueDialog ("未知错误", disObj, systemDialog, true);
						break;
				case 3://连接断开
						Dialog.ShowContinueDialog ("与服务器断开连接", disObj, systemDialog, true);
						break;
				case 4:
				case 5:
						// Codes 4 and 5 both report the next grant time, computed from Dt for this
						// reward type.
						string nxttime = ITools.getnextFHour (Player.GetInstance ().Dt, type);
						Dialog.ShowContinueDialog ("下次奖励将在 "+nxttime+"发放!", disObj, systemDialog);
						break;
				case 7:
						Dialog.ShowContinueDialog ("当前活动未开启", disObj, systemDialog);
						break;
				default:
						Dialog.ShowContinueDialog ("与服务器断开连接", disObj, systemDialog, true);
						break;
				}
		}

		//vip是否影响
		private static int[] vipTreeNum=new int[]{0,5,10,20,50,100,200,300,400,500};//vip摇钱树次数

		void vipAffect (int coin, int mobility)
		{

				// The level is read before and after adding coins so that thresholds crossed by
				// this grant can be detected.
				int lastVip = Player.GetInstance ().Vip_level;
				bool res = ITools.addvcoin2Player (coin);
				if (res) {
						int curVip = Player.GetInstance ().Vip_level;
						// Crossing level 2 adds one to PackageNum and crossing level 4 adds one to
						// Pregr. Each applies once even when a single grant passes several levels.
						if (lastVip < 2 && curVip >= 2) {
								Package.GetInstance ().PackageNum++;
						}
						if (lastVip < 4 && curVip >= 4) {
								Player.GetInstance ().Pregr++;
						}
						// Both levels index the ten-entry table, so they must lie in 0 to 9. Going
						// from level 1 to level 3 adds 20 - 5 = 15 money-tree draws.
						int treeadd = vipTreeNum [curVip] - vipTreeNum [lastVip];
						Player.GetInstance ().TreeLott += treeadd;
						playVip.GetComponent<NumberPic>().resetNum(curVip);
						Player.GetInstance ().MaxMobility = mobility;
						playStren.GetComponent<Strength>().Init();
				}
				playCoin.GetComponent<UILabel> ().text = Player.GetInstance ().Vcoin.ToString ();
		}

		/**功能初始化**/
		//初始化双倍经验
		private void InitDoubleExp ()
		{
				// Double experience starts only while Dble is greater than Dt.
				if (Player.GetInstance ().Dble > Player.GetInstance ().Dt) {
						DoubleExp ();
				}
		}
		private void InitMailIcon ()
		{
				// Outdated mail is removed and the mail state recomputed before the badge is
				// drawn, so Start shows the current count without waiting for MailIconChg.
				ITools.removeOutdateMail ();
				ITools.updateMailState ();
				updateMailIconPic ();
		}

		public void InitMusicIcon ()
		{
				if (Player.GetInstance ().Music == 1) {
						setImageButton (musicIcon, "b_soundon");
				} else {
						setImageButton (musicIcon, "b_soundoff");
				}
		}

		//双倍经验开启
		public void DoubleExp ()
		{
				doubleExp.GetComponent<DoubleExp> ().Init ();		
		}

		public void updateGold ()
		{
				playGold.GetComponent<UILabel> ().text = Player.GetInstance ().Gold.ToString ();
				playCoin.GetComponent<UILabel> ().text = Player.GetInstance ().Vcoin.ToString ();
		}

		public void updateLevel ()
		{
				playLevel.GetComponent<UILabel> ().text = Player.GetInstance ().Level.ToString ();
		}

		/// <summary>
		/// Sprite names are built by appending a digit: namePre + 1 for the target, normal and
		/// hover sprites, and namePre + 2 for pressed. So b_soundon yields b_soundon1 and
		/// b_soundon2.
		/// </summary>
		private void setImageButton (GameObject obj, string namePre)
		{
				//最后的框架没有1,2(禁用状态)

				obj.GetComponent<UIImageButton> ().target.spriteName = namePre + 1;
				obj.GetComponent<UIImageButton> ().normalSprite = namePre + 1;
				obj.GetComponent<UIImageButton> ().hoverSprite = namePre + 1;
				obj.GetComponent<UIImageButton> ().pressedSprite = namePre + 2;
		}

		//关闭触摸
		private void DisableTouch ()
		{			
				// Collects the colliders under scene, including disabled ones, and saves each
				// state before switching it off. A second call before EnableTouch makes
				// Dictionary.Add throw on a collider already recorded.
				BoxCollider[] bc = scene.GetComponentsInChildren<BoxCollider> ();
				for (int i=0,length=bc.Length; i<length; i++) {
						bcDic.Add (bc [i], bc [i].enabled);
						bc [i].enabled = false;
				}
		}

		//打开触摸
		public void EnableTouch ()
		{
				// Colliders destroyed since DisableTouch compare equal to null under Unity's
				// object equality and are skipped. The rest get back their saved state, so
				// colliders that were already off stay off.
				foreach (BoxCollider bc in bcDic.Keys) {
						if (bc != null) {
								bc.enabled = bcDic [bc];
						}
				}
				bcDic.Clear ();
		}
		
		//加载信息
		private void InitInfo ()
		{
				// The portrait sprite name is head followed by the Face number, so Face 2 gives
				// head2.
				playHead.GetComponent<UISprite> ().spriteName = "head" + Player.GetInstance ().Face;
				playName.GetComponent<UILabel> ().text = Player.GetInstance ().Name;
				updateGold ();
				playLevel.GetComponent<UILabel> ().text = Player.GetInstance ().Level.ToString ();
				playVip.GetComponent<NumberPic> ().setNum (Player.GetInstance ().Vip_level);
		}
}
