/*
 * Runs the strengthening window for one equipment. Setting EquipInfo draws its type icons and
 * stats, loads the four book items for its type and computes the Vcoin and Gold costs. The player
 * picks a book cell, which sets CurrentBook, then presses a pay button. The handler checks stock
 * and currency and starts AskForStrength, which posts to the server and, depending on the reply
 * code, charges costs, uses up a book, levels the item and shows a notice. currentKind,
 * currentBook and bookProp are the state these steps share.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UpdateStrenWindow : MonoBehaviour {

	/// <summary>
	/// Book cells in order; CurrentBook n refers to books[n-1].
	/// </summary>
	public GameObject[]				books					= new GameObject[4];
	public GameObject[]				bLabels					= new GameObject[4];
	private EquipElement			equipInfo;
	private String					equipSpriteName;
	private String					equipName;
	private	String					equipType;
	private int 					attributeName;
	private int[]					attributeNumber 		= new int[3];
	public GameObject[]				equipTypeObj			= new GameObject[5];
	public GameObject[]				attributeNameObj		= new GameObject[3];
	public GameObject[]				attributeNumberObj		= new GameObject[3];
	public GameObject				equipEnd;
	public GameObject				equipEndBg;
	public GameObject				nameObj;
	/// <summary>
	/// Book items indexed by kind (0 to 2) and book (0 to 3), filled once by InitBook. An entry is
	/// null where no matching item is held.
	/// </summary>
	private Prop[,] 				bookProp;
	public GameObject				goldLabel;
	public GameObject				moneyLabel;
	public GameObject				goldBtnLabel;
	public GameObject				moneyBtnLabel;
	private int						currentGold;
	private int						currentMoney;
	/// <summary>
	/// Set by RefreshBook from equipInfo.type (1 to 3) and used as row currentKind-1 of bookProp.
	/// </summary>
	private int						currentKind;
	private int						currentBook;
	
	public GameObject				Scene;

	public GameObject				SystemWindow;
	public GameObject				composeWindow;

	public UpdateEquipUI			ui;

	private GameObject				noticeDialog;
	private GameObject				alertDialog;
	private GameObject				toast;

	/// <summary>
	/// Clears any chosen book each time the window is shown.
	/// </summary>
	void OnEnable(){
		CurrentBook = 0;

	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public EquipElement EquipInfo{
		get{ return equipInfo; }
		set{
			equipInfo = value;
			EquipType = equipInfo.Element;			
			int[] att = new int[4]{ equipInfo.hp, equipInfo.eatk, equipInfo.edef, equipInfo.ehp};
			int[] nattr = new int[3]{0,0,0};
			int index=0;
			// Nonzero stats fill the slots in the order hp, eatk, edef, ehp. After that, the book
			// counts and costs are refreshed for the new item.
			for(int i=0; i<4;i++){
				if(att[i]!=0){
					nattr[index]=att[i];
					AttributeName = i;
					SetEquipAttributeName(attributeName, index);
					index++;
				}
			}
			AttributeNumber = nattr;
			
			RefreshBook();
			RefreshLabel();

		}
	}

	/// <summary>
	/// Raises the level, then recomputes each stat as the level field times its base value,
	/// integer-divided by 15, e.g. level 4 with base 100 gives 26. The costs and the item's list
	/// entry are refreshed afterwards.
	/// </summary>
	private void LevelUp(){
		equipInfo.Level++;
		equipInfo.hp = equipInfo.level * equipInfo.b_hp/15;
		equipInfo.eatk = equipInfo.level*equipInfo.b_eatk/15;
		equipInfo.edef = equipInfo.level*equipInfo.b_edef/15;
		equipInfo.ehp = equipInfo.level*equipInfo.b_ehp/15;
		RefreshLabel();
		ui.RefreshList(equipInfo);
		ui.ForbidScene();
	}
	
	private void InitBook(){
		// Builds the table only while bookProp is null, so the search runs once. An item with
		// Id4excel 36+4j+k goes to [j,k], e.g. 41 goes to [1,1], and a later item with the same id
		// replaces an earlier one.
		if(bookProp == null){
			bookProp = new Prop[3,4];
			
			for(int i=0; i<Package.GetInstance().prop_store.Count;i++){
				for(int j=0; j<3; j++){
					for(int k=0; k<4;k++){
						if(Package.GetInstance().prop_store[i].Id4excel == 36+4*j+k){
							bookProp[j,k] = Package.GetInstance().prop_store[i];
						}
					}
				}
			}
		}
	}
	
	/* 调用这个函数涉及到铜钱的刷新 */
	public void RefreshMoney(){
		ui.RefreshMoneyLabel();
	}
	
	/// <summary>
	/// Assigning a non-null array skips InitBook's search and redraws the counts from the given
	/// array.
	/// </summary>
	public Prop[,] BookProp{
		get { return bookProp; }
		set{ 
			bookProp = value;
			RefreshBook();
		}
	}
	
	void RefreshBook(){
		InitBook();
		// Type 1, 2 or 3 picks row 0, 1 or 2 and icons prop36-39, prop40-43 or prop44-47. Any
		// other type leaves currentKind and the cells unchanged.
		switch(equipInfo.type){
			case 1:	
					currentKind = 1;
					for(int i=0; i<4; i++){
						books[i].GetComponent<UISprite>().spriteName = "prop" + (36+4*(equipInfo.type-1)+i);
						books[i].GetComponent<UISprite>().MakePixelPerfect();
						if(bookProp[0,i]!= null){
							bLabels[i].GetComponent<UILabel>().text = "" + bookProp[0,i].Amount;
						}else{
							bLabels[i].GetComponent<UILabel>().text = "0";
						}
					}
					break;
			case 2: 
					currentKind = 2;
					for(int i=0; i<4; i++){
						books[i].GetComponent<UISprite>().spriteName = "prop" + (36+4*(equipInfo.type-1)+i);
						books[i].GetComponent<UISprite>().MakePixelPerfect();
						if(bookProp[1,i]!= null){
							bLabels[i].GetComponent<UILabel>().text = "" + bookProp[1,i].Amount;
						}else{
							bLabels[i].GetComponent<UILabel>().text = "0";
						}
					
					}
					break;
			case 3:
					currentKind = 3;
					for(int i=0; i<4; i++){
						books[i].GetComponent<UISprite>().spriteName = "prop" + (36+4*(equipInfo.type-1)+i);
						books[i].GetComponent<UISprite>().MakePixelPerfect();
						if(bookProp[2,i]!= null){
							bLabels[i].GetComponent<UILabel>().text = "" + bookProp[2,i].Amount;
						}else{
							bLabels[i].GetComponent<UILabel>().text = "0";
						}
					
					}
					break;
			default:
					break;
		}
	}
	
	/// <summary>
	/// Costs grow with quality q and level l: Vcoin is 10+2q(l+1) and Gold is 50(q+1)(l+1). For
	/// example, q 2 and l 3 give 26 and 600.
	/// </summary>
	void RefreshLabel(){
		int q = equipInfo.quality;
		int l = equipInfo.level;
		
		CurrentGold = 10+2*q*(l+1);
		CurrentMoney = 50*(q+1)*(l+1);
		
	}
	
	public int CurrentGold{ 
		get{ return currentGold; }
		set {
			currentGold = value;
			goldLabel.GetComponent<UILabel>().text = "" + currentGold;
		}
	}
	
	public int CurrentMoney{
		get{ return currentMoney; }
		set { 
			currentMoney = value; 
			moneyLabel.GetComponent<UILabel>().text = "" + currentMoney;
		}
	}
	
	/// <summary>
	/// An empty name hides equipEnd instead of assigning a blank sprite.
	/// </summary>
	public String EquipSpriteName{
		get{ 
			return equipSpriteName; 
		}
		set { 
			equipSpriteName = value;
			if ( equipSpriteName.Equals( String.Empty ) ) {
				equipEnd.SetActive( false );
				return;
			}
			else {
				equipEnd.SetActive( true );
				equipEnd.GetComponent<UISprite>().spriteName = equipSpriteName;
				equipEnd.GetComponent<UISprite>().MakePixelPerfect();
			}
			
			
		}
	}
	
	public String EquipName{
		get { return equipName; }
		set { 
			equipName = value;

			SetEquipName(equipName);
			
			
		}
	}
	
	void SetEquipName(string name){
		nameObj.GetComponent<UILabel>().text = name;
		
		// The colour comes from equipInfo.quality, so EquipInfo has to be set first.
		ITools.setLabelGrade(nameObj.GetComponent<UILabel>(), equipInfo.quality);
	}
	
	int AttributeName{
		get { return attributeName; }
		set { attributeName = value;  }
	}
	
	public int CurrentBook{ 
		get{ 
			return currentBook; 
		}
		set{
			// The previous cell is unclicked first. Its IsClick setter calls back here with 0, but
			// that cell's flag is already false, so the nested call goes no deeper, and the new
			// value is stored afterwards. Books 1 to 4 put 40, 60, 80 or 100 percent on
			// moneyBtnLabel, anything else puts 0 percent, and goldBtnLabel always shows 100
			// percent.
			if(currentBook > 0  && currentBook < 5 && books[currentBook-1].GetComponent<UpdateStrenBookCell>().IsClick){
				books[currentBook-1].GetComponent<UpdateStrenBookCell>().IsClick = false;
			}
			currentBook = value;
			int[] x = new int[4]{40, 60, 80, 100};
			if(currentBook > 0 && currentBook < 5){
				goldBtnLabel.GetComponent<UILabel>().text="100%";
				moneyBtnLabel.GetComponent<UILabel>().text= "" + x[currentBook-1] + "%";
			}else{
				goldBtnLabel.GetComponent<UILabel>().text="100%";
				moneyBtnLabel.GetComponent<UILabel>().text = "0%";
			}
		}
	}

	
	/// <summary>
	/// Hides every slot after index, so the last call leaves only the filled slots visible.
	/// </summary>
	void SetEquipAttributeName(int a, int index){
		string[] attrname = new string[4]{ "u_label_217", "u_label_218", "u_label_219", "u_label_220"};
		attributeNameObj[index].SetActive(true);
		attributeNameObj[index].GetComponent<UISprite>().spriteName = attrname[a];
		attributeNameObj[index].GetComponent<UISprite>().MakePixelPerfect();
		if(index<2){
			for(int i=index+1;i<3;i++){
				attributeNameObj[i].SetActive(false);
			}
		}	
	}
	
	int[] AttributeNumber{
		get { return attributeNumber; }
		set { 
			for(int i=0;i<3;i++){
				attributeNumber = value;
			}
			SetAttributeNumber(AttributeNumber);
		}
	}
	
	/// <summary>
	/// Only positive values are shown, with a leading +. Zero and negative values hide the slot.
	/// </summary>
	void SetAttributeNumber(int[] n){
		for(int i=0; i<3;i++){
			if (n[i]>0){
				attributeNumberObj[i].SetActive(true);
				attributeNumberObj[i].GetComponent<UILabel>().text = "+"+n[i];
			}else{
				attributeNumberObj[i].SetActive(false);
			}
		}
	}
	
	string EquipType{ 
		get { return equipType; }
		set { 
			equipType = value;
			
			int[] type = CommonTools.String2IArray(equipType);
			SetTypePicture(type);
		}
	}
	
	/// <summary>
	/// Uses the same mapping as the smelting window. Icon i ends on u_label_20 plus 2(i+1)-1 when
	/// any entry equals i+1, and on the even number otherwise, with u_label_210 for the fifth
	/// icon's off state.
	/// </summary>
	void SetTypePicture( int[] t ){
		if(t.Length==0)
		{
			for(int i=0;i<5;i++)
			{
				if(i==4)
				{
					equipTypeObj[i].GetComponent<UISprite>().spriteName = "u_label_2"+2*(i+1);
					equipTypeObj[i].GetComponent<UISprite>().MakePixelPerfect();
					continue;
				}
				
				equipTypeObj[i].GetComponent<UISprite>().spriteName = "u_label_20"+2*(i+1);
				equipTypeObj[i].GetComponent<UISprite>().MakePixelPerfect();
			}
			return;
		}
		
		for(int i=0; i<5;i++){

			for(int j=0;j<t.Length;j++)
			{
				
				if(i==t[j]-1)
				{
					equipTypeObj[i].GetComponent<UISprite>().spriteName = "u_label_20"+(2*(i+1)-1);
					equipTypeObj[i].GetComponent<UISprite>().MakePixelPerfect();
					break;
				}
				
				if(i==4)
				{
					equipTypeObj[i].GetComponent<UISprite>().spriteName = "u_label_2"+2*(i+1);
					equipTypeObj[i].GetComponent<UISprite>().MakePixelPerfect();
					continue;
				}
				
				equipTypeObj[i].GetComponent<UISprite>().spriteName = "u_label_20"+2*(i+1);
				equipTypeObj[i].GetComponent<UISprite>().MakePixelPerfect();
			}
		}
	}

	/// <summary>
	/// Vcoin payment needs no book; only Vcoin against currentGold is checked.
	/// </summary>
	void OnGoldButton(){ 
		if(Player.GetInstance().Vcoin < currentGold){
			Dialog.ShowContinueDialog("元宝不足", gameObject, SystemWindow);
			return;
		}
		StartCoroutine( AskForStrength(2));
	}
	
	/// <summary>
	/// Gold payment needs a chosen book with at least one in stock for this kind, and Gold of at
	/// least currentMoney. The first failed check shows its notice and stops.
	/// </summary>
	void OnMoneyButton(){ 
		if(currentBook == 0 ){
			Dialog.ShowContinueDialog("请选择一种强化卷轴", gameObject, SystemWindow);;;			
			return;
		}
		if(bookProp[currentKind-1, currentBook-1] == null){
			Dialog.ShowContinueDialog("道具不足", gameObject, SystemWindow);;;			
			return;
		}
		
		if(bookProp[currentKind-1, currentBook-1].Amount < 1){
			Dialog.ShowContinueDialog("道具不足", gameObject, SystemWindow);;;			
			return;
		}
		
		if(Player.GetInstance().Gold < currentMoney){
			Dialog.ShowContinueDialog("铜钱不足", gameObject, SystemWindow);;
			return;
		}
		
		StartCoroutine( AskForStrength( 1 ) );
		
	}
	
	/// <summary>
	/// pay is 1 for Gold with a book and 2 for Vcoin. type is the book's Id4excel from
	/// GetBookPathID, and with no book chosen that is one below the kind's first id, e.g. 35 for
	/// type 1.
	/// </summary>
	IEnumerator AskForStrength( int i ) {
		
		Dictionary<string, string> dic = new Dictionary<string, string>();
		dic.Add( "id", "" + equipInfo.Id );
		dic.Add( "type", "" + GetBookPathID(currentBook));
		dic.Add( "pay", "" + i );
		
		yield return StartCoroutine( HttpRequest.POST( URL.URL_EQUIP_STRENGTH1, dic ) );
		
		var json = SimpleJSON.JSONNode.Parse(HttpRespone.respone.text);
		int res = int.Parse(json["body"]["res"].ToString());
		
		// Codes 0 and 1 both charge the player, and only Gold payment also uses up a book. Code 0
		// then levels the item up, 8 only shows a notice, and any other code is treated as a lost
		// connection.
		if(res == 0 || res == 1){
			if(i==2){
				ui.ConsumeGold(currentGold);
			}
			if(i==1){
				ui.ConsumeMoney(currentMoney);
				Consume(i);
			}
		}
	
		if(res == 0){
			LevelUp();
			ui.AddEquipNameLevel();
			Dialog.ShowContinueDialog("强化成功",Scene, SystemWindow );
		}else if(res == 1){
			Dialog.ShowContinueDialog("强化失败",Scene, SystemWindow );
		}else if(res == 8){
			Dialog.ShowContinueDialog("强化已满",Scene, SystemWindow );
		}else{
			alertDialog = Dialog.ShowContinueDialog("与服务器断开连接", Scene, SystemWindow, true);
		}
	}

	/// <summary>
	/// Decrements every EquipData prop whose Id4excel matches the chosen book. It then lowers the
	/// shown count by parsing the label text, e.g. 3 becomes 2.
	/// </summary>
	void Consume(int p){
		for(int i=0; i<EquipData.GetInstance().AllProp.Count; i++){
			if(EquipData.GetInstance().AllProp[i].Id4excel == GetBookPathID(currentBook)){
				EquipData.GetInstance().AllProp[i].Amount--;
			}
		}
		bLabels[currentBook-1].GetComponent<UILabel>().text = "" + (int.Parse(bLabels[currentBook-1].GetComponent<UILabel>().text )-1);
	}
	
	/// <summary>
	/// Types 1, 2 and 3 map book i to 35+i, 39+i and 43+i, e.g. type 2 with book 3 gives 42. Any
	/// other type gives 0.
	/// </summary>
	int GetBookPathID(int i){
		int result=0;
		switch(equipInfo.type){
			case 1: result = 36+(i-1);break;
			case 2: result = 40+(i-1);break;
			case 3: result = 44+(i-1);break;
			default:
					break;
		}
		return result;
	}
	
	/// <summary>
	/// Opens the compose window and sets it up with the item's type. Its scene, dialog and target
	/// references are pointed back at this window's objects.
	/// </summary>
	void OnComposeButton(){
		GameObject o = Resources.Load("Perfabs/BookComposeWindow") as GameObject;
        GameObject e = Instantiate(o) as GameObject;		

		Dialog.ShowCommonDialog( e, Scene, composeWindow );
		UpdateBookComposeWindow u = e.GetComponent<UpdateBookComposeWindow>();
		
		u.InitWindow(equipInfo.type);
		u.scene = Scene;
		u.MainFurnace = Scene;
		u.SystemDialog = SystemWindow;
		u.systemWindow = SystemWindow;
		u.target = gameObject;
		
	}
}
