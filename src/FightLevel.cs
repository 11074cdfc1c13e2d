/*
 * Unity behaviour that steps through the post-battle level-up popups one at a time: the player
 * first, then each entry of bResult.cList in order. showLevel opens the next popup with a scale-in
 * tween and records which one is showing. hideLevel2 shrinks that popup, and the tween's finish
 * callback calls showLevel again. hideLevel instead hides everything at once and then calls
 * showLevel. When nothing is left, saveWinData applies gold and exp and the FightPrize button is
 * enabled. resetScene must run before the next battle to restart the sequence.
 */
using UnityEngine;
using MiniJSON;
public class FightLevel : MonoBehaviour {

		public GameObject fightPrize;
		public GameObject playerLevelUp;
		public GameObject cardLevelUp;
		//prz
		public GameObject pHeadPic;
		public GameObject pLevelTo;
		public GameObject pHp1;
		public GameObject pHp2;
		//card
		public GameObject cPic;
		public GameObject cName;
		public GameObject cLevelTo;
		public GameObject cHp1;
		public GameObject cHp2;
		public GameObject cAtt1;
		public GameObject cAtt2;
		public GameObject cDef1;
		public GameObject cDef2;
		//music
		public AudioClip sLevelUp;

		/// <summary>
		/// Both tween durations are in seconds. The first is used for scale-in and the second for
		/// scale-out.
		/// </summary>
		static float TIME_SHOW_LEVEL_L = 0.15f;
		static float TIME_SHOW_LEVEL_S = 0.15f;
		
		/// <summary>
		/// hasPlayerPrized stops the player popup from repeating, cardPrizedNum indexes the next
		/// card to show, and prizeStep is 0 for the player popup, 1 for a card popup and -1 when
		/// none is showing.
		/// </summary>
		private bool  hasPlayerPrized = false;
		private int   cardPrizedNum = 0;
		private int	  prizeStep = -1;
	
		// Use this for initialization
		void Start () {
		}
	
		// Update is called once per frame
		void Update () {
		}
		
		public void showLevel(){
			
			// Each call shows at most one popup. A fight with a player level-up and two upgraded
			// cards takes three calls before the final branch runs.
			if(Battle.getInstance().bResult.isLevelUp > 0 && !hasPlayerPrized){
				showPlayerLevel();
				hasPlayerPrized = true;
				prizeStep = 0;
				NGUITools.PlaySound(sLevelUp, ITools.setSelfVol());
			}else if(Battle.getInstance().bResult.cList != null && Battle.getInstance().bResult.cList.Count > cardPrizedNum){
				showCardUpLevel(cardPrizedNum);
				cardPrizedNum ++;
				prizeStep = 1;
				NGUITools.PlaySound(sLevelUp, ITools.setSelfVol());
			}else{
				// This branch runs on every call once all popups are used up, so saveWinData runs
				// again each time it is reached.
				saveWinData();
				fightPrize.GetComponent<FightPrize>().enableBut(true);
			}
		}
		
		private void showPlayerLevel(){
			gameObject.SetActive(true);
			playerLevelUp.SetActive(true);
			pHeadPic.GetComponent<UISprite>().spriteName = "head" + Player.GetInstance().Face;
			pLevelTo.GetComponent<UILabel>().text = Battle.getInstance().bResult.isLevelUp + "";
			// The left labels show the stored values and the right labels show the new ones, so
			// they must be filled before Player is overwritten below.
			pHp1.GetComponent<UILabel>().text = Player.GetInstance().Health + "";
			pHp2.GetComponent<UILabel>().text = Battle.getInstance().bResult.hpAfter + "";
			
			// Only the first branch that matches sets a flag. A jump from level 9 to 15 sets
			// ReachLevel10 but not ReachLevel15.
			int old = Player.GetInstance().Level;
			int _new = Battle.getInstance().bResult.isLevelUp;
			
			if(old<10 && _new >=10 ){
				Player.GetInstance().ReachLevel10 = true;
			}else if(old <15 && _new >=15 ){
				Player.GetInstance().ReachLevel15 = true;
			}
			Player.GetInstance().Level = Battle.getInstance().bResult.isLevelUp;
			Player.GetInstance().Health = Battle.getInstance().bResult.hpAfter;
			
			ActionScale(playerLevelUp, TIME_SHOW_LEVEL_L);
		}
		
		private void showCardUpLevel(int cardNum){
			gameObject.SetActive(true);
			cardLevelUp.SetActive(true);
			Battle.CardBattleResult result = Battle.getInstance().bResult.cList[cardNum];
			// The labels take the card's old stats before the card is updated with the result. If
			// no card matches the id, the labels keep their previous text.
			foreach(Card c in Player.GetInstance().cards){
				if(c.Id == result.id){
					
					if(Define.DEBUG_LOG){
						Debug.Log("-------- level card id: " + c.Id + " name:" + c.Name);	
					}
					
					cName.GetComponent<UILabel>().text = c.Name;
					
					cLevelTo.GetComponent<UILabel>().text = "" + result.level;
					cHp1.GetComponent<UILabel>().text = "" + c.Health;
					cHp2.GetComponent<UILabel>().text = "" + result.hp;
					cAtt1.GetComponent<UILabel>().text = "" + c.Attack;
					cAtt2.GetComponent<UILabel>().text = "" + result.atk;
					cDef1.GetComponent<UILabel>().text = "" + c.Defense;
					cDef2.GetComponent<UILabel>().text = "" + result.def;
					c.Level = result.level;
					c.Health = result.hp;
					c.Attack = result.atk;
					c.Defense = result.def;
					
					cPic.GetComponent<UISprite>().spriteName = "c_lbody_" + c.Id4excel;
				}
			}
			
			ActionScale(cardLevelUp, TIME_SHOW_LEVEL_L);
		}
		
		public void hideLevel(){
			playerLevelUp.SetActive(false);
			cardLevelUp.SetActive(false);
			gameObject.SetActive(false);
			showLevel();
		}
		
		public void hideLevel2(){
			// prizeStep is reset before the tween starts, so a second press during the shrink
			// finds -1 and does nothing.
			if(prizeStep == 0){
				prizeStep = -1;
				ActionScale2(playerLevelUp, TIME_SHOW_LEVEL_S);
			}else if(prizeStep == 1){
				prizeStep = -1;
				ActionScale2(cardLevelUp, TIME_SHOW_LEVEL_S);
			}
			
		}
		
		public void resetScene(){
			hasPlayerPrized = false;
			cardPrizedNum = 0;
			prizeStep = -1;
			gameObject.SetActive(false);
		}
		
		private void ActionScale(GameObject obj, float time){
			TweenScale tween = UITweener.Begin<TweenScale>(obj, time);
			tween.from = new Vector3(0.5f, 0.5f, 1f);
			tween.to = new Vector3(1, 1, 1);
		
		}
		
		private void ActionScale2(GameObject obj, float time){
			TweenScale tween = UITweener.Begin<TweenScale>(obj, time);
			tween.from = new Vector3(1,1,1);
			tween.to = new Vector3(0,0,1);
			// When the shrink finishes, ActionHand calls showLevel, which opens the next popup or
			// ends the sequence.
			tween.onFinished = ActionHand;
		}
		
		private void ActionHand(UITweener uiTween){
			showLevel();
		}
		
		private void saveWinData(){
			// In playback, the flag is cleared and no rewards are applied.
			if(Battle.getInstance().TestFlag) {
				Battle.getInstance().TestFlag = false;
				return;	
			}
			
			if(Battle.getInstance().bResult.result){
				Player.GetInstance().Gold += Battle.getInstance().bResult.money;
				int exp = Battle.getInstance().bResult.exp;
				Player.GetInstance().Exp += exp;
				// Player exp gains the full battle exp and is capped at PlayerExpMax.
				if(Player.GetInstance().Exp > Player.GetInstance().PlayerExpMax){
					Player.GetInstance().Exp = Player.GetInstance().PlayerExpMax;
				}
				
				// Each owned card whose id appears among the fight cards gains the same exp,
				// capped at CardExpMax. break stops the search after the first match. The second
				// loop does the same for the pre-fight copies.
				foreach( Card c in Player.GetInstance().cards){
					foreach(Card a in Player.GetInstance().attCards){
						if(c.Id == a.Id){
							c.Exp += exp;
							if(c.Exp > Player.GetInstance().CardExpMax){
								c.Exp = Player.GetInstance().CardExpMax;
							}
							break;
						}
					}
				}
				foreach( Card c in Player.GetInstance().cards){
					foreach(Card a in Player.GetInstance().attCardsPre){
						if(c.Id == a.Id){
							c.Exp += exp;
							if(c.Exp > Player.GetInstance().CardExpMax){
								c.Exp = Player.GetInstance().CardExpMax;
							}
							break;
						}
					}
				}
				
			}
			
					
		}
}
