/*
 * Drives a card-deck setup screen: the player's cards are split into two lists by Card.State,
 * where 0 means unassigned, 1 to 5 is a battle slot and 6 to 10 a reserve slot. Filter buttons,
 * drag-and-drop via DragEnd and the paid unlock of reserve slots change only these local lists and
 * redraw the grids. OnSaveSetting sends the slot order to the server and, on success, writes it
 * back into Player's cards and rebuilds the UI through InitConfigUi. A tutorial step held in
 * Player.FreshLevel is advanced along the way and shown by InitFresh.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using SimpleJSON;

public class UpdateCardConfigControl : MonoBehaviour {

	/// <summary>
	/// One flag per star rating, index i standing for star i+1; a true flag keeps cards of that
	/// star in the available list.
	/// </summary>
	private bool[] MDatafilter5 = {true,true,true,true,true};
	/// <summary>
	/// Cards placed in a slot, each card's State holding its slot number (1 to 10).
	/// </summary>
	private List<MDataTmpCard> settledCards = new List<MDataTmpCard>();
	/// <summary>
	/// Cards with State 0, shown in the scrolling grid after the star filter is applied.
	/// </summary>
	private List<MDataTmpCard> availableCards = new List<MDataTmpCard>();
	/// <summary>
	/// GameObjects built by freshAvailableCardList, kept so the next refresh can destroy them.
	/// </summary>
	private List<GameObject> EntityavailableCards = new List<GameObject>();
	private List<GameObject> EntitysettledCards = new List<GameObject>();

	public List<GameObject> fightgrids;
	public List<GameObject> pregrids;
	public List<GameObject> filterbuts;
	public List<GameObject> fightimages;
	public List<GameObject> preimages;
	public List<GameObject> prelocks;
	
	public GameObject scene;
	public GameObject selfDiaPanel;
	public GameObject cardGrid;
	public GameObject cardPanel;
	
	//开启额外栏位
	private int openPreCost;
	//暂存栏位信息panel
	private GameObject OpenTag;
	
	//从哪里拖拽->开始位置
	
	public int fromarea = 0;
	//拖拽内容
	public MDataTmpCard tmpcard;
	//拖拽卡牌信息面板
	public GameObject detailPanel;
	public GameObject detailControl;
	public GameObject  main_scene;

	public GameObject freshguard;
	public GameObject[] freshlocation;
	public GameObject[] fresh1;
	public GameObject fresh2;
	public GameObject fresh3;
	public GameObject fresh4;
	public GameObject helpmodule;
	// Use this for initialization
	
	void Awake() {
	}
	void Start () {
	}

	void Update () {
	
	}

	//初始化页面数据
	public void InitConfigUi()
	{
		// Both lists are rebuilt from Player data, so any unsaved drag changes are dropped here.
		settledCards.Clear();
		availableCards.Clear();
		
		foreach(Card card in Player.GetInstance().cards)
		{
			if(card.State > 0)
			{
				settledCards.Add(new MDataTmpCard(card));
			}
			else
			{
				availableCards.Add(new MDataTmpCard(card));
			}
		}
		// Every star filter is switched on before the first redraw, so all unassigned cards are
		// listed.
		ResetFilter();
		freshFilter();
		freshAllCardsList();
		freshPreLock();
		
	}

	public void Reset()
	{
		fromarea = 0;
		tmpcard = null;
	}

	private void filter1()
	{
		ChangeFilter(1);
	}
	
	private void filter2()
	{
		ChangeFilter(2);
	}

	private void filter3()
	{
		ChangeFilter(3);
	}

	private void filter4()
	{
		ChangeFilter(4);
	}
	
	private void filter5()
	{
		ChangeFilter(5);
	}
	//备选卡牌全选
	private void ResetFilter()
	{
		for(int i = 0; i < MDatafilter5.Length; i ++)
		{
			MDatafilter5[i] = true;
		}
	}
	//按照星级挑选备选卡牌
	private void ChangeFilter(int star)
	{
		// Star n toggles index n-1, so star 1 is index 0; freshFilter then redraws buttons and
		// list.
		MDatafilter5[star-1] = !MDatafilter5[star-1];
		freshFilter();
	}
	

	private void ClickPre1()
	{
		ClickPre(1);
	}
	
	private void ClickPre2()
	{
		ClickPre(2);
	}

	private void ClickPre3()
	{
		ClickPre(3);
	}
	
	private void ClickPre4()
	{
		ClickPre(4);
	}
	
	private void ClickPre5()
	{
		ClickPre(5);
	}
	//获取额外栏位
	private void ClickPre(int pos)
	{
		// Slots up to Pregr are already open, so clicking one of them does nothing.
		if(Player.GetInstance().Pregr >= pos)
		{
			return;
		}
		int nextpre = Player.GetInstance().Pregr+1;
		int[] cost = {20, 100, 500};
		// Past the fourth slot a VIP level of 4 or more is needed; below that only a notice is
		// shown.
		if(nextpre > 4 && Player.GetInstance().Vip_level < 4)
		{
			//need vip 4
			Dialog.ShowContinueDialog("当前已经解锁满，开启VIP4级可解锁下一栏位", this.scene, this.selfDiaPanel);
		}else{
			// Worked cost without VIP 4: Pregr 2 gives nextpre 3 and cost[1], 100; Pregr 1 gives
			// cost[0], 20.
			nextpre = Player.GetInstance().Vip_level >= 4 ? nextpre-1:nextpre;
			// While a confirm panel is open, further clicks are ignored, so openPreCost cannot
			// change before OnOpenTagOK reads it.
			if(OpenTag == null)
			{
				openPreCost = cost[nextpre -2];
				GameObject dialogprefad = Resources.Load("Perfabs/OpenTag") as GameObject;
				OpenTag = Instantiate(dialogprefad) as GameObject;
				OpenTag.GetComponent<ExtendInfoTag>().InitMoney(openPreCost, "开启额外一个备战栏位");
				Dialog.ShowCommonDialog(OpenTag, scene, selfDiaPanel, gameObject, "OnOpenTagOK",gameObject, "OnOpenTagCancel");
			}
		}
	}

	private void OnHelpEnter()
	{
		// The tutorial marker is removed while the help guide is shown; the callback set below
		// calls InitFresh to rebuild it when the guide ends.
		DestoryFresh();

		GameObject guide = InitPerfab.Initprefab(selfDiaPanel, "guideinfopage");
		GuideInfoPage page = guide.GetComponent<GuideInfoPage>();
		GameObject scene = this.scene;
		List<GuideInfoPage.guide> list = new List<GuideInfoPage.guide>();
		list.Add (new GuideInfoPage.guide (GuideInfo.Direct.Left, new Vector3 (-380, 208, -2), "出战中的卡牌，按照顺序依次在战斗中出场",10));
		list.Add (new GuideInfoPage.guide (GuideInfo.Direct.Top, new Vector3 (207, 206, -2), "选择出战或者备战的卡牌，可以将下方的卡牌用拖曳的方式放置在出战或者备战的空格中，放置在有卡牌的空格，卡牌会自动替换哦~",16));
		list.Add (new GuideInfoPage.guide (GuideInfo.Direct.Top, new Vector3 (-293, 88, -2), "备战中卡牌在战斗中不出战，战斗结束后会获的经验",13));
		list.Add (new GuideInfoPage.guide (GuideInfo.Direct.Top, new Vector3 (372, 0, -2), "点击星级分配可以快速的找到你所需要的卡牌哦",10));
		list.Add (new GuideInfoPage.guide (GuideInfo.Direct.Top, new Vector3 (-350, -140, -2), "点击可以知道相应卡牌的详细属性，在详细属性中可以实行卡牌的强化操作哦~",12));
		page.Init (scene, list);
		guide.GetComponent<GuideInfoPage> ().setCallBack (gameObject, "InitFresh");
	}
	//开启栏位确认
	private void OnOpenTagOK()
	{
		Dialog.DestroyCommonDialog(OpenTag);
		OpenTag = null;
		// The coin balance is checked locally before any request is sent.
		if(Player.GetInstance().Vcoin < openPreCost)
		{
			Dialog.ShowContinueDialog("元宝不足", scene, selfDiaPanel);
		}else{
			StartCoroutine(AskForExtPre());
		}
	}
	//开启栏位取消
	private void OnOpenTagCancel()
	{
		Dialog.DestroyCommonDialog(OpenTag);
		OpenTag = null;
	}
	//请求服务器添加一个备战栏位
	private IEnumerator AskForExtPre()
	{
		Dictionary<string, string> dic = new Dictionary<string, string>();
		// The coroutine waits for the POST to finish before reading the shared
		// HttpRespone.respone.
		yield return StartCoroutine(HttpRequest.POST(URL.URL_CARD_PRE1, dic));
		JSONNode json = JSONNode.Parse(HttpRespone.respone.text);
		int res = int.Parse(json["body"]["res"].Value);
		int prenow = int.Parse(json["body"]["preparecardgrouplock"].Value);
		if(res == 0)
		{
			// On success the slot count and coin balance are changed locally rather than reloaded
			// from the server.
			Player.GetInstance().Pregr++;
			freshPreLock();
			Player.GetInstance().Vcoin = Player.GetInstance().Vcoin - openPreCost;
			main_scene.GetComponent<UpdateConfigSceneControl>().freshMoney();
		}else{
			Dialog.ShowContinueDialog("与服务器断开连接", scene, selfDiaPanel, true);
		}
		
		
	}

	private void OnSaveSetting()
	{
		Debug.Log("save");
		// Any filled slot, battle or reserve, counts as non-empty for this check.
		if(settledCards.Count == 0)
		{
			Dialog.ShowContinueDialog("出战卡组不能为空", scene, selfDiaPanel);
			return;
		}
		StartCoroutine(AskForSaveSet());
	}

	private IEnumerator AskForSaveSet()
	{
		string fightCards = string.Empty;
		string preCards = string.Empty;
		// Sorting by State puts ids in slot order, so list position encodes the slot.
		settledCards.Sort(new SortSendCard());
		foreach(MDataTmpCard card in settledCards)		
		{
			if(card.State > 0)
			{
				// States 1 to 5 go to the battle list and 6 to 10 to the reserve list, each id
				// followed by a comma.
				if(card.State <= 5)
				{
					fightCards += card.Id + ",";
				}else if(card.State > 5 && card.State <=10)
				{
					preCards += card.Id +",";
				}
			}
		}
		Dictionary<string, string> dic = new Dictionary<string, string>();
		dic.Add("battlecards", fightCards);
		dic.Add("precards", preCards);
		Debug.Log ("fight" + fightCards + "pre" + preCards);
		yield return StartCoroutine(HttpRequest.POST(URL.URL_CARD_SET1, dic));
		JSONNode json = JSONNode.Parse(HttpRespone.respone.text);
		int res = int.Parse(json["body"]["res"].Value);
		Debug.Log("res" + res);
		if(res == 0)
		{
			string[] fightids = null;
			if(!fightCards.Equals(string.Empty))
			{
				// The trailing comma leaves an empty last element, which the loops below skip.
				fightids = fightCards.Split(',');
			}
			string[] preids = null;
			if(!preCards.Equals(string.Empty))
			{
				preids = preCards.Split(',');
			}
			for(int i = 0; i < Player.GetInstance().cards.Count; i ++)
			{
				Card card = Player.GetInstance().cards[i];
				// Every card is reset first, so any card not named in either list becomes
				// unassigned.
				card.State = 0;
				if(fightids != null)
				{
					for(int j = 0; j < fightids.Length; j ++)
					{
						if(!fightids[j].Equals(string.Empty) && card.Id == long.Parse(fightids[j]))
						{
							// Slots are renumbered by list position: cards in slots 1 and 3 become
							// 1 and 2, closing gaps.
							card.State = j+1;
						}
					}
				}
				if(preids != null)
				{
					for(int k = 0; k < preids.Length; k ++)
					{
						if(!preids[k].Equals(string.Empty) && card.Id == long.Parse(preids[k]))
						{
							// Reserve ids get 6 onward, likewise packed without gaps.
							card.State = k + 1 + 5;
						}
					}
				}
			}
			// Saving during tutorial step 1101 moves it to 1102, which InitFresh shows and then
			// sets to 12.
			if(Player.GetInstance().FreshLevel == 1101)
			{
				Player.GetInstance().FreshLevel = 1102;
				DestoryFresh();

				InitFresh ();
			}
			// Rebuilds both lists from the updated Player cards.
			InitConfigUi();
		}else{
			Dialog.ShowContinueDialog("与服务器断开连接", scene, selfDiaPanel, true);
		}
	}
	//拖拽结束
	public void DragEnd(int fromarea, int endarea, MDataTmpCard dragItem)
	{
		if(fromarea <= 0 && endarea <= 0)
		{
			return;
		}else if(fromarea > 0 && endarea <=0)
		{
			if(tmpcard != null)
			{
				// Dragging a slot card back to the list: the card in the source slot goes back to
				// State 0.
				foreach(MDataTmpCard card in settledCards)
				{
					if(card.State == fromarea)
					{
						card.State = 0;
						availableCards.Add(card);
						settledCards.Remove(card);
						// break leaves the loop right after Remove, which keeps the foreach from
						// going on over a changed list.
						break;
					}
				}
			}
			freshFilter();
			freshSettledCardList();
		}else if(fromarea <= 0 && endarea > 0)
		{
			// Target must be an unlocked slot: with Pregr 2, slots up to 7 are accepted.
			if(endarea > (Player.GetInstance().Pregr + 5))
			{
				ResetTmpDrag();
				return;
			}
			if(tmpcard != null)
			{
				// The first drag into a slot during tutorial step 11 moves it to step 1101.
				if(Player.GetInstance().FreshLevel == 11)
				{	
					Player.GetInstance().FreshLevel = 1101;
					DestoryFresh();
					InitFresh ();
				}
				foreach(MDataTmpCard card in settledCards)
				{
					// Any card already in the target slot is pushed back to the available list
					// before the dragged card takes its place.
					if(card.State == endarea)
					{
						card.State = 0;
						availableCards.Add(card);
						settledCards.Remove(card);
						break;
					}
				}
				foreach(MDataTmpCard card in availableCards)
				{
					if(card.Id == tmpcard.Id)
					{
						availableCards.Remove(card);
						card.State = endarea;
						settledCards.Add(card);
						break;
					}
				}
			}
			ResetTmpDrag();
			freshFilter();
			freshSettledCardList();
		}else if(fromarea > 0 && endarea > 0)
		{
			bool exists = false;
			foreach(MDataTmpCard card in settledCards)
			{
				if(card.State == fromarea)
				{
					exists = true;	
				}
			}
			// The drag is dropped if the target slot is locked or no card sits in the source slot.
			if(endarea > (Player.GetInstance().Pregr + 5) || !exists)
			{
				ResetTmpDrag();
				return;
			}
			if(tmpcard != null)
			{
				MDataTmpCard endcard = null;
				MDataTmpCard fromcard = null;
				foreach(MDataTmpCard card in settledCards)
				{
					if(card.State == endarea)
					{
						endcard = card;	
					}
					if(card.State == fromarea)
					{
						fromcard = card;
					}
				}
				// Swaps the two slots; if the target is empty, only the source card moves.
				if(endcard != null)
				{
					endcard.State = fromarea;
				}
				if(fromcard != null)
				{
					fromcard.State = endarea;
				}
				endcard = null;
				fromcard = null;
			}
			freshSettledCardList();
			ResetTmpDrag();
		}
	}

	private void ResetTmpDrag()
	{
		fromarea = 0;
		tmpcard = null;
	}

	//刷新卡组
	private void freshAllCardsList()
	{
		freshAvailableCardList();
		freshSettledCardList();
	}
	//刷新额外栏位
	private void freshPreLock()
	{
		int nowPre = Player.GetInstance().Pregr;
		
		// Lock i covers reserve slot i+1, so with Pregr 2 locks 0 and 1 are hidden and the rest
		// shown.
		for (int i = 0; i < prelocks.Count; i++)
		{
			if (i <= nowPre-1)
			{
				prelocks[i].SetActive(false);
			}
			else
			{prelocks[i].SetActive(true);
				
			}
		}
	}
	
	//刷新备选卡牌
	private void freshAvailableCardList()
	{
		//销毁之前生成的全部卡牌
		for(int i = 0; i < EntityavailableCards.Count; i ++)
		{
			// Moving each object out of the grid before Destroy, which Unity completes only at
			// frame end, keeps the grid from laying out dying cards.
			EntityavailableCards[i].transform.parent = scene.transform;
			Destroy(EntityavailableCards[i]);
			cardGrid.GetComponent<UIGrid>().repositionNow = true;
		}
		EntityavailableCards.Clear();
		//刷新备选卡牌
		List<MDataTmpCard> temp = ITools.getStarCardsList(MDatafilter5, availableCards);
		temp.Sort(new SortCard());
		GameObject prefabcard = Resources.Load("Perfabs/CardWithInfo") as GameObject;
		for(int i = 0; i < temp.Count; i ++)
		{
			GameObject cardobject = Instantiate(prefabcard) as GameObject;
			cardobject.transform.parent = cardGrid.transform;
			cardobject.GetComponent<UpdateCardWithInfo>().InitCard(temp[i]);
			cardobject.GetComponent<UpdateCardWithInfo>().window = detailPanel;
			cardobject.GetComponent<UpdateCardWithInfo>().scene = scene;
			cardobject.GetComponent<UpdateCardWithInfo>().windowControl = detailControl;
			cardobject.GetComponent<UpdateCardWithInfo>().main_scene = main_scene;
			cardobject.GetComponent<UpdateCardWithInfo>().fight.SetActive(false);
			// Each card gets scrolling of the card panel and a drag handler pointing back to this
			// controller.
			DragPanelContents drag = cardobject.AddComponent<DragPanelContents>();
			drag.draggablePanel = cardPanel.GetComponent<UIDraggablePanel>();
			UpdateCardConfigAvaDrag updrag = cardobject.AddComponent<UpdateCardConfigAvaDrag>();
			updrag.controlPanel = gameObject;
			updrag.ui = scene;
			cardobject.transform.localScale = new Vector3(1,1,1);
			cardobject.transform.localPosition = new Vector3(0,0,-5);
			EntityavailableCards.Add(cardobject);
		}
		cardGrid.GetComponent<UIGrid>().repositionNow = true;
		prefabcard =  null;
	}

	//刷新已编入卡牌
	private void freshSettledCardList()
	{
		for(int i = 0; i < EntitysettledCards.Count; i ++)
		{
			Destroy(EntitysettledCards[i]);
		}
		
		// Every slot target's card reference is cleared first, so emptied slots hold none.
		for(int i = 0; i < pregrids.Count; i ++)
		{
			if(pregrids[i].GetComponentInChildren<UpdateCardDragEnd>().mcard != null)
			{
				pregrids[i].GetComponentInChildren<UpdateCardDragEnd>().mcard = null;
			}
		}
		for(int i = 0; i < fightgrids.Count; i ++)
		{
			if(fightgrids[i].GetComponentInChildren<UpdateCardDragEnd>().mcard != null)
			{
				fightgrids[i].GetComponentInChildren<UpdateCardDragEnd>().mcard = null;
			}
		}
		
		GameObject prefabcard = Resources.Load("Perfabs/CardWithInfo(Little)") as GameObject;
		for(int i = 0; i < settledCards.Count; i ++)
		{
			GameObject card = Instantiate(prefabcard) as GameObject;
			int pos = settledCards[i].State;
			// State above 5 is a reserve slot: State 7 maps to pregrids[1], State 3 to
			// fightgrids[2].
			if(pos > 5)
			{
				card.transform.parent = pregrids[pos - 1 - 5].transform;
				pregrids[pos - 1 - 5].GetComponentInChildren<UpdateCardDragEnd>().mcard = settledCards[i];
			}else
			{
				card.transform.parent = fightgrids[pos -1].transform;
				fightgrids[pos-1].GetComponentInChildren<UpdateCardDragEnd>().mcard = settledCards[i];
			}
			card.GetComponent<UpdateCardWithInfoLittle>().InitCard(settledCards[i]);
			card.transform.localScale = new Vector3(1,1,1);
			card.transform.localPosition = new Vector3(0,0,-2);
			EntitysettledCards.Add(card);
		}
	}

	//刷新滤镜
	private void freshFilter()
	{
		for(int i = 0; i < filterbuts.Count; i ++)
		{
			if(MDatafilter5[i] == true)
			{
				// Each button uses a pair of sprites: for star 1 index 0, on is sprite 2 and off
				// is sprite 1.
				filterbuts[i].GetComponent<UISprite>().spriteName = "cdcfg_ui_starbut_"+ (i*2 + 2);
			}else
			{
				filterbuts[i].GetComponent<UISprite>().spriteName = "cdcfg_ui_starbut_"+ (i*2 + 1);
			}
			filterbuts[i].GetComponent<UISprite>().MakePixelPerfect();
		}
		Vector3 cardPanelpos = cardPanel.transform.localPosition;
		// Scroll position and clip centre are reset to x 0, so the rebuilt list starts at its
		// first card.
		cardPanelpos.x = 0;
		cardPanel.transform.localPosition = cardPanelpos;
		Vector3 clip = (Vector3)cardPanel.GetComponent<UIPanel>().clipRange;
		clip.x = 0;
		cardPanel.GetComponent<UIPanel>().clipRange = clip;
		freshAvailableCardList();
	}

	void DestoryFresh()
	{
		if(freshguard != null)
		{
			Destroy(freshguard);
			freshguard = null;
		}
	}
	public void InitFresh()
	{
		int FreshLevel = Player.GetInstance().FreshLevel; 
		GameObject guard = (GameObject)(Resources.Load ("Perfabs/FreshGuard"));

		// Tutorial levels from 11 on, except 13, block input on both scenes; each step then
		// reopens only what it needs.
		if(FreshLevel >=11 && FreshLevel != 13)
		{
			ITools.closeBoxCollider(scene);
			ITools.closeBoxCollider(main_scene);
		}

		if(FreshLevel == 11)
		{
			freshguard = Instantiate(guard) as GameObject;
			freshguard.transform.parent = selfDiaPanel.transform;
			freshguard.transform.localPosition = new Vector3(0,0,-30);
			freshguard.transform.localScale = new Vector3 (1, 1, 1);
			freshguard.name = "FreshGuard";
			freshguard.GetComponent<UpdateFreshButton> ().InitFreshPageData(2,freshlocation,scene,false);
			// Step 11 opens the first available card and so needs at least one available card.
			ITools.openBoxCollider(EntityavailableCards[0]);
			ITools.openBoxCollider(fresh1[1]);
		}
		else if(FreshLevel == 1101)
		{
			freshguard = Instantiate(guard) as GameObject;
			freshguard.transform.parent = selfDiaPanel.transform;
			freshguard.transform.localPosition = new Vector3(0,0,-30);
			freshguard.transform.localScale = new Vector3 (1, 1, 1);
			freshguard.name = "FreshGuard";
			freshguard.GetComponent<UpdateFreshButton> ().InitFreshPageData(1,fresh2,scene,true);
		}
		else if(FreshLevel == 1102)
		{
			freshguard = Instantiate(guard) as GameObject;
			freshguard.transform.parent = selfDiaPanel.transform;
			freshguard.transform.localPosition = new Vector3(0,0,-30);
			freshguard.transform.localScale = new Vector3 (1, 1, 1);
			freshguard.name = "FreshGuard";
			freshguard.GetComponent<UpdateFreshButton> ().InitFreshPageData(1,fresh3,scene,false);
			ITools.openBoxCollider(fresh3);
			// Showing step 1102 already records the next level, 12.
			Player.GetInstance().FreshLevel = 12;
		}
	}

	private class SortCard : IComparer<MDataTmpCard> 
	{
		/// <summary>
		/// Higher star first, then higher Id. It returns 0 only for the same card.
		/// </summary>
		public int Compare(MDataTmpCard x, MDataTmpCard y)
		{
			int result = 0;
			if(x.Star > y.Star)
			{
				result = -1;
			}else if(x.Star < y.Star)
			{
				result = 1;
			}else if(x.Star == y.Star)
			{
				if(x.Id > y.Id)
				{
					result = -1;
				}else if(x.Id < y.Id){
					result = 1;
				}
			}
			return result;	
		}
	}

	private class SortSendCard : IComparer<MDataTmpCard>
	{
		/// <summary>
		/// Ascending State, so battle slots 1 to 5 come before reserve slots 6 to 10.
		/// </summary>
		public int Compare(MDataTmpCard x, MDataTmpCard y)
		{
			int result = 0;
			if(x.State < y.State)
			{
				result = -1;
			}else if(x.State > y.State)
			{
				result = 1;
			}
			
			return result;
		}
	}
}
