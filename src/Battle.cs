/*
 * Singleton that turns a server battle JSON into the shared state the fight scene reads. setFight
 * caches the JSON and picks a parser by mode. The parsers first clear the Enemy and Player card
 * and equipment lists, then refill them, append Attack rounds to attacks, and, for full parses,
 * fill bResult. The boss overload and resetFight then record checkpoint or matrix progress through
 * SaveWinData, which reads bResult, so parsing must come first. setPlayBack reparses the cached
 * JSON with testFlag set, and clearData empties the attack queue and result lists once display is
 * done.
 */
using System.Collections.Generic;
using SimpleJSON;
using MiniJSON;

	public class Battle
	{
		/// <summary>
		/// ShowAnim and Debug take the reduced json2ShowData path, and AttackResolve replaces -1
		/// player ids in them. FuBen and Guide drive checkpoint saving, and ChuangZhen drives
		/// MatrixData.
		/// </summary>
		public enum FightMode{
			FuBen, ChuangZhen, PaiWei, QieCuo, ShowAnim, Guide, Debug
		}
		
		/// <summary>
		/// AttackResult fills this struct. The money, exp and level fields and both lists are
		/// assigned only when result is true, so after a loss they keep whatever the previous parse
		/// left.
		/// </summary>
		public struct BattleResult {
			public bool result;
			public int  money;
			public int  exp;
			/// <summary>
			/// Holds the player's new level from key "pl". FightLevel treats any value above 0 as a
			/// level-up and writes it straight into Player.Level.
			/// </summary>
			public int  isLevelUp;
			public int  expAfter;
			public int  hpAfter;
			public List<Prop> pList;
			public List<CardBattleResult> cList;
		}
		
		/// <summary>
		/// Stats of one card after the fight, read from an entry of the "sc" array. FightLevel
		/// matches id against Player.cards to show old versus new values.
		/// </summary>
		public struct CardBattleResult {
			public int id;
			public int exp;
			public int level;
			public int hp;
			public int atk;
			public int def;
			/// <summary>
			/// c1 through c6 are read from the keys clock1 to clock6 in that order.
			/// </summary>
			public int c1;
			public int c2;
			public int c3;
			public int c4;
			public int c5;
			public int c6;
		}
		
		//战斗结果
		public BattleResult	bResult;
		private FightMode	mode;
		private bool		isClean;
		
		private int	areaNum;
		private int	sceneNum;
		private int	npcNum;
		
		/// <summary>
		/// The plain setFight resets this to 0, and the boss overload captures it from the package
		/// before parsing.
		/// </summary>
		private int lastPackNum;
		
		//保存攻击数据
		public Queue<Attack> attacks = new Queue<Attack>();
		//json cache
		private JSONNode jsonD;
		/// <summary>
		/// setPlayBack sets this flag. While it is true, AttackResult does not add reward props to
		/// the Package, and FightLevel.saveWinData clears it and skips gold and exp.
		/// </summary>
		private bool	 testFlag;
		
		private Battle ()
		{
		}

		/// <summary>
		/// Created eagerly. The constructor is private, so getInstance is the only way to reach the
		/// instance.
		/// </summary>
		private static Battle batt = new Battle();
		
		public static Battle getInstance(){
			return batt;
		}
		
		public FightMode Mode{
			get{ return mode; }
			set{ mode = value; }
		}
		
		public bool IsClean{
			get{ return isClean; }
			set{ isClean = value; }
		}
		
		public int AreaNum{
			get{ return areaNum; }
			set{ areaNum = value; }
		}
		
		public int SceneNum{
			get{ return sceneNum; }
			set{ sceneNum = value; }
		}
		
		public int NpcNum{
			get{ return npcNum; }
			set{ npcNum = value; }
		}
		
		public int LastPackNum{
			get{ return lastPackNum; }
			set{ lastPackNum = value; }
		}
		
		public JSONNode JsonD{
			get{ return jsonD; }
		}
		
		public bool TestFlag{
			get{ return testFlag; }
			set{ testFlag = value; }
		}
		
		//初始化战斗数据
		public void setFight(JSONNode	json, FightMode mode){
			// lastPackNum is reset to 0 here. ShowAnim and Debug skip equipment and the result
			// block, so bResult keeps its contents from any earlier fight.
			jsonD = json;
			Mode = mode;
			lastPackNum = 0;
		
			if(mode == FightMode.ShowAnim || mode == FightMode.Debug){
				json2ShowData(json);
				
			}else{
				json2FightData(json);
			}
			 
			// Parsing has finished by this point; Game is recorded as the scene to follow before
			// the Loading scene is loaded.
			GlobeScene.LoadName = GlobeScene.Game;
			UnityEngine.Application.LoadLevel(GlobeScene.Loading);
		}
		
		//初始化战斗数据，boss战
		public void setFight(JSONNode json, FightMode mode, int areaNum, int sceneNum, int npcNum){
			jsonD = json;
			Mode = mode;
			AreaNum = areaNum;
			SceneNum = sceneNum;
			NpcNum = npcNum;
			// This is captured before json2FightData, so it reflects the package before
			// AttackResult adds any reward props.
			lastPackNum = Package.GetInstance().getPackageNumLast();
			
			// npcNum 1 to 5 counts as a normal stage and higher values as hard. For example,
			// npcNum 3 calls CommonCheck and npcNum 7 calls HardCheck.
			if(mode == FightMode.FuBen){
				if(npcNum <= 5){
					IsClean = CheckPointData.getInstance().CommonCheck();
				}else{
					IsClean = CheckPointData.getInstance().HardCheck();
				}
			}
			
			json2FightData(json);
			
			// Must follow json2FightData, because SaveWinData branches on bResult.result, which
			// AttackResult has just set.
			SaveWinData();
			
			GlobeScene.LoadName = GlobeScene.Game;
			UnityEngine.Application.LoadLevel(GlobeScene.Loading);
		}
		
		//重置战斗数据，场景回退，场景重加载
		public void resetFight(JSONNode json, FightMode mode){
			jsonD = json;
			Mode = mode;
			
			// Consumes one of prop id 1 by decrementing its Amount. When AreaNum is the current
			// matrixNum, NpcNum comes from the live matrix; otherwise it comes from the record for
			// that area. AreaNum, SceneNum and NpcNum still hold the values from the earlier
			// setFight.
			if(mode == FightMode.ChuangZhen){
				ITools.getPropByID(1).Amount --;
				if(AreaNum == MatrixData.getInstance().matrixNum){
					NpcNum = MatrixData.getInstance().npcNum;
				}else{
					NpcNum = MatrixData.getInstance().getRecordNpc(AreaNum);
				}
			}else if(mode == FightMode.FuBen){
				// Tells CheckPointData which enemy is being refought, using the stored area, scene
				// and npc, before refreshing IsClean. Unlike setFight, this method loads no scene.
				if(npcNum <= 5){
					CheckPointData.getInstance().CommonEnemy(areaNum, sceneNum, npcNum);
					IsClean = CheckPointData.getInstance().CommonCheck();
				}else{
					CheckPointData.getInstance().HardEnemy(areaNum, sceneNum, npcNum);
					IsClean = CheckPointData.getInstance().HardCheck();
				}
			}
			
			json2FightData(json);
			
			SaveWinData();
		}
		
		//战斗回放
		public void setPlayBack(){
			// testFlag is set before reparsing, so the replayed result does not add props to the
			// package a second time. The full parser runs on jsonD whatever the stored mode is.
			testFlag = true;
			json2PlayBackData();
		}
		
		private void SaveWinData(){
			if(mode == FightMode.FuBen || mode == FightMode.Guide){
				//extra data	
				if(bResult.result){
					// On a normal-stage win, CommonWin decides whether progress advances. Npc 5
					// saves a state of type 1 from CheckPointData's own ids and sets UnlockNum to
					// (AreaNum - 1) * 6 + SceneNum; for example, area 2 scene 3 gives 9. Other
					// npcs move on to NpcNum + 1. If CommonWin returns false, the same npc is
					// saved again.
					if(npcNum <= 5){
						bool isWin = CheckPointData.getInstance().CommonWin();
						if(isWin){
							if(npcNum == 5){
								//boss popularity
								CheckPointData.getInstance().SavePopState(1, CheckPointData.getInstance().AreaID, CheckPointData.getInstance().PlaceID, CheckPointData.getInstance().EnemyID);
								CheckPointData.getInstance().UnlockNum = (AreaNum - 1) * 6 + SceneNum;
							}else{
								CheckPointData.getInstance().SavePopState(1, AreaNum, SceneNum, NpcNum + 1);
							}
						}else{
							CheckPointData.getInstance().SavePopState(1, AreaNum, SceneNum, NpcNum);
						}
					}else{
						CheckPointData.getInstance().HardWin();
						// On a hard win, npcNum below 10 saves a state of type 2 for the area and
						// scene, and 10 or more calls InitPopState instead.
						if(npcNum < 10){
							CheckPointData.getInstance().SavePopState(2, AreaNum, SceneNum);
						}else{
							CheckPointData.getInstance().InitPopState();
						}
					}
					
				}else{
					// A loss saves the same npc for normal stages and the same area and scene for
					// hard ones.
					if(npcNum <= 5){
						CheckPointData.getInstance().SavePopState(1, AreaNum, SceneNum, NpcNum);
					}else{
						CheckPointData.getInstance().SavePopState(2, AreaNum, SceneNum);
					}
				}
			}else if(mode == FightMode.ChuangZhen){
				// nextMatrixNum is set whether or not the fight was won, and saveData runs only on
				// a win.
				MatrixData.getInstance().nextMatrixNum = areaNum;
				if(bResult.result){
					MatrixData.getInstance().saveData(AreaNum);
				}
			}
		}
		
		//解析json，战斗数据
		private void json2FightData(JSONNode jsonData){
		
			//清空数据
			clearCardEquip();
			
			//解析魔王
			JSONNode enemy = jsonData["body"]["b"]["enemy"];
			// clearCardEquip has just emptied the lists and zeroed the equipment totals. The
			// enemy's cards and equipment are appended to that clean state.
			EnemyInfo(enemy);
			JSONNode enemycards = jsonData["body"]["b"]["enemy"]["enemycard"];
			EnemyCards(enemycards);
			// AsInt gates the equipment parse. With a count of 0 or less, the "equip" node is
			// never read and the enemy's equipment totals stay 0.
			int num = jsonData["body"]["b"]["enemy"]["equipnum"].AsInt ;
			if(num > 0){
				JSONNode enemyEquip = jsonData["body"]["b"]["enemy"]["equip"];
				EnemyEquip(enemyEquip);
			}

			//解析玩家
			JSONNode playcards = jsonData["body"]["b"]["attcard"];
			PlayerCards(playcards);
			
			int num1 = jsonData["body"]["b"]["equipnum"].AsInt ;
			if(num1 > 0){
				JSONNode playerEquip = jsonData["body"]["b"]["equip"];
				PlayerEquip(playerEquip);
			}
			
			//解析攻击过程
			JSONNode attackData = jsonData["body"]["b"]["atts"];
			// Rounds are appended to the attacks queue, which this method never empties. clearData
			// must run between fights, or earlier rounds stay at the head of the queue.
			AttackResolve(attackData);

			//解析战斗结果
			JSONNode r = jsonData["body"]["b"]["result"];
			// The result is parsed last. Its reward props are added to the Package unless testFlag
			// is set.
			AttackResult(r);
		
		}
		
		//回放模式,结果数据不添加到包里
		private void json2ShowData(JSONNode jsonData){
			//清空数据
			clearCardEquip();
			
			//解析魔王
			JSONNode enemy = jsonData["body"]["b"]["enemy"];
			// Show mode reads only the enemy header, enemy cards, player cards and attack rounds.
			// It skips equipment and the result block, so equipment totals stay zero and bResult
			// is left unchanged.
			EnemyInfo(enemy);
			JSONNode enemycards = jsonData["body"]["b"]["enemy"]["enemycard"];
			EnemyCards(enemycards);

			//解析玩家
			JSONNode playcards = jsonData["body"]["b"]["attcard"];
			PlayerCards(playcards);
			
			
			//解析攻击过程
			JSONNode attackData = jsonData["body"]["b"]["atts"];
			AttackResolve(attackData);
		}
		
		//战斗重放
		private void json2PlayBackData(){
			// Replays the JSON cached by the last setFight or resetFight through the full parser.
			json2FightData(jsonD);
		}
		
		//提交战斗数据
		private void json2SubmitData(JSONNode jsonData){
			//数据显示
			json2ShowData(jsonData);
			//数据保存
			JSONNode r = jsonData["body"]["b"]["result"];
			// Only the win flag is stored. bool.Parse accepts "true" or "false" in any letter case
			// and throws on any other text.
			bResult.result = bool.Parse(r["s"].Value); 
			
		}
		
		//清除战斗牌数据
		private void clearCardEquip(){
			// Clears cards, the player's pre-fight copies and both sides' equipment with their
			// totals. The attacks queue and bResult are left alone.
			Enemy.GetInstance().attCards.Clear();
			Player.GetInstance().attCards.Clear();
			Player.GetInstance().attCardsPre.Clear();
			Enemy.GetInstance().clearEquip();
			Player.GetInstance().clearEquip();
		}
		
		//解析魔王信息
		private void EnemyInfo(JSONNode enemy){
			
			Enemy.GetInstance().Name = enemy["name"].Value;
			// Each int.Parse throws if its field is not an integer string, which aborts the rest
			// of the parse.
			Enemy.GetInstance().Level = int.Parse(enemy["level"].Value);
			Enemy.GetInstance().Vip = int.Parse(enemy["vip"].Value);
			Enemy.GetInstance().Health = int.Parse(enemy["hp"].Value);
			// Current hp starts equal to the maximum Health.
			Enemy.GetInstance().Hp = Enemy.GetInstance().Health;
			Enemy.GetInstance().Face = int.Parse(enemy["face"].Value);
		}
		
		//解析魔王上的牌
		private void EnemyCards(JSONNode enemycards){
			
			Card[] cards = ITools.json2FightCards(enemycards);
			
			// Null slots returned by json2FightCards are skipped, so attCards holds only real
			// cards, packed in slot order.
			for(int i = 0; i < cards.Length; ++i){
				if(cards[i] != null){
					
					Enemy.GetInstance().attCards.Add(cards[i]);
					
				}
			}
			
		}
		
		//解析魔王上的装备
		private void EnemyEquip(JSONNode enemyEquip){
			
			Prop[] props = ITools.json2FightEquip(enemyEquip);
			
			for(int i = 0; i < props.Length; ++i){
				if(props[i] != null){
					Enemy.GetInstance().attEquip.Add(props[i]);
					// Indexes 0 to 3 of the bonus vector are passed as attack, defence, hp and the
					// fourth value. calculat adds them onto the running totals.
					int[] vec = ITools.getWeaponAdd(props[i]);
					Enemy.GetInstance().calculat(vec[0], vec[1], vec[2], vec[3]);
				}
			}
			
		}
		
		//解析玩家的牌
		private void PlayerCards(JSONNode playcards){
			Card[] cards = ITools.json2FightCards(playcards);
			
			for(int i = 0; i < cards.Length; ++i){
				if(cards[i] != null){
					
					Player.GetInstance().attCards.Add(cards[i]);
					
				}
			}
			
			// Cards whose State is 6 to 10 are copied into slot State - 6. For example, State 8
			// lands in slot 2. The non-empty slots are then appended in slot order, so a later
			// card with the same State overwrites the earlier one.
			Card[] pcards = new Card[5];
			foreach(Card c in Player.GetInstance().cards){
				if(c.State > 5 && c.State <= 10){
					pcards[c.State - 6] = new Card(c);
				}
			}
			
			for(int i = 0; i < 5; ++i){
				if(pcards[i] != null){
					Player.GetInstance().attCardsPre.Add(pcards[i]);
				}
			}
		}
		
		//解析玩家身上的装备
		private void PlayerEquip(JSONNode playerEquip){
			
			Prop[] props = ITools.json2FightEquip(playerEquip);
			
			for(int i = 0; i < props.Length; ++i){
				if(props[i] != null){
					Player.GetInstance().attEquip.Add(props[i]);
					int[] vec = ITools.getWeaponAdd(props[i]);
					Player.GetInstance().calculat(vec[0], vec[1], vec[2], vec[3]);
				}
			}
			
		}
		
		//解析攻击过程
		private void AttackResolve(JSONNode attackData){
			for(int i = 0; i < attackData.Count; ++i){
				Attack att = new Attack();
				// Player ids are parsed as long. Every round and every step inside it is enqueued
				// in the order the JSON array gives.
				att.AttPlId = long.Parse(attackData[i]["attPlId"].Value);
				att.DefPlId = long.Parse(attackData[i]["defPlId"].Value);
				att.Attacknum = int.Parse(attackData[i]["attacknum"].Value);
				
				JSONNode attackIngsData = attackData[i]["attackIng"];
				
				for(int j = 0; j < attackIngsData.Count; ++j){
					AttackIng ai = new AttackIng();
					ai.AttArea = int.Parse(attackIngsData[j]["attArea"].Value);
					ai.Attcardid = int.Parse(attackIngsData[j]["attcardid"].Value);
					ai.AttStage = int.Parse(attackIngsData[j]["attStage"].Value);
					ai.AttType = int.Parse(attackIngsData[j]["attType"].Value);
					ai.Defcardid = int.Parse(attackIngsData[j]["defcardid"].Value);
					ai.AttValue = int.Parse(attackIngsData[j]["attValue"].Value);
					ai.Buffid = int.Parse(attackIngsData[j]["buffid"].Value);
					ai.Buffindex = int.Parse(attackIngsData[j]["buffindex"].Value);
					ai.Skillid = int.Parse(attackIngsData[j]["skillid"].Value);
					
					att.attackIngs.Enqueue(ai);
					
				}
				
				attacks.Enqueue(att);
				
				//如果是回放模式，替换role id
				if(mode == FightMode.ShowAnim || mode == FightMode.Debug){
					if(att.AttPlId == -1L){
						att.AttPlId = Player.GetInstance().PlayerId;
					}
					if(att.DefPlId == -1L){
						att.DefPlId = Player.GetInstance().PlayerId;
					}
				}
				
			}
		}
		
		//解析攻击结果
		private void AttackResult(JSONNode r){
			// When the flag is false, nothing else is read, so money, exp and both lists keep
			// their old values.
			bResult.result = bool.Parse(r["s"].Value);
			if(bResult.result){
				bResult.money = int.Parse(r["m"].Value);
				bResult.exp = int.Parse(r["e"].Value);
				bResult.isLevelUp = int.Parse(r["pl"].Value);
				bResult.expAfter = int.Parse(r["pe"].Value);
				bResult.hpAfter = int.Parse(r["ph"].Value);
				
				//获得道具
				 bResult.pList = new List<Prop>();
				// The count under "j" only decides whether "se" is read. The loop then runs over
				// every entry in "se", not over that count.
				int propNum = r["j"].AsInt;//道具 
				if(propNum > 0){
					JSONNode sle = r["se"];
					for(int j = 0; j < sle.Count; j ++){
						Prop propa = JsonTools.InitProp(sle[j]);
						bResult.pList.Add(propa);
						//如果不是回放模式，添加进包中
						if(!testFlag){
							// In playback, props are still listed in pList for display but are not
							// added to the Package again.
							Package.GetInstance().AddProp(propa);
						}
					}
				}	
				
				//提升的战斗卡
				bResult.cList = new List<CardBattleResult>();
				// As with props, "l" gates the read, and every entry of "sc" becomes one
				// CardBattleResult.
				int cardNum = r["l"].AsInt;//士兵
				if(cardNum > 0){
					JSONNode sce = r["sc"];
					for(int j = 0; j < sce.Count; j++){
						JSONNode scee = sce[j];
						CardBattleResult cbr = new CardBattleResult();
						cbr.id = int.Parse(scee["id"].Value);
						cbr.exp = int.Parse(scee["expnow"].Value);
						cbr.level = int.Parse(scee["level"].Value);
						cbr.hp = int.Parse(scee["hp"].Value);
						cbr.atk = int.Parse(scee["attack"].Value);
						cbr.def = int.Parse(scee["defence"].Value);
						cbr.c1 = int.Parse(scee["clock1"].Value);
						cbr.c2 = int.Parse(scee["clock2"].Value);
						cbr.c3 = int.Parse(scee["clock3"].Value);
						cbr.c4 = int.Parse(scee["clock4"].Value);
						cbr.c5 = int.Parse(scee["clock5"].Value);
						cbr.c6 = int.Parse(scee["clock6"].Value);
						 
						bResult.cList.Add(cbr);
					}
				}	
			}
		}
		
		//显示完数据后，清空攻击数据信息
		public void clearData(){
			// The attack queue is always emptied. The two lists are cleared only after a win,
			// because they are created only when a winning result is parsed.
			attacks.Clear();
			if(bResult.result){
				 bResult.pList.Clear();
				 bResult.cList.Clear();
			}
		}
	}
