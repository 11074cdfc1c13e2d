/*
 * Drives the card strengthening panel, which shows a card's health, attack and defence and
 * previews the gain from one of four strengthening props in three groups. The public init_qh(Card)
 * fills the labels and opens the first group. qh_select1, qh_select3 and qh_select2 switch between
 * the groups. The same component sits on the four prop slots, whose OnPress copies the slot's
 * index to the instance on qh_logic. qhsendserver posts the chosen card and prop id, applies the
 * server's numbers through qh_update and spends one prop. init_help steps a tutorial through
 * helpindex values 5 to 9.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using SimpleJSON;

public class CardAttribute : MonoBehaviour {
	public GameObject All_main; 
	public GameObject cd_main; 
	public GameObject qh_main; 
	public GameObject qh_logic; 
	public GameObject mydialog;
	public GameObject fathermain;
	/// <summary>
	/// Card being strengthened; init_qh(Card) also pushes it to the four slot instances.
	/// </summary>
	public Card cardshow;

	/// <summary>
	/// Four prop slot buttons, each carrying its own CardAttribute whose selectindex and qhtype
	/// decide what its press selects.
	/// </summary>
	public GameObject qhjzshow1;
	public GameObject qhjzshow2;
	public GameObject qhjzshow3;
	public GameObject qhjzshow4;

	/// <summary>
	/// Each stat has a current label, a single-value label, a preview label and an arrow; a group
	/// shows current, arrow and preview for the stat it raises and only the single-value label for
	/// the other two.
	/// </summary>
	public GameObject hp;
	public GameObject tohp;
	public GameObject onehp;
	public GameObject hpjt;

	public GameObject att;
	public GameObject oneatt;
	public GameObject toatt;
	public GameObject attjt;

	public GameObject def;
	public GameObject onedef;
	public GameObject todef;
	public GameObject defjt;


	public GameObject wx;

	public GameObject smallcard;
	/// <summary>
	/// Owned-count labels for the four slots; the matching propNadd labels show the "+bonus" text.
	/// </summary>
	public GameObject prop1num;
	public GameObject prop2num;
	public GameObject prop3num;
	public GameObject prop4num;

	/// <summary>
	/// Group checkboxes and their highlight frames; the checked one is chosen by whichever
	/// qh_select method ran last.
	/// </summary>
	public GameObject select1;
	public GameObject select2;
	public GameObject select3;
	public GameObject select1kuang;
	public GameObject select2kuang;
	public GameObject select3kuang;

	public GameObject prop1add;
	public GameObject prop2add;
	public GameObject prop3add;
	public GameObject prop4add;
	
	public bool isselect;
	/// <summary>
	/// Marker moved onto the pressed slot; selectok sits 40 local units to its right.
	/// </summary>
	public GameObject select;
	public GameObject selectok;
	/// <summary>
	/// Slot position 0 to 3 inside the current group, added to the group's first prop id by
	/// qh_get_prop.
	/// </summary>
	public int selectindex;
	/// <summary>
	/// 0 is the JZ9–JZ12 group raising health, 1 is JZ1–JZ4 raising attack, 2 is JZ5–JZ8 raising
	/// defence.
	/// </summary>
	public int qhtype;

	public GameObject MainFurnace;      //育成界面
	public GameObject SystemDialog;     //响应堆叠窗口
	public AudioClip soundS;
	public AudioClip soundE;
	private Card card;
	public GameObject carddataupdate;
	public GameObject helpobj;
	public GameObject qhbutton;
	public GameObject qhstopbutton;
	public GameObject qhdialog;
	/// <summary>
	/// Tutorial step; init_help acts only while it is from 5 to 9 and advances it on each call in
	/// that range.
	/// </summary>
	public int helpindex;
	public GameObject effectfont;

	void Start () {
	
	}

	void Update () {
	
	}

	/// <summary>
	/// Each call runs the current tutorial step once and advances it, so repeated calls from
	/// init_qh, qh_select3 and closeqh walk through the guide.
	/// </summary>
	public void init_help()
	{
		if (helpindex >= 5 && helpindex < 10) {

			// The guide overlay is made only on first use and reused for later steps; z -150
			// places it in front of the panel.
			if (helpobj == null)
			{
				GameObject go = Resources.Load("Perfabs/FreshGuard") as GameObject;
				helpobj = GameObject.Instantiate(go)  as GameObject;//初始化眼
				helpobj.transform.parent = qh_main.transform;
				helpobj.transform.localPosition = new Vector3(0,0,-150);
				helpobj.transform.localScale = new Vector3(1,1,1);
				helpobj.name = "help";
			}
			switch(helpindex)
			{
			// Every step turns off colliders on the wider panels and turns on only the highlighted
			// target, so the player can press nothing else.
			case 5:
				ITools.closeBoxCollider(All_main);
				ITools.closeBoxCollider(qh_main);
				ITools.openBoxCollider(select2);
				helpobj.GetComponent<UpdateFreshButton>().InitFreshPageData(1,select2,qh_main,false);
				helpindex ++;
				break;
			case 6:
				ITools.closeBoxCollider(All_main);
				ITools.closeBoxCollider(qh_main);
				ITools.openBoxCollider(qhbutton);
				helpobj.GetComponent<UpdateFreshButton>().InitFreshPageData(1,qhbutton,qh_main,false);
				// Adds 2, so after step 6 the next call runs step 8 and step 7 is passed over.
				helpindex +=2;
				break;
			case 7:
				ITools.closeBoxCollider(All_main);
				ITools.closeBoxCollider(qh_main);
				helpobj.GetComponent<UpdateFreshButton>().InitFreshPageData(1,qhdialog,qh_main,false);
					// The dialog's button gets qh_logic so it can reach the strengthening logic
					// instance.
					qhdialog.GetComponentInChildren<UpdateDialogButton>().qh_logic = qh_logic;
				helpindex ++;
				break;
			case 8:
				ITools.closeBoxCollider(All_main);
				ITools.closeBoxCollider(qh_main);
				ITools.openBoxCollider(qhstopbutton);
				helpobj.GetComponent<UpdateFreshButton>().InitFreshPageData(1,qhstopbutton,qh_main,false);
				helpindex ++;
				// Step 8 also writes 11 into the player's FreshLevel.
				Player.GetInstance().FreshLevel = 11;
				break;
			// Last step restores colliders on qh_main and the settings button and points the guide
			// at that button.
			case 9:
				ITools.closeBoxCollider(All_main);
				ITools.closeBoxCollider(cd_main);
				ITools.openBoxCollider(qh_main);
				ITools.openBoxCollider(All_main.GetComponent<UpdateConfigSceneControl>().setbut);
				helpobj.GetComponent<UpdateFreshButton>().InitFreshPageData(1,All_main.GetComponent<UpdateConfigSceneControl>().setbut,qh_main,false);
				helpindex ++;
				break;
			}

		}

	}


	/// <summary>
	/// Runs the three group refreshes and ends on group 1 (qhtype 0), then resets the checkboxes
	/// and frames to match; qh_select3 here also calls init_help, which can advance the tutorial.
	/// </summary>
	public void init_qh(){

		qh_select3(true);
		qh_select2(true);
		qh_select1(true);
		select1.GetComponent<UICheckbox> ().isChecked = true;
		select2.GetComponent<UICheckbox> ().isChecked = false;
		select3.GetComponent<UICheckbox> ().isChecked = false;
		select1kuang.SetActive (true);
		select2kuang.SetActive (false);
		select3kuang.SetActive (false);
	}

	/// <summary>
	/// Entry point when a card is opened: enables this panel's colliders, resets to slot 0 of group
	/// 1, fills every label from the card and places the marker on the first slot.
	/// </summary>
	public void init_qh(Card card){

		ITools.openBoxCollider(gameObject);
		selectindex = 0;
		cardshow = card;
		qhtype = 0;
		wx.GetComponent<UILabel>().text = ""+cardshow.Allsavvyremain;
		hp.GetComponent<UILabel>().text = ""+cardshow.Health;
		onehp.GetComponent<UILabel>().text = hp.GetComponent<UILabel>().text;
		att.GetComponent<UILabel>().text = ""+cardshow.Attack;
		oneatt.GetComponent<UILabel>().text = att.GetComponent<UILabel>().text;
		def.GetComponent<UILabel>().text = ""+cardshow.Defense;
		onedef.GetComponent<UILabel>().text = def.GetComponent<UILabel>().text;

		qh_select1(true);
		smallcard.GetComponent<SmallCard>().InitCard(cardshow);

		select1.GetComponent<UICheckbox> ().isChecked = true;
		select2.GetComponent<UICheckbox> ().isChecked = false;
		select3.GetComponent<UICheckbox> ().isChecked = false;
		select1kuang.SetActive (true);
		select2kuang.SetActive (false);
		select3kuang.SetActive (false);

		// Slot instances keep their own card reference; without this their OnPress would refresh
		// with a stale card.
		qhjzshow1.GetComponent<CardAttribute>().cardshow = cardshow;
		qhjzshow3.GetComponent<CardAttribute>().cardshow = cardshow;
		qhjzshow2.GetComponent<CardAttribute>().cardshow = cardshow;
		qhjzshow4.GetComponent<CardAttribute>().cardshow = cardshow;

		select.transform.position = new Vector3(qhjzshow1.transform.position.x,qhjzshow1.transform.position.y,select.transform.position.z);
		selectok.transform.localPosition = new Vector3(qhjzshow1.transform.localPosition.x+40,selectok.transform.localPosition.y,selectok.transform.localPosition.z);
		init_help();
	}

	/// <summary>
	/// Looks up the owned prop by id. If the player has none, it shows count 0 and no bonus and
	/// previews with the bonus parsed from Player.Bin_props indexed by that same id. All three
	/// preview labels get the same bonus, and only the group's stat is visible, so the last call
	/// made decides the preview.
	/// </summary>
	private void qh_setprop(GameObject propnum,int index,GameObject propadd){
		Prop pro =  ITools.getPropByID(index);
		if(pro==null){
			propnum.GetComponent<UILabel>().text = "0";
			propadd.GetComponent<UILabel>().text = "";
			// Example: health 100 and a Somedata of "20" give a preview of 120.
			tohp.GetComponent<UILabel>().text = ""+(cardshow.Health + int.Parse(Player.GetInstance().Bin_props[index].Somedata));
			toatt.GetComponent<UILabel>().text = ""+(cardshow.Attack + int.Parse(Player.GetInstance().Bin_props[index].Somedata));
			todef.GetComponent<UILabel>().text = ""+(cardshow.Defense + int.Parse(Player.GetInstance().Bin_props[index].Somedata));

		}
		else{
			propnum.GetComponent<UILabel>().text = ""+pro.Amount;
			propadd.GetComponent<UILabel>().text = "+"+pro.Somedata;
			tohp.GetComponent<UILabel>().text = ""+(cardshow.Health + pro.Somedata);
			toatt.GetComponent<UILabel>().text = ""+(cardshow.Attack + pro.Somedata);
			todef.GetComponent<UILabel>().text = ""+(cardshow.Defense + pro.Somedata);
		}

	}


	/// <summary>
	/// The four qh_setprop calls fill the counts but leave the preview on the fourth slot; the
	/// selectindex check below calls it again so the preview shows the chosen slot's bonus.
	/// </summary>
	private void qh_select1(bool isopen){
		if(isopen){
			qh_setprop(prop1num,Define.JZ9,prop1add);
			qh_setprop(prop2num,Define.JZ10,prop2add);
			qh_setprop(prop3num,Define.JZ11,prop3add);
			qh_setprop(prop4num,Define.JZ12,prop4add);
			qhtype = 0;
			select1kuang.SetActive(true);
			select2kuang.SetActive(false);
			select3kuang.SetActive(false);
			if(select1){
				select1.GetComponent<UICheckbox> ().isChecked = true;
			}
			if(select2){
				select2.GetComponent<UICheckbox> ().isChecked = false;
			}
			if(select3){
				select3.GetComponent<UICheckbox> ().isChecked = false;
			}
			qhjzshow1.GetComponent<UISprite>().spriteName ="prop"+Define.JZ9;
			qhjzshow2.GetComponent<UISprite>().spriteName ="prop"+Define.JZ10;
			qhjzshow3.GetComponent<UISprite>().spriteName ="prop"+Define.JZ11;
			qhjzshow4.GetComponent<UISprite>().spriteName ="prop"+Define.JZ12;
			if(selectindex==0){
				qh_setprop(prop1num,Define.JZ9,prop1add);
			}
			if(selectindex==1){
				qh_setprop(prop2num,Define.JZ10,prop2add);
			}
			if(selectindex==2){
				qh_setprop(prop3num,Define.JZ11,prop3add);
			}
			if(selectindex==3){
				qh_setprop(prop4num,Define.JZ12,prop4add);
			}
			// Group 1 raises health: health shows current, arrow and preview, and attack and
			// defence show only their single value.
			onehp.SetActive(false);
			hp.SetActive(true);
			tohp.SetActive(true);
			hpjt.SetActive(true);
			oneatt.SetActive(true);
			toatt.SetActive(false);
			att.SetActive(false);
			attjt.SetActive(false);
			def.SetActive(false);
			onedef.SetActive(true);
			todef.SetActive(false);
			defjt.SetActive(false);
			
			// Pushes the group to every slot so a later slot press refreshes the same group.
			qhjzshow1.GetComponent<CardAttribute>().qhtype = qhtype;
			qhjzshow3.GetComponent<CardAttribute>().qhtype = qhtype;
			qhjzshow2.GetComponent<CardAttribute>().qhtype = qhtype;
			qhjzshow4.GetComponent<CardAttribute>().qhtype = qhtype;
		}
	}

	/// <summary>
	/// Returns input to the parent and main screens, advances the tutorial, then hides the panel.
	/// </summary>
	private void closeqh(){

		ITools.openBoxCollider(fathermain);
		ITools.openBoxCollider(All_main);
		init_help ();
		qh_main.SetActive(false);

	}

	/// <summary>
	/// Defence group (qhtype 2). It turns on select3 and select3kuang, so checkbox numbers do not
	/// follow the method numbers.
	/// </summary>
	private void qh_select2(bool isopen){
		if(isopen){
			qh_setprop(prop1num,Define.JZ5,prop1add);
			qh_setprop(prop2num,Define.JZ6,prop2add);
			qh_setprop(prop3num,Define.JZ7,prop3add);
			qh_setprop(prop4num,Define.JZ8,prop4add);
			qhtype = 2;
			select1kuang.SetActive(false);
			select2kuang.SetActive(false);
			select3kuang.SetActive(true);
			if(select1){
				select1.GetComponent<UICheckbox> ().isChecked = false;
			}
			if(select2){
				select2.GetComponent<UICheckbox> ().isChecked = false;
			}
			if(select3){
				select3.GetComponent<UICheckbox> ().isChecked = true;
			}
			qhjzshow1.GetComponent<UISprite>().spriteName ="prop"+Define.JZ5;
			qhjzshow2.GetComponent<UISprite>().spriteName ="prop"+Define.JZ6;
			qhjzshow3.GetComponent<UISprite>().spriteName ="prop"+Define.JZ7;
			qhjzshow4.GetComponent<UISprite>().spriteName ="prop"+Define.JZ8;
			if(selectindex==0){
				qh_setprop(prop1num,Define.JZ5,prop1add);
			}
			if(selectindex==1){
				qh_setprop(prop2num,Define.JZ6,prop2add);
			}
			if(selectindex==2){
				qh_setprop(prop3num,Define.JZ7,prop3add);
			}
			if(selectindex==3){
				qh_setprop(prop4num,Define.JZ8,prop4add);
			}

			onehp.SetActive(true);
			hp.SetActive(false);
			tohp.SetActive(false);
			hpjt.SetActive(false);
			oneatt.SetActive(true);
			toatt.SetActive(false);
			att.SetActive(false);
			attjt.SetActive(false);
			def.SetActive(true);
			onedef.SetActive(false);
			todef.SetActive(true);
			defjt.SetActive(true);

			qhjzshow1.GetComponent<CardAttribute>().qhtype = qhtype;
			qhjzshow3.GetComponent<CardAttribute>().qhtype = qhtype;
			qhjzshow2.GetComponent<CardAttribute>().qhtype = qhtype;
			qhjzshow4.GetComponent<CardAttribute>().qhtype = qhtype;
		}
	}

	/// <summary>
	/// Attack group (qhtype 1), linked to the select2 checkbox and frame.
	/// </summary>
	private void qh_select3(bool isopen){
		if(isopen){
			// Unlike the other two groups, switching to this one advances the tutorial.
			init_help();
			qh_setprop(prop1num,Define.JZ1,prop1add);
			qh_setprop(prop2num,Define.JZ2,prop2add);
			qh_setprop(prop3num,Define.JZ3,prop3add);
			qh_setprop(prop4num,Define.JZ4,prop4add);
			qhtype = 1;
			select1kuang.SetActive(false);
			select2kuang.SetActive(true);
			select3kuang.SetActive(false);
			if(select1){
				select1.GetComponent<UICheckbox> ().isChecked = false;
			}
			if(select2){
				select2.GetComponent<UICheckbox> ().isChecked = true;
			}
			if(select3){
				select3.GetComponent<UICheckbox> ().isChecked = false;
			}
			qhjzshow1.GetComponent<UISprite>().spriteName ="prop"+Define.JZ1;
			qhjzshow2.GetComponent<UISprite>().spriteName ="prop"+Define.JZ2;
			qhjzshow3.GetComponent<UISprite>().spriteName ="prop"+Define.JZ3;
			qhjzshow4.GetComponent<UISprite>().spriteName ="prop"+Define.JZ4;
			if(selectindex==0){
				qh_setprop(prop1num,Define.JZ1,prop1add);
			}
			if(selectindex==1){
				qh_setprop(prop2num,Define.JZ2,prop2add);
			}
			if(selectindex==2){
				qh_setprop(prop3num,Define.JZ3,prop3add);
			}
			if(selectindex==3){
				qh_setprop(prop4num,Define.JZ4,prop4add);
			}

			onehp.SetActive(true);
			hp.SetActive(false);
			tohp.SetActive(false);
			hpjt.SetActive(false);
			oneatt.SetActive(false);
			toatt.SetActive(true);
			att.SetActive(true);
			attjt.SetActive(true);
			def.SetActive(false);
			onedef.SetActive(true);
			todef.SetActive(false);
			defjt.SetActive(false);

			qhjzshow1.GetComponent<CardAttribute>().qhtype = qhtype;
			qhjzshow3.GetComponent<CardAttribute>().qhtype = qhtype;
			qhjzshow2.GetComponent<CardAttribute>().qhtype = qhtype;
			qhjzshow4.GetComponent<CardAttribute>().qhtype = qhtype;

		}
	}

	/// <summary>
	/// Works out the prop id as the group's first id plus the slot offset. Example: qhtype 1 with
	/// selectindex 2 gives JZ1 + 2. Any qhtype other than 0 and 1 falls to the JZ5 group.
	/// </summary>
	private int qh_get_prop(){
		switch (qhtype) {
		case 0:
			return Define.JZ9 + selectindex;
		case 1:
			return Define.JZ1 + selectindex;
		default:
			return Define.JZ5 + selectindex;

		}
	}

	/// <summary>
	/// Shows new stats from the server, reruns the active group so previews use the new base, and
	/// copies the four values into the record that ITools.getCardByID returns for this card's id.
	/// </summary>
	public void qh_update(Card card){
		cardshow = card;
		wx.GetComponent<UILabel>().text = ""+cardshow.Allsavvyremain;
		onehp.GetComponent<UILabel>().text = ""+cardshow.Health;
		hp.GetComponent<UILabel>().text = ""+cardshow.Health;
		att.GetComponent<UILabel>().text = ""+cardshow.Attack;
		oneatt.GetComponent<UILabel>().text = ""+cardshow.Attack;
		def.GetComponent<UILabel>().text = ""+cardshow.Defense;
		onedef.GetComponent<UILabel>().text = ""+cardshow.Defense;
		if(qhtype==0){
			qh_select1(true);
		}else if(qhtype==1){
			qh_select3(true);
		}else if(qhtype==2){
			qh_select2(true);
		}
		smallcard.GetComponent<SmallCard>().InitCard(cardshow);

		ITools.getCardByID (cardshow.Id).Allsavvyremain = cardshow.Allsavvyremain;
		ITools.getCardByID (cardshow.Id).Health = cardshow.Health;
		ITools.getCardByID (cardshow.Id).Attack = cardshow.Attack;
		ITools.getCardByID (cardshow.Id).Defense = cardshow.Defense;

	}

	/// <summary>
	/// Runs on the slot pressed; moves the shared marker onto this slot, hands this slot's index to
	/// the logic instance, then refreshes using the group this slot last received.
	/// </summary>
	void OnPress (bool isPressed) {
		select.transform.position = new Vector3(gameObject.transform.position.x,gameObject.transform.position.y,select.transform.position.z);
		selectok.transform.localPosition = new Vector3(gameObject.transform.localPosition.x+40,selectok.transform.localPosition.y,selectok.transform.localPosition.z);
		qh_logic.GetComponent<CardAttribute>().selectindex = selectindex;
		if(qhtype==0){
			qh_select1(true);
		}else if(qhtype==1){
			qh_select3(true);
		}else if(qhtype==2){
			qh_select2(true);
		}
	}

	/// <summary>
	/// Sends the card id and the prop id from qh_get_prop, waits for the HttpRequest.POST
	/// coroutine, then reads the shared HttpRespone.respone text as JSON.
	/// </summary>
	IEnumerator qhsendserver(){
		Dictionary<string , string> dic = new Dictionary<string, string>();
		dic.Add("id4card",""+this.cardshow.Id);
		dic.Add("type",""+this.qh_get_prop());
		
		yield        return   StartCoroutine(HttpRequest.POST(URL.URL_STRENGTH1,dic));
		var data = JSONNode.Parse(HttpRespone.respone.text);
		// "0" sets all four stats from the reply, spends one of the chosen prop, plays the effect
		// with code 6 and soundS.
		if(data["body"]["res"].Value.Equals("0")){
			cardshow.Allsavvyremain = int.Parse(data["body"]["card"]["allsavvyremain"].Value);
			cardshow.Attack = int.Parse(data["body"]["card"]["attack"].Value);
			cardshow.Health = int.Parse(data["body"]["card"]["hp"].Value);
			cardshow.Defense = int.Parse(data["body"]["card"]["defence"].Value);
			//减少该次进阶所消耗的进阶石
			Package.GetInstance().SubProp(ITools.getPropByID(qh_get_prop()), 1);
			//数值字效
			this.effectfont.SetActive(true);
			this.effectfont.GetComponent<effectfont>().init_effectfont(6);

			qh_update(cardshow);
			NGUITools.PlaySound(soundS, 
			                    ITools.setSelfVol());
		}else if(data["body"]["res"].Value.Equals("1")){//失败改变面板数值
			// On this reply only the remaining value changes; the prop is still spent, and the
			// effect uses code 8 with soundE.
			cardshow.Allsavvyremain = int.Parse(data["body"]["card"]["allsavvyremain"].Value);

			Package.GetInstance().SubProp(ITools.getPropByID(qh_get_prop()), 1);
			//数值字效
			this.effectfont.SetActive(true);
			this.effectfont.GetComponent<effectfont>().init_effectfont(8);

			qh_update(cardshow);
			NGUITools.PlaySound(soundE, 
			                    ITools.setSelfVol());
		}else if(data["body"]["res"].Value.Equals("5")){//卡牌数据库不一致
			// On "5" and "3" the dialog is kept in qhdialog, which tutorial step 7 later reads.
			qhdialog = Dialog.ShowContinueDialog(Strings.CardManager_Att1, MainFurnace, SystemDialog);

		}else if(data["body"]["res"].Value.Equals("3")){//基础石不足
			// The extra true argument is passed only for this "3" reply.
			qhdialog = Dialog.ShowContinueDialog(Strings.CardManager_Att2, MainFurnace, SystemDialog,true);

		}else{
			// Any other res shows a dialog and leaves the card unchanged.
			Dialog.ShowContinueDialog(Strings.CardManager_Att3, MainFurnace, SystemDialog);
		}
		// Runs on every reply, so the card detail view shows cardshow whichever branch ran.
		carddataupdate.GetComponent<CardDataShow>().init_card(cardshow);


	}
	/// <summary>
	/// Opens the compose window as a dialog over qh_main and passes it this object, the dialogs,
	/// the main screen and the effect label.
	/// </summary>
	private void BookCompose(){
		GameObject cgo = Resources.Load("Perfabs/BookComposeWindow") as GameObject;
		GameObject go = GameObject.Instantiate(cgo)  as GameObject;
		Dialog.ShowCommonDialog(go,qh_main, mydialog);
		
		UpdateBookComposeWindow furwin = go.GetComponent<UpdateBookComposeWindow>();
		// Group 0 is passed to the window as 3, while 1 and 2 pass unchanged.
		int t = this.qhtype;
		if(t==0){
			t = 3;
		}
		
		furwin.InitWindow(t);
		furwin.scene = mydialog;
		furwin.MainFurnace = gameObject;
		furwin.SystemDialog = SystemDialog;
		furwin.systemWindow = SystemDialog;
		furwin.target = All_main;
		furwin.effectfont = effectfont;
	}

}
