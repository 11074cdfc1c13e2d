/*
 * Shows the end-of-battle result panel and sends the player on from it. showPrize reads
 * Battle.getInstance().bResult. On a win it fills in gold, experience and up to four prize items.
 * On a loss, initLose fills a side-by-side strength comparison of player and enemy. It then sets
 * up or hides the retry/next button by battle mode, and on a win it turns off child colliders
 * through enableBut(false) before FightLevel shows the level result. resetScene undoes showPrize
 * by hiding the panel and destroying the spawned items and particle, while GameBack clears battle
 * data and loads a scene chosen by mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class FightPrize : MonoBehaviour {
	/// <summary>
	/// Four anchor slots for prize items; a result with more than four items shows only the first
	/// four.
	/// </summary>
	public GameObject[] fightProp = new GameObject[4];
	public GameObject game;
	public GameObject prizeGold;
	public GameObject prizeExp;
	public GameObject prizePic;
	public GameObject prizePicBg;
	public GameObject prizePicPar;
	public GameObject prizeButRe;
	public GameObject prizeButExit;
	public GameObject prizeLevel;
	public GameObject propInfo;
	public GameObject win;
	public GameObject lose;
	
	public GameObject losePlVec;
	public GameObject losePlEquip;
	public GameObject losePlCard;
	public GameObject losePlFight;
	
	public GameObject loseEmVec;
	public GameObject loseEmEquip;
	public GameObject loseEmCard;
	public GameObject loseEmFight;

	/// <summary>
	/// Prize item instances spawned under fightProp at the same index; unused slots stay null so
	/// DestroyProp can skip them.
	/// </summary>
	private GameObject[] propObj = new GameObject[4];

	public GameObject systemDialog;

	/// <summary>
	/// Set only on a win, and destroyed by DestroyParticle.
	/// </summary>
	private GameObject fightWinParticle;
	
	/// <summary>
	/// Maps each collider that DisableTouch turned off to its enabled state before that, so
	/// EnableTouch can restore it exactly; it is empty while touch is not locked.
	/// </summary>
	private Dictionary<BoxCollider, bool> bcDic = new Dictionary<BoxCollider, bool>();
	
	/// <summary>
	/// Corner taps recorded in order (1 left-top, 2 left-down, 3 right-top), matched against fixed
	/// sequences by the touch handlers.
	/// </summary>
	private List<int> testAction = new List<int>();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// 显示战斗结果
	/// </summary>
	public void showPrize()
	{
		this.gameObject.SetActive(true);

		//显示奖励
		if(Battle.getInstance().bResult.result == true)
		{
			win.SetActive(true);
			lose.SetActive(false);

			prizePicBg.GetComponent<UISprite>().spriteName = "fight_win_bg";
			prizePic.SetActive(false);
			// The win particle is spawned under prizePicPar and kept in a field so resetScene can
			// destroy it later.
			fightWinParticle = InitPerfab.Initprefab(prizePicPar, "particleother/zdsl");

			prizeGold.GetComponent<UILabel>().text = Battle.getInstance().bResult.money + "";
			prizeExp.GetComponent<UILabel>().text = Battle.getInstance().bResult.exp + "";
		
			if(Battle.getInstance().bResult.pList != null
			   && Battle.getInstance().bResult.pList.Count > 0)
			{
				int propNum = Battle.getInstance().bResult.pList.Count;
				// Caps the count at the four fightProp slots; for example, seven items show items
				// 0 to 3.
				if(propNum > 4) propNum = 4;
				
				for(int i = 0; i < propNum; i++)
				{
					propObj[i] = InitPerfab.Initprefab(fightProp[i], "menu/packprop");
					
					// The item gets the shared info panel and a popup position 50 units above its
					// slot.
					propObj[i].GetComponent<PackProp>().Init(
						Battle.getInstance().bResult.pList[i], propInfo, fightProp[i].transform.localPosition + new Vector3(0, 50, -10), true);
					
					// Items are offset inside their slots by x = 16 - i * 8, so slot 0 sits at 16
					// and slot 3 at -8.
					propObj[i].transform.localPosition = new Vector3(16 - i * 8, 5, -40);
					propObj[i].transform.localScale = new Vector3(0.9f, 0.9f, 1);
				}
			}
		}
		else
		{
			prizePicBg.GetComponent<UISprite>().spriteName = "fight_lose_bg";
			prizePic.SetActive(true);
			prizePic.GetComponent<UISprite>().spriteName  = "fight_lose_text";

			win.SetActive(false);
			lose.SetActive(true);

			initLose();
		}

		//战斗奖励布阵按钮
		if(Battle.getInstance().Mode == Battle.FightMode.FuBen)
		{
			// In FuBen, a win with NpcNum above 5 offers "next" unless NpcNum is 10, where the
			// button is hidden; every other FuBen result hides the button unless FreshLevel is 13,
			// which offers "restart".
			if(Battle.getInstance().NpcNum > 5 && Battle.getInstance().bResult.result == true)
			{
				if(Battle.getInstance().NpcNum == 10)
				{
					prizeButRe.SetActive(false);
				}
				else
				{
					setImageButton(prizeButRe, "fight_prize_next");
				}
			}
			else if(Player.GetInstance().FreshLevel != 13)
			{
				prizeButRe.SetActive(false);
			}
			else
			{
				setImageButton(prizeButRe, "fight_prize_restart");
			}
		}
		else if(Battle.getInstance().Mode == Battle.FightMode.PaiWei)
		{
			prizeButRe.SetActive(false);
		}
		else if(Battle.getInstance().Mode == Battle.FightMode.ChuangZhen)
		{
			// In ChuangZhen, a win offers "next" unless NpcNum is 5, and a loss always offers
			// "restart".
			if(Battle.getInstance().bResult.result == true)
			{
				if(Battle.getInstance().NpcNum == 5)
				{
					prizeButRe.SetActive(false);
				}
				else
				{
					setImageButton(prizeButRe, "fight_prize_next");
				}
			}
			else
			{
				setImageButton(prizeButRe, "fight_prize_restart");
			}
		}
		else if(Battle.getInstance().Mode == Battle.FightMode.Guide)
		{
			prizeButRe.SetActive(false);
		}



		//战斗升级
		if(Battle.getInstance().bResult.result == true)
		{
			// Locks the child buttons while the level result is shown; they stay off until
			// enableBut(true) is called.
			enableBut(false);
			prizeLevel.GetComponent<FightLevel>().showLevel();
		}
	}

	private void initLose()
	{
		//玩家战力
		int playerFight = 95 + Player.GetInstance().Level * 5 + Player.GetInstance().EquipVec;
		losePlVec.GetComponent<UILabel>().text = playerFight + "";
		
		//玩家装备强化
		int playerEqiup = 0;
		foreach(Prop p in Player.GetInstance().attEquip)
		{
			playerEqiup += p.Level;
		}
		losePlEquip.GetComponent<UILabel>().text = playerEqiup + "";
		
		//玩家英雄战力
		int playerSkill = 0;
		int playerCard = 0;
		foreach(Card c in Player.GetInstance().attCards)
		{
			// Skill levels are summed from index 2 onward, so the first two skill entries of each
			// card never count.
			for(int i = 2, j = c.skills.Count; i < j; i++)
			{
				if(c.skills[i] != null)
				{
					playerSkill += c.skills[i].Level;
				}
			}
			
			// Integer division per card: Attack 10, Defense 10, Health 20 give (50 + 50 + 40) / 33
			// = 4, not 4.24.
			playerCard += (c.Attack * 5 + c.Defense * 5 + c.Health * 2) / 33;
		}
		losePlCard.GetComponent<UILabel>().text =  playerSkill + "";
		losePlFight.GetComponent<UILabel>().text =  playerCard + "";
		
		
		//敌人战力
		int enemyFight = 0;
		// Enemy strength is computed only in PaiWei; in other modes it stays 0 and is shown and
		// compared as 0.
		if(Battle.getInstance().Mode == Battle.FightMode.PaiWei)
		{
			enemyFight = 95 + Enemy.GetInstance().Level * 5 + Enemy.GetInstance().EquipVec;
		}
		loseEmVec.GetComponent<UILabel>().text = enemyFight + "";
		
		//敌人装备强化
		int enemyEqiup = 0;
		foreach(Prop p in Enemy.GetInstance().attEquip)
		{
			enemyEqiup += p.Level;
		}
		loseEmEquip.GetComponent<UILabel>().text = enemyEqiup + "";
		
		//敌人英雄战力
		int enemySkill = 0;
		int enemyCard = 0;
		foreach(Card c in Enemy.GetInstance().attCards)
		{
			for(int i = 2, j = c.skills.Count; i < j; i++)
			{
				if(c.skills[i] != null)
				{
					enemySkill += c.skills[i].Level;
				}
			}
			
			enemyCard += (c.Attack * 5 + c.Defense * 5 + c.Health * 2) / 33;
		}
		loseEmCard.GetComponent<UILabel>().text =  enemySkill + "";
		loseEmFight.GetComponent<UILabel>().text =  enemyCard + "";

		// Each row is coloured by comparing the player value with the enemy value.
		setColor(losePlVec.GetComponent<UILabel>(), playerFight, loseEmVec.GetComponent<UILabel>(), enemyFight);
		setColor(losePlEquip.GetComponent<UILabel>(), playerEqiup, loseEmEquip.GetComponent<UILabel>(), enemyEqiup);
		setColor(losePlCard.GetComponent<UILabel>(), playerSkill, loseEmCard.GetComponent<UILabel>(), enemySkill);
		setColor(losePlFight.GetComponent<UILabel>(), playerCard, loseEmFight.GetComponent<UILabel>(), enemyCard);
	}

	private void setColor(UILabel label1, int num1, UILabel label2, int num2)
	{
		// The higher side turns green and the lower red; equal values turn both yellow.
		if(num1 > num2)
		{
			label1.color = Color.green;
			label2.color = Color.red;
		}
		else if(num1 < num2)
		{
			label1.color = Color.red;
			label2.color = Color.green;
		}
		else
		{
			label1.color = Color.yellow;
			label2.color = Color.yellow;
		}
	}

	/// <summary>
	/// 返回按钮
	/// </summary>
	public void GameBack()
	{
		// Battle data is cleared before the mode is read to pick the next scene.
		Battle.getInstance().clearData();

		//如果是主剧情返回地图界面
		if(Battle.getInstance().Mode == Battle.FightMode.FuBen || Battle.getInstance().Mode == Battle.FightMode.Guide)
		{
			GlobeScene.LoadName = GlobeScene.CheckPoint;
			Application.LoadLevel(GlobeScene.Loading);
		}
		else if(Battle.getInstance().Mode == Battle.FightMode.PaiWei)
		{
			// PaiWei first requests rank data, and the scene loads only if that request succeeds.
			StartCoroutine(GoRank());
		}
		else if(Battle.getInstance().Mode == Battle.FightMode.ChuangZhen)
		{
			GlobeScene.LoadName = GlobeScene.Matrix;
			Application.LoadLevel(GlobeScene.Loading);
		}
		else
		{
			GlobeScene.LoadName = GlobeScene.Menu;
			Application.LoadLevel(GlobeScene.Loading);
		}
	}

	private void DestroyProp()
	{
		// Each item is deselected before it is destroyed, and its slot is nulled so a second call
		// skips it.
		for(int i = 0, j = propObj.Length; i < j; i++)
		{
			if(propObj[i] != null)
			{
				propObj[i].GetComponent<PackProp>().setSel(false);
				Destroy(propObj[i]);
				propObj[i] = null;
			}
		}
	}

	private void DestroyParticle()
	{
		Destroy(fightWinParticle);
	}

	/// <summary>
	/// 清除战斗结算界面的内容
	/// </summary>
	public void resetScene()
	{
		// Hides the panel and removes everything showPrize spawned, so the next showPrize starts
		// empty.
		this.gameObject.SetActive(false);
		DestroyProp();
		DestroyParticle();
	}





	/// <summary>
	/// Clicking the panel's own collider, which DisableTouch leaves on, hides the level display.
	/// </summary>
	private void OnClick()
	{
		prizeLevel.GetComponent<FightLevel>().hideLevel2();
	}

	private void improve1()
	{
		GlobeScene.LoadName = GlobeScene.CardCon;
		Application.LoadLevel(GlobeScene.Loading);
		// Both improve1 and improve2 open the card scene with tab 2 selected.
		Define.tabID = 2;
	}
	
	private void improve2()
	{
		improve1();
	}

	private void improve3()
	{
		GlobeScene.LoadName = GlobeScene.CardCon;
		Application.LoadLevel(GlobeScene.Loading);
		// Both improve3 and improve4 open the card scene with tab 4 selected.
		Define.tabID = 4;
	}
	
	private void improve4()
	{
		improve3();
	}

	//作弊码
	private void touchLeftTop()
	{
		// The tap sequences are ignored unless Game.FIGHT_REVIEW is set.
		if(!Game.FIGHT_REVIEW) return;
		
		testAction.Add(1);
	}
	
	private void touchLeftDown()
	{
		if(!Game.FIGHT_REVIEW) return;
		
		testAction.Add(2);
		
		// Three left-top taps followed by three left-down taps start BattleDataSave. A wrong tap
		// leaves extra entries, so a sequence can match again only after touchRightDown empties
		// the list.
		if(testAction.Count == 6 && testAction[0] == 1 && testAction[1] == 1 && testAction[2] == 1
		   && testAction[3] == 2 && testAction[4] == 2 && testAction[5] == 2)
		{
			testAction.Clear();
			StartCoroutine(BattleDataSave());
		}
	}
	
	private void touchRightTop()
	{
		if(!Game.FIGHT_REVIEW) return;
		
		testAction.Add(3);
		
		// Three right-top taps with nothing before them start fight playback through the Game
		// component.
		if(testAction.Count == 3 && testAction[0] == 3 && testAction[1] == 3 && testAction[2] == 3)
		{
			testAction.Clear();
			game.GetComponent<Game>().FightPlayBack();
		}
	}
	
	private void touchRightDown()
	{
		if(!Game.FIGHT_REVIEW) return;
		
		// A right-down tap discards any taps recorded so far.
		testAction.Clear();
	}
	
	private IEnumerator BattleDataSave()
	{
		Dictionary<string, string> dic = new Dictionary<string, string>();
		yield return StartCoroutine(HttpRequest.POST(URL.URL_SAVEBATTLE1, dic));
		JSONNode json = JSONNode.Parse(HttpRespone.respone.text);
	}

	/// <summary>
	/// 排位赛
	/// </summary>
	/// <returns>The rank.</returns>
	private IEnumerator GoRank()
	{
		Dictionary<string, string> dic = new Dictionary<string, string>();
		// The rank request sends only the player id.
		dic.Add("playerid", Player.GetInstance().PlayerId + "");
		yield return StartCoroutine(HttpRequest.POST(URL.URL_RANK1, dic));
		JSONNode json =  JSONNode.Parse(HttpRespone.respone.text);
		// The response code is read from body.e; 0 stores the response for the rank scene and
		// loads it, and any other code shows an error dialog.
		JSONNode result = json["body"]["e"];
		int resultInt = result.AsInt;
		if(resultInt == 0)
		{
			FightRankData.getInstance().setData(json);
			GlobeScene.LoadName = GlobeScene.FightRank;
			Application.LoadLevel(GlobeScene.Loading);
		}
		else
		{
			resolveWrongM(resultInt);
		}
	}


	private void resolveWrongM(int r)
	{
		string mess = WrongMess.Mess(WrongMess.URL.URL_BATTLE_ALL, r);
		// Code 1 passes an extra true flag to the dialog; all other codes use the default call.
		if(r == 1)
		{
			Dialog.ShowContinueDialog(mess, this.gameObject, systemDialog, true);
		}
		else
		{
			Dialog.ShowContinueDialog(mess, this.gameObject, systemDialog);
		}
	}

	private void setImageButton(GameObject obj, string namePre)
	{
		// For example, "fight_prize_next" sets normal and hover to "fight_prize_next1" and pressed
		// to "fight_prize_next2".
		obj.GetComponent<UIImageButton>().target.spriteName = namePre + 1;
		obj.GetComponent<UIImageButton>().normalSprite = namePre + 1;
		obj.GetComponent<UIImageButton>().hoverSprite = namePre + 1;
		obj.GetComponent<UIImageButton>().pressedSprite = namePre + 2;
	}

	public void enableBut(bool flag)
	{
		if(flag)
		{
			EnableTouch();
		}
		else
		{
			DisableTouch();
		}
	}
	
	private void DisableTouch()
	{
		// The panel's own collider is excluded so its OnClick keeps working while the children are
		// locked.
		BoxCollider[] bcs = this.gameObject.GetComponentsInChildren<BoxCollider>();
		BoxCollider bck = this.gameObject.GetComponent<BoxCollider>();
		for(int i = 0, len = bcs.Length; i < len; i++)
		{
			// Colliders already recorded are skipped, so a second DisableTouch call can't replace
			// the saved state with false.
			if(bcs[i] != bck && !bcDic.ContainsKey(bcs[i]))
			{
				bcDic.Add(bcs[i], bcs[i].enabled);
				bcs[i].enabled = false;
			}
		}
	}
	
		
	private void EnableTouch()
	{
		foreach(BoxCollider bc in bcDic.Keys)
		{
			// Colliders destroyed in the meantime compare equal to null in Unity and are skipped.
			if(bc != null)
			{
				bc.enabled = bcDic[bc];
			}
		}
		// The map is cleared so the next DisableTouch records fresh states.
		bcDic.Clear();
	}
}
