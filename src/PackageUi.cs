/*
 * Shows the player's bag as up to eight pages of twelve slots, filled from the Package singleton's
 * props list. Init resets the page and selection, fills the money labels and the page tabs, then
 * opens page 1. Every page change and every item added or removed rebuilds the slots through
 * updatePageProp. That keeps props (slot objects) and props_source (the Prop in each slot)
 * index-aligned, so selid addresses both. The sell and use actions open child panels after
 * DisableTouch, and those panels hand input back by calling EnableTouch.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using System;

public class PackageUi : MonoBehaviour {
	public GameObject menuCommon;
	public GameObject propSell;
	public GameObject propUse;
	public GameObject openProp;
	public GameObject propSelect;
	public GameObject propAttach;
	/// <summary>
	/// Tab i shows page i+1, which is why the page setters accept only 1 to 8.
	/// </summary>
	public GameObject[] pageIcon = new GameObject[8];
	/// <summary>
	/// Backgrounds for the twelve slots of a page; slot n's local position is also where the
	/// selection frame is placed.
	/// </summary>
	public GameObject[] pageBg = new GameObject[12];

	public GameObject gold;
	public GameObject coin;
	public GameObject useBut;
	public GameObject systemDialog;

	/// <summary>
	/// Current page, 1-based; InitVar sets it to 0 so that setPage(1) in Init passes its page != p
	/// check and always rebuilds.
	/// </summary>
	private int page;
	/// <summary>
	/// Selected slot index within the current page, not within the whole package.
	/// </summary>
	private int selid;
	private List<GameObject> props = new List<GameObject>();
	private List<Prop> props_source = new List<Prop>();
	/// <summary>
	/// Colliders switched off by DisableTouch, mapped to whether each was enabled beforehand.
	/// </summary>
	private Dictionary<BoxCollider,bool> bcDic = new Dictionary<BoxCollider, bool> ();
	
	void Start () {
	
	}

	void Update () {
	
	}

	public void Init(){
		gameObject.SetActive (true);
		InitVar ();
		InitMoney ();
		for(int i=0,max=pageIcon.Length;i<max;i++){
			InitPageIcon(i+1);
		}
		setPage (1);
	}
	public void Exit(){
		gameObject.SetActive (false);
		destroyProp ();
		menuCommon.GetComponent<MenuCommon> ().EnableTouch ();
	}
	/// <summary>
	/// Ignores the current page and numbers outside 1 to 8; otherwise moves the tab highlight and
	/// rebuilds the slots with the first slot selected.
	/// </summary>
	public void setPage(int p){
		if (page != p && p >= 1 && p <= 8) {
			Page = p;
			updatePageProp(0);
		}
	}
	/// <summary>
	/// The setter skips deselecting when the old page is 0, as it is right after InitVar.
	/// </summary>
	public int Page {
		get{ return page;}
		set{ 
			if(page != value){
				int n = value;
				if(page >= 1 && page <=8){
					pageIcon[page-1].GetComponent<PageIcon>().setSelect(false);
				}
				if(n >= 1 && n <=8){
					pageIcon[n-1].GetComponent<PageIcon>().setSelect(true);
				}
				page = n;
			}
		}
	}
	/// <summary>
	/// Touch stays off until EnableTouch is called.
	/// </summary>
	public void openPack(int p){
		DisableTouch ();
		openProp.GetComponent<OpenPack> ().Init (p);
	}
	public void unlockPageIcon(int p){
		InitPageIcon (p);
		RefreshMoney ();
	}
	public void RefreshMoney(){
		InitMoney ();
		menuCommon.GetComponent<MenuCommon> ().updateGold ();
	}
	public void setSelect(int pos){
		selid = pos;
		InitSelectBox ();
	}
	/// <summary>
	/// Clears the old highlight before setSelect, because setSelect may clamp selid to the last
	/// slot; the highlight then goes on the clamped slot.
	/// </summary>
	public void touchSelect(int pos){
		props[selid].GetComponent<PackProp>().setSel(false);
		setSelect (pos);
		props[selid].GetComponent<PackProp>().setSel(true);
	}
	/// <summary>
	/// Sorting can reorder items, so keeping selid keeps the slot position, not necessarily the
	/// same item.
	/// </summary>
	public void AddPropUi(Prop p){
		Package.GetInstance ().AddProp (p);
		Package.GetInstance ().SortPackage ();
		updatePageProp (selid);
	}
	public void SubPropUi(Prop p, int num){
		Package.GetInstance ().SubProp (p, num);
		Package.GetInstance ().SortPackage ();
		updatePageProp (selid);
	}
	//使用按钮
	private void PropSell(){
		if (props_source.Count > selid && props_source [selid] != null) {
			DisableTouch ();
			propSell.GetComponent<PropSell> ().Init (props_source [selid]);
		}
	}
	private void PropUse(){
		if (props_source.Count > selid && props_source [selid] != null) {
			StartCoroutine (PropUseReq ());
		}
	}
	/// <summary>
	/// usedProp is captured before the request, so the result applies to the item that was used
	/// even if the selection changes while waiting.
	/// </summary>
	IEnumerator PropUseReq(){
		
		Dictionary<string, string> dic = new Dictionary<string, string>();
		Prop usedProp = props_source[selid];
		dic.Add("id", usedProp.Id+"");
		
		yield return StartCoroutine(HttpRequest.POST(URL.URL_USEPROP1,dic));
		JSONNode json = JSONNode.Parse(HttpRespone.respone.text);
		JSONNode result =  json["body"]["res"];
		int r = result.AsInt;
		// Code 0 removes one item and shows the prop sent back; 5 sets mobility to the server's
		// value; 6 sets the double-experience time; any other code shows an error.
		if (r == 0) {  //背包中物品“使用”成功
			SubPropUi (usedProp, 1);
			DisableTouch();
			Prop temp = JsonTools.InitProp(json["body"]["prop"]);
			propUse.GetComponent<PropUse>().Init(temp);
		}else if(r == 5){  //体力增加道具（体力药|体力丸）
			SubPropUi (usedProp, 1);
			int stren = json["body"]["move"].AsInt;
			Player.GetInstance().Mobility = stren;
		}else if(r == 6){  //双倍经验道具
			SubPropUi (usedProp, 1);
			Player.GetInstance().Dble = DateTime.Parse(json["body"]["dble"].Value);
			menuCommon.GetComponent<MenuCommon>().DoubleExp();
		}else{
			resolveWrongM(r);
		}
	}
	// 错误消息
	private void resolveWrongM(int r){
		string s = WrongMess.Mess (WrongMess.URL.URL_USEPROP, r);
		if (r == 3) {
			Dialog.ShowContinueDialog(s,gameObject,systemDialog,true);
		} else {
			Dialog.ShowContinueDialog(s,gameObject,systemDialog);
		}
	}
	private void InitVar(){
		page = 0;
		selid = 0;
	}
	private void InitMoney(){
		gold.GetComponent<UILabel> ().text = string.Empty+Player.GetInstance().Gold;
		coin.GetComponent<UILabel> ().text = string.Empty+Player.GetInstance().Vcoin;
	}
	private void InitPageIcon(int p){
		pageIcon [p-1].GetComponent<PageIcon> ().Init (p);
	}
	/// <summary>
	/// Page 2 with 30 items gives start 12 and end min(24,30)=24, so slots 0..11 show items 12..23.
	/// Page 3 gives items 24..29 in six slots. If start is past the end of the list, no slots are
	/// made and the selection frame is hidden.
	/// </summary>
	private void updatePageProp(int sel){
		destroyProp ();
		props_source.Clear ();
		List<Prop> p = Package.GetInstance().props;
		int start_id = (page-1) * 12;
		if (p.Count > start_id) {
			int count = 0;
			int end = p.Count >= page * 12 ? page * 12 : p.Count;
			for(int i=start_id;i<end;i++){
				GameObject g = InitPerfab.Initprefab(pageBg[count],"menu/packprop");
				g.GetComponent<PackProp>().Init(p[i],count,gameObject,propAttach);
				count ++;
				props.Add(g);
				props_source.Add(p[i]);
			}
		}
		setSelect (sel);
	}
	/// <summary>
	/// With 6 slots and selid 9, selid becomes 5; with no slots, the frame is hidden and selid is
	/// left as it was.
	/// </summary>
	private void InitSelectBox(){
		if (props.Count <= selid && props.Count > 0) {
			selid = props.Count-1;
		}
		if (props.Count > selid) {
			propSelect.SetActive(true);
			propSelect.transform.localPosition = pageBg[selid].transform.localPosition;
			InitUseBut(selid);
		} else {
			propSelect.SetActive(false);
		}
	}
	/// <summary>
	/// Only props whose Use is 1 get an active, clickable Use button; the rest get the greyed
	/// sprite and a disabled collider.
	/// </summary>
	private void InitUseBut(int id){
		if (props_source[id].Use == 1) {
			setImageButton(useBut,"b_use1","b_use2");
			useBut.GetComponent<BoxCollider>().enabled = true;
		}else{
			setImageButton(useBut,"b_use3","b_use3");
			useBut.GetComponent<BoxCollider>().enabled = false;
		}
	}
	private void setImageButton(GameObject obj,string up,string down){
		obj.GetComponent<UIImageButton> ().target.spriteName=up;
		obj.GetComponent<UIImageButton> ().normalSprite=up;
		obj.GetComponent<UIImageButton> ().hoverSprite=up;
		obj.GetComponent<UIImageButton> ().pressedSprite=down;
	}
	/// <summary>
	/// The null check skips slot objects that Unity has already destroyed.
	/// </summary>
	private void destroyProp(){
		foreach(GameObject g in props){
			if(g != null){
				Destroy(g);
			}
		}
		props.Clear ();
	}

	/// <summary>
	/// Disabled colliders are recorded too, so EnableTouch restores each one exactly.
	/// Dictionary.Add throws on a key already present, so bcDic must be emptied by EnableTouch
	/// before this runs again.
	/// </summary>
	public void DisableTouch() {
		BoxCollider [] bcs = gameObject.GetComponentsInChildren<BoxCollider> ();
		for (int i = 0; i < bcs.Length; i++) {
			bcDic.Add(bcs[i],bcs[i].enabled);
			bcs[i].enabled = false;
		}
	}
	/// <summary>
	/// Destroyed colliders compare equal to null in Unity and are skipped; the map is cleared
	/// afterwards for the next DisableTouch.
	/// </summary>
	public void EnableTouch() {
		Dictionary<BoxCollider,bool>.KeyCollection keyCol = bcDic.Keys;
		foreach(BoxCollider key in keyCol)
		{
			if(key != null){
				key.enabled = bcDic[key];
			}
		}
		bcDic.Clear ();
	}
}
