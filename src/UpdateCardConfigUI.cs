/*
 * Runs a card-configuration screen. On enable it copies the current group's fight and reserve
 * slots from the CardData singleton into a 2×5 grid, pushes them into ten slot objects, and fills
 * a scrolling grid with the owned cards that are not slotted. The scrolling grid keeps at most
 * showAmount+2 prefab instances, and the InitElement delegate maps a 1-based element id to
 * allCards. Drag handlers call TakeOffCard, RemoveCard and AddCard to move cards between allCards
 * and the slots, and RefreshElementList rebinds the visible instances afterwards. Saving posts the
 * slot ids and, on success, writes the grid back into CardData; static copies of scene objects let
 * the static initNewPlayer drive the beginner guide.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class UpdateCardConfigUI : MonoBehaviour {
	
	/// <summary>
	/// Five fight-slot objects, each with an UpdateSelectCard; slot i shows cards[0,i].
	/// </summary>
	public GameObject[] fightCards = new GameObject[5];
	/// <summary>
	/// Five reserve-slot objects, each with an UpdateSelectCard and a BoxCollider; slot i shows
	/// cards[1,i].
	/// </summary>
	public GameObject[] prepareCards = new GameObject[5];
	
	private CardData cardData;
	/// <summary>
	/// Working copy of the current group: row 0 holds the fight slots and row 1 the reserve slots,
	/// and Id -1 marks an empty slot. It reaches CardData only after a successful save.
	/// </summary>
	private CardElement[,] cards = new CardElement[2,5];
	public Camera ca ;
	/// <summary>
	/// 1-based; CardData.CardGroup is indexed with currentGroupID - 1.
	/// </summary>
	private int currentGroupID;
	
	
	/// <summary>
	/// Owned cards not placed in any slot, in display order; grid element id k shows allCards[k-1].
	/// </summary>
	private List<CardElement> allCards ;
	/// <summary>
	/// Unfiltered snapshot of CardData.AllCards taken on the first InitAllCards only; OrderCardData
	/// restores from it, so cards hidden by an earlier filter can come back.
	/// </summary>
	private List<CardElement> allCardsCopy;
	/// <summary>
	/// Instances built by InitCardGrid; the same list is handed to DynamicList as ElementList and
	/// exposed as stcardList.
	/// </summary>
	private List<GameObject> cardList = new List<GameObject>();
	private List<CardElement> nativeCards;
	
	/// <summary>
	/// Every grid instance to destroy on the next rebuild, including those TakeOffCard adds.
	/// </summary>
	public List<GameObject> cardwithinfos = new List<GameObject>();
	public GameObject sysdialogue;
	public GameObject systemWindow;
	public GameObject scene;
	public GameObject screenWindow;
	public GameObject costLabel;
	public GameObject totalLabel;
	public GameObject cardGrid;
	public GameObject cardPanel;
	public GameObject dragUI;

	private GameObject noticeDialog;
	
	private GameObject alertDialog;
	
	private CardElement removeCard;
	private CardElement addCard;
	
	/// <summary>
	/// Card lifted out of a slot while a drag is in progress; the matching drop removes it from
	/// allCards again.
	/// </summary>
	private CardElement tobCardElement = null;
	
	private GameObject tobCard;
	
	public GameObject CGButtonNumber;
	
	public GameObject windowPanel;
	/// <summary>
	/// 新手引导所有东西
	/// </summary>
	public static GameObject stNewPlayer;//实例化的引导
	/// <summary>
	/// Start mirrors this and the following inspector references into static fields so that the
	/// static initNewPlayer can reach them.
	/// </summary>
	public GameObject bgui;
	public static GameObject stbgui;//父节点所有内容
	public static GameObject stcardGrid;//卡片内容，
	public GameObject descard;
	public static GameObject stdescard;
	public static List<GameObject> stcardList;
	public GameObject save_button;
	public static GameObject stsave_button;
	
	/// <summary>
	/// Lets Update run the guide check once, after the grid has instances.
	/// </summary>
	private bool InitNew = true;
	
	/// <summary>
	/// Set after the first InitAllCards so that allCardsCopy is filled only once.
	/// </summary>
	private bool firstload = false;
	private GameObject cardWindow;
	void Start()
	{
		//卡牌管理界面 找的节点
		stbgui = bgui;
		// stcardGrid receives cardPanel, the draggable panel, not cardGrid.
		stcardGrid = cardPanel;
		stdescard = descard;
		stcardList = cardList;
		stsave_button = save_button;//保存按钮节点以赋值
	}
	void OnEnable()
	{
		// Runs every time the screen becomes active, so any unsaved slot changes are replaced with
		// the data in CardData.
		cardData = CardData.GetInstance();
		InitCurrentCards();//初始化当前卡牌
		
	}
	 void Update()
	{
		// Waits for at least one grid instance because guide step 106 reads stcardList[0].
		if(cardList!=null && cardList.Count > 0 && InitNew) //初始化卡牌管理界面为新手引导
		{
			initNewPlayer();
			InitNew = false;
		}
	}
	
	
	/// <summary>
	/// 初始化当前卡牌状态，6套卡牌切换的时候调用 当前卡牌出战 和 备战
	/// </summary>
	private void InitCurrentCards(){
		// Group 1 reads CardGroup[0, *, *].
		currentGroupID = cardData.CurrentGroupID ;//当前卡组
		CGButtonNumber.GetComponent<UILabel>().text = "" + currentGroupID;
		
		for (int i = 0; i < 2; i++) {
			for(int j = 0; j < 5; j++)
			{
				cards[i,j] = cardData.CardGroup[currentGroupID - 1, i, j] ;//当前卡牌属于出战还是备战
				
			}
		
		}
		// Fight slots are never locked.
		for(int i = 0; i < 5; i++)
		{
			fightCards[i].GetComponent<UpdateSelectCard>().IsLocked = false ;
			fightCards[i].GetComponent<UpdateSelectCard>().Element = cards[0,i] ;//创建卡牌
				  
		}
		for(int i = 0; i < 5; i++)
		{
			// Only the first UnlockedPrepareAmount reserve slots open; with 2 unlocked, slots 0–1
			// open and 2–4 are locked.
			if(i < cardData.UnlockedPrepareAmount)
				prepareCards[i].GetComponent<UpdateSelectCard>().IsLocked = false ;
			else
			{
				prepareCards[i].GetComponent<UpdateSelectCard>().IsLocked = true ;//备战卡牌修改
				
				prepareCards[i].GetComponent<BoxCollider>().enabled = true;
			}
			prepareCards[i].GetComponent<UpdateSelectCard>().Element = cards[1,i] ;
			
		}

		
		// Must follow the loops above, because InitAllCards excludes whatever cards now holds.
		InitAllCards();//初始化所有卡牌
		UpdateLabel();//更新卡组界面费用
	}
	
	/// <summary>
	/// Rebuilds allCards as CardData.AllCards minus every card whose Id matches a non-empty slot,
	/// then rebuilds the grid; for example, 8 owned cards with 3 slotted leave 5.
	/// </summary>
	private void InitAllCards()
	{
		allCards = new List<CardElement>() ;//所有卡初始化重新赋值
		if(allCardsCopy == null)
		{
			allCardsCopy = new List<CardElement>() ;
		}
		for(int i = 0; i < cardData.AllCards.Count; i ++)
		{
			CardElement ce = cardData.AllCards[i] ;
			allCards.Add(ce) ;
			// Later calls see CardData.AllCards after OrderCardData has filtered it, so only this
			// first pass copies the full list.
			if(!firstload)
				allCardsCopy.Add(ce);//复制所有卡牌item
		}
		firstload = true;
		List<CardElement> removList = new List<CardElement>();//当前已经选择出战和备战卡牌
		for(int i = 0; i < 2; i ++)
		{
			for(int j = 0 ; j < 5 ; j++)
			{
				if(cards[i,j] != null && cards[i,j].Id != -1)
				{
					for(int x = 0; x < allCards.Count; x++)
					{
						if(allCards[x].Id == cards[i,j].Id)//当前的卡牌等于所有的卡牌
						{
							removList.Add(allCards[x]) ;//删除当前卡组ID的卡牌，添加到
						}
					}
				}
				
			}	
		}
		
		// Removal happens after the scan so that removing entries does not shift the indices being
		// scanned.
		for(int j = 0; j < removList.Count; j++)
		{
			CardElement card = removList[j];
			bool rm = allCards.Remove(card) ;//所有的卡牌里面除开出战卡组卡牌，
			if(rm) {}
		}
		
		InitCardGrid();
	}
		
	/// <summary>
	/// Destroys the previous instances and creates up to showAmount+2 new ones, which DynamicList
	/// rebinds as the list scrolls.
	/// </summary>
	private void InitCardGrid(){
		foreach(GameObject go in cardList)
		{
			// Destroy only takes effect later in the frame, so the instance is moved out of the
			// grid first to keep the reposition from counting it.
			go.transform.parent = gameObject.transform ;
			Destroy(go) ;
		}
		
		cardList.Clear() ;
		if(cardwithinfos.Count > 0)
		{
			foreach(GameObject go in cardwithinfos)
			{
				go.transform.parent = costLabel.transform ;
				Destroy(go) ;

				cardGrid.GetComponent<UIGrid>().repositionNow = true ;
			}
			cardwithinfos.Clear() ;
		}
		
		// showAmount is the number of cells visible at once.
		int listShow = cardGrid.GetComponent<CenterLocked>().showAmount ;
		cardGrid.GetComponent<DynamicList>().initElement = new DynamicList.InitElement(InitElement) ;
		GameObject ele =  Resources.Load("Perfabs/CardWithInfo") as GameObject;
		// With showAmount 4 and 30 cards this creates 6 instances; with 3 cards it creates 3.
		int length = allCards.Count > listShow+2 ? listShow+2 : allCards.Count;//最多再出2个,防卡顿
		for(int i = 0; i < length; i++)
		{
			GameObject go = Instantiate(ele) as GameObject ;
			go.transform.parent = cardGrid.transform ;
			cardwithinfos.Add(go);
			go.GetComponent<UpdateCardWithInfo>().window = systemWindow ;
			go.GetComponent<UpdateCardWithInfo>().scene = windowPanel ;
			go.GetComponent<UpdateCardWithInfo>().fight.SetActive(false);
			DragPanelContents drag = go.AddComponent<DragPanelContents>() ;
			drag.draggablePanel = cardPanel.GetComponent<UIDraggablePanel>() ;
			DynamicElement element = go.AddComponent<DynamicElement>() ;
			element.list = cardGrid.GetComponent<DynamicList>() ;
			// Ids start at 1 to match InitElement's allCards[id - 1].
			element.Id = i + 1 ;
				//这边是对卡片的拖动事件添加
				UpdateCardConfigCardDrag dra = go.AddComponent<UpdateCardConfigCardDrag>();
				dra.mainUI = this;
				dra.ui = dragUI;

			go.transform.localScale = new Vector3(1.05f, 0.9f, 1f) ;
			go.transform.localPosition = new Vector3(0f, 0f ,0f) ;
			cardList.Add(go) ;
			cardGrid.GetComponent<DynamicList>().ElementList = cardList;
		}
		ele = null ;
		// Passes the full card count, not the instance count, so the scroll range covers the whole
		// list.
		cardGrid.GetComponent<CenterLocked>().UpdateCellAmount(allCards.Count) ;
		cardGrid.GetComponent<CenterLocked>().UpdateOffset() ;
		cardGrid.GetComponent<UIGrid>().repositionNow = true ;
		
	}

   
	/// <summary>
	/// Fills the grid with 20 placeholder cards, one instance each, without DynamicElement; these
	/// instances go into cardList but not cardwithinfos.
	/// </summary>
	private void InitNativeCard(){
		foreach(GameObject go in cardList)
		{
			go.transform.parent = gameObject.transform ;
			Destroy(go) ;
		}
		
		cardList.Clear() ;
		
		GameObject ele =  Resources.Load("Perfabs/CardWithInfo") as GameObject;
		nativeCards = new List<CardElement>();
		for(int i = 0; i < 20; i++)
		{
			nativeCards.Add(new CardElement("shut up"));
		}
		
		for(int i = 0; i < nativeCards.Count; i++)
		{
			GameObject go = Instantiate(ele) as GameObject ;
			go.transform.parent = cardGrid.transform ;
			go.GetComponent<UpdateCardWithInfo>().InitCard(nativeCards[i]) ;
			
			DragPanelContents drag = go.AddComponent<DragPanelContents>() ;
			drag.draggablePanel = cardPanel.GetComponent<UIDraggablePanel>() ;
			
			UpdateCardConfigCardDrag dra = go.AddComponent<UpdateCardConfigCardDrag>();
			dra.mainUI = this;
			dra.ui = dragUI;
			
			go.transform.localScale = new Vector3(1.05f, 0.9f, 1f) ;
			go.transform.localPosition = new Vector3(0f, 0f ,0f) ;
			cardList.Add(go) ;
		}	
		ele = null ;
		cardGrid.GetComponent<CenterLocked>().UpdateCellAmount() ;
		cardGrid.GetComponent<CenterLocked>().UpdateOffset() ;
		cardGrid.GetComponent<UIGrid>().repositionNow = true ;
	}
	
	/// <summary>
	/// Adds 2 placeholder cards to allCards and puts placeholders in all five fight slots. New
	/// instances are appended to the existing ElementList, not replacing it.
	/// </summary>
	private void InitCardList(){
		
		for(int i = 0; i < 2; i++)
		{
			allCards.Add( new CardElement("shut up")) ;
		}
		
		for(int i = 0; i < 5; i ++)
		{
			cards[0,i] = new CardElement("shut up");
			fightCards[i].GetComponent<UpdateSelectCard>().Element = cards[0,i] ;
		}
		
		int listShow = cardGrid.GetComponent<CenterLocked>().showAmount ;
		cardGrid.GetComponent<DynamicList>().initElement = new DynamicList.InitElement(InitElement) ;
		GameObject ele =  Resources.Load("Perfabs/CardWithInfo") as GameObject;
		int length = allCards.Count > listShow+2 ? listShow+2 : allCards.Count;//最多再出2个,防卡顿
		for(int i = 0; i < length; i++)
		{
			GameObject go = Instantiate(ele) as GameObject ;
			go.transform.parent = cardGrid.transform ;
			go.GetComponent<UpdateCardWithInfo>().window = systemWindow ;
			go.GetComponent<UpdateCardWithInfo>().scene = windowPanel ;
			DragPanelContents drag = go.AddComponent<DragPanelContents>() ;
			drag.draggablePanel = cardPanel.GetComponent<UIDraggablePanel>() ;
			DynamicElement element = go.AddComponent<DynamicElement>() ;
			element.list = cardGrid.GetComponent<DynamicList>() ;
			element.Id = i+1;
			UpdateCardConfigCardDrag dra = go.AddComponent<UpdateCardConfigCardDrag>();
			dra.mainUI = this;
			dra.ui = dragUI;

			
			go.transform.localScale = new Vector3(1.05f, 0.9f, 1f) ;
			go.transform.localPosition = new Vector3(0f, 0f ,0f) ;
			cardList.Add(go) ;
			cardGrid.GetComponent<DynamicList>().ElementList.Add(go);
		}
		ele = null ;
		cardGrid.GetComponent<CenterLocked>().UpdateCellAmount(allCards.Count) ;
		cardGrid.GetComponent<CenterLocked>().UpdateOffset() ;
		cardGrid.GetComponent<UIGrid>().repositionNow = true ;
	}
	
	/// <summary>
	/// Delegate given to DynamicList: binds an instance to the card at 1-based id; an id outside
	/// 1..allCards.Count throws ArgumentOutOfRangeException.
	/// </summary>
	private void InitElement(GameObject obj, int id)
	{
		obj.GetComponent<UpdateCardWithInfo>().InitCard(allCards[id - 1]) ;
	}
	
	/// <summary>
	/// Rebinds an instance to the card at its current DynamicElement Id.
	/// </summary>
	private void RefreshElement(GameObject obj)
	{
		//这里再卡牌移动之后，卡牌赋值
		obj.GetComponent<UpdateCardWithInfo>().InitCard(allCards[(int)obj.GetComponent<DynamicElement>().Id - 1]);
	}
	
	/// <summary>
	/// Only renumbers the instance; it does not call InitCard.
	/// </summary>
	private void RefreshElement(GameObject obj, int id)
	{
		//这里再卡牌移动之后，卡牌ID更新
		obj.GetComponent<DynamicElement>().Id = id;
	}
	
	/// <summary>
	/// Chooses one of three cases. If isTemp is false, the card is returned to the list for good
	/// and appended to allCards. If isTemp and isTakeOff are both true, the card is lifted from a
	/// slot, added provisionally and remembered in tobCardElement. If isTemp is true and isTakeOff
	/// false, the drop has finished and the provisional card leaves allCards again.
	/// </summary>
	public void TakeOffCard(bool isTemp, bool isTakeOff, CardElement c)//拖放卡牌创建接收出战卡牌,c参数表示拖动的item的卡牌数据
	{
		if(c == null) return;
		// Id -1 is an empty slot, so there is nothing to move.
		if(c.Id == -1) return;//choose卡牌本来就是-1，不是卡牌
		if(!isTemp)
		{
			//卡牌拖动出去之后
			allCards.Add(c) ;//向所有卡牌加入拖动出去的卡牌
			// A new instance is created only while fewer than showAmount+2 exist and DynamicList
			// reports FullUse; with showAmount 4, five instances gain a sixth, while six only
			// refresh.
			if(cardGrid.GetComponent<DynamicList>().ElementList.Count < cardGrid.GetComponent<CenterLocked>().showAmount+2 && cardGrid.GetComponent<DynamicList>().FullUse())	
			{
				GameObject go_t =  Resources.Load("Perfabs/CardWithInfo") as GameObject;//创建一个卡牌
				tobCard = Instantiate(go_t) as GameObject ;//添加上去的卡牌
				go_t = null;
				tobCard.transform.parent = cardGrid.transform ;
				tobCard.GetComponent<UpdateCardWithInfo>().InitCard(c) ;//卡牌赋值
				tobCard.GetComponent<UpdateCardWithInfo>().window = systemWindow ;
				tobCard.GetComponent<UpdateCardWithInfo>().scene = windowPanel ;
				tobCard.GetComponent<UpdateCardWithInfo>().fight.SetActive(false);
				DragPanelContents drag = tobCard.AddComponent<DragPanelContents>();
				drag.draggablePanel = cardPanel.GetComponent<UIDraggablePanel>() ;
				DynamicElement element = tobCard.AddComponent<DynamicElement>() ;
				element.list = cardGrid.GetComponent<DynamicList>() ;
				cardGrid.GetComponent<DynamicList>().AddObject(tobCard);
				
				UpdateCardConfigCardDrag dra = tobCard.AddComponent<UpdateCardConfigCardDrag>();
				dra.mainUI = this;
				dra.ui = dragUI;
				
				
				tobCard.transform.localScale = new Vector3(1.05f, 0.9f, 1f) ;
				tobCard.transform.localPosition = new Vector3(0, 0, 0) ;//卡牌位置
				cardwithinfos.Add(tobCard);
				
				cardGrid.GetComponent<CenterLocked>().UpdateCellAmount(allCards.Count) ;
				cardGrid.GetComponent<CenterLocked>().CheckLRButton();
				 // repositionNow为True则会重新排布其子结点。
				cardGrid.GetComponent<UIGrid>().repositionNow = true ;
			}
			else
			{
				RefreshElementList();//卡牌拖上去又拖出来比较落回原来位置，只刷新，其实才负责排序...
			}
		}
		else if(isTakeOff)
		{
			//拖上去
			tobCardElement = c ;//对于需要取出的元素，先备份
			// Added before the grid check so that the cell count already includes it.
			allCards.Add(c) ;
			cardGrid.GetComponent<CenterLocked>().UpdateCellAmount(allCards.Count);
			if(cardGrid.GetComponent<DynamicList>().ElementList.Count < cardGrid.GetComponent<CenterLocked>().showAmount+2 && cardGrid.GetComponent<DynamicList>().FullUse())	
			{
				GameObject go_t =  Resources.Load("Perfabs/CardWithInfo") as GameObject;
				tobCard = Instantiate(go_t) as GameObject ;
				go_t = null;
				tobCard.transform.parent = cardGrid.transform ;
				tobCard.GetComponent<UpdateCardWithInfo>().window = systemWindow ;
				tobCard.GetComponent<UpdateCardWithInfo>().scene = windowPanel ;
				tobCard.GetComponent<UpdateCardWithInfo>().InitCard(c) ;
				tobCard.GetComponent<UpdateCardWithInfo>().fight.SetActive(false);
				DragPanelContents drag = tobCard.AddComponent<DragPanelContents>() ;
				drag.draggablePanel = cardPanel.GetComponent<UIDraggablePanel>() ;
				DynamicElement element = tobCard.AddComponent<DynamicElement>() ;
				element.list = cardGrid.GetComponent<DynamicList>() ;
				cardGrid.GetComponent<DynamicList>().AddObject(tobCard);
				
				UpdateCardConfigCardDrag dra = tobCard.AddComponent<UpdateCardConfigCardDrag>();
				dra.mainUI = this;
				dra.ui = dragUI;
				
				tobCard.transform.localScale = new Vector3(1.05f, 0.9f, 1f) ;
				tobCard.transform.localPosition = new Vector3(0, 0, 0) ;
				cardwithinfos.Add(tobCard);
				
				cardGrid.GetComponent<CenterLocked>().UpdateCellAmount(allCards.Count) ;
				cardGrid.GetComponent<CenterLocked>().CheckLRButton();
				cardGrid.GetComponent<UIGrid>().repositionNow = true ;
			}
			else
			{
				RefreshElementList();
			}
		}
		else if(!isTakeOff)
		{
			//落下
			if(tobCardElement != null)
			{
				// A drop for a different card is ignored and the pending card stays in allCards.
				if(tobCardElement.Id != c.Id)
					return ;//这边判断是否等于tob卡牌，对于不是的卡牌返回。
			}
			// If nothing is pending, this removes nothing and the list is only refreshed.
			allCards.Remove(tobCardElement) ;
			RefreshElementList();
			// Clears the pending state; any instance created for it stays in the grid and in
			// cardwithinfos.
			tobCardElement = null;
			tobCard = null ;
		}
	}
	
	/// <summary>
	/// Assigning a card removes it from allCards, as when it is placed in a slot. Assigning null
	/// removes the previously held card instead, then clears the field.
	/// </summary>
	public CardElement RemoveCard
	{
		get
		{
			return removeCard;
		}
		
		set
		{
			if(value == null)
			{
				allCards.Remove(removeCard) ;
				RefreshElementList();
			}
			removeCard = value;
			if(removeCard == null) return;
			allCards.Remove(removeCard) ;
			RefreshElementList();
		}
	}
	
	/// <summary>
	/// Assigning a card appends it to allCards and refreshes the grid; assigning null only clears
	/// the field.
	/// </summary>
	public CardElement AddCard
	{
		get
		{
			return addCard ;
		}
		
		set
		{
			addCard = value;
			if(addCard == null) return;
			allCards.Add(addCard) ;
			RefreshElementList();
		}
	}
	
	/// <summary>
	/// Resets the field without touching allCards, unlike assigning null to RemoveCard.
	/// </summary>
	public void ClearRemoveCard(){
		//清除目前出战还是备用队列的卡牌
		removeCard = null;
	}
	
	/// <summary>
	/// When there are fewer cards than instances, instance i shows allCards[i] and the surplus
	/// instances shrink to zero scale; for example, 3 cards and 6 instances hide instances 3–5.
	/// Otherwise every Id shifts down by the amount the last id overshoots.
	/// </summary>
	private void RefreshElementList(){
		if(allCards.Count < cardGrid.GetComponent<DynamicList>().ElementList.Count)
		{	
			for(int i = 0; i < cardGrid.GetComponent<DynamicList>().ElementList.Count; i ++)
			{
				if(i < allCards.Count)
				{
					cardGrid.GetComponent<DynamicList>().ElementList[i].transform.localScale = new Vector3(1.05f, 0.9f, 1f) ;
					InitElement(cardGrid.GetComponent<DynamicList>().ElementList[i], i + 1);
				}
				else
				{
					cardGrid.GetComponent<DynamicList>().ElementList[i].transform.localScale = new Vector3(0f, 0f, 1) ;
				}
			}
		}
		else
		{
			// With LastID 12 and 10 cards, every Id drops by 2; the clamp keeps ids from moving up
			// when the list has grown.
			int offset = cardGrid.GetComponent<DynamicList>().LastID() - allCards.Count ;
			if(offset < 0) offset = 0;
			for(int i = 0; i < cardGrid.GetComponent<DynamicList>().ElementList.Count; i ++)
			{
				cardGrid.GetComponent<DynamicList>().ElementList[i].transform.localScale = new Vector3(1.05f, 0.9f, 1f) ;
				RefreshElement(cardGrid.GetComponent<DynamicList>().ElementList[i], (int)cardGrid.GetComponent<DynamicList>().ElementList[i].GetComponent<DynamicElement>().Id - offset);
			}	
		}
		// Cell count, centring and the left/right buttons are updated after every refresh.
		cardGrid.GetComponent<CenterLocked>().UpdateCellAmount(allCards.Count) ;
		cardGrid.GetComponent<CenterLocked>().Recenter();
		cardGrid.GetComponent<CenterLocked>().CheckLRButton();
	}

	private void UpdateLabel()
	{
		UpdateTotalLabel();
	}

	private void UpdateTotalLabel(){
		// CardData.AllCards may already be reduced by OrderCardData's filter, so the label shows
		// the filtered count over Player.Maxcard, for example "(37/50)".
		int all = cardData.AllCards.Count;
		int currentCounts = 0;
		for(int i = 0; i < 2; i++)
		{
			for(int j = 0; j < 5; j++)
			{
				if(cards[i,j] != null)
				{
					if(cards[i,j].Id != -1)
					{
						currentCounts ++;
					}
				}
				else
				{
					currentCounts ++;
				}
			}
		}
		totalLabel.GetComponent<UILabel>().text = "(" + all + "/" + Player.GetInstance().Maxcard + ")";
	}
	
	/// <summary>
	/// The setter pushes the new id into CardData and reloads the slots from it, replacing any
	/// unsaved edits; it does not contact the server.
	/// </summary>
	public int CurrentGroupID{
		
		get
		{
			return currentGroupID;
		}
		
		set
		{
			int save = currentGroupID ;
			currentGroupID = value;
			cardData.CurrentGroupID = currentGroupID;
			InitCurrentCards();
		}
	}

	/// <summary>
	/// Asks the server to switch to currentGroupID. On res 0 it commits the id and reloads the
	/// slots; otherwise it restores the id from CardData and shows a dialog.
	/// </summary>
	IEnumerator AskChangeCardGroup()
	{
		Dictionary<string, string> dic = new Dictionary<string, string>() ;
		dic.Add("cardgroup",""+currentGroupID) ;
		
        yield return StartCoroutine(HttpRequest.POST(URL.URL_CARDSHOW_CHANGE_CG1, dic));
		
		// The reply is read from the static HttpRespone.respone after the POST coroutine ends; a
		// missing or non-numeric res makes int.Parse throw.
		JSONNode json = JSONNode.Parse(HttpRespone.respone.text) ;
		Dialog.DestroyNoticeDialog(noticeDialog);
		int res = int.Parse(json["body"]["res"].Value);
		if(res == 0){
            CGButtonNumber.GetComponent<UILabel>().text = "" + currentGroupID;
			cardData.CurrentGroupID = currentGroupID ;
			InitCurrentCards();
		}
		else
		{
			currentGroupID = cardData.CurrentGroupID;
		}
		switch(res){
		case 0: 
			break ;
		default:
			alertDialog = Dialog.ShowContinueDialog("与服务器断开连接", scene, systemWindow, true); 
			break ;
		}
	}
	
	private void OnBack(){
		// The target scene is set before the loading scene starts.
		GlobeScene.LoadName = GlobeScene.CardShow;
		Application.LoadLevel(GlobeScene.Loading) ;
	}
	
	private void ShowScreenWindow(){
		screenWindow.SetActive(true) ;
		screenWindow.GetComponent<UpdateScreenWindow>().ForbidScene();
	}
	
	/// <summary>
	/// OrderCardData must run before InitAllCards, which copies the filtered and sorted
	/// CardData.AllCards into allCards.
	/// </summary>
	private void OrderCards(){
		screenWindow.SetActive(false) ;
		bool[] isAttribute = screenWindow.GetComponent<UpdateScreenWindow>().isAttribute ;
		bool[] isQuality = screenWindow.GetComponent<UpdateScreenWindow>().isQuality;
		OrderCardData(isAttribute, isQuality, screenWindow.GetComponent<UpdateScreenWindow>().oCondition);
		screenWindow.GetComponent<UpdateScreenWindow>().EnableScene();
		InitAllCards() ;
		UpdateLabel();
	}
	
	/// <summary>
	/// Restores CardData.AllCards from allCardsCopy and keys each card by 1-based position. It
	/// marks cards whose element or star matches a switched-off flag, keeping any card whose posDic
	/// has currentGroupID as a key. It then refills AllCards with the survivors in sort order.
	/// </summary>
	public void OrderCardData(bool[] isAttribute, bool[] isQuality, bool[] oCondition){
		Dictionary<int, CardElement> ce_d = new Dictionary<int, CardElement>() ;
		cardData.AllCards.Clear();
		for(int i = 0; i < allCardsCopy.Count; i++)
		{
			cardData.AllCards.Add(allCardsCopy[i]) ;
		}
		for(int i = 0; i < cardData.AllCards.Count; i++)
		{
			ce_d.Add(i+1, cardData.AllCards[i]) ;
		}
		if(Define.DEBUG_LOG) Debug.Log(ce_d.Count + "剩余卡牌数量") ;
		// A card marked by either the attribute filter or the quality filter stays removed.
		bool[] removeIndex = new bool[cardData.AllCards.Count];
		for(int i = 0; i < isAttribute.Length; i ++)
		{
			for(int j = 0; j < cardData.AllCards.Count; j++)
			{
				bool flag = false;//操作当前卡组卡牌保留
				// For example, isAttribute[2] false marks every card whose element is 3.
				if(cardData.AllCards[j].element == i + 1 && isAttribute[i] == false)
				{
					if(cardData.AllCards[j].posDic != null)
						foreach(int key in cardData.AllCards[j].posDic.Keys)
						{
							if(key == currentGroupID)
							{
								flag = true ;
							}
						}
					if(!flag)
						removeIndex[j] = true;
				}
					
			}
		}
		for(int i = 0; i < isQuality.Length; i ++)
		{
			for(int j = 0; j < cardData.AllCards.Count; j++)
			{
				bool flag = false ;
				if(cardData.AllCards[j].star == i + 1 && isQuality[i] == false)
				{
					if(cardData.AllCards[j].posDic != null)
						foreach(int key in cardData.AllCards[j].posDic.Keys)
						{
							if(key == currentGroupID)
							{
								flag = true ;
							}
						}
					if(!flag)
						removeIndex[j] = true;
				}
					
			}
		}
		for(int i = 0; i < cardData.AllCards.Count; i ++)
		{
			if(removeIndex[i]) ce_d.Remove(i+1) ;
		}
		
		if(Define.DEBUG_LOG) Debug.Log(ce_d.Count + "当前剩余卡牌数量") ;
		cardData.AllCards.Clear() ;
		
		// Sorts by star when byQuality (oCondition[2]), else by level, descending when isDes
		// (oCondition[0]), else ascending; a card whose value lies outside 1 to 100 is left out.
		for(int i = 1; i <= 100; i ++)
		{
			// With oCondition[0] set, i = 1 collects value 100 first; ties follow ce_d's
			// enumeration order, and oCondition[1] is not read here.
			foreach(int key in ce_d.Keys)
			{
				if((oCondition[2] ? ce_d[key].star : ce_d[key].level) == (oCondition[0] ? 101 - i : i))
					cardData.AllCards.Add(ce_d[key]) ;
			}
		}
	}
	
	/// <summary>
	/// Exposes the live list; assigning a new one does not refresh the grid.
	/// </summary>
	public List<CardElement> AllCards{
		get
		{
			return allCards ;
		}
		
		set
		{
			allCards = value;
		}
	}
	
	/// <summary>
	/// Pulls the slot objects' current elements back into cards after drags, then updates the
	/// label.
	/// </summary>
	public void UpdateGroupInfo()
	{
		for(int i = 0; i < 5; i ++)
		{
			cards[0,i] = fightCards[i].GetComponent<UpdateSelectCard>().Element ;
		}
		for(int i = 0; i < 5; i ++)
		{
			cards[1,i] = prepareCards[i].GetComponent<UpdateSelectCard>().Element ;
		}
	
		UpdateLabel();
	}
	
	/// <summary>
	/// Compacts each row toward index 0: for each empty slot, the next non-empty slot moves into it
	/// and a new CardElement() is left behind, so [A, empty, B] becomes [A, B, new CardElement()].
	/// Null slots are skipped both as targets and as sources.
	/// </summary>
	private void ClearGroupInfo(){
		//清除 出战和备战队列 锁定的排序
		for(int i = 0; i < 5; i ++)
		{
			if(cards[0,i] == null) continue;
			if(cards[0,i].Id == -1)
			{
				for(int j = i+1; j < 5; j ++)
				{
					if(cards[0,j] == null) continue;
					if(cards[0,j].Id != -1)
					{
						cards[0,i] = cards[0,j];
						cards[0,j] = new CardElement();
						break;
					}
				}
			}
			
		}
		for(int i = 0; i < 5; i ++)
		{
			if(cards[1,i] == null) continue;
			if(cards[1,i].Id == -1)
			{
				for(int j = i+1; j < 5; j ++)
				{
					if(cards[1,j] == null) continue;
					if(cards[1,j].Id != -1)
					{
						cards[1,i] = cards[1,j];
						cards[1,j] = new CardElement();
						break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Logs the five fight Ids; a null Element in any slot throws.
	/// </summary>
	private void PrintGroup(){
		int t1 = fightCards[0].GetComponent<UpdateSelectCard>().Element.Id ;
		int t2 = fightCards[1].GetComponent<UpdateSelectCard>().Element.Id ;
		int t3 = fightCards[2].GetComponent<UpdateSelectCard>().Element.Id ;
		int t4 = fightCards[3].GetComponent<UpdateSelectCard>().Element.Id ;
		int t5 = fightCards[4].GetComponent<UpdateSelectCard>().Element.Id ;
		if(Define.DEBUG_LOG) Debug.Log(t1 + "," + t2 + "," +t3 + "," +t4 + "," +t5) ;
	}
	
	/// <summary>
	/// Sums the fight Ids above -1; a total below 1 is treated as an empty fight group, so a lone
	/// card with Id 0 is rejected too.
	/// </summary>
	private void OnSaveButton()
	{
		int fWeight = 0;
		for(int i = 0; i < 5; i++)
		{
			if(cards[0,i] == null)
				continue ;
			if(cards[0,i].Id > -1)
				fWeight += cards[0,i].Id ;
		}
		int fQuality =  0 ;
		
		
		for(int i = 0; i < 5; i++)
		{
			if(cards[0,i] != null)
				fQuality += cards[0,i].star;	
		}
		if(fWeight < 1)
		{	
			alertDialog = Dialog.ShowContinueDialog("出战卡组不能为空", scene, systemWindow) ;
		}
		else
			StartCoroutine(AskForSaveSet()) ;

	}
	
	/// <summary>
	/// Compacts the rows first so that the break at the first empty slot does not drop cards behind
	/// a gap. The ids are sent as comma-terminated lists such as "12,7,".
	/// </summary>
	IEnumerator AskForSaveSet()
	{
		string fightCards = "";
		string preCards = "";
		ClearGroupInfo();
		for(int i = 0; i < 5; i++)
		{
			if(cards[0,i] == null)
				continue ;
			if(cards[0,i].Id == -1) 
			{
				break ;
			}
			else
			{
				fightCards += cards[0,i].Id + ",";
			}
		}
		
		for(int i = 0; i < 5; i++)
		{
			if(cards[1,i] == null)
				continue ;
			if(cards[1,i].Id == -1) 
			{
				break ;
			}
			else
			{
				preCards += cards[1,i].Id + ",";
			}
		}
		
		Dictionary<string, string> dic = new Dictionary<string, string>() ;
		dic.Add("battlecards",fightCards) ;
		dic.Add("precards",preCards) ;
		dic.Add("cardgroup", "" + currentGroupID);
		
        yield return StartCoroutine(HttpRequest.POST(URL.URL_CARD_SET1, dic));
		
		JSONNode json = JSONNode.Parse(HttpRespone.respone.text) ;
		int res = int.Parse(json["body"]["res"].Value);
		if(res == 0)
		{
			// CardData is written only after res 0, and null slots keep CardData's previous entry.
			for(int i = 0; i < 2; i ++)
			{
				for(int j = 0; j < 5; j ++)
				{
					if(cards[i,j] != null)
						cardData.CardGroup[currentGroupID-1,i,j] = cards[i,j] ;
				}
			}
			
			cardData.RefreshCardGroup(currentGroupID);//刷新数据缓存
			
			cardData.CurrentGroupID = currentGroupID;
			
			// On guide step 108 the scene is not left here; initNewPlayer then moves to step 109
			// and loads the menu. At other levels it acts only on 106–107.
			if(Player.GetInstance().FreshLevel != 108)
				OnBack();
            initNewPlayer();
		}
		else
		{
			Dialog.ShowContinueDialog("与服务器断开连接", scene, systemWindow, true) ;
		}
	}

	
	private void OnResetButton()
	{
		// Discards unsaved slot edits by reloading from CardData.
		InitCurrentCards() ;
	}

	private void ShowCardWindow()
	{
		GameObject go = Resources.Load("Perfabs/CardWindow") as GameObject ;
		cardWindow = Instantiate(go) as GameObject;
		cardWindow.GetComponent<UpdateCardWindow>().OriGroup = cardData.CurrentGroupID;
		cardWindow.GetComponent<UpdateCardWindow>().panelUi = gameObject;
		cardWindow.GetComponent<UpdateCardWindow>().OpPage = 2;
		// OnCardWindowOK is named by a string here, so this string must change if the method is
		// renamed.
		Dialog.ShowCommonDialog(cardWindow, scene, windowPanel, gameObject, "OnCardWindowOK");
	}
	
	public void ShowOpenTag()
	{
		GameObject go = Resources.Load("Perfabs/OpenTag") as GameObject ;
		openwindow = Instantiate(go) as GameObject;
		Dialog.ShowCommonDialog(openwindow, scene, sysdialogue, gameObject, "OnOpenSure");
		openwindow.transform.localPosition = new Vector3(0f, 0f, -15f);
		int[] cardnums = new int[]{10, 50, 100};
		// UnlockedAmount 2, 3 and 4 cost 10, 50 and 100; any other value throws
		// IndexOutOfRangeException.
		costnow = cardnums[CardData.GetInstance().UnlockedAmount - 2];
		
		openwindow.GetComponent<ExtendInfoTag>().InitMoney(costnow, "开启额外一个配置卡组");
		
	}
	
	private GameObject openwindow;
	
	private int costnow;

	private void OnOpenSure()
	{
		if(Define.DEBUG_LOG) Debug.Log("愿意开");
		// The dialog closes before the balance check, so the alert replaces it.
		Dialog.DestroyCommonDialog(openwindow);
		openwindow = null;
		if(Player.GetInstance().Vcoin < costnow)
		{
			alertDialog = Dialog.ShowContinueDialog("您的元宝不足…… ", scene, systemWindow) ;
		}		
		else
		{
			StartCoroutine(AskForExt()) ;	
		}
	}	
	
	IEnumerator AskForExt()
	{
		Dictionary<string, string> dic = new Dictionary<string, string>() ;
		
        // On success, the unlock count and coin balance are updated locally using the costnow
        // shown in the dialog.
        yield return StartCoroutine(HttpRequest.POST(URL.URL_CARD_GROUP1, dic));
		JSONNode json = JSONNode.Parse(HttpRespone.respone.text) ;
		int res = int.Parse(json["body"]["res"].Value);
		if(res == 0)
        {
            CardData.GetInstance().UnlockedAmount = CardData.GetInstance().UnlockedAmount + 1;
            Player.GetInstance().Vcoin = Player.GetInstance().Vcoin - costnow;
        } else {
            Dialog.ShowContinueDialog("与服务器断开连接", scene, systemWindow, true);
        }
	}

	private void OnCardWindowOK()
	{	
		// Read before the window is destroyed; assigning CurrentGroupID reloads the slots without
		// a server call.
		int current = cardWindow.GetComponent<UpdateCardWindow>().CurrentGroup;
		Dialog.DestroyCommonDialog(cardWindow);
		CurrentGroupID = current;	

	}

    #region 新手引导自动执行判断
    /// <summary>
    /// Advances the beginner guide from 106 to 107, then to 108, then to 109. The 108 block runs
    /// first, so a call that moves 107 to 108 does not also leave the screen in the same call.
    /// </summary>
    public static void initNewPlayer()
    {
        #region FreshStep 108-109 新手引导保存按钮

        if (Player.GetInstance().FreshLevel == 108)
        {
            if (stNewPlayer != null)
            {
                UnityEngine.Object.Destroy(stNewPlayer);//引导步卡牌管理界面销毁
                // Re-enables the colliders that the earlier steps switched off.
                ITools.openBoxCollider(stbgui);
                ITools.openBoxCollider(stcardGrid);
            }
            GlobeScene.LoadName = GlobeScene.Menu;
            Application.LoadLevel(GlobeScene.Loading);
            Player.GetInstance().FreshLevel = 109;
        }
        #endregion

        #region FreshStep 106-107 卡牌管理界面用法讲解

        if (Player.GetInstance().FreshLevel == 106 || Player.GetInstance().FreshLevel == 107)
        {
            if (stNewPlayer != null)
            {
                UnityEngine.Object.Destroy(stNewPlayer);//引导步重复创建销毁
                ITools.openBoxCollider(stbgui);
                ITools.openBoxCollider(stcardGrid);
            }
            // Any previous guide object was destroyed above, so only one exists at a time.
            GameObject ele = Resources.Load("Perfabs/FreshGuard") as GameObject;//实例化引导步Obj
            stNewPlayer = UnityEngine.Object.Instantiate(ele) as GameObject;//赋值引导步
            stNewPlayer.transform.parent = stbgui.transform;//添加为bgui父节点
            stNewPlayer.transform.localPosition = new Vector3(0f, 0f, -30f);
            stNewPlayer.transform.localScale = new Vector3(1f, 1f, 1f);
            stNewPlayer.name = "FreshGuard";//实例化的obj名称为FreshGuard
            switch (Player.GetInstance().FreshLevel)
            {
                case 106://场景优化之前的引导步一精简，精华界面
                    GameObject[] objs = new GameObject[2]; //引导步objs用于执行精简
                    ITools.closeBoxCollider(stbgui);
                    ITools.closeBoxCollider(stcardGrid);
                    ITools.openBoxCollider(stdescard);
                    // stcardList[0] needs at least one grid instance, which Update waits for.
                    ITools.openBoxCollider(stcardList[0]);
                    objs[1] = stdescard; //cardConfigUI中的父节点card
                    objs[0] = stcardList[0]; //cardConfigUI中的父节点card[0]
                    stNewPlayer.GetComponent<UpdateFreshButton>().InitFreshPageData(2, objs, stbgui, false);//创建多一个引导方向
                    Player.GetInstance().FreshLevel = 107;
                    break;
                case 107: //场景优化之前的引导步二保存
                    ITools.closeBoxCollider(stbgui);
                    ITools.closeBoxCollider(stcardGrid);
                    ITools.openBoxCollider(stsave_button);
                    // Only the save button stays clickable; saving then calls initNewPlayer at
                    // step 108.
                    stNewPlayer.GetComponent<UpdateFreshButton>().InitFreshPageData(1, stsave_button, stbgui, false);//创建右引导方向
                    Player.GetInstance().FreshLevel = 108;
                    break;
            }
        }

        #endregion
    }
    #endregion


}
