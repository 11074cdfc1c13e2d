/*
 * Drives the market screen. InitUI sorts every product by Id, splits them into five lists by type
 * and fills in the balance labels. Setting ViewID picks a list and its panel and works out the
 * page count, at four eggs or six other items per page. Setting CurrentPage then hands that page's
 * slice to the card or prop panel, with the direction to slide from. Purchases post to the server
 * in coroutines; on success the returned props are added to Package and the price is taken off
 * locally. ForbidScene and EnableScene save and restore the scene's colliders around modal
 * windows. FreshLevel steps 12, 1201 and 13 drive a guide overlay.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using SimpleJSON;

public class UpdateMarketUI:MonoBehaviour {
    private List<ProductElement> eggList = new List<ProductElement>();
    private List<ProductElement> propList = new List<ProductElement>();
    private List<ProductElement> skillList = new List<ProductElement>();
    private List<ProductElement> bookList = new List<ProductElement>();
    private List<ProductElement> activityList = new List<ProductElement>();

    public GameObject moneyLabel;
    public GameObject goldLabel;
    public GameObject pageLabel;

    public GameObject pagecontrol;
    public GameObject eggPanel;
    public GameObject propPanel;
    public GameObject pageLeftButton;
    public GameObject pageRightButton;

    public GameObject systemWindow;
    public GameObject scene;
    public GameObject window;
    public GameObject buyWindow;
    public GameObject eggResultWindow;
    public GameObject forbidWindow;
    private GameObject noticeWindow;
    private GameObject alertWindow;

    public GameObject DiaFreshPanel;
    public GameObject[] freshButtons;
    public GameObject mainMenu;
    private GameObject diaPrefab;

    private ProductData productData;

    public AudioClip sucSound;
    public AudioClip failSound;

    /// <summary>
    /// Maps each collider disabled by ForbidScene to its prior enabled state; EnableScene restores
    /// the states and clears the map.
    /// </summary>
    private Dictionary<BoxCollider,bool> bcDic = new Dictionary<BoxCollider,bool>();

    private int viewID;
    private int currentPage;
    private int totalPage;

    private void OnEnable(){

    }

    /// <summary>
    /// Orders products by ascending Id.
    /// </summary>
    class SortProduct : IComparer<ProductElement> {
        public int Compare(ProductElement x,ProductElement y)
        {
            int res;
            if (x.Id > y.Id)
                res = 1;
            else if (x.Id < y.Id)
                res = -1;
            else
                res = 0;
            return res;
        }
    }

    public void InitUI()
    {
        productData = ProductData.GetInstance();
        // The lists are appended to and never cleared, so calling InitUI a second time puts each
        // product in its list twice.
        InitProduct();
        InitLabels();
    }

    private void InitLabels(){
        // A negative balance is shown as 0.
        moneyLabel.GetComponent<UILabel>().text = "" + (Player.GetInstance().Gold < 0 ? 0 : Player.GetInstance().Gold);
        goldLabel.GetComponent<UILabel>().text = "" + (Player.GetInstance().Vcoin < 0 ? 0 : Player.GetInstance().Vcoin);
    }

	// Use this for initialization
	void Start () {
        InitDiaFresh();
	}
	
	// Update is called once per frame
	void Update () {
	}

    private void InitProduct()
    {
        List<ProductElement> temp = productData.AllProduct;
        // Sorting before grouping keeps every type list, and so every page, in Id order.
        temp.Sort(new SortProduct());
        for (int i = 0; i < temp.Count; i++)
        {
            // Products with a type outside 1 to 5 go into no list and never appear.
            switch (temp[i].type)
            {
                case 1:
                    eggList.Add(temp[i]);
                    break;
                case 2:
                    propList.Add(temp[i]);
                    break;
                case 3:
                    skillList.Add(temp[i]);
                    break;
                case 4:
                    bookList.Add(temp[i]);
                    break;
                case 5:
                    activityList.Add(temp[i]);
                    break;
                default:
                    break;
            }
        }
    }

    public int CurrentPage
    {
        get
        {
            return currentPage;
        }
        set
        {
            // Values outside 0 to totalPage are ignored. Page 0 stands for an empty view and only
            // updates the page control.
            if (value > totalPage || value < 0) return;

            bool forward = false;
            // forward is true when moving to a higher page, and the panels use it to choose which
            // side the cells slide in from.
            if (currentPage < value)
            {
                forward = true;
            }

            currentPage = value;

            pagecontrol.GetComponent<UpdateMarketPages>().InitPages(currentPage, totalPage);

            if (currentPage > 0)
            {
                ProductElement[] es = GetCellArray(viewID, currentPage);
                // View 1 uses the card panel; views 2 to 5 all share the prop panel.
                if (ViewID == 1)
                {
                    eggPanel.GetComponent<UpdateProductsCard>().InitCells(es, forward);
                }
                else
                {
                    propPanel.GetComponent<UpdateProductsProp>().InitCells(es, forward);
                }

            }

        }
    }

    public int ViewID
    {
        get
        {
            return viewID;
        }
        set
        {
            viewID = value;

            if (viewID == 1)
            {
                eggPanel.SetActive(true);
                // In guide step 12 the first guide button is replaced by the pay button of the
                // third egg cell.
                if (Player.GetInstance().FreshLevel == 12) {
                    freshButtons[0] = eggPanel.GetComponent<UpdateProductsCard> ().cells [2].GetComponent<UpdateMarketCellCard> ().payButton;
                }
                propPanel.SetActive(false);
            }
            else
            {
                eggPanel.SetActive(false);
                propPanel.SetActive(true);
            }

            int pageNum = InitView(viewID);

            // An empty view hides the prop panel; the egg panel stays active even when it has no
            // pages.
            if (pageNum == 0)
                propPanel.SetActive(false);
        }
    }

    private int InitView(int id)
    {
        // Switches on the field viewID, which the ViewID setter has already set to the same value
        // as id.
        switch (viewID)
        {
            case 1:
                // For example, 9 eggs give ceil(9/4) = 3 pages and 13 props give ceil(13/6) = 3;
                // an unknown view leaves totalPage as it was.
                totalPage = (int)Mathf.Ceil((float)eggList.Count / (float)4);
                break;
            case 2:
                totalPage = (int)Mathf.Ceil((float)propList.Count / (float)6);
                break;
            case 3:
                totalPage = (int)Mathf.Ceil((float)skillList.Count / (float)6);
                break;
            case 4:
                totalPage = (int)Mathf.Ceil((float)bookList.Count / (float)6);
                break;
            case 5:
                totalPage = (int)Mathf.Ceil((float)activityList.Count / (float)6);
                break;
            default:
                break;
        }

        // Setting CurrentPage here also fills the panel with page 1, or just resets the page
        // control when there are no pages.
        if (totalPage == 0)
        {
            CurrentPage = 0;
        }
        else
        {
            CurrentPage = 1;
        }

        return totalPage;
    }

    private ProductElement[] GetCellArray(int view, int page)
    {
        List<ProductElement> temp = new List<ProductElement>();
        
        switch (view)
        {
            case 1:
                temp = eggList;
                break;
            case 2:
                temp = propList;
                break;
            case 3:
                temp = skillList;
                break;
            case 4:
                temp = bookList;
                break;
            case 5:
                temp = activityList;
                break;
            default:
                break;
        }
        int begin, end;

        // Example: eggs, page 3 of 9 items gives begin 8 and end min(12, 9) = 9, so one element.
        // An unknown view leaves temp empty, and a later page then makes end less than begin, so
        // the check below returns an empty array.
        if (view == 1)
        {
            begin = 4 * (page - 1);
            end = begin + 4 < temp.Count ? begin + 4 : temp.Count;
        }
        else
        {
            begin = 6 * (page - 1);
            end = begin + 6 < temp.Count ? begin + 6 : temp.Count;
        }

        ProductElement[] celleds;
        if (end - begin < 0)
        {
             celleds = new ProductElement[0];
        }
        else
        {
             celleds = new ProductElement[end - begin];
        }


        // cache a copy
        for (int i = 0; begin + i < end; ++i) {
            celleds [i] = temp[begin+i];
        }

        return celleds;
    }

    public void OnPageLeft()
    {
        // Paging stops at page 1 and at totalPage; a view with no pages cannot be paged.
        if (CurrentPage > 1)
        {
            CurrentPage = CurrentPage - 1;
        }
    }

    public void OnPageRight()
    {
        if (CurrentPage < totalPage)
        {
            CurrentPage = CurrentPage + 1;
        }
    }

    private void OnBack()
    {
        // The menu is reached through the loading scene, which reads its target from
        // GlobeScene.LoadName.
        GlobeScene.LoadName = GlobeScene.Menu;
        Application.LoadLevel(GlobeScene.Loading);
    }

    #region methods of switching scene ********************************************************
    public void ForbidScene()
    {
        BoxCollider[] bcTemp = scene.GetComponentsInChildren<BoxCollider>();
        for (int i = 0; i < bcTemp.Length; ++i)
        {
            // Like DisableTouch in the chat overlay, two ForbidScene calls without EnableScene
            // between them add the same colliders again, and Dictionary.Add throws.
            bcDic.Add(bcTemp[i], bcTemp[i].enabled);
            bcTemp[i].enabled = false;
        }
    }

    public void EnableScene()
    {
        foreach (BoxCollider bcTemp in bcDic.Keys)
        {
            bcTemp.enabled = bcDic[bcTemp];
        }

        bcDic.Clear();
    }
    #endregion

    #region methods for buy ********************************************************

    public void OnBuyPropButton(ProductElement e)
    {
        // The scene's colliders stay disabled until the buy window's caller runs EnableScene.
        ForbidScene();
        buyWindow.SetActive(true);
        buyWindow.GetComponent<UpdateMarketBuyWindow>().InitBuyWindow(e);
    }

    public void OnBuyEggButton(ProductElement e)
    {
        BuyEgg(e);
    }

    public void BuyProp(ProductElement e, int count)
    {
        StartCoroutine(AskForBuyProp(e, count));
    }

    IEnumerator AskForBuyProp(ProductElement e, int count)
    {

        Dictionary<string, string> paramsDic = new Dictionary<string, string>();

        paramsDic.Add("id", "" + e.Id);
        paramsDic.Add("amount",""+count);

        // The server's res code decides the outcome: 0 is success, 5 is insufficient funds, 6 is a
        // full package, and 1 to 4 lead to the disconnected dialog.
        yield return StartCoroutine(HttpRequest.POST(URL.URL_MARKET_BUY1, paramsDic));

        JSONNode respone = JSONNode.Parse(HttpRespone.respone.text);
        int res = int.Parse(respone["body"]["res"].Value);
        string report = string.Empty;
        switch (res)
        {
            case 0://sucess
                for (int i = 0; i < respone["body"]["props"].Count; i++)
                {
                    Prop tempProp = JsonTools.InitProp(respone["body"]["props"][i]);
                    Package.GetInstance().AddProp(tempProp);
                }
                NGUITools.PlaySound(sucSound, ITools.setSelfVol());
                break;
            case 5:
                report = "购买所需资金不足";
                break;
            case 6:
                report = "包裹已满";
                break;
            default:
                break;      
        }

        // Local balances only change on success. Codes 1 to 4 show the disconnect dialog with its
        // extra flag set. Any other nonzero code shows report, which has text only for codes 5 and
        // 6.
        if (res == 0)
        {
            RefreshMoney(e, count);
        }
        else if (res == 1 || res == 2 || res == 3 || res == 4)
        {
            Dialog.ShowContinueDialog("与服务器断开连接", scene, systemWindow, true);
        }
        else
        {
            this.alertWindow = Dialog.ShowContinueDialog(report, scene, systemWindow);
            NGUITools.PlaySound(failSound, ITools.setSelfVol());
        }
    }

    private void RefreshMoney(ProductElement e)
    {
        // One unit, matching the amount of 1 that AskForBuyEgg sends.
        RefreshMoney(e, 1);
    }

    /// <summary>
    /// payType 1 takes Gold at the VIP price, truncated per unit before multiplying. Example: price
    /// 99 at sale 0.85 gives 84 each, so 3 cost 252. payType 2 takes full-price Vcoin. payType 3
    /// uses up e.price of the prop e.Convert for each one. Labels show 0 for a negative balance.
    /// </summary>
    private void RefreshMoney(ProductElement e, int count)
    {
        switch (e.payType)
        {
            case 1:
                float vip_sale = ITools.getVIPShopSale(Player.GetInstance().Vip_level);
                float cost = ((float)e.price) * vip_sale;
                Player.GetInstance().Gold -= ((int)cost) * count;
                moneyLabel.GetComponent<UILabel>().text = "" + (Player.GetInstance().Gold < 0 ? 0 : Player.GetInstance().Gold);
                break;
            case 2:
                Player.GetInstance().Vcoin -= e.price * count;
                goldLabel.GetComponent<UILabel>().text = "" + (Player.GetInstance().Vcoin < 0 ? 0 : Player.GetInstance().Vcoin);
                break;
            case 3:
                Prop temp = Package.GetInstance().GetProp(e.Convert);
                Package.GetInstance().SubProp(temp, e.price * count);
                break;
            default:
                break;
        }
    }

    public void BuyEgg(ProductElement e)
    {
        StartCoroutine(AskForBuyEgg(e));
    }

    IEnumerator AskForBuyEgg(ProductElement e)
    {

        Dictionary<string, string> paramsDic = new Dictionary<string, string>();

        paramsDic.Add("id", "" + e.Id);
        paramsDic.Add("amount", "" + 1);

        yield return StartCoroutine(HttpRequest.POST(URL.URL_MARKET_BUY1, paramsDic));

        JSONNode respone = JSONNode.Parse(HttpRespone.respone.text);
        int res = int.Parse(respone["body"]["res"].Value);
        switch (res)
        {
            case 0://sucess
                for (int i = 0; i < respone["body"]["props"].Count; i++)
                {
                    Prop tempProp = JsonTools.InitProp(respone["body"]["props"][i]);
                    Package.GetInstance().AddProp(tempProp);
                }
                NGUITools.PlaySound(sucSound, ITools.setSelfVol());
                break;
            default:
                break;      
        }
        if (res == 0)
        {
            // The result window uses only the first returned prop: id4ex selects its PropBin in
            // Player.Bin_props and am gives the count shown.
            JSONNode temp = respone["body"]["props"][0];
            int id4excel = int.Parse(temp["id4ex"].Value);
            string name = string.Empty;

            PropBin bin = Player.GetInstance().Bin_props[id4excel];
            name = bin.Name;
            int amount = int.Parse(temp["am"].Value);
            int pathid = bin.Resource;
            ShowEggResult(bin, amount);
            // Charges for the single egg after the result window is up.
            RefreshMoney(e);
        }
        else if (res == 5)
        {
            NGUITools.PlaySound(failSound, ITools.setSelfVol());
            Dialog.ShowContinueDialog("购买所需资金不足", scene, systemWindow);
        }
        else if (res == 6)
        {
            NGUITools.PlaySound(failSound, ITools.setSelfVol());
            Dialog.ShowContinueDialog("包裹已满", scene, systemWindow);
        }
        else
        {
            Dialog.ShowContinueDialog("与服务器断开连接", scene, systemWindow, true);
        }

    }

    private void ShowEggResult(PropBin bin, int amount)
    {
        ForbidScene();
        eggResultWindow.SetActive(true);

        // Opening the result during guide step 12 moves the guide to step 1201 and destroys the
        // current guide overlay.
        if (Player.GetInstance().FreshLevel == 12) {
            Player.GetInstance ().FreshLevel = 1201;
        }
        if (diaPrefab != null) {
            GameObject.Destroy(diaPrefab);
        }

        eggResultWindow.GetComponent<UpdateEggResultWindow>().InitWindow(bin, amount);
    }

    private void HideEggResult()
    {
        EnableScene();

        // Restores the colliders before InitDiaFresh, which in step 1201 creates the next guide
        // overlay.
        InitDiaFresh ();
        
        eggResultWindow.SetActive(false);
    }

    private void ShowForbidWindow()
    {
        ForbidScene();
        forbidWindow.SetActive(true);
    }

    private void HideForbidWindow()
    {
        EnableScene();
        forbidWindow.SetActive(false);
    }
    #endregion
    private void InitDiaFresh(){
        // Step 12 loads the FreshGuard prefab, points it at freshButtons[2] and enables the
        // collider of freshButtons[0]. Step 1201 points it at freshButtons[1] and moves straight
        // on to step 13, so it shows only once. Any other step adds nothing.
        int freshStep = Player.GetInstance ().FreshLevel;    
        if (freshStep == 12) {
            //market-2
            GameObject diaPrefabtemp = Resources.Load ("Perfabs/FreshGuard") as GameObject;
            diaPrefab = (GameObject)Instantiate (diaPrefabtemp);
            // After reparenting, local position and scale are reset so the overlay sits at the
            // panel's origin at unit size.
            diaPrefab.transform.parent = DiaFreshPanel.transform;
			diaPrefab.transform.localPosition = new Vector3 (0, 0, 0);
			diaPrefab.transform.localScale = new Vector3 (1f, 1f, 1);
            diaPrefab.GetComponent<UpdateFreshButton> ().InitFreshPageData (1, this.freshButtons [2], mainMenu, true);
            ITools.openBoxCollider (this.freshButtons [0]);
        } else if (freshStep == 1201) {//on place
            GameObject diaPrefabtemp = Resources.Load ("Perfabs/FreshGuard") as GameObject;
            diaPrefab = (GameObject)Instantiate (diaPrefabtemp);
            diaPrefab.transform.parent = DiaFreshPanel.transform;
			diaPrefab.transform.localPosition = new Vector3 (0, 0, 0);
			diaPrefab.transform.localScale = new Vector3 (1f, 1f, 1);
            diaPrefab.GetComponent<UpdateFreshButton> ().InitFreshPageData (1, this.freshButtons [1], mainMenu, true);
            Player.GetInstance().FreshLevel = 13;
        }
    }
}
