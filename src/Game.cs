/*
 * Plays back a precomputed card battle from the Battle singleton on screen. Update runs a state
 * machine over gameState. It plays an intro tween chain, then reads each Attack record in turn.
 * For each record it deals cards and pulls AttackIng entries into oneAttack, then splits them into
 * same-area subgroups in oneAttack2. For each subgroup it resolves the acting and target card
 * objects and a list of step codes, and runs one step per timed wait. Dead cards are animated out
 * and compacted between records, and the fight ends in an HP comparison or the prize screen.
 * setWaiting and TickTime hold the machine between steps, while the static gamePause flag and
 * jumpFight cut in from guides and the skip button.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SimpleJSON;

public class Game : MonoBehaviour {
	/// <summary>
	/// Card object of the acting card for the current subgroup, set by getAttCard. It stays null
	/// for types that name no acting card, such as 12, 24, 25, 38 and 39. Steps 1, 2, 3, 5, 9 and
	/// 10 tween this object.
	/// </summary>
	private GameObject cardobj;
	/// <summary>
	/// Current Attack record, dequeued by ReadBattle. Its AttPlId decides whose turn it is, and its
	/// attackIngs queue feeds getOneAttack.
	/// </summary>
	Attack att;
	/// <summary>
	/// Head entry of the group last pulled by getOneAttack.
	/// </summary>
	AttackIng attacking;

	// 5种游戏状态
	// -1 初始化状态
	// 0 数值初始化
	// 1 读取当前回合
	//		故障，没有数据，跳转状态6
	// 2 退出当前回合
	// 3 进入一次攻击状态
	// 4 进入更多攻击状态
	// 5 进入单个的攻击
	// 6 正常退出状态
	// 7 N-
	// 8 N+
	// 9 N+
	// 50 过程动画阶段
	// 51 单攻击阶段
	// 52 死亡阶段
	// 99 玩家引导过程
	//
	// 4个游戏中控状态
	// 0 程序初始化
	// 1 读取下一个进攻数据
	// 2 判定要执行的卡牌操作
	// 3 执行卡牌操作
	// 4 休眠中
	int gameState = -1; // 0 init data

	// 游戏结束标记
	bool gameOver;
	/// <summary>
	/// Static, so it is shared by every Game instance and keeps its value across scene loads;
	/// InitUI resets it. While it is set, Update does nothing, which is how guide pages and the
	/// enlarged card view hold the fight.
	/// </summary>
	static bool gamePause;

	// 总牌数
	int NUM = 5;
	// 初始化对战的卡牌信息
	List<GameObject> ecardobjs = new List<GameObject>();
	// 跳转位置
	public GameObject[] plitem = new GameObject[5];
	/// <summary>
	/// Enemy slot anchors, the counterpart of plitem. Card objects are spawned as children of these
	/// and named "emitem" + slot + "card", so the slot digit can be read back at character 6.
	/// </summary>
	public GameObject[] emitem = new GameObject[5];
	/// <summary>
	/// Live player cards in slot order. It is kept parallel to playitems by ReadBattle,
	/// MoveLiveCards, AddRevivalCard and clearData, so every helper that takes a pos indexes both
	/// lists with it.
	/// </summary>
	private List<Card> playCards = new List<Card>();
	private List<Card> enemyCards = new List<Card>();
	/// <summary>
	/// Card GameObjects matching playCards index for index; enemyitems does the same for
	/// enemyCards.
	/// </summary>
	private List<GameObject> playitems = new List<GameObject>();
	private List<GameObject> enemyitems = new List<GameObject>();
	/// <summary>
	/// Player cards removed as dead, in order of removal. ReadBattle counts them so that a dead
	/// card's deck position is not dealt again, and AddRevivalCard takes its card from here by
	/// Defcardid.
	/// </summary>
	private List<Card> pTombCards = new List<Card>();
	private List<Card> eTombCards = new List<Card>();
	// 准备时间
	bool waiting = false;
	/// <summary>
	/// State to switch to when the wait ends; -1 means none. setWaiting(wTime) copies gameState
	/// here, so callers set the next gameState first and the machine resumes in it.
	/// </summary>
	int waitState = -1;
	/// <summary>
	/// Time gathered in the current wait; TickTime compares it with waitTime.
	/// </summary>
	float currTime = 0;
	/// <summary>
	/// Seconds per animation step. SingleAttack waits the matching value after starting a tween, so
	/// the next step starts only once the tween should be done.
	/// </summary>
	static float TIME_ACTION_EFFECT = 0.30f;
	static float TIME_ACTION_FADE = 0.15f;
	static float TIME_ACTION_UPDW = 0.10f;
	static float TIME_ACTION_LTRT = 0.03f;
	static float TIME_ACTION_LGSM = 0.05f;
	static float TIME_ACTION_LIGHT = 0.40f;
	static float TIME_MOVE_DIE_CARD = 0.10f;
	static float TIME_MOVE_CARD = 0.10f;

	static float TIME_DEL_CARD = 0.10f;
	static float TIME_PUT_CARD = 0.10f;
	static float TIME_BLOOD_PLAY = 1f;

	// 记录攻击时的卡牌位置

	private List<AttackIng> oneAttack = new List<AttackIng>();
	/// <summary>
	/// Subgroup being animated: the entries taken from oneAttack that share one AttArea. Every
	/// CheckAttack helper reads its target slot, value and skill ids from here.
	/// </summary>
	private List<AttackIng> oneAttack2 = new List<AttackIng>();
	/// <summary>
	/// Pending step codes for the subgroup, filled by getActionValue and consumed from the front by
	/// SingleAttack; the code meanings are listed above getActionValue.
	/// </summary>
	private List<int> actionValue = new List<int>();
	/// <summary>
	/// True when the acting card is on the player row. It is set by getAttCard and read by the
	/// acting-card moves, CheckEffect and AttackCardSkillText.
	/// </summary>
	bool attFlag = false;
	/// <summary>
	/// True when the targets are on the player row. Every Hp, buff and skill helper picks
	/// playitems/playCards or the enemy lists by this flag. Types that getAttCard does not list
	/// leave both flags as the previous subgroup set them.
	/// </summary>
	bool attbFlag = false;

	public GameObject roundShow;
	/// <summary>
	/// Count of Attack records read, one per side's turn. The shown round number is half of it
	/// rounded up, and HpFight and the guides compare against it.
	/// </summary>
	private int roundNum = 0;

	public GameObject fiveObj;
	public GameObject fightSkill;

	// debug mode
	public static bool DebugMODE = false;
	/// <summary>
	/// State 102 advances only while this is true.
	/// </summary>
	bool debugFlag = true;

	// skip fight 
	public static bool FIGHT_REVIEW = false;
	public static bool FIGHT_JUMP = false;
	public static bool FIGHT_MESS_GET = false;
	public static bool FIGHT_LOG = false;
	/// <summary>
	/// Set by JumpFight or by a shake in JumpFightTest. Update then ends the fight on its next
	/// pass, and TweenCallback cuts the intro short.
	/// </summary>
	bool jumpFight = false;
	public GameObject jumpFightPic;
	public GameObject jumpFightBut;
	public GameObject wrongMess;
	public GameObject playerInfo;
	public GameObject enemyInfo;
	public GameObject playerSpeedAll;
	public GameObject enemySpeedAll;
	public GameObject playerSpeed;
	public GameObject enemySpeed;
	public GameObject playerFirst;
	public GameObject enemyFirst;
	public GameObject vsPic;
	/// <summary>
	/// Length of the skip-refused notice: a sixth of it to fade in, two thirds to hold and a sixth
	/// to fade out.
	/// </summary>
	static float TIME_JUMP_FIGHT = 2f;

	// 对战页面的动画控制
	int compStep = 0;
	/// <summary>
	/// compStep counts intro and comparison steps: 1-4 the intro tweens, 5-9 the slot reveals in
	/// StepBg, 10-13 the HP comparison. compBgTime gathers time toward the next reveal and keeps
	/// the overshoot, so reveals stay 0.04 s apart on average.
	/// </summary>
	float compBgTime = 0;
	static float TIME_ROUND_ROT = 0.2f;
	static float TIME_COMP_S1 = 0.3f;
	static float TIME_COMP_S2 = 0.2f;
	static float TIME_COMP_S3 = 0.2f;
	static float TIME_COMP_S4 = 0.2f;
	/// <summary>
	/// Sum of the intro steps, 0.3 + 0.2 + 0.2 + 0.2 = 0.9 s. State 0 waits this long before StepBg
	/// starts reading compStep.
	/// </summary>
	static float TIME_COMP_SPEED = TIME_COMP_S1 + TIME_COMP_S2 + TIME_COMP_S3 + TIME_COMP_S4;
	/// <summary>
	/// Whole slot reveal; StepBg spends a fifth, 0.04 s, on each of its five steps.
	/// </summary>
	static float TIME_COMP_BG = 0.2f;
	/// <summary>
	/// Short pause after the last slot appears before the first record is read.
	/// </summary>
	static float TIME_COMP_SW = 0.02f;

	public GameObject gameUi;
	public GameObject hpCompPic;
	public GameObject cardAll;
	public GameObject hpCompUi;
	public GameObject hpCompPhead;
	public GameObject hpCompEhead;
	public GameObject hpCompEheadCp;
	public GameObject hpCompEheadCpAll;
	public GameObject hpSlidePall;
	public GameObject hpSlidePpic;
	public GameObject hpSlideEall;
	public GameObject hpSlideEpic;
	public GameObject lastCardPpos;
	public GameObject lastCardEpos;
	private List<GameObject> lastPlayerCard = new List<GameObject>();
	private List<GameObject> lastEnemyCard = new List<GameObject>();

	// 显示血量差
	static float TIME_COMP_S5 = 0.3f;
	static float TIME_COMP_S6 = 0.2f;
	static float TIME_COMP_S7 = 0.3f;
	static float TIME_COMP_S8 = 0.2f;
	static float TIME_COMP_S9 = 1.5f;
	/// <summary>
	/// Sum of the five HP comparison steps, 0.3 + 0.2 + 0.3 + 0.2 + 1.5 = 2.5 s. HpFight waits this
	/// long before state 150 shows the prize.
	/// </summary>
	static float TIME_COMP_HP = TIME_COMP_S5 + TIME_COMP_S6 + TIME_COMP_S7 + TIME_COMP_S8 + TIME_COMP_S9;
	/// <summary>
	/// Value of roundNum at which HpFight stops the fight. Since roundNum counts both sides' turns,
	/// 30 is the end of shown round 15.
	/// </summary>
	static int HP_FIGHT_ROUND = 30;

	/// <summary>
	/// Per-side total of hero Hp plus live card Hp, computed by HpCompHpSub.
	/// </summary>
	private int hpPlayerLast = 0;
	private int hpEnemyLast = 0;
	/// <summary>
	/// Set when HpFight starts the comparison, so HpCompReset knows there are comparison cards and
	/// heads to remove on a restart.
	/// </summary>
	private bool hpCompFlag = false;

	public GameObject fightPrize;
	public GameObject prizeLevel;

	// 引导
	public GameObject systemDialog;
	private GameObject diaPrefab;
	public GameObject diaPanel;

	// 破绽引导
	int freshid;
	/// <summary>
	/// Targets for the two guide dialogs: ls[0] is the player face and ls[1] the first player slot.
	/// freshid indexes it.
	/// </summary>
	List<GameObject> ls;
	/// <summary>
	/// Value of roundNum at which both guides appear, that is, at the end of the first record.
	/// </summary>
	static int GUIDE_START_ROUND = 1;

	// 大卡片显示
	GameObject largeCard;

	/// <summary>
	/// Length of the current wait; zero when idle.
	/// </summary>
	float waitTime = 0;

	/// <summary>
	/// Phase of the skip-refused notice: 0 idle, 1 fading in, 2 holding. Read by ActionJumpFight.
	/// </summary>
	int jumpFightStep = 0;
	int wrongMessStep = 0;

	// 战斗界面
	public GameObject fightBgPic;
	public GameObject fightRound;
	public GameObject fightRoundBg;
	public GameObject fightRoundNum;
	public GameObject playerName;
	public GameObject playerHp;
	public GameObject playerHpTotal;
	public GameObject playerLevel;
	public GameObject playerFace;
	public GameObject enemyName;
	public GameObject enemyHp;
	public GameObject enemyHpTotal;
	public GameObject enemyLevel;
	public GameObject enemyFace;
	public GameObject copyPic;
	public GameObject copyPicAll;
	public GameObject playerBlood;
	public GameObject enemyBlood;
	public GameObject playerVip;
	public GameObject enemyVip;

	/// <summary>
	/// The order matters. Atlases load first, then the mode-dependent background and faces are set.
	/// InitUI then sets gameState to 0 and resets the flags, and InitComp starts the intro tweens
	/// whose callbacks advance compStep.
	/// </summary>
	void Start() {
		if (Game.FIGHT_LOG) {
			UnityEngine.Debug.Log("Game Start");
		}
		InitTexture();
		InitMode();
		InitUI();
		InitComp();
	}

	/// <summary>
	/// Runs one step of the state machine per frame. Game over and pause stop everything, an active
	/// wait only ticks, and a pending skip ends the fight. States: 0 logs and picks intro or not,
	/// 99 reveals slots, 100 reads the next record, 101 pulls an entry group, 102 splits off a
	/// subgroup, 103 runs one step, 104 animates deaths, 130 closes the record, 150 shows the
	/// prize.
	/// </summary>
	void Update() {
		if (gameOver) {
			return;
		}
		if (gamePause) {
			return;
		}
		if (waiting) {
			TickTime();
			return;
		}
		
		// During the intro, the skip waits until TweenCallback has pushed compStep to at least 4.
		// It then puts slots, info panels and the first-move badge in their final places before
		// the prize. Outside the intro the fight ends at once.
		if (jumpFight) {
			if (gameState == 99) {
				if (compStep >= 4) {
					InitPos(true);
					prize();
					gameOver = true;
				}
			} else {
				prize();
				gameOver = true;
			}
			return;
		}
		// ShowAnim skips the intro and reads records at once. Otherwise state 99 is entered behind
		// a wait of TIME_COMP_SPEED, which setWaiting stores with 99 as the state to resume.
		if (gameState == 0) {
			if (Battle.getInstance().Mode != Battle.FightMode.ShowAnim) {
				gameState = 99;
				setWaiting(TIME_COMP_SPEED);
			} else {
				gameState = 100;
			}

			if (Game.FIGHT_LOG) {
				UnityEngine.Debug.Log("Player attCards Info :=============");
			}
			// Deck dumps for both sides, printed only when FIGHT_LOG is set.
			for (int i = 0; i < Player.GetInstance().attCards.Count; i++) {
				if (Game.FIGHT_LOG) {
					UnityEngine.Debug.Log("id:" + Player.GetInstance().attCards.ElementAt(i).Id + " id4excel:" + Player.GetInstance().attCards.ElementAt(i).Id4excel +
						" name:" + Player.GetInstance().attCards.ElementAt(i).Name + " hp:" + Player.GetInstance().attCards.ElementAt(i).Health +"skill: 1 "+ Player.GetInstance().attCards[i].skills[0].Id
						+" 2 "+ Player.GetInstance().attCards[i].skills[1].Id +" 3 "+ Player.GetInstance().attCards[i].skills[0].Id +" 4 "+ Player.GetInstance().attCards[i].skills[0].Id +" five:" + Player.GetInstance().attCards.ElementAt(i).Element);
				}
			}

			if (Game.FIGHT_LOG) {
				UnityEngine.Debug.Log("Player attCardsPre Info :=============");
			}
			for (int i = 0; i < Player.GetInstance().attCardsPre.Count; i++) {
				if (Game.FIGHT_LOG) {
					UnityEngine.Debug.Log("id:" + Player.GetInstance().attCardsPre[i].Id + " id4excel:" + Player.GetInstance().attCardsPre[i].Id4excel +
						" name:" + Player.GetInstance().attCardsPre[i].Name + " hp:" + Player.GetInstance().attCardsPre[i].Health);
				}
			}

			if (Game.FIGHT_LOG) {
				UnityEngine.Debug.Log("Enemy Card Info :=============");
			}
			for (int i = 0; i < Enemy.GetInstance().attCards.Count; i++) {
				if (Game.FIGHT_LOG) {
					UnityEngine.Debug.Log("id:" + Enemy.GetInstance().attCards.ElementAt(i).Id + " id4excel:" + Enemy.GetInstance().attCards.ElementAt(i).Id4excel +
						" name:" + Enemy.GetInstance().attCards.ElementAt(i).Name + " hp:" + Enemy.GetInstance().attCards.ElementAt(i).Health + " five:" + Enemy.GetInstance().attCards.ElementAt(i).Element);
				}
			}
		} else if (gameState == 99) {
			StepBg();
		} else if (gameState == 100) {
			ReadBattle();
		} else if (gameState == 101) {
			getOneAttack();
		} else if (gameState == 102) {
			// With DebugMODE set, each entry of the subgroup is logged and debugFlag is cleared;
			// after that this state no longer calls getOneAttack2.
			if (debugFlag) {
				getOneAttack2();
				if (DebugMODE) {
					foreach (AttackIng ai in oneAttack2) {
						showDebugInfo(ai);
					}
					debugFlag = false;
				}
			}
		} else if (gameState == 103) {
			SingleAttack();
		} else if (gameState == 104) {
			MoveDieCards();
		} else if (gameState == 130) {
			gameState = 100;
			MoveLiveCards();
			PlayerGuide2();
			HpFight();
			if (printBlood) {
				PrintBlood();
			}
		} else if (gameState == 150) {
			prize();
			gameOver = true;
		}

		// Reached only on frames where the machine runs, so a shake does not register during a
		// wait or pause.
		JumpFightTest();
	}

	/// <summary>
	/// Adds frame time until waitTime is reached, then applies waitState and clears the wait. The
	/// frame that reaches the limit does nothing else and any overshoot is dropped. Example: a 0.15
	/// s wait with 0.02 s frames adds time on frames 1-8, reaching 0.16, and ends on frame 9.
	/// </summary>
	void TickTime() {
		if (currTime < waitTime) {
			currTime += Time.deltaTime;
		} else {
			// Only a positive waitState is applied; -1 leaves gameState as it is.
			if (waitState > 0) {
				gameState = waitState;
			}
			TickTimeInit();
		}
	}

	/// <summary>
	/// Also called by TweenCallback on a skip, so that a pending intro wait cannot hold the
	/// machine.
	/// </summary>
	void TickTimeInit() {
		currTime = 0;
		waitTime = 0;
		waiting = false;
		waitState = -1;
	}

	/// <summary>
	/// Resumes in wState when the wait ends, whatever gameState holds now.
	/// </summary>
	void setWaiting(float wTime, int wState) {
		waiting = true;
		waitTime = wTime;
		waitState = wState;
	}

	/// <summary>
	/// Resumes in the current gameState, so the caller sets the next state first. For example,
	/// ReadBattle sets 101 and then waits TIME_PUT_CARD, and 101 runs after the wait.
	/// </summary>
	void setWaiting(float wTime) {
		waiting = true;
		waitTime = wTime;
		waitState = gameState;
	}

	/// <summary>
	/// Starts one side's turn. It takes the next record, updates the round display, and deals at
	/// most one new card to each side whose deck still has undealt cards. It then waits for the put
	/// animation and moves to 101; with no records left it moves to 150.
	/// </summary>
	void ReadBattle() {
		if (Game.FIGHT_LOG) {
			UnityEngine.Debug.Log("ReadBattle");
		}
		if (Battle.getInstance().attacks.Count > 0) {
			att = Battle.getInstance().attacks.Dequeue();
			RoundNum();
			// Dealt cards are the live ones plus those in the tomb, so their sum is the deck index
			// of the next card. Example: 3 live and 1 dead from a 6-card deck gives index 4,
			// placed in slot 3.
			if (Player.GetInstance().attCards.Count > playCards.Count + pTombCards.Count) {
				int num = playCards.Count;
				// The slot index equals the live count, so the new card lands right of the live
				// cards.
				GameObject obj = InitPerfab.Initprefab(plitem[num], "cardf");
				// The name carries the slot digit at character 6, which MoveLiveCards reads back
				// after compaction.
				obj.name = "plitem" + num + "card";
				Card card = Player.GetInstance().attCards[playCards.Count + pTombCards.Count];
				playCards.Add(card);
				obj.GetComponent<InitCardf>().Init(card);
				playitems.Add(obj);
				if (num < NUM) {
					MovePutCardPl(num);
				}
			}
			if (Enemy.GetInstance().attCards.Count > enemyCards.Count + eTombCards.Count) {
				int num = enemyCards.Count;
				GameObject obj = InitPerfab.Initprefab(emitem[num], "cardf");
				obj.name = "emitem" + num + "card";
				Card card = Enemy.GetInstance().attCards[enemyCards.Count + eTombCards.Count];
				enemyCards.Add(card);
				obj.GetComponent<InitCardf>().Init(card);
				enemyitems.Add(obj);
				if (num < NUM) {
					MovePutCardEm(num);
				}
			}
			gameState = 101;
			setWaiting(TIME_PUT_CARD);
		} else {
			gameState = 150;
		}
	}

	/// <summary>
	/// Pulls one entry group from the current record. An AttArea of n ends the group once n entries
	/// with that same AttArea are taken, the head counting as one, and entries with other areas met
	/// on the way are kept too. Following negative-area entries are appended. Example: head area 3
	/// and queue [-1, 3, 3, 5] take -1, 3, 3 and leave 5. An empty queue ends the record with state
	/// 130.
	/// </summary>
	public void getOneAttack() {
		oneAttack.Clear();
		if (att.attackIngs.Count > 0) {
			gameState = 102;
			attacking = att.attackIngs.Dequeue();
			oneAttack.Add(attacking);
			int type = attacking.AttType;
			int areaState = attacking.AttArea;
			int loopNum = 1;

			// Head area 1 or lower skips this loop, since loopNum starts at 1.
			while (areaState > loopNum) {
				AttackIng tempAI = att.attackIngs.Dequeue();
				if (tempAI.AttArea == areaState) {
					loopNum++;
				}
				oneAttack.Add(tempAI);
			}
			while (att.attackIngs.Count > 0 && att.attackIngs.Peek().AttArea < 0) {
				oneAttack.Add(att.attackIngs.Dequeue());
			}
		} else {
			gameState = 130;
		}
	}

	/// <summary>
	/// Splits the next subgroup off oneAttack. Area -1 or 1 takes only the first entry; any other
	/// area takes every entry with that area, in order, so [2, -1, 2] yields [2, 2] and leaves
	/// [-1]. Cards and steps are then resolved from the subgroup's first entry and the state moves
	/// to 103. When oneAttack is empty it returns to 101.
	/// </summary>
	public void getOneAttack2() {
		if (oneAttack.Count > 0) {
			gameState = 103;
			oneAttack2.Clear();
			int area = oneAttack.ElementAt(0).AttArea;
			if (area == -1 || area == 1) {
				oneAttack2.Add(oneAttack.ElementAt(0));
				oneAttack.RemoveAt(0);
			} else {
				int index = 0;
				while (index < oneAttack.Count) {
					if (oneAttack.ElementAt(index).AttArea == area) {
						oneAttack2.Add(oneAttack.ElementAt(index));
						oneAttack.RemoveAt(index);
					} else {
						index++;
					}
				}
			}
			getAttCard(oneAttack2.ElementAt(0));
			getActionValue(oneAttack2.ElementAt(0));

			if (Game.FIGHT_LOG) {
				if (oneAttack2.Count > 0) {
					foreach (AttackIng ing in oneAttack2) {
						UnityEngine.Debug.Log("oneAttack2 data- AttType:" + ing.AttType + " AttArea:" + ing.AttArea + "Attcardid:" + ing.Attcardid + " Defcardid:" + ing.Defcardid + "Skillid:" + ing.Skillid + " AttValue" + ing.AttValue);
					}
				}
			}
		} else {
			gameState = 101;
		}
	}

	/// <summary>
	/// Maps the subgroup type to the acting card object and row (cardobj, attFlag) and to the
	/// target objects and row (ecardobjs, attbFlag). Each type falls in one of the lists below, and
	/// on the enemy's turn the two rows swap. Targets are collected as one object per subgroup
	/// entry, taken by its Defcardid.
	/// </summary>
	private void getAttCard(AttackIng ing) {
		cardobj = null;
		ecardobjs.Clear();

		// player -^-  Card mode:
		//卡牌模式,可用枚举来表示, 0 => 攻击(带死亡), 1 => 闪躲, 2 => AOE伤害, 3 =>AOE加buff, 4 => 带溅射的加伤害(普通+溅射), 5 => 带溅射的加buff(普通+溅射),
		//6 => 攻击对方英雄(带死亡), 7 => 加英雄回血(不带死亡), 8 => AOE减伤害, 9 => AOE减少(包括去除)buf, 10 => 带溅射的减伤害(普通+溅射), 11 => 带溅射的减少(包括去除)buff,
		//12 => 打掉对方单个卡牌攻击力(没有死亡), 13 => 单体伤害, 14 => 闪躲英雄伤害, 15 => 固定攻击伤害(不需要buff加成), 16 => 固定伤害(非攻击伤害), 17 => 移除一个buff,
		//18 => 添加(覆盖)dot, 19 => 移除一个dot, 20 => 攻击伤害dot, 21 => 固定伤害dot, 22 => 添加(覆盖)hot, 23 => 移除hot, 24 => 加攻击buff, 25 => 减攻击buff, 
		//26 => 添加(覆盖)atkBuff, 27 => 去掉对方buff, 28 => 移除atkBuff, 29 => 单体攻击伤害, 30 => 单体复活, 31 => 添加私有buff, 32 => 移除私有buff, 33 => 私有dot, 
		//34 => 私有hot, 35 =>保留, 36 => 英雄普攻(英雄掉血表现), 37 => 回避骷髅骑士(屏幕没有移动), 38 => 自己回合,加攻击buff, 39 => 自己回合,减攻击buff, 
		//40 => 战场中,单体复活, 41 => 战场中,单体减伤害, 42 => 战场中,单体加伤害, 43 => 战场中,AOE加伤害, 44 => 战场中,AOE减伤害, 45 => 拉人无效果, 
		//46 => 战场中,AOE加buff, 47 => 远古骷髅拉人死, 48 => 战场中,单体攻击,有信息,无buff, 49 => 战场中,单体加buff, 50 => AoeHeavy, 51 => OneHeavy
		if (att.AttPlId == Player.GetInstance().PlayerId) {
			// special type
			int att_index = ing.Attcardid;
			int type = ing.AttType;
			// Example: on the player's turn, type 0 takes the acting card from
			// playitems[Attcardid]; on the enemy's turn the same type takes it from enemyitems.
			if (type == 0 || type == 1 || type == 2 || type == 3 || type == 4 || type == 5 || type == 6 || type == 7 || type == 10 || type == 11 || type == 13 || type == 14 || type == 17 ||
				type == 20 || type == 21 || type == 27 || type == 30 || type == 41 || type == 43 || type == 44 || type == 45 || type == 46 || type == 50 || type == 51) {
				cardobj = playitems.ElementAt(att_index);
				attFlag = true; // play 
			} else if (type == 8 || type == 9 || type == 15 || type == 16 || type == 29 || type == 36 || type == 37 || type == 40 || type == 42 || type == 47 || type == 48 || type == 49) {
				// attacker is enemy
				cardobj = enemyitems.ElementAt(att_index);
				attFlag = false; // enemy
			} else if (type == 12 || type == 38 || type == 39) {
				// These types and 24/25 set only the row and leave cardobj null. Their step lists
				// in getActionValue contain no step that tweens cardobj.
				attFlag = true; // play
			} else if (type == 24 || type == 25) {
				attFlag = false; // enemy
			} else {
				if (Game.FIGHT_LOG) {
					UnityEngine.Debug.Log("dont have these message type: " + type);
				}
			}

			int def_index = ing.Defcardid;
			// On the player's turn these types take their targets from the player row and set
			// attbFlag true; the next list takes them from the enemy row.
			if (type == 0 || type == 1 || type == 2 || type == 3 || type == 8 || type == 9 || type == 11 || type == 15 || type == 17 ||
					type == 20 || type == 21 || type == 27 || type == 29 || type == 30 || type == 38 || type == 39 || type == 41) {
				if (oneAttack2.Count > 0) {
					for (int i = 0; i < oneAttack2.Count; i++) {
						int index = oneAttack2.ElementAt(i).Defcardid;
						if (playitems.Count <= index && Game.FIGHT_LOG) {
							UnityEngine.Debug.Log("---------- Player attack player , attacked id is wrong:" + index);
						}
						ecardobjs.Add(playitems.ElementAt(index));
					}
				}
				attbFlag = true;
			} else if (type == 4 || type == 5 || type == 10 || type == 13 || type == 16 || type == 24 || type == 25 || type == 36 || type == 37 ||
				type == 40 || type == 42 || type == 43 || type == 44 || type == 46 || type == 47 || type == 48 || type == 49 || type == 50) {
				if (oneAttack2.Count > 0) {

					for (int i = 0; i < oneAttack2.Count; i++) {
						int index = oneAttack2.ElementAt(i).Defcardid;
						if (enemyitems.Count <= index && Game.FIGHT_LOG) {
							UnityEngine.Debug.Log("---------- Player attack enemy , attacked id is wrong:" + index);
						}
						ecardobjs.Add(enemyitems.ElementAt(index));
					}
				}
				attbFlag = false;
			} else if (type == 7 || type == 12 || type == 51) {
				// Types with no card targets here set only the row flag, which AttackHeroSubHp
				// uses to pick the hero.
				attbFlag = true;
			} else if (type == 6 || type == 14 || type == 45) {
				attbFlag = false;
			} else {
			}
		} else { // enemy -_- card mode:
			// Mirror of the player branch: each list picks the opposite row.
			int att_index = ing.Attcardid;
			int type = ing.AttType;
			if (type == 0 || type == 1 || type == 2 || type == 3 || type == 4 || type == 5 || type == 6 || type == 7
				|| type == 10 || type == 11 || type == 13 || type == 14 || type == 17 || type == 20 || type == 21 || type == 27 || type == 30
				|| type == 41 || type == 43 || type == 44 || type == 45 || type == 46 || type == 50 || type == 51) {
				cardobj = enemyitems.ElementAt(att_index);
				attFlag = false; // enemy attack
			} else if (type == 8 || type == 9 || type == 15 || type == 16 || type == 29 || type == 36 || type == 37 || type == 40
				|| type == 42 || type == 47 || type == 48 || type == 49) {
				// attacker is player
				cardobj = playitems.ElementAt(att_index);
				attFlag = true; // player attack
			} else if (type == 12 || type == 38 || type == 39) {
				attFlag = false; // enemy attack
			} else if (type == 24 || type == 25) {
				attFlag = true; // player attack
			} else {
				if (Game.FIGHT_LOG) {
					UnityEngine.Debug.Log("dont have these message type: " + type);
				}
				// An unlisted type returns here, before any targets are found, leaving ecardobjs
				// empty.
				return;
			}

			int def_index = ing.Defcardid;
			if (type == 0 || type == 1 || type == 2 || type == 3 || type == 8 || type == 9 || type == 11 || type == 15 || type == 17 ||
					type == 20 || type == 21 || type == 27 || type == 29 || type == 30 || type == 38 || type == 39 || type == 41) {
				if (oneAttack2.Count > 0) {
					for (int i = 0; i < oneAttack2.Count; i++) {
						int index = oneAttack2.ElementAt(i).Defcardid;
						if (enemyitems.Count <= index && Game.FIGHT_LOG) {
							UnityEngine.Debug.Log("---------- Enemy attack enemy , attacked id is wrong:" + index);
						}
						ecardobjs.Add(enemyitems.ElementAt(index));
					}
				}
				attbFlag = false;
			} else if (type == 4 || type == 5 || type == 10 || type == 13 || type == 16 || type == 24 || type == 25 || type == 36 || type == 37 ||
				type == 40 || type == 42 || type == 43 || type == 44 || type == 46 || type == 47 || type == 48 || type == 49 || type == 50) {
				if (oneAttack2.Count > 0) {
					for (int i = 0; i < oneAttack2.Count; i++) {
						int index = oneAttack2.ElementAt(i).Defcardid;
						if (playitems.Count <= index && Game.FIGHT_LOG) {
							UnityEngine.Debug.Log("---------- Enemy attack player , attacked id is wrong:" + index);
						}
						ecardobjs.Add(playitems.ElementAt(index));
					}
				}
				attbFlag = true;
			} else if (type == 7 || type == 12 || type == 51) {
				attbFlag = false;
			} else if (type == 6 || type == 14 || type == 45) {
				attbFlag = true;
			} else {
			}
		}
		if (Game.FIGHT_LOG) {
			if (cardobj != null) {
				UnityEngine.Debug.Log("---------cardobj.name:" + cardobj.name);
			}
			if (ecardobjs != null && ecardobjs.Count > 0) {
				for (int i = 0; i < ecardobjs.Count; i++) {
					if (ecardobjs[i] != null) {
						UnityEngine.Debug.Log("---------ecardobjs[" + i + "].name:" + ecardobjs[i].name);
					}
				}
			}
		}
	}

	// 1 退场
	// 2 看图
	// 3 上移
	// 4 效果
	// 5 轻松
	// 6 左移
	// 7 右移
	// 8 抖动
	// 9 放大
	// 10 缩小
	// 11 更改Buf
	// 12 复活
	// 13 单体效果
	// 50 重型AOE
	// 51 重型单体
	private void getActionValue(AttackIng ing) {
		actionValue.Clear();
		int atype = ing.AttType;
		// 攻击类型
		if (atype == 0 || atype == 1 || atype == 11 || atype == 13 || atype == 27 || atype == 29 || atype == 36 || atype == 37) {
			actionValue.AddRange(new int[] { 13, 4, 6, 7 });
			// 攻击类型
		} else if (atype == 10 || atype == 43 || atype == 44 || atype == 46) {
			actionValue.AddRange(new int[] { 3, 4, 5, 6, 7 });
			// 前排范围攻击
		} else if (atype == 2 || atype == 3 || atype == 4 || atype == 5 || atype == 8 || atype == 9) {
			actionValue.AddRange(new int[] { 13, 4, 6, 7, 11 });
			// 处理攻击-加血 没有动画,，只闪光，Buff: 修改buff列表
		} else if (atype == 50) { // AoeHeavy
			actionValue.AddRange(new int[] { 13, 4, 6, 7, 11 });
			// 移动类型
		} else if (atype == 6 || atype == 45) {
			actionValue.AddRange(new int[] { 3, 4, 5 });
		} else if (atype == 7 || atype == 14) {
			actionValue.AddRange(new int[] { 13, 4 });
		} else if (atype == 12 || atype == 16 || atype == 17 || atype ==  49) {
			actionValue.AddRange(new int[] { 4 });
			// 复活效果将文字写到了源卡牌上面了
		} else if (atype == 15 || atype == 30 || atype == 40) {
			actionValue.AddRange(new int[] { 4 });
			// 减伤害
		} else if (atype == 41 || atype == 42) {
			actionValue.AddRange(new int[] { 4 });
		} else if (atype == 20 || atype == 21 || atype == 24 || atype == 25 || atype == 38 || atype == 39 || atype == 47 || atype == 48) {
			actionValue.AddRange(new int[] { 4, 6, 7 });
		} else if (atype == 51) {
			// Revive (12) runs before the effect (4), so CheckAttack finds the revived card at the
			// end of its row.
			actionValue.AddRange(new int[] { 13, 12, 4});
		} else if (atype == 18 || atype == 19 || atype == 22 || atype == 23 || atype == 26 || atype == 28 || atype == 31 || atype == 32 || atype == 33 || atype == 34) {
			if (Game.FIGHT_LOG) {
				UnityEngine.Debug.Log("dont have these message -- getActionValue");
			}
		}
	}

	/// <summary>
	/// Runs the first pending step, removes it and waits the step's time; the wait resumes state
	/// 103, so the next step follows it. Steps 8 and 11 start no wait, so the next step runs on the
	/// next frame. When no steps remain, the state moves to 104 to handle deaths.
	/// </summary>
	private void SingleAttack() {
		if (actionValue.Count > 0) {
			switch (actionValue.ElementAt(0)) {
			case 1:// 退场
				ActionAlphaOut();
				setWaiting(TIME_ACTION_FADE);
				break;
			case 2:// 看图
				ActionAlphaIn();
				setWaiting(TIME_ACTION_FADE);
				break;
			case 3:// 上下移
				if (attFlag) {
					ActionMoveUp();
				} else {
					ActionMoveDw();
				}
				setWaiting(TIME_ACTION_UPDW);
				break;
			case 4:// 效果
				// The wait is computed before CheckAttack applies the effect.
				float actionTime = getEffectWaitTime();
				CheckAttack();
				setWaiting(actionTime);
				break;
			case 5:// 轻松
				ActionMoveCe();
				setWaiting(TIME_ACTION_UPDW);
				break;
			case 6:// 左移
				ActionMoveLt();
				setWaiting(TIME_ACTION_LTRT);
				break;
			case 7:// 右移
				ActionMoveRt();
				setWaiting(TIME_ACTION_LTRT);
				break;
			case 8:// 抖动
				break;
			case 9:// 放大
				ActionLarge();
				setWaiting(TIME_ACTION_LGSM);
				break;
			case 10:// 缩小
				ActionSmall();
				setWaiting(TIME_ACTION_LGSM);
				break;
			case 11:// 更改Buf
				CheckBuf();
				break;
			case 12:// 复活
				AddRevivalCard();
				setWaiting(TIME_PUT_CARD);
				break;
			case 13:// Effect 闪光
				CheckEffect();
				setWaiting(TIME_ACTION_LIGHT);
				break;
			}
			actionValue.RemoveAt(0);
		} else {
			gameState = 104;
		}
	}

	/// <summary>
	/// Applies the subgroup effect by type: hero Hp, card Hp with a floating number, skill effects
	/// or buff marks. Most single-target types read only the first entry; the AOE and spread
	/// helpers and types 11 and 17 walk the whole subgroup.
	/// </summary>
	private void CheckAttack() {
		int attType = oneAttack2.ElementAt(0).AttType;
		// Types 0/36 and 1/37 add buff mark 1 or 2 to each target; 24/38 and 25/39 remove those
		// marks.
		if (attType == 0 || attType == 36) {
			addTypeLight(true, true);
		} else if (attType == 1 || attType == 37) {
			addTypeLight(true, false);
		} else if (attType == 2 || attType == 4 || attType == 9) {
			AttackCardAOE();
		} else if (attType == 3 || attType == 5 || attType == 8) {
			AttackCardAOE();
		} else if (attType == 6) {
			AttackHeroSubHp(oneAttack2.ElementAt(0).AttValue, "particle/RipEffectSimple");
		} else if (attType == 7) {
			AttackHeroSubHp(oneAttack2.ElementAt(0).AttValue, "particle/mzhiliao");
		} else if (attType == 10) {
			AttackCardSomeSubHp();
		} else if (attType == 11) {
			for (int i = 0; i < oneAttack2.Count; i++) {
				AttackCardSubHp(oneAttack2.ElementAt(i).Defcardid, oneAttack2.ElementAt(i).AttValue, oneAttack2.ElementAt(i).Skillid);
			}
		} else if (attType == 12) {
			AttackHeroSubHp(oneAttack2.ElementAt(0).AttValue, "particle/tdiaoxue");
		} else if (attType == 13) {
			AttackCardAOE();
		} else if (attType == 14) {
			AttackHeroSubHp(oneAttack2.ElementAt(0).AttValue, "particle/RipEffectSimple");
		} else if (attType == 15) {
			AttackCardJustSubHp(oneAttack2[0].Defcardid, oneAttack2[0].AttValue);
		} else if (attType == 16) {
			AttackCardNotSubHp(oneAttack2[0].Defcardid, oneAttack2[0].Skillid);
		} else if (attType == 17) {
			for (int i = 0; i < oneAttack2.Count; i++) {
				delBuf(oneAttack2.ElementAt(i).Defcardid, oneAttack2.ElementAt(i).Buffid);
			}
		} else if (attType == 18 || attType == 19) {
			if (Game.FIGHT_LOG) {
				UnityEngine.Debug.Log("------------ have no this type:" + attType);
			}
		} else if (attType == 20) {
			AttackCardSubHp(oneAttack2.ElementAt(0).Defcardid, oneAttack2.ElementAt(0).AttValue, oneAttack2.ElementAt(0).Skillid);
		} else if (attType == 21) {
			AttackCardSubHp(oneAttack2.ElementAt(0).Defcardid, oneAttack2.ElementAt(0).AttValue, oneAttack2.ElementAt(0).Skillid);
		} else if (attType == 22 || attType == 23) {
			if (Game.FIGHT_LOG) {
				UnityEngine.Debug.Log("------------ have no this type:" + attType);
			}
		} else if (attType == 24 || attType == 38) {
			addTypeLight(false, true);
		} else if (attType == 25 || attType == 39) {
			addTypeLight(false, false);
		} else if (attType == 26 || attType == 28) {
			if (Game.FIGHT_LOG) {
				UnityEngine.Debug.Log("------------ have no this type:" + attType);
			}
		} else if (attType == 27) {
			AddClean(oneAttack2.ElementAt(0).Defcardid, oneAttack2.ElementAt(0).Skillid);
		} else if (attType == 29) {
			AttackCardSubHp(oneAttack2.ElementAt(0).Defcardid, oneAttack2.ElementAt(0).AttValue, oneAttack2.ElementAt(0).Skillid);
		} else if (attType == 30 || attType == 40) {
			AddRevival();
		} else if (attType == 31 || attType == 32 || attType == 33 || attType == 34) {
			if (Game.FIGHT_LOG) {
				UnityEngine.Debug.Log("------------ have no this type:" + attType);
			}
		} else if (attType == 41 || attType == 42) {
			AttackCardSubHp(oneAttack2.ElementAt(0).Defcardid, oneAttack2.ElementAt(0).AttValue, oneAttack2.ElementAt(0).Skillid);
		} else if (attType == 43) {
			AttackCardSomeSubHp();
		} else if (attType == 45) {
			AttackHeroSubHp(oneAttack2.ElementAt(0).AttValue, "particle/RipEffectSimple");
		} else if (attType == 44) {
			AttackCardSomeSubHp();
		} else if (attType == 46) {
			AttackCardSomeSubHp();
		} else if (attType == 47) {
			if (Game.FIGHT_LOG) {
				UnityEngine.Debug.Log("------------------------------  +++ escape ");
			}
			AttackCardNotSubHp(oneAttack2[0].Defcardid, oneAttack2[0].Skillid);
		} else if (attType == 48) {
			if (Game.FIGHT_LOG) {
				UnityEngine.Debug.Log("------------------------------  +++ heavy ");
			}
			AttackCardSubHp(oneAttack2[0].Defcardid, oneAttack2[0].AttValue, oneAttack2[0].Skillid);
		} else if (attType == 49) {
			AttackCardNotSubHp(oneAttack2[0].Defcardid, oneAttack2[0].Skillid);
		} else if (attType == 50) { // AoeHeavy
			AttackCardAOE();
		} else if (attType == 51) { // OneHeavy
			if (attbFlag) {
				AttackCardNotSubHp(playitems.Count - 1, oneAttack2[0].Skillid);
			} else {
				AttackCardNotSubHp(enemyitems.Count - 1, oneAttack2[0].Skillid);
			}
		}
	}

	/// <summary>
	/// Wait after the effect step. It is 0.1 s unless the first entry carries a skill id above 0
	/// aimed at a card (Defcardid not -1), in which case that skill's Time is used. For spread
	/// types 10, 43, 44 and 46 with area above 1, the longest time in the subgroup wins; for
	/// example, times 0.5, 0.8 and 0.6 give 0.8.
	/// </summary>
	private float getEffectWaitTime() {
		float value = 0.1f;
		int skillid = oneAttack2.ElementAt(0).Skillid;
		int defcardid = oneAttack2.ElementAt(0).Defcardid;
		if (skillid > 0 && defcardid != -1) { //== defcardid-1 attack the heroe
			if (Player.GetInstance().Bin_skills[skillid] != null) {
				value = Player.GetInstance().Bin_skills[skillid].Time;
			}
		}
		// 伤害一定要用动画时间更长的
		int area = oneAttack2.ElementAt(0).AttArea;
		int type = oneAttack2.ElementAt(0).AttType;
		if (area > 1 && (type == 10 || type == 43 || type == 44 || type == 46)) {
			for (int i = 0; i < oneAttack2.Count; i++) {
				skillid = oneAttack2.ElementAt(i).Skillid;
				if (skillid > 0 && Player.GetInstance().Bin_skills[skillid] != null) {
					float value2 = Player.GetInstance().Bin_skills[skillid].Time;
					if (value2 > value) {
						value = value2;
					}
				}
			}
		}
		return value;
	}

	// 2上,4中,9下
	private void CheckBuf() {
		for (int i = 0; i < oneAttack2.Count; i++) {
			int attType = oneAttack2[i].AttType;
			if (attType == 2 || attType == 4 || attType == 9) {
				addBuf(oneAttack2[i].Defcardid, oneAttack2[i].Skillid, oneAttack2[i].Buffid);
			} else if (attType == 3 || attType == 5 || attType == 8) {
				coverBuf(oneAttack2[i].Defcardid, oneAttack2[i].Skillid, oneAttack2[i].Buffid);
			} else {
			}
		}
	}

	/// <summary>
	/// Step 13 plays effect 1001 on the acting card, whose row comes from attFlag and slot from the
	/// first entry's Attcardid.
	/// </summary>
	private void CheckEffect() {
		AttackEffect(oneAttack2[0].Attcardid);
	}

	private void AttackEffect(int pos) {
		if (attFlag) {
			if (playitems[pos] != null) {
				playitems[pos].GetComponent<ParticleEffect>().addSkill(1001);
			}
		} else {
			if (enemyitems[pos] != null) {
				enemyitems[pos].GetComponent<ParticleEffect>().addSkill(1001);
			}
		}
	}

	/// <summary>
	/// Adds a signed amount to a hero's Hp, so negative values damage and positive ones heal, then
	/// clamps it to 0..max. The player's max is HealthAdd and the enemy's is Health; for example,
	/// Hp 500 with max 600 and +200 ends at 600. The label and bar are then found by name and
	/// updated, and the particle spawns under the matching anchor.
	/// </summary>
	private void AttackHeroSubHp(int hp, string particlePath) {
		if (Game.FIGHT_LOG) {
			UnityEngine.Debug.Log("AttackHeroSubHp");
		}
		if (attbFlag) {
			Player.GetInstance().Hp += hp;
			if (Player.GetInstance().Hp < 0) {
				Player.GetInstance().Hp = 0;
			}
			if (Player.GetInstance().Hp > Player.GetInstance().HealthAdd) {
				Player.GetInstance().Hp = Player.GetInstance().HealthAdd;
			}
			GameObject.Find("playerhp").GetComponent<UILabel>().text = "" + Player.GetInstance().Hp;
			GameObject.Find("playerblood").GetComponent<Blood>().toBlood(Player.GetInstance().Hp);
			if (Game.FIGHT_LOG) {
				UnityEngine.Debug.Log("Player Hero hp now: " + Player.GetInstance().Hp);
			}
			GameObject particleef = InitPerfab.Initprefab("attackplayer", particlePath);
			particleef.transform.localPosition = new Vector3(0, 0, -1);
			AttackHeroSetVol(particleef);
		} else {
			Enemy.GetInstance().Hp += hp;
			if (Enemy.GetInstance().Hp < 0) {
				Enemy.GetInstance().Hp = 0;
			}
			if (Enemy.GetInstance().Hp > Enemy.GetInstance().Health) {
				Enemy.GetInstance().Hp = Enemy.GetInstance().Health;
			}
			GameObject.Find("enemyhp").GetComponent<UILabel>().text = "" + Enemy.GetInstance().Hp;
			GameObject.Find("enemyblood").GetComponent<Blood>().toBlood(Enemy.GetInstance().Hp);
			if (Game.FIGHT_LOG) {
				UnityEngine.Debug.Log("Enemy Hero hp now: " + Enemy.GetInstance().Hp);
			}
			GameObject particleef = InitPerfab.Initprefab("attackenemy", particlePath);
			particleef.transform.localPosition = new Vector3(0, 0, -1);
			AttackHeroSetVol(particleef);
		}
	}

	// 添加技能
	private void AttackHeroSubHp(int hp, int skillid) {
		SkillBin bin = Player.GetInstance().Bin_skills[skillid];
		string effn = bin.Specialefficacy;
		if (effn != null) {
			AttackHeroSubHp(hp, "particle/" + effn);
			if (Game.FIGHT_LOG) {
				UnityEngine.Debug.Log("----------------------  skillid:" + skillid + " specialefficacy:" + effn);
			}
		}
	}

	/// <summary>
	/// Sets every attached sound on the spawned particle to the volume from ITools; a null object
	/// is left alone.
	/// </summary>
	private void AttackHeroSetVol(GameObject obj) {
		NcAttachSound[] ncs = null;
		if (obj != null) {
			ncs = obj.GetComponentsInChildren<NcAttachSound>();
		}
		if (ncs != null) {
			foreach (NcAttachSound nc in ncs) {
				nc.m_fVolume = ITools.setSelfVol();
			}
		}

	}

	/// <summary>
	/// Same signed add and clamp for a card, range 0..Health, on the row chosen by attbFlag. The
	/// floating text shows the raw amount, not the clamped change: a card at 30 Hp hit by -50 ends
	/// at 0 but shows -50. A skill effect follows unless skillid is negative.
	/// </summary>
	private void AttackCardSubHp(int pos, int hp, int skillid) {
		if (Game.FIGHT_LOG) {
			UnityEngine.Debug.Log("AttackCardSubHp");
		}
		if (attbFlag) { // player
			if (playitems[pos] != null) {
				int p_hp = playCards[pos].Hp;
				playCards[pos].Hp += hp;
				if (playCards[pos].Hp < 0) {
					playCards[pos].Hp = 0;
				}
				if (playCards[pos].Hp > playCards[pos].Health) {
					playCards[pos].Hp = playCards[pos].Health;
				}
				// 修改血条动画表现
				playitems[pos].GetComponentInChildren<Blood>().toBlood(playCards[pos].Hp);
				// 飘血特效
				playitems[pos].GetComponent<ParticleEffect>().bloodText(hp);
				if (Game.FIGHT_LOG) {
					UnityEngine.Debug.Log("Player CardSubHp hp: " + p_hp + " " + hp + " = " + playCards[pos].Hp);
				}
				if (skillid >= 0) {
					addSkill(playitems[pos], skillid);
				}
			}
		} else { // enemy
			if (enemyitems[pos] != null) {
				int e_hp = enemyCards[pos].Hp;
				enemyCards[pos].Hp += hp;
				if (enemyCards[pos].Hp < 0) {
					enemyCards[pos].Hp = 0;
				}
				if (enemyCards[pos].Hp > enemyCards[pos].Health) {
					enemyCards[pos].Hp = enemyCards[pos].Health;
				}
				enemyitems[pos].GetComponentInChildren<Blood>().toBlood(enemyCards[pos].Hp);
				// 飘血特效
				enemyitems[pos].GetComponent<ParticleEffect>().bloodText(hp);
				if (Game.FIGHT_LOG) {
					UnityEngine.Debug.Log("Enemy CardSubHp hp: " + e_hp + " " + hp + " = " + enemyCards[pos].Hp);
				}
				if (skillid >= 0) {
					addSkill(enemyitems[pos], skillid);
				}
			}
		}
	}

	/// <summary>
	/// Skill effect and floating skill name only; Hp is not touched.
	/// </summary>
	private void AttackCardNotSubHp(int pos, int skillid) {
		if (Game.FIGHT_LOG) {
			UnityEngine.Debug.Log("AttackCardNotSubHp");
		}
		if (attbFlag) {
			if (playitems[pos] != null) {
				// 添加技能
				if (skillid >= 0) {
					addSkill(playitems[pos], skillid);
				}
			}
		} else {
			if (enemyitems[pos] != null) {
				// 添加技能
				if (skillid >= 0) {
					addSkill(enemyitems[pos], skillid);
				}
			}
		}
	}

	// 单体攻击水平展现
	private void AttackCardJustSubHp(int pos, int hp) {
		if (Game.FIGHT_LOG) {
			UnityEngine.Debug.Log("AttackCardJustSubHp");
		}
		if (attbFlag) { // player
			if (playitems[pos] != null) {
				int p_hp = playCards[pos].Hp;
				playCards[pos].Hp += hp;
				if (playCards[pos].Hp < 0) {
					playCards[pos].Hp = 0;
				}
				if (playCards[pos].Hp > playCards[pos].Health) {
					playCards[pos].Hp = playCards[pos].Health;
				}
				// 修改血条动画表现
				playitems[pos].GetComponentInChildren<Blood>().toBlood(playCards[pos].Hp);
				// 飘血特效
				playitems[pos].GetComponent<ParticleEffect>().bloodText(hp);
				if (Game.FIGHT_LOG) {
					UnityEngine.Debug.Log("Player CardSubHp hp: " + p_hp + " " + hp + " = " + playCards[pos].Hp);
				}
			}
		} else { // enemy
			if (enemyitems[pos] != null) {
				int e_hp = enemyCards[pos].Hp;
				enemyCards[pos].Hp += hp;
				if (enemyCards[pos].Hp < 0) {
					enemyCards[pos].Hp = 0;
				}
				if (enemyCards[pos].Hp > enemyCards[pos].Health) {
					enemyCards[pos].Hp = enemyCards[pos].Health;
				}
				enemyitems[pos].GetComponentInChildren<Blood>().toBlood(enemyCards[pos].Hp);
				// 飘血特效
				enemyitems[pos].GetComponent<ParticleEffect>().bloodText(hp);
				if (Game.FIGHT_LOG) {
					UnityEngine.Debug.Log("Enemy CardSubHp hp: " + e_hp + " " + hp + " = " + enemyCards[pos].Hp);
				}
			}
		}
	}

	// 飘血，目标卡牌
	private void AttackCardSomeSubHp() {
		for (int i = 0; i < oneAttack2.Count; i++) {
			switch (oneAttack2[i].AttType) {
			case 10:
				AttackCardSubHp(oneAttack2.ElementAt(i).Defcardid, oneAttack2.ElementAt(i).AttValue, 0);
				break;
			case 43:
				AttackCardSubHp(oneAttack2.ElementAt(i).Defcardid, oneAttack2.ElementAt(i).AttValue, oneAttack2.ElementAt(i).Skillid);
				break;
			case 44:
				AttackCardNotSubHp(oneAttack2.ElementAt(i).Defcardid, 0);
				break;
			case 46:
				AttackCardNotSubHp(oneAttack2.ElementAt(i).Defcardid, oneAttack2.ElementAt(i).Skillid);
				break;
			}
			int index = oneAttack2[i].Attcardid;
			if (index == oneAttack2[i].Defcardid && playCards.Count > index && enemyCards.Count > index && playCards[index] != null && enemyCards[index] != null) {
				showFive(playCards[index], enemyCards[index]);
			}
		}
	}

	/// <summary>
	/// Only 13 changes Hp; the buff AOE types and 50 show the skill on each target, and CheckBuf
	/// handles their buffs in step 11.
	/// </summary>
	private void AttackCardAOE() {
		for (int i = 0; i < oneAttack2.Count; i++) {
			int attType = oneAttack2[i].AttType;
			switch (attType) {
			case 13:
				AttackCardSubHp(oneAttack2.ElementAt(i).Defcardid, oneAttack2.ElementAt(i).AttValue, oneAttack2.ElementAt(i).Skillid);
				break;
			case 50:
				AttackCardNotSubHp(oneAttack2.ElementAt(i).Defcardid, oneAttack2.ElementAt(i).Skillid);
				break;
			case 2:
			case 4:
			case 9:
				AttackCardNotSubHp(oneAttack2.ElementAt(i).Defcardid, oneAttack2.ElementAt(i).Skillid);
				break;
			case 3:
			case 5:
			case 8:
				AttackCardNotSubHp(oneAttack2.ElementAt(i).Defcardid, oneAttack2.ElementAt(i).Skillid);
				break;
			}
		}
	}

	/// <summary>
	/// Plays the skill on the card and shows its name through the shared FightSkill object.
	/// </summary>
	private void addSkill(GameObject obj, int skillid) {
		obj.GetComponent<ParticleEffect>().addSkill(skillid);
		// 添加飘字
		fightSkill.GetComponent<FightSkill>().Init(skillid);
	}

	// 1 PkE
	// 2 EkP
	private void showFive(Card playCard, Card enemyCard) {
		// Element cycle as coded: GOLD beats WOOD, WOOD beats LAND, LAND beats WATER, WATER beats
		// FIRE, FIRE beats GOLD. A player win gives PkE and the reverse gives EkP, each named by
		// the pair in cycle order; for example, player FIRE against enemy WATER gives EkP with
		// WATER_FIRE. Equal or unrelated elements show nothing.
		Five.AttAction aaction = Five.AttAction.NONE;
		Five.AttFive fFive = Five.AttFive.NONE;
		int pCardFive = playCard.Element;
		int eCardFive = enemyCard.Element;
		if (pCardFive == (int)Five.CardElement.GOLD && eCardFive == (int)Five.CardElement.WOOD) {
			aaction = Five.AttAction.PkE;
			fFive = Five.AttFive.GOLD_WOOD;
		} else if (pCardFive == (int)Five.CardElement.WOOD && eCardFive == (int)Five.CardElement.LAND) {
			aaction = Five.AttAction.PkE;
			fFive = Five.AttFive.WOOD_LAND;
		} else if (pCardFive == (int)Five.CardElement.LAND && eCardFive == (int)Five.CardElement.WATER) {
			aaction = Five.AttAction.PkE;
			fFive = Five.AttFive.LAND_WATER;
		} else if (pCardFive == (int)Five.CardElement.WATER && eCardFive == (int)Five.CardElement.FIRE) {
			aaction = Five.AttAction.PkE;
			fFive = Five.AttFive.WATER_FIRE;
		} else if (pCardFive == (int)Five.CardElement.FIRE && eCardFive == (int)Five.CardElement.GOLD) {
			aaction = Five.AttAction.PkE;
			fFive = Five.AttFive.FIRE_GOLD;
		} else if (pCardFive == (int)Five.CardElement.WOOD && eCardFive == (int)Five.CardElement.GOLD) {
			aaction = Five.AttAction.EkP;
			fFive = Five.AttFive.GOLD_WOOD;
		} else if (pCardFive == (int)Five.CardElement.LAND && eCardFive == (int)Five.CardElement.WOOD) {
			aaction = Five.AttAction.EkP;
			fFive = Five.AttFive.WOOD_LAND;
		} else if (pCardFive == (int)Five.CardElement.WATER && eCardFive == (int)Five.CardElement.LAND) {
			aaction = Five.AttAction.EkP;
			fFive = Five.AttFive.LAND_WATER;
		} else if (pCardFive == (int)Five.CardElement.FIRE && eCardFive == (int)Five.CardElement.WATER) {
			aaction = Five.AttAction.EkP;
			fFive = Five.AttFive.WATER_FIRE;
		} else if (pCardFive == (int)Five.CardElement.GOLD && eCardFive == (int)Five.CardElement.FIRE) {
			aaction = Five.AttAction.EkP;
			fFive = Five.AttFive.FIRE_GOLD;
		}
		if (aaction != Five.AttAction.NONE && fFive != Five.AttFive.NONE) {
			fiveObj.GetComponent<Five>().Init(aaction, fFive);
		}
	}

	/// <summary>
	/// The text goes on the acting card's row (attFlag), unlike the Hp helpers, which use the
	/// target row.
	/// </summary>
	private void AttackCardSkillText(int pos, int skillid) {
		if (attFlag) {
			if (playitems[pos] != null) {
				playitems[pos].GetComponent<ParticleEffect>().skillText(true, pos, skillid);
			}
		} else {
			if (enemyitems[pos] != null) {
				enemyitems[pos].GetComponent<ParticleEffect>().skillText(false, pos, skillid);
			}
		}
	}

	/// <summary>
	/// Returns the skill's name and effect file, in that order, from the player's skill table.
	/// </summary>
	public string[] getSkillNameEffect(int skillid) {
		string[] value = new string[2];
		SkillBin bin = Player.GetInstance().Bin_skills[skillid];
		value[0] = bin.Name;
		value[1] = bin.Specialefficacy;
		return value;
	}

	// 添加Buf
	private void addBuf(int pos, int skillid, int bufid) {
		if (Game.FIGHT_LOG) {
			UnityEngine.Debug.Log("------------------------- addBuf skillid:" + skillid + " bufid:" + bufid);
		}
		if (attbFlag) {
			if (playitems[pos] != null) {
				if (skillid >= 0) {
					playitems[pos].GetComponent<ParticleEffect>().addBuf(skillid, bufid);
				}
			}
		} else {
			if (enemyitems[pos] != null) {
				if (skillid >= 0) {
					enemyitems[pos].GetComponent<ParticleEffect>().addBuf(skillid, bufid);
				}
			}
		}
	}

	// 删除Buf
	private void delBuf(int pos, int bufid) {
		// Unlike add and cover, this has no skillid guard; any bufid is passed on.
		if (Game.FIGHT_LOG) {
			UnityEngine.Debug.Log("------------------------- deldBuf bufid:" + bufid);
		}
		if (attbFlag) {
			if (playitems[pos] != null) {
				playitems[pos].GetComponent<ParticleEffect>().delBuf(bufid);
			}
		} else {
			if (enemyitems[pos] != null) {
				enemyitems[pos].GetComponent<ParticleEffect>().delBuf(bufid);
			}
		}
	}

	// 覆盖Buf
	private void coverBuf(int pos, int skillid, int bufid) {
		if (Game.FIGHT_LOG) {
			UnityEngine.Debug.Log("------------------------- coverBuf skillid:" + skillid + " bufid:" + bufid);
		}
		if (attbFlag) {
			if (playitems[pos] != null) {
				if (skillid >= 0) {
					playitems[pos].GetComponent<ParticleEffect>().coverBuf(skillid, bufid);
				}
			}
		} else {
			if (enemyitems[pos] != null) {
				if (skillid >= 0) {
					enemyitems[pos].GetComponent<ParticleEffect>().coverBuf(skillid, bufid);
				}
			}
		}
	}

	/// <summary>
	/// addFlag chooses add or remove and typeLight chooses mark 1 or 2. The result is applied to
	/// the target slot of each subgroup entry on the attbFlag row.
	/// </summary>
	private void addTypeLight(bool addFlag, bool typeLight) {
		// true 挂载, false 移除
		if (addFlag) {
			for (int i = 0; i < oneAttack2.Count; i++) {
				// true 轻伤, false 重伤
				if (attbFlag && typeLight) {
					playitems.ElementAt(oneAttack2.ElementAt(i).Defcardid).GetComponent<ParticleEffect>().addReBuf(1);
				} else if (attbFlag && !typeLight) {
					playitems.ElementAt(oneAttack2.ElementAt(i).Defcardid).GetComponent<ParticleEffect>().addReBuf(2);
				} else if (!attbFlag && typeLight) {
					enemyitems.ElementAt(oneAttack2.ElementAt(i).Defcardid).GetComponent<ParticleEffect>().addReBuf(1);
				} else if (!attbFlag && !typeLight) {
					enemyitems.ElementAt(oneAttack2.ElementAt(i).Defcardid).GetComponent<ParticleEffect>().addReBuf(2);
				}
			}
		} else {
			for (int i = 0; i < oneAttack2.Count; i++) {
				// true 全部, false 部分
				if (attbFlag && typeLight) {
					playitems.ElementAt(oneAttack2.ElementAt(i).Defcardid).GetComponent<ParticleEffect>().delReBuf(1);
				} else if (attbFlag && !typeLight) {
					playitems.ElementAt(oneAttack2.ElementAt(i).Defcardid).GetComponent<ParticleEffect>().delReBuf(2);
				} else if (!attbFlag && typeLight) {
					enemyitems.ElementAt(oneAttack2.ElementAt(i).Defcardid).GetComponent<ParticleEffect>().delReBuf(1);
				} else if (!attbFlag && !typeLight) {
					enemyitems.ElementAt(oneAttack2.ElementAt(i).Defcardid).GetComponent<ParticleEffect>().delReBuf(2);
				}
			}
		}
	}

	/// <summary>
	/// Plays the exit of each card at 0 Hp and returns to 102 for the next subgroup. Dead cards
	/// stay in the lists until MoveLiveCards, so the scale test skips a card whose exit has already
	/// shrunk it. Cards that a pending revival entry will bring back are skipped.
	/// </summary>
	private void MoveDieCards() {
		// Set before any wait so that the wait resumes in 102.
		gameState = 102;
		int sz = -1;
		int ez = -1;
		for (int i = 0; i < playCards.Count; i++) {
			if (playCards[i].Hp <= 0) {
				if (playitems[i].transform.localScale.x > 0.95f) {
					playitems[i].GetComponent<ParticleEffect>().delAll();
					// CardRevival checks the entries still left in oneAttack, not the subgroup
					// just played.
					if (!CardRevival(i)) {
						MoveDieCardPl(i);
						sz = i;
					}
				}
			}
		}
		for (int i = 0; i < enemyCards.Count; i++) {
			if (enemyCards[i].Hp <= 0) {
				if (enemyitems[i].transform.localScale.x > 0.95f) {
					enemyitems[i].GetComponent<ParticleEffect>().delAll();
					if (!CardRevival(i)) {
						MoveDieCardEm(i);
						ez = i;
					}
				}
			}
		}

		// Waits only when the last card found dying is the row's last card; sz stays -1 when none
		// died, which also equals Count - 1 for an empty row. Example: with 3 cards, card 2 dying
		// waits 0.1 s, while only card 0 dying gives no wait from this row.
		if (sz == playCards.Count - 1 || ez == enemyCards.Count - 1) {
			setWaiting(TIME_MOVE_DIE_CARD);
		}
	}

	// 战斗牌位移动
	private void MoveLiveCards() {
		if (Game.FIGHT_LOG) {
			UnityEngine.Debug.Log("function MoveLiveCards");
		}
		int pl = -1;
		bool bpl = false;
		int i = 0;
		while (i < playCards.Count) {
			if (playCards.ElementAt(i).Hp <= 0) {
				if (Game.FIGHT_LOG) {
					UnityEngine.Debug.Log("Remove playCards , name:" + playCards.ElementAt(i).Name);
				}
				if (!bpl) {
					bpl = !bpl;
					pl = i;
				}
				pTombCards.Add(playCards.ElementAt(i));
				GameObject.Destroy(playitems.ElementAt(i));
				playitems.RemoveAt(i);
				playCards.RemoveAt(i);
			} else {
				i++;
			}
		}
		if (pl >= 0) {
			if (Game.FIGHT_LOG) {
				UnityEngine.Debug.Log("Player First Die Card Pos:" + pl);
			}
			for (i = pl; i < playCards.Count; i++) {
				// Reads the slot digit from the name set at placement: "plitem3card" gives 3.
				int oldpos = int.Parse(playitems.ElementAt(i).name.Substring(6, 1));
				playitems.ElementAt(i).name = "plitem" + i + "card";
				InitPerfab.ReParent(plitem[i], playitems[i]);
				playitems[i].transform.localPosition = new Vector3(144 * (oldpos - i), 0, 0);
				ActionMoveCardLtPl(oldpos, i);
			}
		}


		int em = -1;
		bool bem = false;
		i = 0;
		while (i < enemyCards.Count) {
			if (enemyCards.ElementAt(i).Hp <= 0) {
				if (Game.FIGHT_LOG) {
					UnityEngine.Debug.Log("Remove enemyCards, name:" + enemyCards.ElementAt(i).Name);
				}
				if (!bem) {
					bem = !bem;
					em = i;
				}
				eTombCards.Add(enemyCards.ElementAt(i));
				GameObject.Destroy(enemyitems.ElementAt(i));
				enemyitems.RemoveAt(i);
				enemyCards.RemoveAt(i);
			} else {
				i++;
			}
		}
		if (em >= 0) {
			for (i = em; i < enemyCards.Count; i++) {
				int oldpos = int.Parse(enemyitems.ElementAt(i).name.Substring(6, 1));
				enemyitems.ElementAt(i).name = "emitem" + i + "card";
				InitPerfab.ReParent(emitem[i], enemyitems[i]);
				enemyitems[i].transform.localPosition = new Vector3(144 * (oldpos - i), 0, 0);
				ActionMoveCardLtEm(oldpos, i);
			}
		}
		// 此处一定要大于等于0,将可以，不然英雄楞是不掉血。。
		if (pl >= 0 || em >= 0) {
			setWaiting(TIME_MOVE_CARD);
		}
	}

	// 破绽引导
	private void PlayerGuide() {
		if (Battle.getInstance().Mode == Battle.FightMode.Guide && roundNum == GUIDE_START_ROUND) {
			setGamePauseInner();
			ls = new List<GameObject> ();
			ls.Add(playerFace);
			ls.Add(plitem[0]);
			InitDiaFresh();
		}
	}

	/// <summary>
	/// Each dialog calls this method back by name when closed, so freshid steps 0, 1, 2. At 2 the
	/// last dialog is destroyed and the fight resumes.
	/// </summary>
	private void InitDiaFresh() {
		if (diaPrefab != null) {
			GameObject.Destroy(diaPrefab);
		}
		if (freshid == 2) {
			GameObject.Destroy(diaPrefab);
			setGameContinue();
		} else {
			GameObject prefab = Resources.Load("Perfabs/FreshGuard") as GameObject;
			diaPrefab = (GameObject)Instantiate(prefab);
			diaPrefab.transform.parent = diaPanel.transform;
			diaPrefab.transform.localPosition = new Vector3(0, 0, 0);
			diaPrefab.transform.localScale = new Vector3(1, 1, 1);
			string attMess = string.Empty;
			switch (freshid) {
				case 0:
				attMess = "英雄血量和状态，当英雄血量为零时，战斗失败";
				break;
				case 1:
				attMess = "每回合双方会各派出一张卡牌上场，卡牌优先攻击对面的卡牌，如果对面没有卡牌则攻击对手英雄";
				break;
			}
			diaPrefab.GetComponent<UpdateFreshButton>().InitFreshPageData(1, ls[freshid], null, false, attMess, freshid + 1, gameObject, "InitDiaFresh");
			freshid++;
		}
	}

	/// <summary>
	/// Shows the five-pointer help page at the first record while FreshLevel is 104. The page holds
	/// the fight until it calls setGameContinue, and FreshLevel is set to 2 so the check fails
	/// afterwards.
	/// </summary>
	private void PlayerGuide2() {
		if (Player.GetInstance().FreshLevel == 104 && roundNum == GUIDE_START_ROUND) {
			setGamePauseInner();
			GameObject guidePage = InitPerfab.Initprefab(systemDialog, "guideinfopage");
			GuideInfoPage gPage = guidePage.GetComponent<GuideInfoPage>();
			GameObject obj = this.gameObject;
			List<GuideInfoPage.guide> list = new List<GuideInfoPage.guide>();
			list.Add(new GuideInfoPage.guide(GuideInfo.Direct.Down, new Vector3(-415, 40, -2), "战斗的回合数", 3));
			list.Add(new GuideInfoPage.guide(GuideInfo.Direct.Right, new Vector3(150, 255, -2), "生命值,当正常战斗无法决出胜负时,血量比拼获胜的一方赢得战斗", 12));
			list.Add(new GuideInfoPage.guide(GuideInfo.Direct.Left, new Vector3(0, -80, -2), "按照阵容中的出场顺序出现,死亡的卡牌会消除.回合结束后,在其右侧的卡牌会自动向左靠拢", 14));
			list.Add(new GuideInfoPage.guide(GuideInfo.Direct.Left, new Vector3(200, -240, -2), "通关的副本和其它战斗可以选择跳过哦", 9));
			list.Add(new GuideInfoPage.guide(GuideInfo.Direct.Left, new Vector3(-215, -260, -2), "双方进行对战时会出现速度数值,速度高者优先攻击", 9));
			gPage.Init(obj, list);
			guidePage.GetComponent<GuideInfoPage>().setCallBack(gameObject, "setGameContinue");

			Player.GetInstance().FreshLevel = 2;
		}
	}

	/// <summary>
	/// Types 30 and 40 heal the target by AttValue. A card at 0 Hp stays in its row until
	/// MoveLiveCards at the end of the record, so this heal can lift it above 0 and keep it.
	/// </summary>
	private void AddRevival() {
		int type = oneAttack2[0].AttType;
		int value = oneAttack2[0].AttValue;
		if (type == 30 || type == 40) {
			AttackCardSubHp(oneAttack2[0].Defcardid, value, oneAttack2[0].Skillid);
			if (Game.FIGHT_LOG) {
				UnityEngine.Debug.Log("--------------------------------  ++ bumie add hp:" + value);
			}
		}
	}

	//判断是否有复活卡牌
	private bool CardRevival(int cardNum) {
		bool value = false;
		for (int i = 0; i < oneAttack.Count; i++) {
			if (oneAttack[i].Defcardid == cardNum) {
				if (att.AttPlId == Player.GetInstance().PlayerId) {
					if ((oneAttack[i].AttType == 30 && playCards.Count > cardNum && playCards[cardNum].Hp <= 0) ||
							 (oneAttack[i].AttType == 40 && enemyCards.Count > cardNum && enemyCards[cardNum].Hp <= 0)) {
						value = true;
						break;
					}
				}
				if (att.AttPlId != Player.GetInstance().PlayerId) {
					if ((oneAttack[i].AttType == 30 && enemyCards.Count > cardNum && enemyCards[cardNum].Hp <= 0) ||
							 (oneAttack[i].AttType == 40 && playCards.Count > cardNum && playCards[cardNum].Hp <= 0)) {
						value = true;
						break;
					}
				}
			}
		}
		return value;
	}

	//添加复活卡牌
	private void AddRevivalCard() {
		int pos = oneAttack2[0].Defcardid;
		if (attbFlag && pTombCards.Count > pos) {
			// player
			int num = playCards.Count;
			GameObject obj = InitPerfab.Initprefab(plitem[num], "cardf");
			obj.transform.localScale = new Vector3(1, 1, 1);
			obj.name = "plitem" + num + "card";
			Card card = pTombCards[pos];
			card.Hp = card.Health;
			playCards.Add(card);
			obj.GetComponent<InitCardf>().Init(card);
			playitems.Add(obj);
			pTombCards.RemoveAt(pos);
			if (Game.FIGHT_LOG) {
				UnityEngine.Debug.Log("----------------------------  ++ Revival player card name:" + card.Name);
			}
		} else if (!attbFlag && eTombCards.Count > pos) {
			// enemy
			int num = enemyCards.Count;
			GameObject obj = InitPerfab.Initprefab(emitem[num], "cardf");
			obj.transform.localScale = new Vector3(1, 1, 1);
			obj.name = "emitem" + num + "card";
			Card card = eTombCards[pos];
			card.Hp = card.Health;
			enemyCards.Add(card);
			obj.GetComponent<InitCardf>().Init(card);
			enemyitems.Add(obj);
			eTombCards.RemoveAt(pos);
			if (Game.FIGHT_LOG) {
				UnityEngine.Debug.Log("----------------------------  ++ Revival enemy card name:" + card.Name);
			}
		}
	}

	//卡牌复活添加技能
	private void AddRevivalCardSkill() {
		int skillid = oneAttack2[0].Skillid;
		if (attbFlag) {
			// player
			int np = playCards.Count - 1;
			if (playitems[np] != null) {
				if (skillid >= 0) {
					addSkill(playitems[np], skillid);
				}
			}
		} else {
			// enemey
			int ne = enemyCards.Count - 1;
			if (enemyitems[ne] != null) {
				if (skillid >= 0) {
					addSkill(enemyitems[ne], skillid);
				}
			}
		}
	}

	/// <summary>
	/// Plays the skill, then clears the card's effects through ParticleEffect.clean; a negative
	/// skillid does neither.
	/// </summary>
	private void AddClean(int pos, int skillid) {
		if (attbFlag) {
			// player
			if (playitems[pos] != null && skillid >= 0) {
				addSkill(playitems[pos], skillid);
				playitems[pos].GetComponent<ParticleEffect>().clean();
			}
		} else {
			// enemey
			if (enemyitems[pos] != null && skillid >= 0) {
				addSkill(enemyitems[pos], skillid);
				enemyitems[pos].GetComponent<ParticleEffect>().clean();
			}
		}
	}

	/// <summary>
	/// The prize buttons stay disabled while the dialog or request is open. The warning appears
	/// only when free bag space has dropped from above 3 to 3 or less since LastPackNum was stored.
	/// </summary>
	void Restart() {
		fightPrize.GetComponent<FightPrize>().enableBut(false);
		int packNum = Package.GetInstance().getPackageNumLast();
		if (Battle.getInstance().LastPackNum > 3 && packNum <= 3) {
			Dialog.ShowConfirmDialog("消息提示", "您的背包快满了,继续战斗可能无法获得战利品!", gameObject, "RestartYes", gameObject, "RestartNot", systemDialog);
		} else {
			RestartNow();
		}
	}

	/// <summary>
	/// Zeroes LastPackNum, so the check in Restart is false while it stays 0.
	/// </summary>
	void RestartYes() {
		Battle.getInstance().LastPackNum = 0;
		RestartNow();
	}

	void RestartNot() {
		fightPrize.GetComponent<FightPrize>().enableBut(true);
	}

	/// <summary>
	/// FuBen replays the same NPC, or the next one when NpcNum is above 5 and the last fight was
	/// won (6 becomes 7). ChuangZhen uses the current matrix NPC when the area is the current
	/// matrix, otherwise the recorded one. Other modes send no request.
	/// </summary>
	void RestartNow() {
		if (Battle.getInstance().Mode == Battle.FightMode.FuBen) {
			int npc = Battle.getInstance().NpcNum;
			if (npc > 5 && Battle.getInstance().bResult.result) {
				npc++;
			}
			StartCoroutine(ReGetFightRequest(Battle.getInstance().Mode, Battle.getInstance().AreaNum, Battle.getInstance().SceneNum,npc));
		} else if (Battle.getInstance().Mode == Battle.FightMode.ChuangZhen) {
			int npc = 0;
			if (Battle.getInstance().AreaNum == MatrixData.getInstance().matrixNum) {
				npc = MatrixData.getInstance().npcNum;
			} else {
				npc = MatrixData.getInstance().getRecordNpc(Battle.getInstance().AreaNum);
			}
			StartCoroutine(ReGetFightRequest(Battle.FightMode.ChuangZhen, Battle.getInstance().AreaNum, Battle.getInstance().SceneNum, npc));
		}
	}

	/// <summary>
	/// Posts the area, scene and NPC ids to the mode's URL and parses the shared response text. The
	/// buttons are re-enabled either way. Code e = 0 rebuilds the fight from the response: old
	/// cards are cleared, Battle, scenes and the HP comparison are reset, InitUI sets state 0 and
	/// InitComp replays the intro. Any other code shows its message.
	/// </summary>
	IEnumerator ReGetFightRequest(Battle.FightMode mode, int areaId, int sceneId, int npcId) {
		 if (Game.FIGHT_LOG) {
			UnityEngine.Debug.Log("------------------------------------- ReGetFightRequest areaId:" + areaId + " sceneId:" + sceneId + " npcId:" + npcId);
		}
		Dictionary<string, string> dic = new Dictionary<string, string>();
		dic.Add("a", "" + areaId);
		dic.Add("s", "" + sceneId);
		dic.Add("n", "" + npcId);
		string url = string.Empty;
		if (mode == Battle.FightMode.FuBen) {
			url = URL.URL_CHECKPOINT_RESULT1;
		} else if (mode == Battle.FightMode.ChuangZhen) {
			url = URL.URL_MATRIX_BATT1;
		}
		yield return StartCoroutine(HttpRequest.POST(url, dic));
		JSONNode root = JSONNode.Parse(HttpRespone.respone.text);
		RestartNot();

		JSONNode body = root["body"]["e"];
		int rNum = body.AsInt;
		if (rNum == 0) {
			if (Battle.getInstance().Mode == Battle.FightMode.FuBen) {
				Battle.getInstance().NpcNum = npcId;
			}
			clearData();
			Battle.getInstance().resetFight(root, mode);
			prizeLevel.GetComponent<FightLevel>().resetScene();
			fightPrize.GetComponent<FightPrize>().resetScene();
			HpCompReset();
			InitUI();
			InitComp();
		} else {
			resolveWrongM(rNum);
		}
	}

	/// <summary>
	/// Same reset as a restart, but the stored fight is replayed through Battle.setPlayBack instead
	/// of being requested from the server.
	/// </summary>
	public void FightPlayBack() {
		clearData();
		Battle.getInstance().setPlayBack();
		prizeLevel.GetComponent<FightLevel>().resetScene();
		fightPrize.GetComponent<FightPrize>().resetScene();
		HpCompReset();
		InitUI();
		InitComp();
	}

	/// <summary>
	/// Destroys every card object, empties all card and tomb lists, re-enables slot touch and
	/// clears Battle's data, so ReadBattle deals from deck index 0 again.
	/// </summary>
	private void clearData() {
		ecardobjs.Clear();
		for (int i = 0; i < playitems.Count; i++) {
			GameObject.Destroy(playitems[i]);
		}
		playitems.Clear();
		for (int i = 0; i < enemyitems.Count; i++) {
			GameObject.Destroy(enemyitems[i]);
		}
		enemyitems.Clear();
		playCards.Clear();
		enemyCards.Clear();
		pTombCards.Clear();
		eTombCards.Clear();
		setCardTouchEnable(true);
		Battle.getInstance().clearData();
	}

	//处理错误消息
	private string resolveWrongM(int r) {
		string mess = WrongMess.Mess(WrongMess.URL.URL_BATTLE_ALL, r);
		if (r == 1) {
			Dialog.ShowContinueDialog(mess, gameObject, systemDialog, true);
		} else {
			Dialog.ShowContinueDialog(mess, gameObject, systemDialog);
		}
		return mess;
	}

	/// <summary>
	/// Hides the round and skill text, clears card effects, closes an open enlarged card and blocks
	/// slot touch. ShowAnim returns to the menu; other modes show the prize panel.
	/// </summary>
	void prize() {
		// 隐藏回合数和技能飘字
		roundShow.SetActive(false);
		fightSkill.SetActive(false);
		// 移除动画文字
		for (int i = 0,sz = playitems.Count; i < sz; i++) {
			playitems[i].GetComponent<ParticleEffect>().delAll();
		}
		for (int i = 0,sz = enemyitems.Count; i < sz; i++) {
			enemyitems[i].GetComponent<ParticleEffect>().delAll();
		}
		if (gamePause) {
			GameObject.Destroy(largeCard);
		}
		setCardTouchEnable(false);
		if (Battle.getInstance().Mode == Battle.FightMode.ShowAnim) {
			showAnimOver();
		} else {
			fightPrize.GetComponent<FightPrize>().showPrize();
		}
	}

	/// <summary>
	/// Loads the loading scene with the menu as its target.
	/// </summary>
	void showAnimOver() {
		Battle.getInstance().clearData();
		GlobeScene.LoadName = GlobeScene.Menu;
		Application.LoadLevel(GlobeScene.Loading);
	}

	/// <summary>
	/// Toggles the colliders on all ten slot anchors, which gates touch on the cards.
	/// </summary>
	public void setCardTouchEnable(bool flag) {
		for (int i = 0; i < plitem.Length; i++) {
			plitem[i].GetComponent<BoxCollider>().enabled = flag;
		}
		for (int i = 0; i < emitem.Length; i++) {
			emitem[i].GetComponent<BoxCollider>().enabled = flag;
		}
	}

	// 可跳必跳,能跳不跳
	public void JumpFight() {
		// In the Windows editor with FIGHT_JUMP set, skipping is always allowed. In FuBen and
		// Guide fights a skip is refused while IsClean is false: jumpFightPic fades in over 0.33
		// s, holds for 1.33 s and fades out over 0.33 s through ActionJumpFight. Other modes skip
		// at once.
		if (FIGHT_JUMP && Application.platform == RuntimePlatform.WindowsEditor) {
			jumpFight = true;
		} else if (Battle.getInstance().Mode == Battle.FightMode.FuBen || Battle.getInstance().Mode == Battle.FightMode.Guide) {
			if (!Battle.getInstance().IsClean) {
				TweenAlpha.Begin(jumpFightPic, TIME_JUMP_FIGHT / 6, 1.0f).onFinished = this.ActionJumpFight;
				jumpFightStep = 1;
			} else {
				jumpFight = true;
			}
		} else {
			jumpFight = true;
		}
	}

	/// <summary>
	/// Tween finish callback. Each call starts the next phase of jumpFightPic, and of wrongMess
	/// while wrongMessStep is running, until the step returns to 0.
	/// </summary>
	void ActionJumpFight(UITweener uiTween) {
		if (jumpFightStep == 1) {
			TweenAlpha.Begin(jumpFightPic, TIME_JUMP_FIGHT * 2 / 3, 1.0f).onFinished = this.ActionJumpFight;
			jumpFightStep = 2;
		} else if (jumpFightStep == 2) {
			TweenAlpha.Begin(jumpFightPic, TIME_JUMP_FIGHT / 6, 0).onFinished = this.ActionJumpFight;
			jumpFightStep = 0;
		}
		if (wrongMessStep == 1) {
			TweenAlpha.Begin(wrongMess, TIME_JUMP_FIGHT * 2 / 3, 1.0f).onFinished = this.ActionJumpFight;
			wrongMessStep = 2;
		} else if (wrongMessStep == 2) {
			TweenAlpha.Begin(wrongMess, TIME_JUMP_FIGHT / 6, 0).onFinished = this.ActionJumpFight;
			wrongMessStep = 0;
		}
	}

	void JumpFightTest() {
		if (FIGHT_JUMP) {
			if (Battle.getInstance().Mode == Battle.FightMode.FuBen || Battle.getInstance().Mode == Battle.FightMode.Guide) {
				if (!Battle.getInstance().IsClean) {
					// Input.acceleration is measured in g, so a shake above 1.6 g skips the fight.
					// This needs FIGHT_JUMP set, a FuBen or Guide fight, and IsClean false.
					if (Input.acceleration.magnitude > 1.6f) {
						jumpFight = true;
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns the live list itself, so any change the caller makes affects the fight.
	/// </summary>
	public List<Card> getPlayCards() {
		return playCards;
	}

	public List<Card> getEnemyCards() {
		return enemyCards;
	}

	/// <summary>
	/// Pauses the fight for an enlarged card view. The card is kept so prize and HpFight can
	/// destroy it if the fight ends while paused.
	/// </summary>
	public void setGamePause(GameObject card) {
		largeCard = card;
		gamePause = true;
	}

	public bool getGamePause() {
		return gamePause;
	}

	/// <summary>
	/// Pauses without a card, for the guide pages.
	/// </summary>
	private void setGamePauseInner() {
		gamePause = true;
	}

	public void setGameContinue() {
		gamePause = false;
	}

	// 退场
	void ActionAlphaOut() {
		// Step 1 fades the acting card to 0.2 alpha; step 2 brings it back to 1.
		TweenAlpha tl = UITweener.Begin<TweenAlpha>(cardobj, TIME_ACTION_FADE);
		tl.from = 1;
		tl.to = 0.2f;
	}

	// 入场
	void ActionAlphaIn() {
		TweenAlpha tl = UITweener.Begin<TweenAlpha>(cardobj, TIME_ACTION_FADE);
		tl.from = 0.2f;
		tl.to = 1;
	}

	// 上移卡牌
	void ActionMoveUp() {
		// Step 3 raises the acting card 15 units when it is on the player row (attFlag) and lowers
		// it 15 otherwise; step 5 returns it to 0.
		int a = int.Parse(cardobj.name.Substring(6, 1));
		TweenPosition.Begin(cardobj, TIME_ACTION_UPDW, new Vector3(0, 15, 0));
	}

	// 下移卡牌
	void ActionMoveDw() {
		int a = int.Parse(cardobj.name.Substring(6, 1));
		TweenPosition.Begin(cardobj, TIME_ACTION_UPDW, new Vector3(0, -15, 0));
	}

	// 回归卡牌
	void ActionMoveCe() {
		TweenPosition.Begin(cardobj, TIME_ACTION_UPDW, new Vector3(0, 0, 0));
	}

	// 放大卡牌
	void ActionLarge() {
		// Steps 9 and 10 scale the acting card to 1.25 and back to 1.
		TweenScale.Begin(cardobj, TIME_ACTION_LGSM, new Vector3(1.25f, 1.25f, 1f));
	}

	// 缩小卡牌
	void ActionSmall() {
		TweenScale.Begin(cardobj, TIME_ACTION_LGSM, new Vector3(1f, 1f, 1f));
	}

	// 左移AOE
	void ActionMoveLt() {
		// Step 6 shoves every target 10 units left over 0.03 s, and step 7 moves it back.
		for (int i = 0; i < ecardobjs.Count; i++) {
			TweenPosition tp = UITweener.Begin<TweenPosition>(ecardobjs[i], TIME_ACTION_LTRT);
			tp.method = UITweener.Method.EaseInOut;
			tp.from = new Vector3(0, 0, 0);
			tp.to = new Vector3(-10, 0, 0);
		}
	}

	// 右移AOE
	void ActionMoveRt() {
		for (int i = 0; i < ecardobjs.Count; i++) {
			TweenPosition tp = UITweener.Begin<TweenPosition>(ecardobjs[i], TIME_ACTION_LTRT);
			tp.method = UITweener.Method.EaseInOut;
			tp.from = new Vector3(-10, 0, 0);
			tp.to = new Vector3(0, 0, 0);
		}
	}

	// 放牌
	private void MovePutCardPl(int num) {
		// Flies the new card in over 0.1 s while fading it in and growing it from scale 0. The
		// start offset subtracts the slot's local position, so on an unscaled slot the card starts
		// at (-350, -120) in the slots' parent space. The enemy version starts at (350, 120).
		TweenPosition tp = UITweener.Begin<TweenPosition>(playitems[num], TIME_PUT_CARD);
		tp.method = UITweener.Method.EaseInOut;
		tp.from = new Vector3(-350, -120, 0) - plitem[num].transform.localPosition;
		tp.to = new Vector3(0, 0, 0);
		TweenAlpha T1 = UITweener.Begin<TweenAlpha>(playitems[num], TIME_PUT_CARD);
		T1.from = 0;
		T1.to = 1;
		TweenScale T2 = UITweener.Begin<TweenScale>(playitems[num], TIME_PUT_CARD);
		T2.from = new Vector3(0, 0, 1);
		T2.to = new Vector3(1, 1, 1);
	}

	// 放牌
	private void MovePutCardEm(int num) {
		TweenPosition tp = UITweener.Begin<TweenPosition>(enemyitems[num], TIME_PUT_CARD);
		tp.method = UITweener.Method.EaseInOut;
		tp.from = new Vector3(350, 120, 0) - emitem[num].transform.localPosition;
		tp.to = new Vector3(0, 0, 0);
		TweenAlpha T1 = UITweener.Begin<TweenAlpha>(enemyitems[num], TIME_PUT_CARD);
		T1.from = 0;
		T1.to = 1;
		TweenScale T2 = UITweener.Begin<TweenScale>(enemyitems[num], TIME_PUT_CARD);
		T2.from = new Vector3(0, 0, 1);
		T2.to = new Vector3(1, 1, 1);
	}

	// 带死牌移动
	private void MoveDieCardPl(int num) {
		// Flies the dead card toward (300, -130) in the slots' parent space while fading it and
		// shrinking it to scale 0. MoveDieCards' scale test then sees it as already leaving.
		TweenPosition tp = UITweener.Begin<TweenPosition>(playitems[num], TIME_MOVE_DIE_CARD);
		tp.method = UITweener.Method.EaseInOut;
		tp.from = new Vector3(0, 0, 0);
		tp.to = new Vector3(300, -130, -50) - plitem[num].transform.localPosition;
		TweenAlpha T1 = UITweener.Begin<TweenAlpha>(playitems[num], TIME_MOVE_DIE_CARD);
		T1.from = 1;
		T1.to = 0;
		TweenScale.Begin(playitems[num], TIME_MOVE_DIE_CARD, new Vector3(0, 0, 0));
	}

	// 带死牌移动
	private void MoveDieCardEm(int num) {
		TweenPosition tp = UITweener.Begin<TweenPosition>(enemyitems[num], TIME_MOVE_DIE_CARD);
		tp.method = UITweener.Method.EaseInOut;
		tp.from = new Vector3(0, 0, 0);
		tp.to = new Vector3(-390, 60, -80) - emitem[num].transform.localPosition;
		TweenAlpha T1 = UITweener.Begin<TweenAlpha>(enemyitems[num], TIME_MOVE_DIE_CARD);
		T1.from = 1;
		T1.to = 0;
		TweenScale.Begin(enemyitems[num], TIME_MOVE_DIE_CARD, new Vector3(0, 0, 0));
	}

	// 左移卡牌
	private void ActionMoveCardLtPl(int startPos, int endPos) {
		// startPos = 1:4 --> endPos = 0:3
		TweenPosition.Begin(playitems[endPos], TIME_MOVE_CARD, new Vector3(0, 0, 0));
	}

	// 左移卡牌
	private void ActionMoveCardLtEm(int startPos, int endPos) {
		// startPos = 1:4 --> endPos = 0:3
		TweenPosition.Begin(enemyitems[endPos], TIME_MOVE_CARD, new Vector3(0, 0, 0));
	}

	/// <summary>
	/// Sets from and to angles in degrees for a rotation tween of the given length.
	/// </summary>
	private void ActionRotate(GameObject obj, float time, float fromX, float fromY, float fromZ, float toX, float toY, float toZ) {
		TweenRotation tr = UITweener.Begin<TweenRotation>(obj, time);
		tr.from = new Vector3(fromX, fromY, fromZ);
		tr.to = new Vector3(toX, toY, toZ);
	}

	// altas 类型管理，异步实现
	private void InitTexture() {
		// Marks which of the three card-body atlases the two decks use, by (Resource - 1) /
		// ITools.cardNumPerAltas, and loads each marked one. With 50 cards per atlas, Resource 51
		// maps to atlas 1, named cardbody_b. Each Resource must map into 0..2.
		bool[] subAtlas = new bool[3];
		foreach (Card card in Player.GetInstance().attCards) {
			int atlasNum = (card.Resource - 1) / ITools.cardNumPerAltas;
			subAtlas[atlasNum] = true;
		}
		foreach (Card card in Enemy.GetInstance().attCards) {
			int atlasNum = (card.Resource - 1) / ITools.cardNumPerAltas;
			subAtlas[atlasNum] = true;
		}
		for (int i = 0; i < 3; i++) {
			if (subAtlas[i]) {
				StartCoroutine(InitTexture(i));
			}
		}
	}

	/// <summary>
	/// Resources.Load is synchronous, so the atlas is loaded before the yield; the coroutine only
	/// ends a frame later.
	/// </summary>
	private IEnumerator InitTexture(int subNum) {
		UIAtlas atlas1 = Resources.Load("Atlas/card/cardbody/cardbody_" + (char)('a' + subNum), typeof(UIAtlas)) as UIAtlas;
		yield return atlas1;
	}

	/// <summary>
	/// PaiWei, ChuangZhen and ShowAnim use background 2, and FuBen above area 3 uses background 3.
	/// PVE modes show the enemy as a body picture instead of a head with VIP level, and ShowAnim
	/// also hides speeds and the skip button.
	/// </summary>
	private void InitMode() {
		if (Battle.getInstance().Mode == Battle.FightMode.PaiWei || Battle.getInstance().Mode == Battle.FightMode.ChuangZhen
			|| Battle.getInstance().Mode == Battle.FightMode.ShowAnim) {
			UIAtlas fbg = Resources.Load("Atlas/gamebg/gamebg2", typeof(UIAtlas)) as UIAtlas;
			fightBgPic.GetComponent<UISprite>().atlas = fbg;
			fightBgPic.GetComponent<UISprite>().spriteName = "game_bg_2";
		} else if (Battle.getInstance().Mode == Battle.FightMode.FuBen && Battle.getInstance().AreaNum > 3) {
			UIAtlas fbg = Resources.Load("Atlas/gamebg/gamebg3", typeof(UIAtlas)) as UIAtlas;
			fightBgPic.GetComponent<UISprite>().atlas = fbg;
			fightBgPic.GetComponent<UISprite>().spriteName = "game_bg_3";
		}

		if (Battle.getInstance().Mode == Battle.FightMode.FuBen || Battle.getInstance().Mode == Battle.FightMode.ChuangZhen
			|| Battle.getInstance().Mode == Battle.FightMode.ShowAnim || Battle.getInstance().Mode == Battle.FightMode.Guide) {
			enemyFace.SetActive(false);
			enemyVip.SetActive(false);
			copyPic.GetComponent<UISprite>().spriteName = "c_lbody_" + Enemy.GetInstance().Face;
			copyPicAll.SetActive(true);
		} else {
			enemyFace.GetComponent<UISprite>().spriteName = "head" + Enemy.GetInstance().Face;
		}
		if (Battle.getInstance().Mode == Battle.FightMode.ShowAnim) {
			playerSpeedAll.SetActive(false);
			enemySpeedAll.SetActive(false);
			jumpFightBut.SetActive(false);
		}
	}

	private void RoundNumOld() {
	}

	/// <summary>
	/// The shown round is updated on odd counts only: roundNum 1, 3, 5 show 1, 2, 3. The marker
	/// turns 0→180 degrees on the player's turn and 180→360 on the enemy's, so it flips each turn.
	/// </summary>
	private void RoundNum() {
		roundNum++;
		if (roundNum % 2 == 1) {
			fightRoundNum.GetComponent<NumberPic>().resetNum((roundNum - 1) / 2 + 1);
		}
		if (att.AttPlId == Player.GetInstance().PlayerId) {
			ActionRotate(fightRoundBg, TIME_ROUND_ROT, 0, 0, 0, 0, 0, 180);
		} else {
			ActionRotate(fightRoundBg, TIME_ROUND_ROT, 0, 0, 180, 0, 0, 360);
		}
	}

	/// <summary>
	/// Resets the flags and shared statics that stop Update and sets gameState 0 so Update starts
	/// over. It fills names, Hp and levels and sets the player hero's max Hp from
	/// ITools.getHeroHealth. It runs on scene start and on each restart or playback.
	/// </summary>
	private void InitUI() {
		gameState = 0;
		compStep = 0;
		compBgTime = 0;
		gameOver = false;
		gamePause = false;
		jumpFight = false;
		waiting = false;
		Player.GetInstance().HealthAdd = ITools.getHeroHealth();
		Player.GetInstance().Hp = Player.GetInstance().HealthAdd;
		playerName.GetComponent<UILabel>().text = Player.GetInstance().Name;
		playerHp.GetComponent<UILabel>().text = "" + Player.GetInstance().HealthAdd;
		playerHpTotal.GetComponent<UILabel>().text = "" + Player.GetInstance().HealthAdd;
		playerLevel.GetComponent<UILabel>().text = "" + Player.GetInstance().Level;
		playerFace.GetComponent<UISprite>().spriteName = "head" + Player.GetInstance().Face;
		enemyName.GetComponent<UILabel>().text = Enemy.GetInstance().Name;
		enemyHp.GetComponent<UILabel>().text = "" + Enemy.GetInstance().Health;
		enemyHpTotal.GetComponent<UILabel>().text = "" + Enemy.GetInstance().Health;
		enemyLevel.GetComponent<UILabel>().text = "" + Enemy.GetInstance().Level;
		if (Battle.getInstance().Mode == Battle.FightMode.FuBen || Battle.getInstance().Mode == Battle.FightMode.ChuangZhen
			|| Battle.getInstance().Mode == Battle.FightMode.ShowAnim || Battle.getInstance().Mode == Battle.FightMode.Guide) {
			copyPic.GetComponent<UISprite>().spriteName = "c_lbody_" + Enemy.GetInstance().Face;
		}
		playerBlood.GetComponent<Blood>().setTotalBlood(Player.GetInstance().HealthAdd, TIME_BLOOD_PLAY);
		enemyBlood.GetComponent<Blood>().setTotalBlood(Enemy.GetInstance().Health, TIME_BLOOD_PLAY);
		playerVip.GetComponent<NumberPic>().setNum(Player.GetInstance().Vip_level);
		enemyVip.GetComponent<NumberPic>().setNum(Enemy.GetInstance().Vip);
		fightRoundNum.GetComponent<NumberPic>().resetNum(0);
		roundNum = 0;
	}

	// 对战信息需要动画入场。。。
	private void InitComp() {
		// Hides the slots, sets both speeds and slides the info panels in from off-screen. Only
		// the player tween carries the callback, so the intro advances once per step. ShowAnim
		// skips the intro.
		if (Battle.getInstance().Mode != Battle.FightMode.ShowAnim) {
			InitPos(false);
			InitSpeed();
			TweenPos(playerInfo, TIME_COMP_S1, new Vector3(60f, 150f, 0), true);
			TweenPos(enemyInfo, TIME_COMP_S1, new Vector3(-60f, -150f, 0), false);
		}
	}

	/// <summary>
	/// true puts slots, panels and the first-move badge in their battle places; false hides them
	/// and parks the panels 800 units off each side.
	/// </summary>
	private void InitPos(bool flag) {
		fightRound.SetActive(flag);
		for (int i = 0; i < 5; i++) {
			plitem[i].SetActive(flag);
		}
		for (int i = 0; i < 5; i++) {
			emitem[i].SetActive(flag);
		}
		if (flag) {
			playerInfo.transform.localPosition = Vector3.zero;
			enemyInfo.transform.localPosition = Vector3.zero;
			if (getFirst()) {
				playerFirst.SetActive(true);
			} else {
				enemyFirst.SetActive(true);
			}
		} else {
			playerFirst.SetActive(false);
			enemyFirst.SetActive(false);
			playerInfo.transform.localPosition = new Vector3(800, 150, 0);
			enemyInfo.transform.localPosition = new Vector3(-800, -150, 0);
		}
	}

	private void InitSpeed() {
		// Speed is 95 + 5 per level + EquipVec; for example, level 10 with EquipVec 20 gives 165.
		// The enemy's speed is computed only in PaiWei and shows 0 elsewhere.
		playerSpeed.GetComponent<NumberPic>().resetNum(95 + Player.GetInstance().Level * 5 + Player.GetInstance().EquipVec);
		int spe = 0;
		if (Battle.getInstance().Mode == Battle.FightMode.PaiWei) {
			spe = 95 + Enemy.GetInstance().Level * 5 + Enemy.GetInstance().EquipVec;
		}
		enemySpeed.GetComponent<NumberPic>().resetNum(spe);
	}

	/// <summary>
	/// Once the intro callbacks reach compStep 4, reveals one player and one enemy slot every 0.04
	/// s. compStep 5 shows plitem[4] and emitem[0], up to 9, which shows plitem[0] and emitem[4],
	/// so the rows fill from opposite ends. At 9 everything is shown and the state moves to 100.
	/// </summary>
	private void StepBg() {
		if (compStep >= 4) {
			compBgTime += Time.deltaTime;
			if (compBgTime > TIME_COMP_BG / 5) {
				compStep++;
				compBgTime -= TIME_COMP_BG / 5;
				plitem[9 - compStep].SetActive(true);
				emitem[compStep - 5].SetActive(true);
				if (compStep == 9) {
					InitPos(true);
					gameState = 100;
					setWaiting(TIME_COMP_SW);
				}
			}
		}
	}

	/// <summary>
	/// The player goes first when its speed is at least the enemy's, so ties go to the player;
	/// outside PaiWei the enemy's speed is 0.
	/// </summary>
	private bool getFirst() {
		int spe1 = 95 + Player.GetInstance().Level * 5 + Player.GetInstance().EquipVec;
		int spe2 = 0;
		if (Battle.getInstance().Mode == Battle.FightMode.PaiWei) {
			spe2 = 95 + Enemy.GetInstance().Level * 5 + Enemy.GetInstance().EquipVec;
		}
		if (spe1 >= spe2) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Only tweens made with callbackFlag advance compStep through TweenCallback, so each step must
	/// set the flag on exactly one tween. TweenSca and TweenFad follow the same rule.
	/// </summary>
	private void TweenPos(GameObject obj, float t, Vector3 vec, bool callbackFlag) {
		TweenPosition tp = TweenPosition.Begin(obj, t, vec);
		if (callbackFlag) {
			tp.onFinished = this.TweenCallback;
		}
	}

	private void TweenSca(GameObject obj, float t, Vector3 v1, Vector3 v2, bool callbackFlag) {
		TweenScale ts = UITweener.Begin<TweenScale>(obj, t);
		ts.from = v1;
		ts.to = v2;
		if (callbackFlag) {
			ts.onFinished = this.TweenCallback;
		}
	}

	private void TweenFad(GameObject obj, float t, float alpha1, float alpha2, bool callbackFlag) {
		TweenAlpha ta = UITweener.Begin<TweenAlpha>(obj, t);
		ta.from = alpha1;
		ta.to = alpha2;
		if (callbackFlag) {
			ta.onFinished = this.TweenCallback;
		}
	}

	/// <summary>
	/// Advances the intro (1-4) and the HP comparison (10-13) one step per call. Steps 5-9 belong
	/// to StepBg, so the comparison cases rely on compStep being 9 when HpFight starts. On a skip,
	/// compStep is forced to 4 and incremented to 5, which matches no case, and the cleared wait
	/// lets Update reach its skip branch.
	/// </summary>
	private void TweenCallback(UITweener uiTween) {
		if (jumpFight) {
			TickTimeInit();
			compStep = 4;
		}
		switch (++compStep) {
		case 1:
			vsPic.SetActive(true);
			TweenSca(vsPic, TIME_COMP_S2, new Vector3(3f, 3f, 3f), new Vector3(1f, 1f, 1f), true);
			TweenFad(vsPic, TIME_COMP_S2, 0f, 1f, false);
			break;
		case 2:
			if (getFirst()) {
				playerFirst.SetActive(true);
				TweenSca(playerFirst, TIME_COMP_S3, new Vector3(3f, 3f, 3f), new Vector3(1f, 1f, 1f), true);
				TweenFad(playerFirst, TIME_COMP_S3, 0f, 1f, false);
			} else {
				enemyFirst.SetActive(true);
				TweenSca(enemyFirst, TIME_COMP_S3, new Vector3(3f, 3f, 3f), new Vector3(1f, 1f, 1f), true);
				TweenFad(enemyFirst, TIME_COMP_S3, 0f, 1f, false);
			}
			break;
		case 3:
			TweenPos(playerInfo, TIME_COMP_S4, new Vector3(0f, 0f, 0f), true);
			TweenPos(enemyInfo, TIME_COMP_S4, new Vector3(0f, 0f, 0f), false);
			TweenFad(vsPic, TIME_COMP_S4 / 2, 1f, 0f, false);
			break;
		case 4:
			vsPic.SetActive(false);
			break;
		case 10:
			// Start and end scale are the same, so this only holds the picture for TIME_COMP_S6
			// before the next step.
			TweenSca(hpCompPic, TIME_COMP_S6, new Vector3(0.8f, 0.8f, 1), new Vector3(0.8f, 0.8f, 1), true);
			break;
		case 11:
			hpCompPic.SetActive(false);
			CardPos(true);
			break;
		case 12:
			HpCompHeadMove(true);
			break;
		case 13:
			HpCompHpSub();
			break;
		}
	}

	/// <summary>
	/// At HP_FIGHT_ROUND records, starts the HP comparison and moves to 150 behind a 2.5 s wait, so
	/// the prize shows after the comparison.
	/// </summary>
	private void HpFight() {
		if (roundNum == HP_FIGHT_ROUND) {
			hpCompFlag = true;
			gameState = 150;
			setWaiting(TIME_COMP_HP);
			if (gamePause) {
			   GameObject.Destroy(largeCard);
			}
			hpCompPic.SetActive(true);
			TweenSca(hpCompPic, TIME_COMP_S5, new Vector3(3f, 3f, 1), new Vector3(0.8f, 0.8f, 1), true);
			TweenFad(hpCompPic, TIME_COMP_S5, 0.5f, 1f, false);
		}
	}

	/// <summary>
	/// Swaps the battle UI for the comparison UI and lays out copies of each side's live cards.
	/// Player copies go from x = -200 to i*150 and enemy copies from 700 to -i*150. Only the first
	/// tween created carries the callback; false destroys the copies.
	/// </summary>
	private void CardPos(bool flag) {
		hpCompUi.SetActive(flag);
		gameUi.SetActive(!flag);
		cardAll.SetActive(!flag);
		if (flag) {
			bool fflag = true;
			for (int i = 0; i < playCards.Count; i++) {
				GameObject obj = InitPerfab.Initprefab(lastCardPpos, "cardf");
				obj.GetComponent<InitCardf>().Init(playCards[i]);
				obj.transform.localPosition = new Vector3(-200, 0, 0);
				lastPlayerCard.Add(obj);
				TweenPos(obj, TIME_COMP_S7, new Vector3(i * 150, 0, 0), fflag);
				if (fflag) {
					fflag = false;
				}
			}
			for (int i = 0; i < enemyCards.Count; i++) {
				GameObject obj = InitPerfab.Initprefab(lastCardEpos, "cardf");
				obj.GetComponent<InitCardf>().Init(enemyCards[i]);
				obj.transform.localPosition = new Vector3(700, 0, 0);
				lastEnemyCard.Add(obj);
				TweenPos(obj, TIME_COMP_S7, new Vector3(-i * 150, 0, 0), fflag);
				if (fflag) {
					fflag = false;
				}
			}
		} else {
			foreach (GameObject obj in lastPlayerCard) {
				GameObject.Destroy(obj);
			}
			foreach (GameObject obj in lastEnemyCard) {
				GameObject.Destroy(obj);
			}
			lastPlayerCard.Clear();
			lastEnemyCard.Clear();
		}
	}

	/// <summary>
	/// FuBen and ChuangZhen show the enemy as a body picture, other modes as a head. Both heads
	/// slide 200 units inward, and only the player tween carries the callback.
	/// </summary>
	private void HpCompHeadMove(bool flag) {
		hpSlidePall.SetActive(flag);
		hpSlideEall.SetActive(flag);
		if (flag) {
			hpCompPhead.SetActive(flag);
			hpCompPhead.transform.localPosition = new Vector3(-500, 0, 0);
			TweenPos(hpCompPhead, TIME_COMP_S8, new Vector3(-300, 0, 0), true);
			if (Battle.getInstance().Mode == Battle.FightMode.FuBen || Battle.getInstance().Mode == Battle.FightMode.ChuangZhen) {
				hpCompEheadCp.GetComponent<UISprite>().spriteName = "c_lbody_" + Enemy.GetInstance().Face;
				hpCompEheadCpAll.SetActive(flag);
				hpCompEheadCpAll.transform.localPosition = new Vector3(500, 0, 0);
				TweenPos(hpCompEheadCpAll, TIME_COMP_S8, new Vector3(300, 0, 0), false);
			} else {
				hpCompEhead.SetActive(flag);
				hpCompEhead.GetComponent<UISprite>().spriteName = "head" + Enemy.GetInstance().Face;
				hpCompEhead.transform.localPosition = new Vector3(500, 0, 0);
				TweenPos(hpCompEhead, TIME_COMP_S8, new Vector3(300, 0, 0), false);
			}
		} else {
			hpCompPhead.SetActive(flag);
			hpCompEheadCpAll.SetActive(flag);
			hpCompEhead.SetActive(flag);
		}
	}

	/// <summary>
	/// Totals hero Hp plus live card Hp per side, sets each bar to its total and drains both by the
	/// smaller total. The larger bar's duration is scaled by the ratio so both drain at the same
	/// rate. Example: player 600 and enemy 400 give 2.25 s for the player and 1.5 s for the enemy,
	/// and both lose 400. A tie takes the second branch.
	/// </summary>
	private void HpCompHpSub() {
		hpPlayerLast = Player.GetInstance().Hp;
		foreach (Card card in playCards) {
			hpPlayerLast += card.Hp;
		}

		hpEnemyLast = Enemy.GetInstance().Hp;
		foreach (Card card in enemyCards) {
			hpEnemyLast += card.Hp;
		}

		if (hpPlayerLast > hpEnemyLast) {
			hpSlidePpic.GetComponent<Blood>().setTotalBlood(hpPlayerLast, TIME_COMP_S9 * hpPlayerLast / hpEnemyLast);
			hpSlideEpic.GetComponent<Blood>().setTotalBlood(hpEnemyLast, TIME_COMP_S9);
			hpSlidePpic.GetComponent<Blood>().addBlood(-hpEnemyLast);
			hpSlideEpic.GetComponent<Blood>().addBlood(-hpEnemyLast);
		} else {
			hpSlidePpic.GetComponent<Blood>().setTotalBlood(hpPlayerLast, TIME_COMP_S9 * hpEnemyLast / hpPlayerLast);
			hpSlideEpic.GetComponent<Blood>().setTotalBlood(hpEnemyLast, TIME_COMP_S9);
			hpSlidePpic.GetComponent<Blood>().addBlood(-hpPlayerLast);
			hpSlideEpic.GetComponent<Blood>().addBlood(-hpPlayerLast);
		}
	}

	/// <summary>
	/// Removes the comparison cards and heads only if a comparison ran, then clears the flag.
	/// </summary>
	private void HpCompReset() {
		if (hpCompFlag) {
			hpCompFlag = false;
			CardPos(hpCompFlag);
			HpCompHeadMove(hpCompFlag);
		}
	}

	public void DebugFlag() {
	}

	public void isDebugFlag() {
	}

	/// <summary>
	/// Writes every field of one entry to the on-screen NGUI debug log.
	/// </summary>
	private void showDebugInfo(AttackIng ing) {
		NGUIDebug.Log("- ing - AttType:" + ing.AttType + " AttArea:" + ing.AttArea + " Attcardid:" + ing.Attcardid + " Defcardid:" + ing.Defcardid + " AttValue:" + ing.AttValue + "" +
			" Skillid:" + ing.Skillid + " Buffid:" + ing.Buffid + " Buffindex:" + ing.Buffindex);
	}

	public static bool printBlood = false;
	int roundCount = 0;
	/// <summary>
	/// Logs each hero's Hp and every live card's Hp once per record, from state 130, when
	/// printBlood is set.
	/// </summary>
	private void PrintBlood() {
		UnityEngine.Debug.Log("-----------------------------------roundCount[" + roundCount++ + "]");
		UnityEngine.Debug.Log("-----------------------------------A Player Hp[" + Player.GetInstance().Hp + "]");
		for (int i = 0; i < playCards.Count; i++) {
			UnityEngine.Debug.Log("-----------------------------------A Fight Card[" + playCards.ElementAt(i).Name + "]->HP[" + playCards.ElementAt(i).Hp + "]");
		}

		UnityEngine.Debug.Log("-----------------------------------B Player Hp[" + Enemy.GetInstance().Hp + "]");
		for (int i = 0; i < enemyCards.Count; i++) {
			UnityEngine.Debug.Log("-----------------------------------B Fight Card[" + enemyCards.ElementAt(i).Name + "]->HP[" + enemyCards.ElementAt(i).Hp + "]");
		}
	}

}
