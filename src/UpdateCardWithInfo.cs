///<summary>
///this control is for UpdateCardWithInfo.prefab!!!
///</summary>
using UnityEngine;
using System.Collections.Generic;

public class UpdateCardWithInfo : MonoBehaviour {
		
		public GameObject card;															//精灵
		public GameObject fight;
		public GameObject prepare;
		public GameObject cardFrame;                                                    //框
		public GameObject cardKind;														//种类图标
		public GameObject learnLevel;													//修炼等级
		public GameObject level;														//等级
		public GameObject exp;															//经验值
		public GameObject name;															//名字
		
		/// <summary>
		/// Set by the CardElement overload; the MDataTmpCard overload stores mcard instead.
		/// </summary>
		public CardElement element;														//CardEletment
		public MDataTmpCard mcard;                                                      //可设置的MDataTmpCard
		
		public GameObject window;                                                       //要跳转的窗口（预制）
		public GameObject windowControl;												//要控制的窗口的window上的脚本
		public GameObject scene;														//窗口跳转成功后，关闭的场景中的卡牌窗口
		
		public Card cardClass;															//Card，上面两个都是由Card转换而来的
		
		public bool isOnChick=false;													//是否进行点击操作
		
		public GameObject main_scene;													//进入二级页面以后用来关闭该场景
		
		public List<GameObject> stars=new List<GameObject>();							//用来显示星级的五颗星，得每次清理
	
		// Use this for initialization
		void Start () {
			
		}
		
		// Update is called once per frame
		void Update () {
			
		}
		
		/// <summary>
		/// Draws the card through the setters below. pathid picks the name sprite, resourceid the
		/// body sprite and atlas, quality the stars and kind the element frame. level feeds SetExp
		/// as well as SetLevel.
		/// </summary>
		public void InitCard(int pathid, int quality, int kind, int llevel, int level, int exp, int resourceid){
			if(name.Equals(string.Empty)){
				if(Define.DEBUG_LOG) Debug.Log("the name of the card mustn't be empty");
				return;
			}
			
			SetName(pathid);
			SetSprite(resourceid);
			SetQuality(quality);
			SetKind(kind);
			SetLearnLevel(llevel);
			SetLevel(level);
			SetExp(exp, level);
		}
		
		/// <summary>
		/// 用于从pk队伍中转换为需要的形式
		/// </summary>
		/// <param name='c'>
		/// C.
		/// </param>
		public void InitCard(CardElement c){
			if(name.Equals(string.Empty)){
				if(Define.DEBUG_LOG) Debug.Log("the name of the card mustn't be empty");
				return;
			}
			
			// cardClass is looked up from the element's Id before drawing, and the element itself
			// is stored only afterwards.
			cardClass = ITools.getCardByID(c.Id);
			// Field mapping: star is the quality, element the kind and savvy the learn level.
			InitCard(c.Pathid, c.star, c.element, c.savvy, c.level, c.exp, c.resourceid);
			
			element = c;
		}
		
		/// <summary>
		/// 用于从背包中转换为需要的形式
		/// </summary>
		/// <param name='c'>
		/// C.
		/// </param>
		public void InitCard(MDataTmpCard c){
			cardClass = ITools.getCardByID(c.Id);
			mcard = c;
			// Id4excel serves as the path id for the name sprite, and Allsavvyremain fills the
			// learn-level label.
			InitCard(c.Id4excel, c.Star, c.Element, c.Allsavvyremain, c.Level, c.Exp, c.Resource);
			
			
		}
		
		/// <summary>
		/// 从combinecollect中转换而来
		/// </summary>
		/// <param name='card'>
		/// Card.
		/// </param>
		public void InitCard(Card card){
			if(name.Equals(string.Empty)){
				if(Define.DEBUG_LOG) Debug.Log("the name of the card mustn't be empty");
				return;
			}
			
			cardClass = card;
			
			SetName(card.Id4excel);
			SetQuality(card.Star);
			SetKind(card.Element);
			SetLearnLevel(card.Allsavvyremain);
			SetLevel(card.Level);
			SetExp(card.Exp, card.Level);
			SetSprite(card.Resource);
			
			// Only this overload hides the prepare and fight markers; the others leave them as
			// they were.
			prepare.SetActive(false);
			fight.SetActive(false);
		}
		
		private void SetSprite(int resource){
			card.GetComponent<UISprite>().atlas = ITools.getCardAtlas(resource);
			card.GetComponent<UISprite>().spriteName = "c_body_" + resource;
		}
		
		private void SetKind(int i){
			// Kind 0 hides both the frame and the icon; e.g. kind 3 shows "celement3" and
			// "card_sm_five3".
			if(i == 0){
				cardFrame.SetActive(false);
				cardKind.SetActive(false);
			}
			else{
				cardFrame.SetActive(true);
				cardKind.SetActive(true);
				cardFrame.GetComponent<UISprite>().spriteName = "celement" + i;
				cardKind.GetComponent<UISprite>().spriteName = "card_sm_five" + i;
			}
		}
		
		private void SetQuality(int k){
			// The first k stars are shown: k 3 with five stars turns on 0–2 and turns off 3–4, and
			// k ≤ 0 shows none.
			for(int m = 0; m < stars.Count; ++m){
				if(m < k) stars[m].SetActive(true);
				else stars[m].SetActive(false);
			}
		}
		
		private void SetName(int id){
			name.GetComponent<UISprite>().spriteName = "c_name_"+ id;
		}
		
		private void SetLearnLevel(int i){
			learnLevel.GetComponent<UILabel>().text = string.Empty + i;
		}
		
		private void SetLevel(int i){
			level.GetComponent<UILabel>().text = string.Empty + i;
		}
		
		private void SetExp(int i, int level){
			// Shows progress inside the current level. E.g. Bin_exps Card values 10 and 20 for
			// levels 1–2, with level 2 and exp 45, give 45 − 30 = 15 over Bin_exps[3].Card.
			exp.GetComponent<UILabel>().text = (i - GetCardExpThisLevelAll(level)) + "/" + GetCardExpNextLevel(level);
		}
	
		private void OnClick(){
			// Clicks do nothing unless the player's FreshLevel is exactly 13.
			if(Player.GetInstance().FreshLevel!=13)
				return;
			if(scene!=null&&window!=null){
				scene.SetActive(false);
				window.SetActive(true);
				
				windowControl.GetComponent<CardDataShow>().All_main=main_scene;
				// main_scene is handed to CardDataShow and told OnlyFreshTabs(4) before init_card
				// runs.
				main_scene.GetComponent<UpdateConfigSceneControl>().OnlyFreshTabs(4);
				// cardClass is set by every InitCard overload.
				windowControl.GetComponent<CardDataShow>().init_card(cardClass);
				
			}
		}
		//获取该等级的总经验值
		public int GetCardExpThisLevelAll(int level){
			// Sums Bin_exps from index 1 through level inclusive, so level 0 returns 0.
			int ret=0;
			for(int i=1;i<=level;i++){
				ret+=Player.GetInstance().Bin_exps[i].Card;
			}
			return ret;
		}
		//获取下一级升级所需的经验值
		public int GetCardExpNextLevel(int level){
			int ret=0;
			ret=Player.GetInstance().Bin_exps[level+1].Card;
			return ret;
		}
}
