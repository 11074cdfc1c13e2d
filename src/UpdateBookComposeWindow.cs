/*
 * Runs a window that combines and converts scroll items laid out as three kinds by four tiers.
 * OnEnable loads the prices, InitWindow fills the bProp grid from the package and selects a kind,
 * and the CurrentKind and CurrentBook setters redraw buttons, icons, counts, the selection frame
 * and the three note labels. The compose and convert handlers check the selected slot and post a
 * request. They then update local counts in bProp, charge the player and refresh the target, scene
 * and MainFurnace components. RefreshNote reads the price arrays, so OnEnable must run before a
 * book is selected.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UpdateBookComposeWindow : MonoBehaviour {

	public GameObject scene;
	public GameObject systemWindow;
	public GameObject target;
	public GameObject MainFurnace;
	public GameObject SystemDialog;
	public GameObject close;
	private GameObject noticeDialog;
	public AudioClip sucSound;
	public AudioClip failSound;
	public AudioClip errorSound;
	public GameObject effectfont;

	public GameObject[] books = new GameObject[4];

	public GameObject[] frames = new GameObject[4];

	public GameObject[] labels = new GameObject[4];

	public GameObject[] buttons = new GameObject[3];

	/// <summary>
	/// noteLabels follow the text array: slot 0 is the mCompose note, slot 1 the gCompose note and
	/// slot 2 the convert note; only noteButtons 0 and 1 are hidden at tier 4.
	/// </summary>
	public GameObject[] noteLabels = new GameObject[3];

	public GameObject[] noteButtons =new GameObject[3];

	private string buttonPreName="u_button_03_";
	private int[,] buttonName = new int[,]{{4,3},{2,1},{8,7}};

	/// <summary>
	/// Rows 0, 3 and 4 are used for the mCompose note of tiers 1, 2 and 3, row 1 for the gCompose
	/// note and row 2 for the convert note; RefreshNote interleaves each row's four pieces with
	/// names and prices.
	/// </summary>
	private string[,] noteText = new string[,]{
						{"需要5个","卷轴，并花费","铜钱，有90%几率合成","卷轴。"},	//bookCompose
						{"需要5个","卷轴，并花费","元宝，100%合成","卷轴。"},		//bookGoldCompose
						{"花费","铜钱将","卷轴转化为","卷轴"},			//bookConvert
						{"需要5个","卷轴，并花费","铜钱，有75%几率合成","卷轴。"},
						{"需要5个","卷轴，并花费","铜钱，有60%几率合成","卷轴。"}
	};
	private string[] eNoteText = new string[]{"史诗","卷轴无法继续合成更高级的卷轴。"};
	private string[] typeText = new string[]{"破损","普通","精致","史诗"};
	private string[] kindText = new string[]{"攻击","防御","生命"};
	private string[] text = new string[3];

	/// <summary>
	/// Indexed [kind-1, tier-1]; a null slot means the package holds none of that item.
	/// </summary>
	private Prop[,] bProp = new Prop[3,4];

	void OnEnable() {
		InitPrice();
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private int[] mCompose;
	private int[] gCompose;
	private int[] mConvert;

	/// <summary>
	/// mCompose and gCompose hold prices for tiers 1 to 3 only, since tier 4 is never composed;
	/// mConvert covers all four tiers.
	/// </summary>
	private void InitPrice(){
		mCompose = new int[]{Player.GetInstance().Bin_prices[29].Price,
									Player.GetInstance().Bin_prices[30].Price,
									Player.GetInstance().Bin_prices[31].Price};
		gCompose = new int[]{Player.GetInstance().Bin_prices[26].Price,
									Player.GetInstance().Bin_prices[27].Price,
									Player.GetInstance().Bin_prices[28].Price};
		mConvert = new int[]{Player.GetInstance().Bin_prices[32].Price,
									Player.GetInstance().Bin_prices[33].Price,
									Player.GetInstance().Bin_prices[34].Price,
									Player.GetInstance().Bin_prices[35].Price};
	}



	//bProp[i,j] => i:种类 j:类型

	public void InitWindow(int kind){
		for(int i = 0; i<3;i++){
			for(int j = 0; j<4; j++){
				// Slot [i,j] holds item id 36+4*i+j, so the second kind's third tier is 36+4+2 =
				// 42.
				bProp[i,j] = GetProp(36+4*i+j);
			}
		}
		// Zeroing the fields first means the first selection has no previous book to clear.
		currentKind = 0;
		currentBook = 0;

		CurrentKind = kind;
	}
		
	private void InitAmount(int kind){
		for(int i = 0;i<4;i++){
			// A null slot is shown as 0.
			labels[i].GetComponent<UILabel>().text = "" + (bProp[(kind-1),i]==null?0:bProp[(kind-1),i].Amount);
		}
	}
	
	private int currentKind;

	public int CurrentKind{
		get{
			return currentKind;
		}

		set{
			currentKind = value;
			InitKind(currentKind);
		}
	}

	private void InitKind(int kind){
		Debug.Log("nowkind1"+kind);
		SetButton(kind);
		SetBook(kind);
		InitAmount(kind);
		FirstBook();
	}

	private void SetButton(int kind){
		Debug.Log("nowkind"+kind);
		for(int i =0;i<3;i++){
			// Only the selected kind's button uses column 1 of buttonName; kind 0 leaves every
			// button in column 0.
			buttons[i].GetComponent<UISprite>().spriteName=buttonPreName+buttonName[i,i==kind-1?1:0];
		}
	}
	private void SetBook(int kind){
		if(kind==0){
			for(int i =0;i<4;i++){
				books[i].SetActive(false);
			}
			return;
		}
		for(int i =0;i<4;i++){
			books[i].SetActive(true);
			// Book icons use the same 36+4*(kind-1)+tier id as their sprite name.
			books[i].GetComponent<UISprite>().spriteName="prop"+(36+4*(kind-1)+i);
			books[i].GetComponent<UISprite>().MakePixelPerfect();
		}
	}
	private void FirstBook(){
		// Selecting through the book's IsClick makes that book call CurrentBook with 1.
		books[0].GetComponent<UpdateBookComposeBook>().IsClick=true;
	}

	public int currentBook;

	public int CurrentBook{
		get{
			return currentBook;
		}

		set{
			if(Define.DEBUG_LOG){
				Debug.Log("currentBook"+currentBook+"value"+value);
			}
			// When moving from one valid book to a different one, the previous book's flag is
			// cleared before the new value is stored.
			if(currentBook>0&&currentBook<5){
				if(currentBook!=value){
					if(Define.DEBUG_LOG){
						Debug.Log("not equal");
					}
					books[currentBook-1].GetComponent<UpdateBookComposeBook>().IsClick=false;
				}else{
					currentBook=0;
				}
			}
			currentBook = value;
			for(int i =0;i<4;i++){
				// Only frame value-1 is shown; 0 hides every frame.
				if(currentBook!=i+1){
					frames[i].SetActive(false);
				}else{
					frames[i].SetActive(true);
				}
			}
			if(Define.DEBUG_LOG){
				Debug.Log("currentBook1"+currentBook);
			}

			RefreshNote();
		}
	}


	public void RefreshNote(){
		if(currentBook >0 && currentBook < 5){
			// Tier 4 has no higher tier, and typeText[currentBook] would run past its end, so both
			// compose notes share one message and their buttons are hidden.
			if(currentBook!=4){
			switch(currentBook){
			case 1:
				text[0] = noteText[0,0] + typeText[currentBook-1] +kindText[currentKind-1] +
						noteText[0,1] + mCompose[currentBook-1] +noteText[0,2] + typeText[currentBook] +kindText[currentKind-1] + noteText[0,3];
				break;
			case 2:
				text[0] = noteText[3,0] + typeText[currentBook-1] +kindText[currentKind-1] +
						noteText[3,1] + mCompose[currentBook-1] +noteText[3,2] + typeText[currentBook] +kindText[currentKind-1] + noteText[3,3];
				break;
			case 3:
				text[0] = noteText[4,0] + typeText[currentBook-1] +kindText[currentKind-1] +
						noteText[4,1] + mCompose[currentBook-1] +noteText[4,2] + typeText[currentBook] +kindText[currentKind-1] + noteText[4,3];
				break;
			}
			text[1] = noteText[1,0] + typeText[currentBook-1] +kindText[currentKind-1] +
					noteText[1,1] + gCompose[currentBook-1] +noteText[1,2] + typeText[currentBook] +kindText[currentKind-1] + noteText[1,3];
				noteButtons[0].SetActive(true);
				noteButtons[1].SetActive(true);
			}else{
				text[0] = eNoteText[0]+kindText[currentKind-1]+eNoteText[1];
				text[1] = text[0];
				noteButtons[0].SetActive(false);
				noteButtons[1].SetActive(false);
			}
			// Conversion keeps the tier and moves to kind index currentKind%3: kind 1 goes to
			// index 1, kind 2 to 2, and kind 3 wraps to 0.
			text[2] = noteText[2,0] + mConvert[currentBook-1] +noteText[2,1] + typeText[currentBook-1] +kindText[currentKind-1] +
					noteText[2,2] + typeText[currentBook-1] +kindText[currentKind%3] + noteText[2,3];

			for(int i = 0;i<3;i++){
				noteLabels[i].GetComponent<UILabel>().text = text[i];
			}
		}else{
			for(int i =0;i<3;i++){
				noteLabels[i].GetComponent<UILabel>().text = string.Empty ;
			}
		}
	}

	private List<Prop> AllProp
	{
		get{return Package.GetInstance().prop_store;}
		set{Package.GetInstance().prop_store = value;}
	}

	/// <summary>
	/// Linear search that returns the first package item whose Id4excel matches, or null.
	/// </summary>
	private Prop GetProp(long pathid){
		for(int i =0;i<AllProp.Count;i++){
			if(AllProp[i].Id4excel==pathid){
				return AllProp[i];
			}
		}
		return null;
	}
	private bool hasBook(int pathid,SimpleJSON.JSONNode js){
		// Reverses the id layout: id 45 gives kind 2 and tier 1 as zero-based indexes.
		int kind = (pathid-36)/4;
		int type = (pathid-36)%4;
		if(bProp[kind,type] == null){
			// An empty slot is filled from the server's prop JSON and false is returned, and
			// callers then skip their local increment.
			bProp[kind,type] = Package.GetInstance().CreateBookProp(pathid,js);
			return false;
		}
		return true;
	}

	private void ComposeBook(int pos,bool b){
		// pos is 1-based, so pos-1 is the selected tier and pos the next one: tier 2 loses 5 at
		// index 1 and gains 1 at index 2.
		bProp[currentKind-1,pos-1].Amount  -= 5;
		if(b)bProp[currentKind-1,pos].Amount ++ ;
		InitAmount(currentKind);
		TargetBookRefresh();
	}
	private void ConvertBook(int pos,bool b){
		bProp[currentKind-1,pos-1].Amount --;
		// Adds to the same tier of kind currentKind%3, matching the convert note.
		if(b)bProp[currentKind%3,pos-1].Amount ++ ;
		InitAmount(currentKind);
		TargetBookRefresh();


	}

	private void ComposeBook(int pathid,bool b,bool byid){
		for(int i =0;i<AllProp.Count;i++){
			if(AllProp[i].Id4excel==pathid){
				AllProp[i].Amount -= 5;
			}
			if(AllProp[i].Id4excel==pathid+1){
				AllProp[i].Amount ++ ;
			}
		}
		TargetBookRefresh();
	}

	private void ConvertBook(int pathid,bool b,bool byid){
		for(int i =0;i<AllProp.Count;i++){
			if(AllProp[i].Id4excel==pathid){
				AllProp[i].Amount-- ;
			}
			if(AllProp[i].Id4excel==36+(pathid-32)%12){
				AllProp[i].Amount ++ ;
			}
		}
		TargetBookRefresh();
	}

	private void TargetBookRefresh(){
		// Each listener is optional, and a missing component is skipped.
		if(target.GetComponent<UpdateStrenWindow>()!=null){
			target.GetComponent<UpdateStrenWindow>().BookProp = bProp;
		}
		if(scene.GetComponent<UpdateStrPage>()!=null){
			scene.GetComponent<UpdateStrPage>().freshWeapon(scene.GetComponent<UpdateStrPage>().mequip);
		}
		if(MainFurnace.GetComponent<CardAttribute>()!=null){
			MainFurnace.GetComponent<CardAttribute>().init_qh();
		}

	}


	private void Pay(int book, int item){
		// Tier 4 always uses its convert price; otherwise item 1 charges mCompose, item 2 charges
		// gCompose, and anything else charges mConvert.
		if(book == 4){
			ConsumeMoney(mConvert[book-1]); 
		}else{
			if(item == 1){
				ConsumeMoney(mCompose[book-1]);
			}else if(item == 2){
				ConsumeGold(gCompose[book-1]);
			}else{
				ConsumeMoney(mConvert[book-1]);
			}
		}
		if(target.GetComponent<UpdateConfigSceneControl>() !=null){

			target.GetComponent<UpdateConfigSceneControl>().freshMoney();
		}
	}


	/// <summary>
	/// ConsumeMoney takes from Gold and ConsumeGold from Vcoin; both refresh the target window's
	/// money display.
	/// </summary>
	private void ConsumeMoney(int m){

		Player.GetInstance().Gold -= m;
		if(target.GetComponent<UpdateStrenWindow>() !=null){
			target.GetComponent<UpdateStrenWindow>().RefreshMoney();
		}

	}
	private void ConsumeGold(int m){
		Player.GetInstance().Vcoin -= m;
		if(target.GetComponent<UpdateStrenWindow>() !=null){
			target.GetComponent<UpdateStrenWindow>().RefreshMoney();
		}
	}


	void OnMoneyCompose(){
		// currentBook 0 means no book is selected, so nothing is sent.
		if(currentBook==0){
			Dialog.ShowContinueDialog("请选择一种卷轴",MainFurnace,SystemDialog);
			NGUITools.PlaySound(errorSound, ITools.setSelfVol());
			return;
		}else{
			if(bProp[currentKind-1,currentBook-1] != null ){
				if(bProp[currentKind-1,currentBook-1].Amount>=4){
					// The pay value posted is 1 here; OnGoldCompose posts 2.
					StartCoroutine(AskForBookCompose(1));
				}else{
					Dialog.ShowContinueDialog("道具数量不足",MainFurnace,SystemDialog);
					NGUITools.PlaySound(errorSound, ITools.setSelfVol());
				}
			}
			else{
				Dialog.ShowContinueDialog("道具数量不足",MainFurnace,SystemDialog);
				NGUITools.PlaySound(errorSound, ITools.setSelfVol());
			}

		}
	}

	void OnGoldCompose(){
		if(currentBook==0){
			Dialog.ShowContinueDialog("请选择一种卷轴",MainFurnace,SystemDialog);
			NGUITools.PlaySound(errorSound, ITools.setSelfVol());
			return;
		}else{
			if(bProp[currentKind-1,currentBook-1] != null ){
				if(bProp[currentKind-1,currentBook-1].Amount>=4){
					StartCoroutine(AskForBookCompose(2));
				}else{
					Dialog.ShowContinueDialog("道具数量不足",MainFurnace,SystemDialog);
					NGUITools.PlaySound(errorSound, ITools.setSelfVol());
				}
			}
			else{
				Dialog.ShowContinueDialog("道具数量不足",MainFurnace,SystemDialog);
				NGUITools.PlaySound(errorSound, ITools.setSelfVol());
			}
			
		}
	}

	
	void OnConvert(){
		if(currentBook==0){
			Dialog.ShowContinueDialog("请选择一种卷轴",MainFurnace,SystemDialog);
			NGUITools.PlaySound(errorSound, ITools.setSelfVol());
			return;
		}else{
			if(bProp[currentKind-1,currentBook-1] != null ){
				// Converting needs only one item in the selected slot.
				if(bProp[currentKind-1,currentBook-1].Amount>0){
					StartCoroutine(AskForBookConvert());
				}else{
					Dialog.ShowContinueDialog("道具数量不足",MainFurnace,SystemDialog);
					NGUITools.PlaySound(errorSound, ITools.setSelfVol());
				}
			}
			else{
				Dialog.ShowContinueDialog("道具数量不足",MainFurnace,SystemDialog);
				NGUITools.PlaySound(errorSound, ITools.setSelfVol());
			}
			
		}
	}
	private IEnumerator AskForBookCompose(int p){
		Dictionary<string,string> dic = new Dictionary<string, string>();
			// type is the selected slot's item id, built with the same layout as bProp.
			dic.Add("type", (36+4*(currentKind-1)+(currentBook-1))+"");

		dic.Add("pay",p+"");
		
		yield return StartCoroutine(HttpRequest.POST(URL.URL_BOOK_COMPOSE1,dic));
		SimpleJSON.JSONNode json = SimpleJSON.JSONNode.Parse(HttpRespone.respone.text);
		int res = int.Parse(json["body"]["res"].Value);
		string report = "" ;
		// res 0 is a successful compose and 1 a failed one; both take five source items and charge
		// the price, but only 0 adds the result.
		if(res == 0||res == 1){
			if(res==0){



				long id = long.Parse(json["body"]["prop"]["id"].Value);
				int pile = int.Parse(json["body"]["prop"]["pile"].Value);
				int id4excel = int.Parse(json["body"]["prop"]["id4ex"].Value);
				int amount = int.Parse(json["body"]["prop"]["am"].Value);

				SimpleJSON.JSONNode props = json["body"]["prop"];

				// hasBook returns false when it has just created the slot from the response, and
				// then no extra increment is made.
				bool b = hasBook(id4excel,props);
				if(b){
					ComposeBook(currentBook,true);
				}else{
					ComposeBook(currentBook,false);
				}

				this.effectfont.SetActive(true);
				this.effectfont.GetComponent<effectfont>().init_effectfont(12);
				NGUITools.PlaySound(sucSound,ITools.setSelfVol(),1f);
			}else{
				ComposeBook(currentBook,false);
				this.effectfont.SetActive(true);
				this.effectfont.GetComponent<effectfont>().init_effectfont(13);
				NGUITools.PlaySound(failSound,ITools.setSelfVol(),1f);
			}
			// The charge comes after the count update, with pay 1 mapped to item 1 and anything
			// else to item 2.
			if(p==1){
				Pay(currentBook,1);
			}else{
				Pay(currentBook,2);
			}
			
		}else{
			// Codes 2 to 4 show the dialog with the extra flag, 5 to 7 set a report, and any other
			// code shows an empty report.
			switch(res)
			{
			case 2:
			case 3:
			case 4:
				Dialog.ShowContinueDialog("与服务器断开连接",MainFurnace,SystemDialog,true);
				break;
			case 5:report = "剩余数量不足";
				break;
			case 6:report = "包裹已满";
				break;
			case 7:report = "金钱不足";
				break;
			default:
			break;
			}
			if(res!=3&&res!=2&&res!=4){
				Dialog.ShowContinueDialog(report,MainFurnace,SystemDialog);
			}
			NGUITools.PlaySound(errorSound,ITools.setSelfVol(),1f);
		}
		
		
	}

	private IEnumerator AskForBookConvert(){
		Dictionary<string,string> dic = new Dictionary<string, string>();
			dic.Add("type", (36+4*(currentKind-1)+(currentBook-1))+"");

		
		yield return StartCoroutine(HttpRequest.POST(URL.URL_BOOK_CONVERT1,dic));
		SimpleJSON.JSONNode json = SimpleJSON.JSONNode.Parse(HttpRespone.respone.text);
		int res = int.Parse(json["body"]["res"].Value);
		string report="";
		// res 0 moves one item to the target kind, and 1 still consumes it; both are charged this
		// tier's convert price.
		if(res == 0||res==1){
			if(res==0){
				
				long id = long.Parse(json["body"]["prop"]["id"].Value);
				int pile = int.Parse(json["body"]["prop"]["pile"].Value);
				int id4excel = int.Parse(json["body"]["prop"]["id4ex"].Value);
				int amount = int.Parse(json["body"]["prop"]["am"].Value);

				SimpleJSON.JSONNode props = json["body"]["prop"];
				
				bool b = hasBook(id4excel,props);

				if(b){
					ConvertBook(currentBook,true);
				}else{
					ConvertBook(currentBook,false);
				}

				Dialog.ShowContinueDialog("转化成功",MainFurnace,SystemDialog);
				NGUITools.PlaySound(sucSound,ITools.setSelfVol(),1f);
			}else{
				ConvertBook(currentBook,false);
				Dialog.ShowContinueDialog("转化失败",MainFurnace,SystemDialog);
				NGUITools.PlaySound(failSound,ITools.setSelfVol(),1f);
			}
			Pay(currentBook,3);
		}else{
			switch(res)
			{
			case 2:
			case 3:
			case 4:
				Dialog.ShowContinueDialog("与服务器断开连接",MainFurnace,SystemDialog,true);
				break;
			case 5:report = "剩余数量不足";
				break;
			case 6:report = "包裹已满";
				break;
			case 7:report = "金钱不足";
				break;
			default:
				break;
			}
			// The plain report dialog is skipped for 2 to 4 because they already showed one, but
			// the error sound plays for every failing code.
			if(res!=3&&res!=4&&res!=2){
				Dialog.ShowContinueDialog(report,MainFurnace,SystemDialog);
			}
			NGUITools.PlaySound(errorSound,ITools.setSelfVol(),1f);
		}
		
		
	}

}
