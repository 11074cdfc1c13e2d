/*
 * Runs the card-book page. Start loads the prefab and collects every CardBin that has a TujianBin
 * with the same Id. It sorts that list and shows page 1 for element 6, which covers all elements.
 * updateCardShow filters the sorted list by element, splits it into pages of ten, destroys the old
 * slots and builds new UpdateCardBook slots, each with a state from the player's card photos. Page
 * buttons go through receivePageChange, tabs call updateCardShow directly, and clicking a slot
 * with a non-zero state opens the evolution dialog. showinit creates lastRender, which
 * updateCardShow needs first.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Security.Cryptography;
using UnityEngine;

public class UpdateCardShow : MonoBehaviour {

	public GameObject tabcontrol;
	private int elementid	;
	public int pageselect;
	/// <summary>
	/// Sorts by Star, then Element, then Id, each from low to high. For example, 3 stars, element
	/// 1, id 9 comes before 3 stars, element 2, id 4, and both come before any 4-star card.
	/// </summary>
	private class SortTujian : IComparer<CardBin>
	{
		public int Compare(CardBin x,CardBin y)
		{
			int returnstate = 0;
			if(x.Star>y.Star)
			{
				returnstate = 1;
			}
			else if(x.Star==y.Star)
			{
				if(x.Element>y.Element)
				{
					returnstate = 1;
				}
				else if(x.Element<y.Element)
				{
					returnstate = -1;
				}
				else if(x.Element==y.Element)
				{
					if(x.Id<y.Id)
					{
						returnstate = -1;
					}
					else if(x.Id>y.Id)
					{
						returnstate = 1;
					}
				}
			}
			else if(x.Star<y.Star)
			{
				returnstate = -1;
			}
			return returnstate;
		}
}

	public GameObject pageright;
	public GameObject pageleft;
	public UILabel index;
	private List<CardBin>ok=new List<CardBin>();
	public GameObject cardGrid;
	private GameObject cardLoad;
	private List<GameObject> lastRender;
	public GameObject scene;
	public GameObject window;
	private int pageall;

	public List<GameObject>pages;
	public GameObject pageParent;
	
	public GameObject panel;
	
	// Use this for initialization
	void Start () {
		initprefab();
		initresourceList();
		showinit();
	}
	private void showinit(){
		lastRender= new List<GameObject>();
		pageselect = 1;
		elementid = 6;
		updateCardShow(pageselect,elementid);
	}
	private void initprefab(){
		cardLoad = Resources.Load("Perfabs/CardBookWithInfo")as GameObject;	
	}
	private Card getCardByShow(int id4excel){
		Card card =ITools.InitCardBook(id4excel);
		return card;
	}
	
	/// <summary>
	/// OpID 1 moves back a page and 2 moves forward. On the first or last page the call does
	/// nothing, and other ids are ignored.
	/// </summary>
	public void receivePageChange(int OpID){
		switch(OpID){
			case 1:
			if(pageselect<=1){
				return;
			}
			pageselect--;
			updateCardShow(pageselect,elementid);
			break;
			case 2:
			if(pageselect>=pageall){
				return ;
			}
			pageselect++;
			updateCardShow(pageselect,elementid);
			break;
		}
	}
	
	private void initresourceList(){
		// Checks every card against every TujianBin, so a card matched by two entries with its Id
		// would be added twice.
		foreach(CardBin cb in Player.GetInstance().Bin_cards.Values){
			foreach(TujianBin tub in Player.GetInstance().Bin_tujians.Values){
			if(cb.Id==tub.Id){
				ok.Add(cb);
				}
			}
		}
		ok.Sort(new SortTujian());
		
	}
		
	private List<int> getElementList(int elementid){
		List<int> elementList =new List<int>();
				foreach(CardBin cb in ok){
					// Element 6 matches every card.
					if(cb.Element==elementid||elementid ==6){
						elementList.Add(cb.Id);
					}
				}
		return elementList;

	}
	
	public void updateCardShow(int pagenow,int elementid){
		List<int> elementList =getElementList(elementid);
		if (Define.DEBUG_LOG){
			Debug.Log("当前属性ID:"+elementid+"当前卡牌总数"+elementList.Count);
		}
		this.elementid=elementid ;
		// The page count rounds up: 23 cards give 23/10 = 2, plus 1 for the remainder, so 3 pages.
		// No cards give 0 pages, shown as 1/0.
		int i = elementList.Count/10;
		if(elementList.Count%10!=0){
			i++;
		}
		pageall=i;
		pageselect= pagenow;
		index.GetComponent<UILabel>().text = pagenow +"/"+i;
		// The cards on this page are the total minus those on earlier pages, capped at ten; page 3
		// of 23 cards gives 23 - 20 = 3. A page past the end gives a negative count, so no cards
		// are shown.
		int cardnumber = elementList.Count-10*(pagenow-1);
		if(cardnumber>10)
		{
			cardnumber = 10;
		}
		List<int> pageList = new List<int>();
		for(int j =0 ; j< cardnumber;j++){
			pageList.Add(elementList.ElementAt((pagenow-1)*10+j));
		}
		// The previous page's slots are destroyed before new ones are made, so the grid only holds
		// the current page.
		for(int a =0 ; a < lastRender.Count;a++){
			UnityEngine.Object.Destroy(lastRender.ElementAt(a));
		}
		lastRender.Clear();
		for(int j = 0; j < pageList.Count; j++){
			GameObject wcp = InitPerfab.Initprefab(cardGrid,"CardBookWithInfo");
			wcp.name = "card"+(j+1);
			int state =hasphoto(pageList[j]);
			wcp.GetComponent<UpdateCardBook>().InitCard(getCardByShow(pageList.ElementAt(j)),state);
			// A slot's clicks look up UpdateCardShow on scene, so scene must carry this component.
			wcp.GetComponent<UpdateCardBook>().controler = scene;
			wcp.transform.localScale = new Vector3(0.9f,0.9f,1f);
			lastRender.Add(wcp);
		}
		cardGrid.GetComponent<UIGrid>().repositionNow = true;
	}
	
	/// <summary>
	/// Returns the State of the last CardPhoto whose Index matches, or 0 when none match.
	/// </summary>
	private int hasphoto(int id4excel){
		int i = 0;
		List<CardPhoto> ph =Player.GetInstance().cardphotos;
		for(int j=0;j<ph.Count;j++){
			if(id4excel==ph.ElementAt(j).Index){
				i = ph.ElementAt(j).State;
			}
		}
		return i;
	}
	
	private void onReturn(){
		// A NowCopyId of 0 sends the Loading scene on to the menu; any other value sends it to the
		// checkpoint scene.
		if(Player.GetInstance().NowCopyId==0){
			GlobeScene.LoadName = GlobeScene.Menu;
			Application.LoadLevel(GlobeScene.Loading);
		}else{
			GlobeScene.LoadName = GlobeScene.CheckPoint;
			Application.LoadLevel(GlobeScene.Loading);
		}
	}
	public void onCardEnter(int id4excel,int state){
		// Slots with state 0 ignore clicks.
		if(state ==0){return ;}
		GameObject evocard = Resources.Load("Perfabs/CardPhotoEvoView") as GameObject;
		GameObject go = Instantiate(evocard) as GameObject;
		go.transform.position = new Vector3(0,0,0);
		go.GetComponent<UpdateCardBookWindow>().initEvoShow(id4excel,state);
		// The dialog is filled while inactive, passed to Dialog.ShowCommonDialog, set to scale 1,
		// and only then activated.
		go.SetActive(false);
		Dialog.ShowCommonDialog(go,scene,panel);
		go.transform.localScale  = new Vector3(1f,1f,1f);
		go.SetActive(true);
	}
}
