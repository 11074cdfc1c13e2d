/*
 * Runs one deck slot on the card setup screen. The player can drag the slot's card out, drop it on
 * another slot or onto this one from the card list, and click the slot to preview its card or, if
 * the slot is locked, to pay to open it. During a drag the card is held in element while the slot
 * shows a fresh CardElement. OnDrop on the target slot then hands the card over or swaps it, and
 * OnPress on release can take the held card off through mainUI. Unlocking goes OnClick,
 * confirmation dialog, OnOpenTagOK, AskForExtPre, with the price carried in costnow.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
using System.Collections.Generic;

// Add the script to the Card prefab, so it will have a draggable feature that
// lets us drop cards into the DeckSlot prefab
public class UpdateCardConfigLittleCardDrag : MonoBehaviour {

    /// <summary>
    /// Screen controller shared by all slots: it holds the fightCards and prepareCards arrays and
    /// performs TakeOffCard and UpdateGroupInfo.
    /// </summary>
    public UpdateCardConfigUI mainUI;
	public GameObject ui;
    /// <summary>
    /// Camera used to project slot positions to screen pixels for the release hit test in OnPress.
    /// </summary>
    public Camera ca;

	// The object we are actually going to use to represent dragging of the card,
	// this will be the same instance as the gameObject this script is attached to,
	// but we'll spawn another card prefab to keep the field version and be the drag version
	private GameObject dragElement;
    /// <summary>
    /// Card lifted by the current drag, kept while the slot shows an empty CardElement; the
    /// receiving slot's OnDrop reads it and then sets it to null.
    /// </summary>
    public CardElement element;//被drop的元素
    /// <summary>
    /// Unlock price chosen in OnClick and reused by OnOpenTagOK for the funds check and by
    /// AskForExtPre for the coin deduction.
    /// </summary>
    private int costnow;

    private bool isDrop;
    private GameObject alertDialog;
    private GameObject noticeDialog;

	public GameObject scene;//弹窗用
	public GameObject systemWindow;
	public GameObject OpenWindow;
	/// <summary>
	/// Unlock dialog content; non-null while that dialog is open, which stops OnClick from opening
	/// a second one.
	/// </summary>
	private GameObject OpenTag;

    public  GameObject cardgrid;//飞虫只用

    #region 初始化

    void OnEnable()
    {
    }

    void Start()
    {
    }
    #endregion
    void Update()
    {
    }

	#region 侦听
    /// <summary>
    /// 按下并持续2秒的话会触发此事件
    /// </summary>
    void OnLongPress()
    {
    }

    #region OnDrop
    /// <summary>
    /// Receives a drop: gameObject is the target slot and obj is the dragged object, which is
    /// either a card from the list or another slot.
    /// </summary>
    void OnDrop(GameObject obj )
    {
        if (Define.DEBUG_LOG) Debug.Log("on drop");

        if (gameObject.GetComponent<UpdateSelectCard>().Element == null)
        {
            return;//如果当前为空，那不能drop
        }
        else
        {
			if (Define.DEBUG_LOG) Debug.Log("not return");
        }

        // A card from the list is accepted only while its own drag flag is set.
        if (obj.GetComponent<UpdateCardWithInfo>() != null)//dropon是卡片类型
        {

            if (!obj.GetComponent<UpdateCardConfigCardDrag>().IsDrag)
            {
                return;
            }

            //先保存被影响的牌数组的当前牌
            CardElement tempCE = gameObject.GetComponent<UpdateSelectCard>().Element;

            //将drop上的牌放在这里
            gameObject.GetComponent<UpdateSelectCard>().Element= obj.GetComponent<UpdateCardConfigCardDrag>().element;

            mainUI.RemoveCard = null;//记：否则再点下牌时还能点下卡框（）

            //用卡框去drop 设置为禁位
            mainUI.TakeOffCard(false, true,tempCE);
            mainUI.UpdateGroupInfo();

            if (Define.DEBUG_LOG) Debug.Log("从别处移来");
            // Persists the new deck layout after a card comes in from the list.
            UpdateCardConfigUI.initNewPlayer();//保存信息
        }

        // Example slot to slot: A holds X (in A.element, A shows blank) and is dropped on B
        // showing Y, so B shows X, A shows Y, TakeOffCard gets X, and A.element becomes null.
        if (obj.GetComponent<UpdateSelectCard>() != null)
        {
            if (obj.GetComponent<UpdateCardConfigLittleCardDrag>().element != null)
            {
                if(obj.GetComponent<UpdateCardConfigLittleCardDrag>().element.Id == -1 )
                    return;//如果被drop方是禁位，不能drop
            }

            //先保存被影响的牌数组的当前牌
            CardElement temp = gameObject.GetComponent<UpdateSelectCard>().Element;

            //将drop上的牌放在这里
            gameObject.GetComponent<UpdateSelectCard>().Element= obj.GetComponent<UpdateCardConfigLittleCardDrag>().element;

            //如果两者走了，这里显示更新为空
            if (obj != gameObject)
            {
                // Skipped when a slot is dropped on itself, so it simply gets its held card back
                // with no swap.
                obj.GetComponent<UpdateSelectCard>().Element = temp;

            }

            //用卡框去drop
            mainUI.TakeOffCard(true, false,obj.GetComponent<UpdateCardConfigLittleCardDrag>().element);
            mainUI.UpdateGroupInfo();


            // Clears the source's held card so the hand-off is complete before the source handles
            // its own release.
            obj.GetComponent<UpdateCardConfigLittleCardDrag>().element= null;	

            if (Define.DEBUG_LOG) Debug.Log("从本框体移来");

        }
    }
    #endregion

    /// <summary>
    /// Only the release does work; it resolves where the card was let go and removes the drag
    /// clone.
    /// </summary>
    void OnPress(bool isPressed)
    {
        if (isPressed)
        {
			if (Define.DEBUG_LOG) Debug.Log("on pressed");

        }
        else
        {
			if (Define.DEBUG_LOG) Debug.Log("on press");

            //初始化真实放的地方，防止为空
            if (gameObject.GetComponent<UpdateSelectCard>().Element == null)
                gameObject.GetComponent<UpdateSelectCard>().Element =new CardElement();
            // element can be null here if no drag happened or if OnDrop already handed the card
            // on.
            if (element == null)
                element = new CardElement();

            // Set when the release point lies over a slot other than this one.
            bool isDifferent = false;

            for (int i = 0; i < mainUI.fightCards.Length; i++)
            {
                GameObject go = mainUI.fightCards[i];//主战框列表
                Vector3 vMouse = Input.mousePosition;
                Vector3 vgo = ca.WorldToScreenPoint(go.transform.position);
                Vector3 vgosca = AdaptiveTools.CalculateScale(new Vector3(0.9f,0.9f,1));
                // The hit box is the slot's screen centre plus or minus scale times collider size
                // over two, for example scale 1 and width 100 gives centre ±50 pixels.
                if (vMouse.x >= vgo.x - vgosca.x * go.GetComponent <BoxCollider>().size.x / 2)
                {
                    if (vMouse.x <= vgo.x + vgosca.x * go.GetComponent<BoxCollider>().size.x / 2)
                    {
                        if (vMouse.y >= vgo.y - vgosca.y * go.GetComponent<BoxCollider>().size.y / 2)
                        {
                            if (vMouse.y <= vgo.y + vgosca.y * go.GetComponent<BoxCollider>().size.y / 2)
                            {
								if (Define.DEBUG_LOG) Debug.Log("f" + i);
								if (Define.DEBUG_LOG) Debug.Log(Screen.width / 960.0f);
								if (Define.DEBUG_LOG) Debug.Log(go.GetComponent<BoxCollider>().size.x);
								if (Define.DEBUG_LOG) Debug.Log(vgo.x);
								if (Define.DEBUG_LOG) Debug.Log(vMouse.x);
                                // Fight slot ids are one-based over fightCards, so slot id 3
                                // matches fightCards[2].
                                if (gameObject.GetComponent<UpdateSelectCard>().id-1 != i)//如果本应drop的div id与松手位置的div id不同，不能drop
                                {
                                    isDifferent = true;

                                }

                            }
                        }
                    }
                }

            }

            for (int i = 0; i < mainUI.prepareCards.Length; i++)
            {
                GameObject go = mainUI.prepareCards[i];//主战框列表
                Vector3 vMouse = Input.mousePosition;
                Vector3 vgo = ca.WorldToScreenPoint(go.transform.position);
                Vector3 vgosca = AdaptiveTools.CalculateScale(new Vector3(0.9f, 0.9f, 1));
                if (vMouse.x >= vgo.x - vgosca.x * go.GetComponent<BoxCollider>().size.x / 2)
                {
                    if (vMouse.x <= vgo.x + vgosca.x * go.GetComponent<BoxCollider>().size.x / 2)
                    {
                        if (vMouse.y >= vgo.y - vgosca.y * go.GetComponent<BoxCollider>().size.y / 2)
                        {
                            if (vMouse.y <= vgo.y + vgosca.y * go.GetComponent<BoxCollider>().size.y / 2)
                            {
								if (Define.DEBUG_LOG) Debug.Log("p" + i);
								if (Define.DEBUG_LOG) Debug.Log(Screen.width / 960.0f);
								if (Define.DEBUG_LOG) Debug.Log(go.GetComponent<BoxCollider>().size.x);
								if (Define.DEBUG_LOG) Debug.Log(vgo.x);
								if (Define.DEBUG_LOG) Debug.Log(vMouse.x);
                                // Reserve slot ids map to prepareCards by subtracting 6, so slot
                                // id 7 matches prepareCards[1].
                                if (gameObject.GetComponent<UpdateSelectCard>().id-6 != i)
                                {
                                    isDifferent = true;
                                }

                            }
                        }
                    }
                }

            }

            //element非空并且id非禁且最终坐标位置id不一样
            if (gameObject.GetComponent<UpdateSelectCard>().Element != null)
            {
                // Takes the card off only when this slot shows Id -1, a real card is held, and the
                // release was not over a different slot.
                if (gameObject.GetComponent<UpdateSelectCard>().Element.Id == -1 && element.Id != -1 && !isDifferent)
                {
					if (Define.DEBUG_LOG) Debug.Log("elmID:" + element.Id + "ElmID:" + gameObject.GetComponent<UpdateSelectCard>().Element.Id );
                    mainUI.TakeOffCard(true, true,element);
                    element = null;
                    gameObject.GetComponent<UpdateSelectCard>().Element = null;
					if (Define.DEBUG_LOG) Debug.Log("takeoff");
                    mainUI.UpdateGroupInfo();
                }
            }

            // Remove the drag visuals
            if (dragElement != null)
            {
                // Destroying the clone after the release logic leaves no floating card whatever
                // the outcome.
                Destroy(dragElement);
                dragElement = null;
            }
        }
    }

	/// <summary>
	/// 当玩家点击我时触发事件（点击事件类似于拖动和预览）
	/// </summary>
	void OnClick()
	{
        if (Define.DEBUG_LOG)
            Debug.Log("on click");
	
        // A locked slot starts the paid unlock flow instead of a preview.
        if (gameObject.GetComponent<UpdateSelectCard>().IsLocked)
        {
            int unlockedNumber = 1;//初始解锁数量为1
            for (int i = 0; i < mainUI.prepareCards.Length; i++)
            {
                if (!mainUI.prepareCards[i].GetComponent<UpdateSelectCard>().IsLocked)
                {
                    unlockedNumber++;
                }
            }

            if (Player.GetInstance().Vip_level >= 4)
            {
                unlockedNumber--;
                
            }

            // Worked cost: the count starts at 1 and adds each unlocked reserve slot, minus one
            // from VIP level 4. With one unlocked slot and VIP below 4 it is 2, so cost[0] =
            // 20; three unlocked gives 4, so 500; 5 or more shows the limit notice and charges
            // nothing.
            int[] cost = { 20, 100, 500 };
            if (unlockedNumber >= 5)
            {
                alertDialog = Dialog.ShowContinueDialog("当前已经解锁满，开启VIP4级可解锁下一栏位", scene, systemWindow);
            }
            else
            {
                costnow = cost[unlockedNumber - 2];

                // The OpenTag guard blocks duplicate dialogs; OK and Cancel both destroy the
                // dialog and reset OpenTag.
                if (OpenTag == null)
                {
                    GameObject opentag = Resources.Load("Perfabs/OpenTag") as GameObject;
                    OpenTag = Instantiate(opentag) as GameObject;
                    OpenTag.GetComponent<ExtendInfoTag>().InitMoney(costnow, "开启额外一个备战栏位");
                    // The dialog calls back OnOpenTagOK or OnOpenTagCancel by name on this
                    // gameObject.
                    Dialog.ShowCommonDialog(OpenTag, scene, systemWindow, gameObject, "OnOpenTagOK", gameObject, "OnOpenTagCancel");
                }

            }
        }
        else
        {
            // Id -1 marks a blocked or empty slot, so there is nothing to preview.
            if (gameObject.GetComponent<UpdateSelectCard>().Element.Id == -1)
            {
            }
            else
            {
                // Looks up the full card by id and shows it in a large card window.
                Card card = ITools.getCardByID(gameObject.GetComponent<UpdateSelectCard>().Element.Id);
                GameObject showCardLargeWindow = InitPerfab.Initprefab(systemWindow, "largecard");
                showCardLargeWindow.GetComponent<ShowCardLarge>().ShowCard(card, scene);

            }
        }
	}
	#endregion



    #region 请求协程
    /// <summary>
    /// Asks the server to open another reserve slot and applies the returned unlock count locally.
    /// </summary>
    private IEnumerator AskForExtPre()
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        yield return StartCoroutine(HttpRequest.POST(URL.URL_CARD_PRE1, dic));

        JSONNode json = JSONNode.Parse(HttpRespone.respone.text);
        int res = int.Parse(json["body"]["res"].Value); //0成功 -1参数格式错误-2签名格式错误-3签名信息不匹配-4无对应精灵、-9系统异常
        // Count of reserve slots the server now reports as unlocked.
        int prenow = int.Parse(json["body"]["preparecardgrouplock"].Value);//1表示解锁

        if (res == 0)
        {
            for (int i = 0; i < mainUI.prepareCards.Length; i++)
            {
                // The first prenow reserve slots are unlocked and given an empty CardElement if
                // needed; later slots are not touched.
                if (i < prenow)
                {//解锁符合
                    mainUI.prepareCards[i].GetComponent<UpdateSelectCard>().IsLocked = false;
                    if (mainUI.prepareCards[i].GetComponent<UpdateSelectCard>().Element == null)
                    {
                        mainUI.prepareCards[i].GetComponent<UpdateSelectCard>().Element = new CardElement();
                    }
                }
            }
            //解锁成功，数量+n
            CardData.GetInstance().UnlockedPrepareAmount = prenow;//更新卡牌脚本
            // The coin balance is lowered locally by the price chosen in OnClick, not by a value
            // from the response.
            Player.GetInstance().Vcoin = Player.GetInstance().Vcoin - costnow;//更新钻石数量

        }
        else
        {

			// Every nonzero res code shows the same disconnect dialog.
			Dialog.ShowContinueDialog("与服务器断开连接", scene, systemWindow, true);

        }
    }
    #endregion

    #region OnDrag

    /// <summary>
    /// The first drag event clones the card and empties the slot; each later event moves the clone.
    /// </summary>
    void OnDrag(Vector2 delta)
    {
        //是第一次才初始化
        if (dragElement == null && gameObject.GetComponent<UpdateSelectCard>().Element.Id != -1)
        {
            dragElement = Instantiate(gameObject.GetComponent<UpdateSelectCard>().card) as GameObject;
            dragElement.transform.parent = ui.transform;


            //将屏幕坐标转换为UI上的世界坐标 
            float width = AdaptiveTools.ScreenXY2Window(Input.mousePosition).x - AdaptiveTools.ScreenXY2Window().x / 2;
            float height = AdaptiveTools.ScreenXY2Window(Input.mousePosition).y - AdaptiveTools.ScreenXY2Window().y / 2;

            float z = -100f;

            // The position is the pointer in window units minus half the window size, so the
            // origin is the window centre; width 800 with the pointer at 600 gives 200.
            dragElement.transform.localPosition = new Vector3(width,height, z);

            // Uses the same 0.9 scale as the slot hit test in OnPress.
            dragElement.transform.localScale = AdaptiveTools.CalculateScale(new Vector3(0.9f, 0.9f, 1));

            // The slot's card is moved into element so the drop target or the release handler can
            // place or remove it.
            element = gameObject.GetComponent<UpdateSelectCard>().Element;//保存当前的元素   

            //鼠标动拿起放走时所在位置显示空
            gameObject.GetComponent<UpdateSelectCard>().Element =  new CardElement();

        }

        if (dragElement != null)
        {
            float width = AdaptiveTools.ScreenXY2Window(Input.mousePosition).x - AdaptiveTools.ScreenXY2Window().x / 2;
            float height = AdaptiveTools.ScreenXY2Window(Input.mousePosition).y - AdaptiveTools.ScreenXY2Window().y / 2;

            float z = -100f;

            dragElement.transform.localPosition = new Vector3(width, height, z);

            isDrop = false;
        }
    }
    #endregion
    //使用自带的拖动判定

    void OnOpenTagOK()
    {
        Dialog.DestroyCommonDialog(OpenTag);
        OpenTag = null;

        // Funds are checked only after confirmation; if they are short, no request is sent.
        if (Player.GetInstance().Vcoin < costnow)
        {
             alertDialog = Dialog.ShowContinueDialog("元宝不足", scene, systemWindow);
            return;
        }
        else
        {
            StartCoroutine(AskForExtPre());
        }


    }
    void OnOpenTagCancel()
    {
        Dialog.DestroyCommonDialog(OpenTag);
        OpenTag = null;
    }
}
