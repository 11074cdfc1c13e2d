/*
 * Shows the stats of one card on a UI panel and opens further card panels for it. The init_card
 * overloads fill the labels, star icons, skill icons and element sprite, either from a real Card
 * or from an all-zero placeholder. They then copy their scene references onto the CardDataShow on
 * CardWithInfo, so that second instance can open the same panels. A shared step-by-step guide
 * overlay is driven through init_help on togeter_main, and helpindex and helpobj are copied
 * between instances. Most open handlers activate another panel, pass it cardshow and the shared
 * roots, close colliders behind it, and do nothing while cardshow.Id is 0.
 */
using UnityEngine;
using System.Linq;

public class CardDataShow : MonoBehaviour {
	
	/// <summary>
	/// Root of the scene. Its UpdateConfigSceneControl refreshes the money display, and its
	/// colliders are closed whenever a sub-panel, the card list or a guide step opens.
	/// </summary>
	public GameObject All_main;
	public GameObject cd_main;
	/// <summary>
	/// Every init_help call in this class goes through this object's CardDataShow, so that
	/// instance's helpobj and helpindex hold the guide state.
	/// </summary>
	public GameObject togeter_main;
	
	/// <summary>
	/// Carries a second CardDataShow and an UpdateCardWithInfo. init_card pushes cardshow, the
	/// roots, helppos, qhbutton and the guide state onto it.
	/// </summary>
	public GameObject CardWithInfo;
	/// <summary>
	/// Card on display. The placeholder from init_card() has Id 0, which makes the Id-checking open
	/// handlers return early.
	/// </summary>
	public Card cardshow;
	public int isselect;
	public GameObject name;
	public GameObject lv;
	public GameObject hp;
	public GameObject att;
	public GameObject def;
	public GameObject ql;
	public GameObject exp;
	
	public GameObject star1;
	public GameObject star2;
	public GameObject star3;
	public GameObject star4;
	public GameObject star5;
	public GameObject wx;
	
	Card card;
	
	public GameObject qh_main;
	public GameObject qh_logic;
	public GameObject rh_main;
	public GameObject rh_logic;
	public GameObject jh_main;
	public GameObject jh_logic;
	
	public GameObject py_main;
	public GameObject py_logic;
	
	public GameObject ScrollView;
	
	public GameObject skill1;
	public GameObject skill2;
	public GameObject skill3;
	public GameObject skill4;
	
	public GameObject jf_main;
	public GameObject jf_logic;

    public GameObject qhbutton;
    public GameObject helpcard;
    public GameObject helpdailogbutton;
    public GameObject helppos;

    /// <summary>
    /// Guide overlay, created by the first init_help call at FreshLevel 10. It stays null until
    /// then.
    /// </summary>
    public GameObject helpobj;
    /// <summary>
    /// Guide step; init_help resets it to 2 when it creates the overlay. Calls at steps 2, 3 and 4
    /// show a highlight and add one, while at 5 or more no case matches and nothing new is shown.
    /// </summary>
    public int helpindex = 2;

    public GameObject help;

    public GameObject geteffect;

	void Start () {
		
	}
	
	void Update () {
	}
	
	/// <summary>
	/// Builds the guide page with five hints, each giving a direction, a local position, a text and
	/// a number. It then moves the step guide on.
	/// </summary>
	void openhelp() {
        GameObject helpfresh = InitPerfab.Initprefab(help, "guideinfopage");

        helpfresh.GetComponent<GuideInfoPage>().cd_main = togeter_main;

        helpfresh.GetComponent<GuideInfoPage>().Init(help, new System.Collections.Generic.List<GuideInfoPage.guide> { new GuideInfoPage.guide(GuideInfo.Direct.Right, new Vector3(50,40,-2), Strings.CardManager_DataShow1, 10), new GuideInfoPage.guide(GuideInfo.Direct.Left, new Vector3(170,100,-2), Strings.CardManager_DataShow2, 8), new GuideInfoPage.guide(GuideInfo.Direct.Right, new Vector3(50, -100, -2), Strings.CardManager_DataShow3, 8), new GuideInfoPage.guide(GuideInfo.Direct.Top, new Vector3(270, -120, -2), Strings.CardManager_DataShow4, 10), new GuideInfoPage.guide(GuideInfo.Direct.Down, new Vector3(-320, -180, -2), Strings.CardManager_DataShow5, 10) });

        togeter_main.GetComponent<CardDataShow>().init_help();
	}
	
	/// <summary>
	/// Works only while the player's FreshLevel is exactly 10; at any other level the call has no
	/// effect.
	/// </summary>
	public void init_help(){
		if(Player.GetInstance().FreshLevel == 10){
			if(helpobj == null) {
				
				// The overlay is parented under cd_main with unit scale and named "help", so it
				// moves with that panel.
				GameObject tempobj = Resources.Load("Perfabs/FreshGuard") as GameObject;
        		helpobj = GameObject.Instantiate(tempobj) as GameObject;
				helpobj.transform.parent = cd_main.transform;
				helpobj.transform.localPosition = new Vector3(0, 0, -150);
				helpobj.transform.localScale = new Vector3(1,1,1);
				helpobj.name = "help";
			
				helpindex = 2;
			}
			// Each step closes colliders on the roots and opens them only on the highlighted
			// target. Step 2 targets CardWithInfo, step 3 helpcard (pointing at helppos), step 4
			// the ScrollView and qhbutton.
			switch(helpindex){
				case 2:
				ITools.closeBoxCollider(All_main);
				ITools.closeBoxCollider(cd_main);
				ITools.openBoxCollider(CardWithInfo);
				helpobj.GetComponent<UpdateFreshButton>().InitFreshPageData(1, CardWithInfo, cd_main, false);
				helpindex++;
				break;
				case 3:
				ITools.closeBoxCollider(All_main);
				ITools.closeBoxCollider(cd_main);
				ITools.closeBoxCollider(ScrollView);
				ITools.openBoxCollider(helpcard);
				helpobj.GetComponent<UpdateFreshButton>().InitFreshPageData(1, helppos, cd_main, false);
				helpindex++;
				break;	
				case 4:
				ITools.closeBoxCollider(All_main);
				ITools.closeBoxCollider(cd_main);
				ITools.openBoxCollider(ScrollView);
				ITools.openBoxCollider(qhbutton);
				helpobj.GetComponent<UpdateFreshButton>().InitFreshPageData(1, qhbutton, cd_main, false);
				helpindex++;
				break;
			}
		
	        // Copying the step to CardWithInfo lets that instance's open handlers hand the current
	        // step on to the panel they open.
	        CardWithInfo.GetComponent<CardDataShow>().helpindex = helpindex;
	        CardWithInfo.GetComponent<CardDataShow>().helpobj = helpobj;
		}
	}
	
	/// <summary>
	/// Resets the panel to its empty state with a placeholder card, used when no card is chosen.
	/// </summary>
	public void init_card() {
        geteffect.SetActive(false);

		ITools.openBoxCollider(gameObject);
		wx.SetActive(false);
		
		cardshow = new Card();
		cardshow.Id = 0;
		cardshow.Id4excel = 0;
		cardshow.Star = 0;
		cardshow.Element = 0;
		cardshow.Allsavvyremain = 0;
		cardshow.Level = 0;
		cardshow.Resource = 0;
	
		// CardWithInfo draws the placeholder, and its own CardDataShow gets the same instance so
		// its handlers also see Id 0.
		CardWithInfo.GetComponent<UpdateCardWithInfo>().InitCard(cardshow);
		CardWithInfo.GetComponent<CardDataShow>().cardshow = cardshow;
		CardWithInfo.GetComponent<CardDataShow>().All_main = All_main;
		
		hp.GetComponent<UILabel>().text = string.Empty;
		att.GetComponent<UILabel>().text = string.Empty;
		exp.GetComponent<UILabel>().text = string.Empty;
		def.GetComponent<UILabel>().text = string.Empty;
		lv.GetComponent<UILabel>().text = string.Empty;
		name.GetComponent<UILabel>().text = string.Empty;
		ql.GetComponent<UILabel>().text = string.Empty;
		
		star1.SetActive(false);
		star2.SetActive(false);
		star3.SetActive(false);
		star4.SetActive(false);
		star5.SetActive(false);
		
		// Skill slots 2 to 5 get no skill and level 0, matching the skill positions
		// init_card(Card) reads.
		skill1.GetComponent<SkillIcon>().InitSkillIcon(null,2,0);
		skill2.GetComponent<SkillIcon>().InitSkillIcon(null,3,0);
		skill3.GetComponent<SkillIcon>().InitSkillIcon(null,4,0);
		skill4.GetComponent<SkillIcon>().InitSkillIcon(null,5,0);
		
		skill1.GetComponent<SkillIcon>().card = cardshow;
		skill2.GetComponent<SkillIcon>().card = cardshow;
		skill3.GetComponent<SkillIcon>().card = cardshow;
		skill4.GetComponent<SkillIcon>().card = cardshow;
		
		All_main.GetComponent<UpdateConfigSceneControl>().freshMoney();
		
		CardWithInfo.GetComponent<UpdateCardWithInfo>().card.GetComponent<UISprite>().spriteName = "c_body_select";
		
		CardWithInfo.GetComponent<CardDataShow>().cd_main = cd_main;
		CardWithInfo.GetComponent<CardDataShow>().helppos = helppos;
		CardWithInfo.GetComponent<CardDataShow>().All_main = All_main;
        CardWithInfo.GetComponent<CardDataShow>().qhbutton = qhbutton;

        // init_help runs on togeter_main. The lines after it copy this instance's own helpindex
        // and helpobj, which are the updated values only when togeter_main is this object.
        togeter_main.GetComponent<CardDataShow>().init_help();
		
		CardWithInfo.GetComponent<CardDataShow>().helpindex = helpindex;
		CardWithInfo.GetComponent<CardDataShow>().helpobj = helpobj;
		
		// The effect shows once Level has reached a positive Evolutionlevel. For example, Level 30
		// with Evolutionlevel 30 shows it, and any level with Evolutionlevel 0 hides it.
		if (cardshow.Level >= cardshow.Evolutionlevel && cardshow.Evolutionlevel > 0) {
            geteffect.SetActive(true);
        }
	}
	
	public void init_card(Card card) {
        geteffect.SetActive(false);

		ITools.openBoxCollider(gameObject);
		cardshow = card;
		CardWithInfo.SetActive(true);
		wx.SetActive(true);
		CardWithInfo.GetComponent<UpdateCardWithInfo>().InitCard(cardshow);
		CardWithInfo.GetComponent<CardDataShow>().cardshow = cardshow;
		CardWithInfo.GetComponent<CardDataShow>().All_main = All_main;
		
		hp.GetComponent<UILabel>().text = string.Empty+cardshow.Health;
		att.GetComponent<UILabel>().text = string.Empty+cardshow.Attack;
		
		// Bin_exps[i].Card is taken as the amount for level i. Summing levels 1 to Level and
		// subtracting that sum from the total Exp gives the progress into the current level. For
		// example, with Level 2, amounts 0 and 100, and Exp 130, the label shows "30/" followed by
		// Bin_exps[3].Card. Bin_exps must therefore have an entry at Level+1.
		int exps = 0;
		for (int i=1;i<=cardshow.Level;i++) {
			exps += Player.GetInstance().Bin_exps[i].Card;
		}
		exps = cardshow.Exp-exps;
		
		exp.GetComponent<UILabel>().text = string.Empty+exps+"/"+Player.GetInstance().Bin_exps[cardshow.Level+1].Card;
		def.GetComponent<UILabel>().text = string.Empty+cardshow.Defense;
		lv.GetComponent<UILabel>().text = string.Empty+cardshow.Level;
		name.GetComponent<UILabel>().text = string.Empty+cardshow.Name;
		ql.GetComponent<UILabel>().text = string.Empty+cardshow.Allsavvyremain;
		// Element is added to the sprite name, so Element 3 gives "card_sm_five3".
		wx.GetComponent<UISprite>().spriteName = "card_sm_five"+cardshow.Element;
		
		// All stars are hidden first, then the first Star of them are shown. A Star value outside
		// 1 to 5 leaves all five hidden.
		star1.SetActive(false);
		star2.SetActive(false);
		star3.SetActive(false);
		star4.SetActive(false);
		star5.SetActive(false);
		
		switch(cardshow.Star){
		case 1:
			star1.SetActive(true);
			break;
		case 2:
			star1.SetActive(true);
			star2.SetActive(true);
			break;
		case 3:
			star1.SetActive(true);
			star2.SetActive(true);
			star3.SetActive(true);
			break;
		case 4:
			star1.SetActive(true);
			star2.SetActive(true);
			star3.SetActive(true);
			star4.SetActive(true);
			break;
		case 5:
			star1.SetActive(true);
			star2.SetActive(true);
			star3.SetActive(true);
			star4.SetActive(true);
			star5.SetActive(true);
			break;
		}
		
		// Skills are taken by position 2 to 5 from the card that ITools.getCardByID returns, so
		// its skills need at least six entries or ElementAt throws. The level passed is that
		// looked-up card's Level.
		skill1.GetComponent<SkillIcon>().InitSkillIcon(ITools.getCardByID(cardshow.Id).skills.ElementAt(2),2,ITools.getCardByID(cardshow.Id).Level);
		skill2.GetComponent<SkillIcon>().InitSkillIcon(ITools.getCardByID(cardshow.Id).skills.ElementAt(3),3,ITools.getCardByID(cardshow.Id).Level);
		skill3.GetComponent<SkillIcon>().InitSkillIcon(ITools.getCardByID(cardshow.Id).skills.ElementAt(4),4,ITools.getCardByID(cardshow.Id).Level);
		skill4.GetComponent<SkillIcon>().InitSkillIcon(ITools.getCardByID(cardshow.Id).skills.ElementAt(5),5,ITools.getCardByID(cardshow.Id).Level);

		// The icons get cd_main and All_main so they can act on the surrounding panels.
		skill1.GetComponent<SkillIcon>().fathermain = cd_main;
		skill2.GetComponent<SkillIcon>().fathermain = cd_main;
		skill3.GetComponent<SkillIcon>().fathermain = cd_main;
		skill4.GetComponent<SkillIcon>().fathermain = cd_main;
		
		skill1.GetComponent<SkillIcon>().card = cardshow;
		skill2.GetComponent<SkillIcon>().card = cardshow;
		skill3.GetComponent<SkillIcon>().card = cardshow;
		skill4.GetComponent<SkillIcon>().card = cardshow;
		
		skill1.GetComponent<SkillIcon>().All_main = All_main;
		skill2.GetComponent<SkillIcon>().All_main = All_main;
		skill3.GetComponent<SkillIcon>().All_main = All_main;
		skill4.GetComponent<SkillIcon>().All_main = All_main;
		
		All_main.GetComponent<UpdateConfigSceneControl>().freshMoney();
		
		CardWithInfo.GetComponent<CardDataShow>().cd_main = cd_main;
		CardWithInfo.GetComponent<CardDataShow>().helppos = helppos;
		CardWithInfo.GetComponent<CardDataShow>().All_main = All_main;
        CardWithInfo.GetComponent<CardDataShow>().qhbutton = qhbutton;

        togeter_main.GetComponent<CardDataShow>().init_help();
		
		CardWithInfo.GetComponent<CardDataShow>().helpobj = helpobj;
		CardWithInfo.GetComponent<CardDataShow>().helpindex = helpindex;

		if (cardshow.Level >= cardshow.Evolutionlevel && cardshow.Evolutionlevel > 0) {
            geteffect.SetActive(true);
        }
	}
	
	/// <summary>
	/// The three openQH variants differ only in qhtype. qhtype is set after init_qh and before
	/// qh_update, so qh_update runs with the chosen type.
	/// </summary>
	void openQH0(){
		if(cardshow.Id == 0){
			return;
		}
		qh_main.SetActive(true);
		// The panel's own fathermain and All_main lose their colliders, so only the opened panel
		// takes input.
		ITools.closeBoxCollider(qh_logic.GetComponent<CardAttribute>().fathermain);
		qh_logic.GetComponent<CardAttribute>().All_main = All_main;
		qh_logic.GetComponent<CardAttribute>().helpobj = helpobj;
		qh_logic.GetComponent<CardAttribute>().helpindex = helpindex;
		qh_logic.GetComponent<CardAttribute>().cd_main = cd_main;
		ITools.closeBoxCollider(qh_logic.GetComponent<CardAttribute>().All_main);
		qh_logic.GetComponent<CardAttribute>().init_qh(cardshow);
		qh_logic.GetComponent<CardAttribute>().qhtype = 0;
		qh_logic.GetComponent<CardAttribute>().qh_update(cardshow);
	}
	
	void openQH1(){
		if(cardshow.Id == 0){
			return;
		}
		qh_main.SetActive(true);
		ITools.closeBoxCollider(qh_logic.GetComponent<CardAttribute>().fathermain);
		qh_logic.GetComponent<CardAttribute>().All_main = All_main;
		qh_logic.GetComponent<CardAttribute>().helpobj = helpobj;
		qh_logic.GetComponent<CardAttribute>().helpindex = helpindex;
		qh_logic.GetComponent<CardAttribute>().cd_main = cd_main;
		ITools.closeBoxCollider(qh_logic.GetComponent<CardAttribute>().All_main);
		qh_logic.GetComponent<CardAttribute>().init_qh(cardshow);
		qh_logic.GetComponent<CardAttribute>().qhtype = 1;
		qh_logic.GetComponent<CardAttribute>().qh_update(cardshow);
	}
	
	void openQH2(){
		if(cardshow.Id == 0){
			return;
		}
		qh_main.SetActive(true);
		ITools.closeBoxCollider(qh_logic.GetComponent<CardAttribute>().fathermain);
		qh_logic.GetComponent<CardAttribute>().All_main = All_main;
		qh_logic.GetComponent<CardAttribute>().helpobj = helpobj;
		qh_logic.GetComponent<CardAttribute>().helpindex = helpindex;
		qh_logic.GetComponent<CardAttribute>().cd_main = cd_main;
		ITools.closeBoxCollider(qh_logic.GetComponent<CardAttribute>().All_main);
		qh_logic.GetComponent<CardAttribute>().init_qh(cardshow);
		qh_logic.GetComponent<CardAttribute>().qhtype = 2;
		qh_logic.GetComponent<CardAttribute>().qh_update(cardshow);
	}
	
	void openRH(){
		if(cardshow.Id == 0){
			return;
		}
		rh_main.SetActive(true);
		ITools.closeBoxCollider(rh_logic.GetComponent<CardFuse>().fathermain);
		rh_logic.GetComponent<CardFuse>().All_main = All_main;
		ITools.closeBoxCollider(rh_logic.GetComponent<CardFuse>().All_main);
		rh_logic.GetComponent<CardFuse>().init_card(cardshow);
	}
	
	/// <summary>
	/// Unlike the other panels, this one gets togeter_main as its cd_main. Its init_card runs as a
	/// coroutine started on this MonoBehaviour, so Unity stops it if this object is deactivated.
	/// </summary>
	void openJH(){
		if(cardshow.Id == 0){
			return;
		}
		jh_main.SetActive(true);
		ITools.closeBoxCollider(jh_logic.GetComponent<CardEvolution>().fathermain);
		jh_logic.GetComponent<CardEvolution>().cd_main = togeter_main;
		jh_logic.GetComponent<CardEvolution>().All_main = All_main;
		ITools.closeBoxCollider(jh_logic.GetComponent<CardEvolution>().All_main);
		StartCoroutine(jh_logic.GetComponent<CardEvolution>().init_card(cardshow));
	}
	
	/// <summary>
	/// Needs no chosen card. init_card(1) runs before All_main is assigned, and afterwards this
	/// panel and cd_main are hidden.
	/// </summary>
	void openJF(){
		jf_main.SetActive(true);
		jf_main.GetComponent<CardSeal>().init_card(1);
		jf_main.GetComponent<CardSeal>().All_main = All_main;
		ITools.closeBoxCollider(jf_main.GetComponent<CardSeal>().All_main);
		gameObject.SetActive(false);
		cd_main.SetActive(false);
	}
	
	void openPY(){
		if(cardshow.Id == 0){
			return;
		}
		py_main.SetActive(true);
		ITools.closeBoxCollider(py_logic.GetComponent<CardFoster>().fathermain);
		py_logic.GetComponent<CardFoster>().All_main = All_main;
		ITools.closeBoxCollider(py_logic.GetComponent<CardFoster>().All_main);
		py_logic.GetComponent<CardFoster>().init_card(cardshow);
	}
	
	/// <summary>
	/// Stores the menu as the target scene, then loads the loading scene, which reads
	/// GlobeScene.LoadName.
	/// </summary>
	void openMain(){
		GlobeScene.LoadName = GlobeScene.Menu;
		Application.LoadLevel(GlobeScene.Loading);
	}

	
	/// <summary>
	/// Acts only on press down, opening the card list with type 0. All list fields are assigned
	/// before StartOk and initListNode are called. The list then takes input while cd_main and
	/// All_main lose their colliders, and the guide moves on one step.
	/// </summary>
	void OnPress( bool isPressed ){
		if(isPressed){
			ScrollView.SetActive(true);
			ScrollView.GetComponentInChildren<CardScrollView>().type = 0;
			ScrollView.GetComponentInChildren<CardScrollView>().isStart = true;
			ScrollView.GetComponentInChildren<CardScrollView>().togter_main = togeter_main;
			ScrollView.GetComponentInChildren<CardScrollView>().card = cardshow;
			ScrollView.GetComponentInChildren<CardScrollView>().All_main = All_main;
			ScrollView.GetComponentInChildren<CardScrollView>().fathermain = cd_main;
			ScrollView.GetComponentInChildren<CardScrollView>().cd_CardWithInfo = CardWithInfo;
            ScrollView.GetComponentInChildren<CardScrollView>().StartOk();
			ScrollView.GetComponentInChildren<CardScrollView>().initListNode();
			ITools.closeBoxCollider(cd_main);
			ITools.closeBoxCollider(All_main);
			togeter_main.GetComponent<CardDataShow>().init_help();
		}
	}
}
