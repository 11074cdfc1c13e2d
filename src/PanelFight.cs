/*
 * Popup for entering either the ranking battle (kind 1) or the matrix (kind 2). showFight stores
 * the kind, sets the title and picture sprites, and scales the window in. Closing scales it out,
 * and the tween's finish handler deactivates the panel and re-enables menu touch. FightOrder
 * checks the player level, POSTs the entry request, stores the reply in the matching data
 * singleton and loads the Loading scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PanelFight : MonoBehaviour
{
		public GameObject menu;
		public GameObject[] fightPic = new GameObject[3];
		public GameObject[] fightPicNm = new GameObject[3];
		public GameObject fightWindow, fightClose, fightNm, systemDialog;
	/// <summary>
	/// Any other value makes FightOrder and initPanel do nothing.
	/// </summary>
	private int kind;//1表示排位、2表示诛仙阵
		private bool showFlag;
		/// <summary>
		/// Duration in seconds of the open and close scale tweens.
		/// </summary>
		private static float TIME_SHOW_PANEL = 0.15f;
	
		void Start ()
		{
		}
	
		// Update is called once per frame
		void Update ()
		{
		}
	
		//点击出战
		private void FightOrder ()
		{
			if (kind == 1) {
						// Entry needs level 15 for the ranking battle and level 10 for the matrix.
						if (Player.GetInstance().Level >= 15) {
								StartCoroutine (GoRank ());
						} else {
								Dialog.ShowContinueDialog ("进入排位赛需要玩家等级15级!", fightWindow, systemDialog);
						}
				} else if (kind == 2) {
						if (Player.GetInstance().Level >= 10) {
								StartCoroutine (GoMatrix ());
						} else {
								Dialog.ShowContinueDialog ("进入诛仙阵需要玩家等级10级!", fightWindow, systemDialog);
						}
			}
		}
	
		//通往排位赛
		IEnumerator GoRank ()
		{
				Dictionary<string,string> dic = new Dictionary<string,string> ();
		yield return StartCoroutine(HttpRequest.POST(URL.URL_RANK1, dic));
		SimpleJSON.JSONNode json = SimpleJSON.JSONNode.Parse(HttpRespone.respone.text);
		SimpleJSON.JSONNode result = json["body"]["e"];
		int r = result.AsInt;
		if (r == 0) {//成功
						// Entering always starts in Common mode.
						FightRankData.getInstance().setData(json, FightRankData.RankMode.Common);
				// The Loading scene loads the scene named in LoadName.
				GlobeScene.LoadName = GlobeScene.FightRank;
						Application.LoadLevel (GlobeScene.Loading);
				} else {
						//错误信息集合
			resolveWrongM (r);
				}
		}
	
		//通往诛仙阵
		IEnumerator GoMatrix ()
		{
				Dictionary<string,string> dic = new Dictionary<string,string> ();
		yield return StartCoroutine(HttpRequest.POST(URL.URL_MATRIX1, dic));
		SimpleJSON.JSONNode json = SimpleJSON.JSONNode.Parse(HttpRespone.respone.text);
		SimpleJSON.JSONNode result = json["body"]["e"];
		int r = result.AsInt;
		if (r == 0) {//成功
						MatrixData.getInstance().setData(json);
				GlobeScene.LoadName = GlobeScene.Matrix;
						Application.LoadLevel (GlobeScene.Loading);
				} else {
			resolveWrongM (r);
				}
		}
	
		//錯誤信息集合
		private void resolveWrongM (int r)
		{
		string mess = WrongMess.Mess(WrongMess.URL.URL_BATTLE_ALL, r);
		// Code 1 passes an extra true to the dialog. Every other code uses the plain dialog.
		if (r == 1) {
						Dialog.ShowContinueDialog (mess, fightWindow, systemDialog, true);
				} else {
						Dialog.ShowContinueDialog (mess, fightWindow, systemDialog);
				}
		}
	
		//关闭界面
		public void closeFight ()
		{
		// Kind 0 is stored, so FightOrder does nothing until the panel is shown again.
		showFight(false, 0);
		}
		
		public void showFight (bool flag, int k)
		{
				this.showFlag = flag;
				this.kind = k;
				// The panel is activated before scaling up from 0.5. When hiding, it stays active
				// until the tween finishes.
				if (showFlag) {
						initPanel ();
						this.gameObject.SetActive (showFlag);
			ActionScale (fightWindow, TIME_SHOW_PANEL, 0.5f, 0.5f, 1f, 1f);
				} else {
			ActionScale (fightWindow, TIME_SHOW_PANEL, 1f, 1f, 0.5f, 0.5f);
				}
		}
	
		private void initPanel ()
		{
				if (kind == 1) {
			fightNm.GetComponent<UISprite>().spriteName = "p_fight_title";
			fightPic[0].GetComponent<UISprite>().spriteName = "u_menu_11";
			fightPicNm[0].GetComponent<UISprite>().spriteName = "p_fight_name1";
				} else if (kind == 2) {
			fightNm.GetComponent<UISprite>().spriteName = "p_tower_title";
			fightPic[0].GetComponent<UISprite>().spriteName = "u_menu_21";
			fightPicNm[0].GetComponent<UISprite>().spriteName = "p_tower_name1";
		}
		}
	
		//放大画面效果0.5f
		private void ActionScale (GameObject obj, float time, float fromX, float fromY, float toX, float toY)
		{
			TweenScale ts = UITweener.Begin<TweenScale> (obj, time);
			ts.from = new Vector3 (fromX, fromY, 1);
			ts.to = new Vector3 (toX, toY, 1f);
			// Each call sets onFinished again, so ActionHand runs at the end of every open or
			// close.
			ts.onFinished = ActionHand;
		}
	
		void ActionHand (UITweener uiTween)
		{
		// showFlag is read when the tween finishes, so showing again during a close keeps the
		// panel visible.
		if (!showFlag) {
						this.gameObject.SetActive (showFlag);
						menu.GetComponent<Menu>().EnableTouch();
				}
		}
}
