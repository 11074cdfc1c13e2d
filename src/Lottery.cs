/*
 * Shows a nine-button lottery panel in one of two modes. Types 0 and 1 are the login lottery, with
 * free and VIP draw counts taken from Player; any other type is the tree lottery, with its price
 * and draw count. Init sets the title and texts, passes the type to each LotteryBut and then shows
 * the panel. The other public methods let the buttons' state be counted, reset or opened together.
 * Exit hides the panel, returns either to the main menu or to the activity panel, and turns off
 * the login lottery once its free draws are used up.
 */
using UnityEngine;
using System.Collections.Generic;

public class Lottery : MonoBehaviour {
	public GameObject panelTitle;

	public GameObject loginText;
	public GameObject loginDay;
	public GameObject freeNum;
	public GameObject vipNum;

	public GameObject mainMenu;
	public GameObject commMenu;

	public GameObject treeText;
	public GameObject treePay;
	public GameObject treeNum;

	public GameObject panelActiv;

	/*自需要的属性 外部放即可 不要提供get, set方法了*/
	public GameObject[] lotteryBut = new GameObject[9];

	/**免费次数 服务器说*/
	private int freeN;
	/**来自哪个界面*/
	private int type;
	/**获取的免费次数*/
	private int count;
	/// <summary>
	/// A separate copy of Player.Lott, made when the login lottery opens with free draws left.
	/// </summary>
	private List<int> haveLott;

	//树情*/
	private int typeT;

	public int FreeN {
		get {
			return freeN;
		}
		set {
			freeN = value;
		}
	}

	public List<int> HaveLott {
		get {
			return haveLott;
		}
		set {
			haveLott = value;
		}
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Init(int type){
		this.type = type;
		//控制界面显示
		if (type == 0 || type == 1) {
			loginText.SetActive(true);
			treeText.SetActive(false);

			panelTitle.GetComponent<UISprite>().spriteName = "p_title_loginpriz";
			panelTitle.GetComponent<UISprite>().MakePixelPerfect();
			// freeN and haveLott are only set when free draws remain, and otherwise keep earlier
			// values; FreeLott 2 plus 3 entries in Lott gives freeN 5.
			if(Player.GetInstance().FreeLott > 0){
				freeN = Player.GetInstance().FreeLott + Player.GetInstance().Lott.Count;
				haveLott = new List<int>(Player.GetInstance().Lott);
			}
			loginDay.GetComponent<UILabel>().text = Player.GetInstance().LoginDay + "";
			updateNum();
		}else{
			loginText.SetActive(false);
			treeText.SetActive(true);

			panelTitle.GetComponent<UISprite>().spriteName = "p_title_tree";
			panelTitle.GetComponent<UISprite>().MakePixelPerfect();
			treePay.GetComponent<UILabel>().text = Player.GetInstance().Bin_prices[25].Price + "";
			updateNumTree();
		}
		//让每个按钮显示相应的状态
		for (int i = 0, l = lotteryBut.Length; i < l; ++i) {
			lotteryBut[i].GetComponent<LotteryBut>().Init(type);
		}

		//进行进一步的显示
		this.gameObject.SetActive (true);
	}

	/// <summary>
	/// typeT is stored before Init runs, and only Exit reads it.
	/// </summary>
	public void Init(int type, int typeT){
		this.typeT = typeT;
		Init(type);
	}

	public void updateNum(){
		count = freeN;
		// A VIP player sees at most 1 as the VIP count and the rest as free: count 3 shows 1 and
		// 2, count 1 shows 1 and 0.
		if (Player.GetInstance ().Vip_level > 0) {
			if(count > 1){
				vipNum.GetComponent<UILabel>().text = 1 + "";
				freeNum.GetComponent<UILabel>().text = (count - 1) + "";
			}else{
				vipNum.GetComponent<UILabel>().text = count + "";
				freeNum.GetComponent<UILabel>().text = 0 + "";
			}
		}
		else {
			vipNum.GetComponent<UILabel>().text = 0 + "";
			freeNum.GetComponent<UILabel>().text = count + "";
		}

	}

	public void updateNumTree(){
		treeNum.GetComponent<UILabel>().text = Player.GetInstance().TreeLott + "";
	}

	public void updateGold(){
		commMenu.GetComponent<MenuCommon>().updateGold();
	}

	public void openLastAll(){
		// && binds tighter than ||. Buttons not yet turned (Init) open when the login lottery has no
		// free draws left, or always for type 2, but never for other tree types.
		if (type <= 1 && freeN == 0 || type == 2) {
			for (int i = 0, j = lotteryBut.Length; i < j; ++i) {
				LotteryBut temp = lotteryBut [i].GetComponent<LotteryBut> ();
				if (temp.action == LotteryBut.LottAction.Init) {
					temp.openLast ();
				}
			}
		} 
	}

	public bool allButState(LotteryBut.LottAction action){
		// Returns true only when every button is in the given action; an empty array also gives
		// true.
		for (int i = 0, j = lotteryBut.Length; i < j; ++i) {
			LotteryBut temp = lotteryBut [i].GetComponent<LotteryBut> ();
			if (temp.action != action) {
				return false;
			}
		}
		return true;
	}

	public void ReInitAllBut(){
		for (int i = 0, j = lotteryBut.Length; i < j; ++i) {
			lotteryBut[i].GetComponent<LotteryBut>().ReInit();
		}
	}

	/**退出*/
	private void Exit(){
		updateGold ();
		this.gameObject.SetActive (false);
		// && binds tighter than ||: type 0, or type 2 with typeT 2, returns to the main menu;
		// every other case reopens the activity panel.
		if (type == 0 || type == 2 && typeT == 2) {
			mainMenu.GetComponent<Menu> ().EnableTouch ();
		} else {
			panelActiv.GetComponent<UpdateAnounceView>().InitBut();
			panelActiv.SetActive(true);
		}
		//登录抽奖状态的确定 当免费次数为0的时候 保证永不出来
		if (type <= 1 && freeN == 0) {
			Player.GetInstance().FreeLott = 0;
		}
	}
}
