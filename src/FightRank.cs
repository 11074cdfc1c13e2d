/*
 * Runs the ranking-battle screen from data already held in the FightRankData singleton. Init fills
 * eight opponent slots and three record slots, then sets up two countdowns: the challenge cooldown
 * and the prize-claim timer. Update ticks both countdowns once per accumulated second. Challenges
 * and prize claims are POSTed in coroutines, where an "e" code of 0 means success and any other
 * code goes to resolveWrongM. Code 12 in Common mode offers a paid challenge instead. selId (the
 * highlighted slot) is compared with playerPos (the player's own slot) so the player's slot is
 * never challenged.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//排位赛script
public class FightRank : MonoBehaviour
{
		/// <summary>
		/// Shown as the bound next to rankTopNum in the first record slot in Top mode.
		/// </summary>
		public const int Rank_Top_Num = 20;//需求是变化的，现在是20，以后变
		public GameObject[] fightRank = new GameObject[8];
		public GameObject[] fightRecord = new GameObject[3];
		public GameObject fightLastNum, fightRankMax, fightRankKug;
		public GameObject fightChgBut, fightGetBut, fightChgButTime, fightGetButTime, fightChgButTimeT, fightGetButTimeT;
		public GameObject fightChg, fightChgTop, fightFirst;
		public GameObject coinChgPop, backMenu, systemDialog;
		/// <summary>
		/// Index into fightRank of the highlighted opponent slot.
		/// </summary>
		private int selId;
		private bool selFlag = false;
		/// <summary>
		/// Slot holding the player; 8 in Top mode when the player is not in the list.
		/// </summary>
		private int playerPos;
		/// <summary>
		/// Seconds left on the challenge cooldown.
		/// </summary>
		private int timeChg;
		/// <summary>
		/// Seconds until the prize can be claimed.
		/// </summary>
		private int timeGet;
		private bool flag = false;
		/// <summary>
		/// Accumulates deltaTime; one tick fires each time it passes 1 second.
		/// </summary>
		private float timeTemp = 0;
		/// <summary>
		/// chgTimeFlag is true once challenging is allowed; getTimeFlag is true while the prize is
		/// claimable.
		/// </summary>
		private bool chgTimeFlag, getTimeFlag;
	
		void Start ()
		{
				Init ();
		}
	
		// Update is called once per frame
		void Update ()
		{
				// Subtracting 1 instead of zeroing keeps the fraction, e.g. 1.02 becomes 0.02, so
				// ticks do not drift.
				if (timeTemp > 1f) {
						timeTemp--;
						flag = true;
				} else {
						timeTemp += Time.deltaTime;
				}
			
				if (flag) {
						flag = false;
						// After reaching 0, the chgTimeFlag guard makes the button switch happen
						// only once.
						if (timeChg > 0) {
								timeChg--;
								updateChgTime (second2String (timeChg));
						} else if (!chgTimeFlag) {
								chgTimeFlag = true;
								setChgBut (chgTimeFlag);
						}
						// timeGet is decremented on every tick, but its label is only refreshed
						// while the prize is not claimable.
						timeGet--;
						if (!getTimeFlag) {
								updateGetTime (second2String (timeGet));
								// Reaching 0 or less makes the prize claimable and restarts the
								// countdown at 86400 s.
								if (timeGet <= 0) {
										getTimeFlag = true;
										setGetBut (true);
										timeGet = 86400;//一天
								}
						} 
				}
		}
	
		//挑战
		private void Challenge ()
		{
		// Type 1 is a normal challenge.
		if (selId >= 0 && selId != playerPos) {
						//发送挑战信息
						StartCoroutine (GoChallenge (1));
				}
		}

		private void CoinChallenge ()
		{
		// Type 2 is a paid challenge. resolveWrongM calls this method by name from its confirm
		// dialog.
		if (selId >= 0 && selId != playerPos) {
						//发送挑战信息
						StartCoroutine (GoChallenge (2));
				}
		}
	
		//领取奖励
		private void GetPrize ()
		{
		if (getTimeFlag) {
						StartCoroutine (GoGetPrize ());
				}
		}
	
		private void Back ()
		{
		// Clears the lists before leaving. The Loading scene then loads the scene named in
		// GlobeScene.LoadName.
		FightRankData.getInstance ().clearData ();
		GlobeScene.LoadName = GlobeScene.Menu;
				Application.LoadLevel (GlobeScene.Loading);
		}
	
		//选择
		public void setSelect (int num)
		{
		if (Define.DEBUG_LOG)
						Debug.Log ("-------- playerPos:" + playerPos + " set num:" + num + " selId:" + selId);
				// Clicking the player's own slot or the already selected slot does nothing.
				// Otherwise the frame fightRankKug moves onto the chosen slot's parent.
				if (num != playerPos && num != selId) {
						selId = num;
			fightRankKug.transform.localPosition = fightRank[selId].transform.parent.localPosition;
				}
		}
	
		//初始化
		private void Init ()
		{
		fightLastNum.GetComponent<UILabel>().text = FightRankData.getInstance().attendNum + string.Empty;
		fightRankMax.GetComponent<UILabel>().text = FightRankData.getInstance().rankNumHis + string.Empty;
				InitCenter ();
		// With no opponent list, the mode toggle button is hidden.
		if (FightRankData.getInstance().es.Count == 0)
						fightFirst.SetActive (false);
				initRecord ();
		timeChg = FightRankData.getInstance().coldTime;
		timeGet = FightRankData.getInstance().getTime;
		// Values other than 0 and 1 leave getTimeFlag unchanged.
		if (FightRankData.getInstance().getTimeFlag == 0) {
						getTimeFlag = false;
				} else if (FightRankData.getInstance().getTimeFlag == 1) {
						getTimeFlag = true;
				}
				if (timeChg > 0) {
						setChgBut (false);
						updateChgTime (second2String (timeChg));
						chgTimeFlag = false;
				} else {
						setChgBut (true);
						chgTimeFlag = true;
				}
				if (!getTimeFlag) {
						setGetBut (false);
						updateGetTime (second2String (timeGet));
				} else {
						setGetBut (true);
				}
				resetVar ();
		}
	
		private void InitCenter ()
		{
				// Common mode reads es from its last element to its first. The player is inserted
				// before the first opponent whose erank is larger than rankNum, and j advances
				// only on opponent rows. Example: es read as ranks 5, 8, 12 with rankNum 10 gives
				// slots 5, 8, player, 12, so playerPos is 2.
				selId = 0;
		if (FightRankData.getInstance().mode == FightRankData.RankMode.Common) {
			int count = FightRankData.getInstance().es.Count;
						bool flg = false;
						int ii = 0;
						for (int j = 0; j < count;) {//nomal
								if (FightRankData.getInstance().rankNum < FightRankData.getInstance().es [count - 1 - j].erank && !flg) {
					fightRank[ii++].GetComponent<SelectPlay>().Init(true, Player.GetInstance().Face,
												Player.GetInstance().Level, Player.GetInstance().Name, FightRankData.getInstance().rankNum);
										playerPos = j;
										flg = true;
								} else {
					fightRank[ii++].GetComponent<SelectPlay>().Init(false, FightRankData.getInstance().es [count - 1 - j].ehead,
												FightRankData.getInstance().es [count - 1 - j].elevel,
												FightRankData.getInstance().es [count - 1 - j].ename,
												FightRankData.getInstance().es [count - 1 - j].erank);
										j++;
								}
						}
						// If no opponent ranks below the player, the player goes after all of them
						// at slot count.
						if (!flg) {
								playerPos = count;
				fightRank[playerPos].GetComponent<SelectPlay>().Init(true, Player.GetInstance().Face,
										Player.GetInstance().Level, Player.GetInstance().Name, FightRankData.getInstance().rankNum);
						}
						//选中位置
				if (playerPos == 0) {
						if (count > 0) {
								selId = 1;
						} else {
							fightRankKug.SetActive(false);
						}
				}
		fightRankKug.transform.localPosition = fightRank[selId].transform.parent.localPosition;
						//若不足8人，则为无效化
						if (count < 7) {
								for (int k = count + 1; k < 8; k++) {
					fightRank[k].GetComponent<SelectPlay>().InitDisable();
								}
						}
			setImageButton(fightFirst, "b_rankfirst");
				} else {
			// Top mode fills slot i from top in reverse. The player's slot is marked only when
			// rankNum equals an entry's erank.
			int count = FightRankData.getInstance().top.Count;
						bool flg = false;
						for (int i = 0; i < count; i++) {//top
								if (FightRankData.getInstance().rankNum == FightRankData.getInstance().top [count - 1 - i].erank) {
						fightRank[i].GetComponent<SelectPlay>().Init(true, Player.GetInstance().Face,
										Player.GetInstance().Level, Player.GetInstance().Name, FightRankData.getInstance().rankNum);
										playerPos = i;
										flg = true;
								} else {
						fightRank[i].GetComponent<SelectPlay>().Init(false, FightRankData.getInstance().top [count - 1 - i].ehead,
												FightRankData.getInstance().top [count - 1 - i].elevel,
												FightRankData.getInstance().top [count - 1 - i].ename,
												FightRankData.getInstance().top [count - 1 - i].erank);
								}
						}
						if (!flg) {
								// 8 is past every slot index, so no selId can match it.
								playerPos = 8;
						}
						//选中位置
				if (playerPos == 0) {
						if (count > 0) {
								selId = 1;
						} else {
							fightRankKug.SetActive(false);
						}
				}
		fightRankKug.transform.localPosition = fightRank[selId].transform.parent.localPosition;
						//若不足8人，则为无效化
						if (count < 8) {
								// Top has no extra player slot, so emptying starts at count.
								for (int k = count; k < 8; k++) {
					fightRank[k].GetComponent<SelectPlay>().InitDisable();
								}
						}
			setImageButton(fightFirst, "b_rankchg");
				}
		}
	
		private void initRecord ()
		{
		// Up to three records are written in reverse slot order. With three, rs[0] lands in slot 2
		// and rs[2] in slot 0. An empty list puts a placeholder in slot 0.
		if (FightRankData.getInstance().mode == FightRankData.RankMode.Common) {
			int count = FightRankData.getInstance().rs.Count;
						if (count > 3)
								count = 3;
						for (int k = 0; k < count; k++) {
				fightRecord[count - 1 - k].GetComponent<SelectPlayRecord>().Init(FightRankData.getInstance().rs[k].rflag,
										FightRankData.getInstance().rs[k].rname, FightRankData.getInstance().rs[k].rrank);
						}
						if (count == 0) {
								fightRecord [count].GetComponent<SelectPlayRecord> ().Init ();
						}
						fightChg.SetActive (true);
						fightChgTop.SetActive (false);
				} else {
			// Top mode shows rankTopNum against Rank_Top_Num in slot 0 and placeholders in the
			// other two.
			fightRecord[0].GetComponent<SelectPlayRecord>().Init(FightRankData.getInstance().rankTopNum, Rank_Top_Num);
						fightRecord [1].GetComponent<SelectPlayRecord> ().Init ();
						fightRecord [2].GetComponent<SelectPlayRecord> ().Init ();
						fightChg.SetActive (false);
						fightChgTop.SetActive (true);
				}
		}
	
		//调整冷却后重置震动更换按钮
		private void setChgBut (bool flag)
		{
				fightChgBut.SetActive (flag);
				fightChgButTime.SetActive (!flag);
		}
	
		//调整冷却后重置震动更换按钮
		private void setGetBut (bool flag)
		{
				fightGetBut.SetActive (flag);
				fightGetButTime.SetActive (!flag);
		}
	
		private void resetVar ()
		{
		if (Player.GetInstance().ReachLevel15)
						Player.GetInstance().ReachLevel15 = false;
		}
	
		private void setImageButton (GameObject obj, string namePre)
		{
				// Builds sprite names from the prefix: "1" for normal and hover, "2" for pressed,
				// e.g. b_rankchg1 and b_rankchg2.
				obj.GetComponent<UIImageButton>().target.spriteName = namePre + 1;
				obj.GetComponent<UIImageButton>().normalSprite = namePre + 1;
				obj.GetComponent<UIImageButton>().hoverSprite = namePre + 1;
				obj.GetComponent<UIImageButton>().pressedSprite = namePre + 2;
		}

		IEnumerator GoChallenge (int type)
		{
		string url = URL.URL_RANK_BATT1;
		int rank = 0;
		if (FightRankData.getInstance().mode == FightRankData.RankMode.Common) {
			// Slots before the player map to es[count-1-selId]. Slots after the player are shifted
			// by the player's slot. In the 5, 8, player, 12 example, selId 3 reads es[0], which is
			// rank 12.
			if (selId < playerPos) {
								rank = FightRankData.getInstance().es [FightRankData.getInstance().es.Count - 1 - selId].erank;
						} else {
								rank = FightRankData.getInstance().es [FightRankData.getInstance().es.Count - selId].erank;
						}
				} else {
			// Top mode has no inserted player slot, so the mapping is direct.
			rank = FightRankData.getInstance().top[FightRankData.getInstance().top.Count -1 - selId].erank;
						url = URL.Url_Rank_Batt_Top;
				}
				Dictionary<string,string> dic = new Dictionary<string,string> ();
		// "t" is the challenge type and "r" is the target's rank.
		dic.Add("t", type + string.Empty);
		dic.Add("r", rank + string.Empty);
				yield return StartCoroutine (HttpRequest.POST (url, dic));
		// The response is read from the shared HttpRespone.respone after the POST coroutine
		// finishes.
		SimpleJSON.JSONNode json = SimpleJSON.JSONNode.Parse(HttpRespone.respone.text);
		SimpleJSON.JSONNode result = json["body"]["e"];
		int r = result.AsInt;
		if (r == 0) {//成功
						// Lists are cleared before Battle builds the fight from this response.
						FightRankData.getInstance().clearData();
			Battle.getInstance().setFight(json, Battle.FightMode.PaiWei);//挑战建立文件
						if (type == 2) {
								// Only a paid challenge deducts coins locally, using the same
								// Bin_prices[77] price shown in the confirm dialog.
								Player.GetInstance().Vcoin -= Player.GetInstance().Bin_prices [77].Price;
						}
				} else {
			resolveWrongM(r);
				}
		}

		IEnumerator GoGetPrize ()
		{
				Dictionary<string,string> dic = new Dictionary<string,string> ();
		yield return StartCoroutine(HttpRequest.POST(URL.URL_RANK_GET1, dic));
		SimpleJSON.JSONNode json = SimpleJSON.JSONNode.Parse(HttpRespone.respone.text);
		SimpleJSON.JSONNode result = json["body"]["e"];
		int r = result.AsInt;
		if (r == 0) {//成功
						// The button returns to its timer, and the countdown continues from the
						// current timeGet.
						getTimeFlag = false;
						setGetBut (false);
			// Gold comes from body.p.m. An item is parsed from body.p.i, added to the package, and
			// its amount is shown with the gold.
			int gold = json["body"]["p"]["m"].AsInt;
						Player.GetInstance().Gold += gold;
			Prop p = JsonTools.InitProp(json["body"]["p"]["i"]);
						Package.GetInstance().AddProp(p);
						resolveGetPrize(gold,p.Amount);
				} else {
			resolveWrongM(r);
				}
		}
	
		/// <summary>
		/// Switches mode, swaps the button sprites, and rebuilds slots and records from data
		/// already held, without a new request.
		/// </summary>
		private void ShowTop ()
		{
		if (FightRankData.getInstance().mode == FightRankData.RankMode.Common) {
						FightRankData.getInstance().mode = FightRankData.RankMode.Top;
						setImageButton (fightFirst, "b_rankchg");
				} else {
						FightRankData.getInstance().mode = FightRankData.RankMode.Common;
						setImageButton (fightFirst, "b_rankfirst");
				}
				InitCenter ();
				initRecord ();
		}
	
		//錯誤信息集合
		private void resolveWrongM (int r)
		{
		string mess = WrongMess.Mess(WrongMess.URL.URL_BATTLE_ALL, r);
		// Code 1 passes an extra true to the dialog. Code 12 in Common mode opens a confirm dialog
		// that calls CoinChallenge on this object.
		if (r == 1) {
						Dialog.ShowContinueDialog (mess, gameObject, systemDialog, true);
				} else if (r==12 && FightRankData.getInstance().mode == FightRankData.RankMode.Common) {//刷新时间未到
						Dialog.ShowConfirmDialog (
			string.Empty, 
			mess + "\n继续挑战将花费" + Player.GetInstance().Bin_prices[77].Price + "元宝", 
			gameObject, 
			"CoinChallenge", 
			gameObject, 
			coinChgPop );
				} else {
						Dialog.ShowContinueDialog (mess, gameObject, systemDialog);
				}
		}
	
		//领取奖励
		private void resolveGetPrize (int gold, int num)
		{
				Dialog.ShowContinueDialog ("通过排名您获得:\n铜钱" + gold + " 灵石" + num, gameObject, systemDialog);
		}
	
		private void updateChgTime (string time)
		{
		fightChgButTimeT.GetComponent<UILabel>().text = time;
		}

		private void updateGetTime (string time)
		{
		fightGetButTimeT.GetComponent<UILabel>().text = time;
		}
	
		/// <summary>
		/// Formatting is delegated to ITools.
		/// </summary>
		private string second2String (int num)
		{
		return ITools.second2String (num);
		}
}
