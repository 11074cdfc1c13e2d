/*
 * Sell dialog for one bag item: the amount starts at 1, stays between 1 and the item's Amount, and
 * can be changed by holding the minus or plus button or by typing. SellOk posts the id and amount.
 * On success it adds the shown total to the player's gold and removes the sold amount through
 * PackageUi, then closes and returns touch to PackageUi.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class PropSell : MonoBehaviour {
	public GameObject packageUi;
	public GameObject propPos;
	public GameObject propName;
	public GameObject propNum;
	public GameObject sellCurrency;
	public GameObject sellPrice;

	public GameObject messWarn;

	private GameObject pObj;
	private Prop p;
	private int num;
	private int totPrice;

	/// <summary>
	/// 0 idle, 1 counting down, 2 counting up while a button is held.
	/// </summary>
	private int countKind;
	private float currTime;
	private static float COUNT_TIME=0.12f;
	private bool updateFlag;
	void Start () {
	
	}

	/// <summary>
	/// InitVar leaves currTime at COUNT_TIME, so the first frame after a press steps at once, then
	/// once every 0.12 s. With a delta of 0.02, currTime becomes 0.14, it steps, and 0.02 carries
	/// over.
	/// </summary>
	void Update () {
		if (countKind > 0) {
			currTime+= Time.deltaTime;
			if(currTime>COUNT_TIME){
				currTime -= COUNT_TIME;
				if(countKind == 1){
					setNum (num-1);	
					updatePriceLabel ();
				}else if(countKind == 2){
					setNum (num+1);
					updatePriceLabel ();
				}
			}
		}
		// Set by inputNum when the typed amount exceeds the stock; the next frame clamps it to
		// Amount and refreshes both labels.
		if(updateFlag == true){
			updateFlag = false;
			setNum(p.Amount);
			updatePriceLabel();
		}
	}

	public void Init(Prop p){
		this.p = p;
		InitVar ();
		gameObject.SetActive (true);
		InitName ();
		InitProp ();
		setNum (1);
		InitPrice ();
	}
	private void InitVar(){
		countKind = 0;
		currTime = COUNT_TIME;
	}
	private void InitName(){
		UILabel namelabel = propName.GetComponent<UILabel> ();
		switch (p.Grade) {
		case 2:
			namelabel.color = new Color (34 / 255.0f, 172 / 255.0f, 56 / 255.0f);
			break;
		case 3:
			namelabel.color = new Color (0.0f, 161 / 255.0f, 233 / 255.0f);
			break;
		case 4:
			namelabel.color = new Color (146 / 255.0f, 7 / 255.0f, 131 / 255.0f);
			break;
		case 5:
			namelabel.color = new Color (1.0f, 100 / 255.0f, 0.0f);
			break;
		default:
			namelabel.color = Color.white;
			break;
		}
		namelabel.text = p.Name;
	}
	private void InitProp(){
		pObj = InitPerfab.Initprefab (propPos, "menu/packprop");
		pObj.transform.localPosition = new Vector3 (0, 0, -2);
		pObj.GetComponent<PackProp> ().Init (p);
	}
	/// <summary>
	/// With Amount 5, a value of 7 becomes 5 and 0 becomes 1.
	/// </summary>
	private void setNum(int i){
		if (i < 1) {
			num = 1;
		} else if (i > p.Amount) {
			num = p.Amount;
		}else{
			num = i;
		}
		propNum.GetComponent<UILabel> ().text = num+string.Empty;
	}

	private void InitPrice(){
		updatePriceLabel ();
	}
	/// <summary>
	/// Equipment (Type 2) is priced by ITools regardless of num; other items cost Sellprice times
	/// num, e.g. 15 x 4 = 60.
	/// </summary>
	private void updatePriceLabel(){
		if (p.Type == 2) {  //icon属于装备
			totPrice = ITools.priceOfSellWeapon(p);
		}else{
			totPrice = p.Sellprice * num;
		}
		sellPrice.GetComponent<UILabel> ().text = totPrice+string.Empty;
	}


	//确认出售
	IEnumerator SellOk(){
		Dictionary<string, string> dic = new Dictionary<string, string>();
		dic.Add ("id", p.Id+string.Empty);
		dic.Add ("amount", num+string.Empty);
		yield return StartCoroutine(HttpRequest.POST(URL.URL_SELLPROP1,dic));
		JSONNode json = JSONNode.Parse(HttpRespone.respone.text);
		JSONNode result =  json["body"]["res"];
		int r = result.AsInt;
		if (r == 0) {
			SellProp(p,num);
			SellCancel();
		}else{
			resolveWrongM(r);
		}
	}
	/// <summary>
	/// The gold added is totPrice as last computed for the label, not a value from the server
	/// reply.
	/// </summary>
	private void SellProp(Prop sellP, int sellN){
		Player.GetInstance().Gold += totPrice;
		packageUi.GetComponent<PackageUi> ().RefreshMoney ();
		packageUi.GetComponent<PackageUi> ().SubPropUi (sellP, sellN);
	}
	private void SellCancel(){
		gameObject.SetActive (false);
		Destroy (pObj);
		packageUi.GetComponent<PackageUi> ().EnableTouch ();
	}
	//减少物品数量
	private void SubNumStart(){		//按下
		countKind = 1;
	}
	private void SubNumEnd(){		//鼠标抬起
		InitVar ();
	}
	//增加物品数量
	private void AddNumStart(){		//按下
		countKind = 2;
	}
	private void AddNumEnd(){		//鼠标抬起
		InitVar ();
	}
	//物品数量输入
	private void inputNum(string text){
		if (ITools.IsPositiveNumber (text)) {
			num = int.Parse(text);
			if(num > p.Amount){
				updateFlag = true;
			}else{
				updatePriceLabel();
			}
		}
	}
	private void resolveWrongM(int r){
		string s = WrongMess.Mess (WrongMess.URL.URL_SELLPROP, r);
		if (r == 3) {
			Dialog.ShowContinueDialog(s,gameObject,messWarn,true);
		} else {
			Dialog.ShowContinueDialog(s,gameObject,messWarn);
		}
	}
}
