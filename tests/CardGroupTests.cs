using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static MarketTests;

/// <summary>
/// Card and equipment groups (CardShow), the deck (CardConfig), the formation (CardConfig2.0) and
/// the card book (CardPhoto).
/// </summary>
public class CardGroupTests
{
	static UISprite Sprite(GameObject parent, string name) { return Go(name, parent).AddComponent<UISprite>(); }

	// The CardShow scene with the objects the editor gives UpdateCardShowUI; it opens when shown.
	static UpdateCardShowUI CardShow(out GameObject root)
	{
		root = Go("CardShow");
		root.SetActive(false);
		GameObject scene = Go("scene", root);
		// The card row comes first in the scene, so it is ready when the UI script redraws it.
		GameObject panel = Go("cardPanel", scene, typeof(UIPanel), typeof(UIDraggablePanel));
		GameObject cardRow = Go("cards", panel, typeof(UIGrid), typeof(CenterLocked));
		UpdateCardShowUI ui = Go("ui", scene).AddComponent<UpdateCardShowUI>();
		ui.scene = scene;
		ui.window = Go("window", root);
		ui.system = Go("system", root);
		ui.ui = scene;
		ui.text_panel = Go("text", root);
		ui.deploy_card_button = Go("deploy", scene, typeof(BoxCollider));
		ui.headpic = Sprite(scene, "head").gameObject;
		ui.ifBtnObj = Go("fightOrReserve", scene, typeof(UISprite), typeof(UIImageButton), typeof(BoxCollider));
		ui.ifTitle = Sprite(scene, "rowTitle").gameObject;
		ui.cgBtnNumObj = Sprite(scene, "cardGroupNumber").gameObject;
		ui.cgBtnObj = Go("cardGroup", scene, typeof(UIImageButton));
		ui.cgBtnObj.GetComponent<UIImageButton>().target = ui.cgBtnNumObj.GetComponent<UISprite>();
		ui.wgBtnNumObj = Sprite(scene, "weaponGroupNumber").gameObject;
		ui.wgBtnObj = Go("weaponGroup", scene, typeof(UIImageButton));
		ui.wgBtnObj.GetComponent<UIImageButton>().target = ui.wgBtnNumObj.GetComponent<UISprite>();
		for (int i = 0; i < 3; i++) {
			ui.weapons[i] = Go("weapon" + i, scene, typeof(PackProp));
			ui.weapons[i].GetComponent<PackProp>().propPic = Sprite(ui.weapons[i], "pic").gameObject;
			ui.weapons[i].GetComponent<PackProp>().propNum = Go("num", ui.weapons[i]);
		}
		ui.cardPanel = cardRow;
		ui.cardPanel.GetComponent<CenterLocked>().panel = panel;
		UpdateCardShowCard cards = ui.cardPanel.AddComponent<UpdateCardShowCard>();
		cards.caObj = Go("count", scene, typeof(UILabel));
		cards.panel = panel;
		cards.window = ui.window;
		cards.scene = scene;
		UpdateCardShowPlayerInformation info = Go("information", scene).AddComponent<UpdateCardShowPlayerInformation>();
		info.vipLabel = Go("vip", scene, typeof(UILabel));
		info.nameLabel = Go("name", scene, typeof(UILabel));
		info.levelLabel = Go("level", scene, typeof(UILabel));
		info.hpLabel = Go("hp", scene, typeof(UILabel));
		info.expLabel = Go("exp", scene, typeof(UILabel));
		info.expBar = Go("expBar", scene);
		return ui;
	}

	// CardShow opens on the fighting row of the group the cards' states make (each card is drawn
	// by a prefab: the drawing stops there) with the player's head and information; the row button
	// turns to the reserve; the other buttons leave.
	[Fact]
	public void CardShowSwitchesRowsAndLeaves()
	{
		Player p = Login();
		p.Exp = Enumerable.Range(1, p.Level).Sum(i => p.Bin_exps[i].Player) + p.Bin_exps[p.Level + 1].Player / 2;
		UpdateCardShowUI ui = CardShow(out GameObject root);
		root.SetActive(true);
		Assert.Equal("head1", ui.headpic.GetComponent<UISprite>().spriteName);
		Assert.Equal("测试仙人", Text(root.transform.Find("scene/name").gameObject));
		Assert.Equal("VIP 0", Text(root.transform.Find("scene/vip").gameObject));
		// The bar shows half the level's way each time the panel is shown.
		root.SetActive(false);
		root.SetActive(true);
		Assert.Equal(0.5f, root.transform.Find("scene/expBar").localScale.x, 3);
		Assert.True(UpdateCardShowUI.GetIsFightGroup());
		Assert.Equal("u_label_2", ui.ifTitle.GetComponent<UISprite>().spriteName);
		CardData data = CardData.GetInstance();
		Assert.Equal(1, data.CurrentGroupID);
		Assert.Equal(new[] { 1, 4, 7, -1, -1 }, new[] { 0, 1, 2, 3, 4 }.Select(i => data.CardGroup[0, 0, i].Pathid));
		Assert.Equal(10, data.CardGroup[0, 1, 0].Pathid);

		ui.SendMessage("OnChangeGroup");
		Assert.False(UpdateCardShowUI.GetIsFightGroup());
		Assert.Equal("u_button_22", ui.ifBtnObj.GetComponent<UISprite>().spriteName);
		Assert.Equal("u_label_1", ui.ifTitle.GetComponent<UISprite>().spriteName);

		foreach (string[] leave in new[] { new[] { "CardConfig", "CardConfig" }, new[] { "Equip", "Equip" }, new[] { "backMenu", "menu" } }) {
			Application.loadedLevelName = null;
			ui.SendMessage(leave[0]);
			Assert.Equal("Loading", Application.loadedLevelName);
			Assert.Equal(leave[1], GlobeScene.LoadName);
		}
		p.NowCopyId = 3;
		ui.SendMessage("backMenu");
		Assert.Equal(GlobeScene.CheckPoint, GlobeScene.LoadName);
	}

	// The group windows are prefabs; their OK sets the group as here. A card group is told to the
	// server only when it changes to one that holds fighting cards; an equipment group whenever it
	// changes. The worn sword shows in the weapon slots of the first equipment group only.
	[Fact]
	public void GroupChangesGoToTheServerOnlyWhenTheyChange()
	{
		Login(s => { s.Cards.Find(c => c.Ex == 10).St = 0; s.CardGroups = 3; s.CardGroup = 3; s.EquipGroups = 2; });
		GameServer.Player server = GameServer.World.ByAccount("test");
		UpdateCardShowUI ui = CardShow(out GameObject root);
		root.SetActive(true);
		ui.SendMessage("OnChangeGroup");

		ui.CardGroupID = 2;
		Assert.False(HttpRequest.connect);
		Assert.Equal("u_number_2", ui.cgBtnNumObj.GetComponent<UISprite>().spriteName);
		ui.CardGroupID = 1;
		Assert.True(HttpRequest.connect);
		Scene.StepUntil(() => !HttpRequest.connect);
		Assert.Equal(1, server.CardGroup);
		Assert.Equal(1, CardData.GetInstance().EffectiveGroupID);

		// The same group again redraws the weapon slots, as the opening does, without a request.
		ui.WeaponGroupID = 1;
		Assert.False(HttpRequest.connect);
		Assert.Equal("prop301", ui.weapons[0].GetComponent<PackProp>().propPic.GetComponent<UISprite>().spriteName);
		Assert.True(ui.weapons[0].activeSelf);
		Assert.False(ui.weapons[1].activeSelf || ui.weapons[2].activeSelf);
		ui.WeaponGroupID = 2;
		Scene.StepUntil(() => !HttpRequest.connect);
		Assert.Equal(2, server.EquipGroup);
		Assert.Equal("u_number_2", ui.wgBtnNumObj.GetComponent<UISprite>().spriteName);
		Assert.False(ui.weapons[0].activeSelf);
		ui.WeaponGroupID = 2;
		Assert.False(HttpRequest.connect);
	}

	static void Set(object script, string field, object value)
	{
		script.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(script, value);
	}

	// A common dialog prefab's frame: its OK and cancel buttons send what the opener sets.
	static UpdateCommonDialog Prompt(string name)
	{
		GameObject go = Go(name);
		UpdateCommonDialog d = go.AddComponent<UpdateCommonDialog>();
		d.okButton = Go("ok", go, typeof(UIButtonMessage));
		d.cancelButton = Go("cancel", go, typeof(UIButtonMessage));
		return d;
	}

	// The OpenTag price prompt (a prefab, where the click stops) kept by the opener in its field and
	// shown as the opener shows it; its OK is pressed and the request it starts is answered.
	static void OpenTagOK(MonoBehaviour opener, string field, string ok, GameObject back, GameObject front)
	{
		UpdateCommonDialog tag = Prompt("OpenTag");
		Set(opener, field, tag.gameObject);
		Dialog.ShowCommonDialog(tag.gameObject, back, front, opener.gameObject, ok);
		tag.okButton.SendMessage("OnClick");
		Assert.True(HttpRequest.connect);
		Scene.StepUntil(() => !HttpRequest.connect);
		Engine.Step();
	}

	// The card window (a prefab) set up as ShowCardWindow does for the panel that OpPage names.
	static UpdateCardWindow CardWindow(MonoBehaviour panel, int opPage)
	{
		GameObject go = Go("CardWindow");
		go.SetActive(false);
		UpdateCardWindow w = go.AddComponent<UpdateCardWindow>();
		for (int i = 0; i < 5; i++) {
			w.groupButton[i] = Go("group" + (i + 1), go, typeof(UISprite), typeof(UIImageButton));
			w.cardBg[i] = Sprite(go, "bg" + i).gameObject;
		}
		for (int i = 0; i < 10; i++) w.card[i] = Sprite(go, "card" + i).gameObject;
		go.SetActive(true);
		w.OriGroup = CardData.GetInstance().CurrentGroupID;
		w.panelUi = panel.gameObject;
		w.OpPage = opPage;
		return w;
	}

	// The weapon window (a prefab) set up as ShowWeaponWindow does: its locked third group opens the
	// price prompt (ShowOpenTag4Weapon keeps it and the price, 5); its OK buys the group and the
	// window moves to it, and the window's OK takes it. The card window's locked groups open the
	// prompt of CardShow (ShowOpenTag keeps the price, 10 for the third) or of the deck (50 for the
	// fourth); each OK buys the group, which the window then takes.
	[Fact]
	public void GroupsAreBoughtThroughThePricePrompt()
	{
		Player p = Login();
		GameServer.Player server = GameServer.World.ByAccount("test");
		UpdateCardShowUI ui = CardShow(out GameObject root);
		root.SetActive(true);
		UpdateCommonDialog window = Prompt("WeaponWindow");
		window.gameObject.SetActive(false);
		UpdateWeaponWindow w = window.gameObject.AddComponent<UpdateWeaponWindow>();
		for (int i = 0; i < 5; i++) w.gButtons[i] = Go("group" + (i + 1), window.gameObject, typeof(UISprite), typeof(UIImageButton));
		for (int i = 0; i < 3; i++) w.weapons[i] = Sprite(window.gameObject, "weapon" + i).gameObject;
		window.gameObject.SetActive(true);
		w.OriGroup = ui.WeaponGroupID;
		w.panelUi = ui.gameObject;
		w.OpPage = 1;
		Set(ui, "weaponWindow", window.gameObject);
		Dialog.ShowCommonDialog(window.gameObject, ui.scene, ui.window, ui.gameObject, "OnWeaponWindowOK");
		Assert.Equal("u_icon_4", w.gButtons[2].GetComponent<UISprite>().spriteName);

		w.SendMessage("OnGroup3");
		Assert.Equal(1, w.CurrentGroup);
		Set(ui, "costnow", 5);
		OpenTagOK(ui, "openwindow", "OnOpenSure4Weapon", ui.window, ui.system);
		Assert.Equal(3, EquipData.GetInstance().UnlockedAmount);
		Assert.Equal(3, w.CurrentGroup);
		Assert.Equal(995, p.Vcoin);
		Assert.Equal(new long[] { 3, 995 }, new long[] { server.EquipGroups, server.Vcoin });
		window.okButton.SendMessage("OnClick");
		Scene.StepUntil(() => !HttpRequest.connect);
		Assert.Equal(3, server.EquipGroup);
		Assert.Equal("u_number_3", ui.wgBtnNumObj.GetComponent<UISprite>().spriteName);

		UpdateCardWindow cards = CardWindow(ui, 1);
		Assert.Equal("u_icon_4", cards.groupButton[2].GetComponent<UISprite>().spriteName);
		cards.SendMessage("OnGroup3");
		Assert.Equal(1, cards.CurrentGroup);
		Set(ui, "costnow", 10);
		OpenTagOK(ui, "openwindow", "OnOpenSure", ui.window, ui.system);
		Assert.Equal(3, CardData.GetInstance().UnlockedAmount);
		Assert.Equal(985, p.Vcoin);
		Assert.Equal(new long[] { 3, 985 }, new long[] { server.CardGroups, server.Vcoin });
		cards.SendMessage("OnGroup3");
		Assert.Equal(3, cards.CurrentGroup);
		Engine.Reset();

		UpdateCardConfigUI deck = CardConfig(out GameObject deckRoot);
		deckRoot.SetActive(true);
		cards = CardWindow(deck, 2);
		cards.SendMessage("OnGroup4");
		Assert.Equal(1, cards.CurrentGroup);
		Set(deck, "costnow", 50);
		OpenTagOK(deck, "openwindow", "OnOpenSure", deck.scene, deck.sysdialogue);
		Assert.Equal(4, CardData.GetInstance().UnlockedAmount);
		Assert.Equal(935, p.Vcoin);
		Assert.Equal(new long[] { 4, 935 }, new long[] { server.CardGroups, server.Vcoin });
	}

	// A deck slot of the CardConfig scene at a place of the screen (the camera maps it 1:1).
	static GameObject Slot(UpdateCardConfigUI ui, GameObject parent, int id, Vector3 at)
	{
		GameObject slot = Go("slot" + id, parent, typeof(BoxCollider));
		slot.transform.localPosition = at;
		slot.GetComponent<BoxCollider>().size = new Vector3(80, 100, 0);
		UpdateSelectCard select = slot.AddComponent<UpdateSelectCard>();
		select.id = id;
		select.frame = Sprite(slot, "frame").gameObject;
		select.card = Go("card", slot, typeof(BoxCollider));
		UpdateCardWithInfoLittle little = select.card.AddComponent<UpdateCardWithInfoLittle>();
		little.card = Sprite(select.card, "sprite").gameObject;
		little.levelLabel = Go("level", select.card, typeof(UILabel));
		little.levelpic = Go("levelpic", select.card);
		for (int i = 0; i < 5; i++) little.star[i] = Go("star" + i, select.card);
		UpdateCardConfigLittleCardDrag drag = slot.AddComponent<UpdateCardConfigLittleCardDrag>();
		drag.mainUI = ui;
		drag.ui = ui.dragUI;
		drag.ca = ui.ca;
		drag.scene = ui.scene;
		drag.systemWindow = ui.systemWindow;
		return slot;
	}

	// The CardConfig scene with the objects the editor gives UpdateCardConfigUI; it opens when shown.
	static UpdateCardConfigUI CardConfig(out GameObject root)
	{
		root = Go("CardConfig");
		root.SetActive(false);
		GameObject scene = Go("scene", root);
		UpdateCardConfigUI ui = Go("ui", scene).AddComponent<UpdateCardConfigUI>();
		ui.scene = scene;
		ui.systemWindow = Go("systemWindow", root);
		ui.sysdialogue = Go("sysdialogue", root);
		ui.windowPanel = Go("windowPanel", root);
		ui.dragUI = Go("dragUI", root);
		ui.ca = Go("camera", root).AddComponent<Camera>();
		ui.bgui = scene;
		ui.descard = Go("descard", scene);
		ui.save_button = Go("save", scene, typeof(BoxCollider));
		ui.CGButtonNumber = Go("groupNumber", scene, typeof(UILabel));
		ui.costLabel = Go("cost", scene, typeof(UILabel));
		ui.totalLabel = Go("total", scene, typeof(UILabel));
		ui.cardPanel = Go("cardPanel", scene, typeof(UIPanel), typeof(UIDraggablePanel));
		ui.cardGrid = Go("cardGrid", ui.cardPanel, typeof(UIGrid), typeof(CenterLocked));
		ui.cardGrid.GetComponent<CenterLocked>().panel = ui.cardPanel;
		ui.cardGrid.AddComponent<DynamicList>();
		for (int i = 0; i < 5; i++) {
			ui.fightCards[i] = Slot(ui, scene, i + 1, new Vector3(100 + 100 * i, 500, 0));
			ui.prepareCards[i] = Slot(ui, scene, i + 6, new Vector3(100 + 100 * i, 300, 0));
		}
		ui.screenWindow = Go("screenWindow", root);
		UpdateScreenWindow screen = ui.screenWindow.AddComponent<UpdateScreenWindow>();
		screen.scene = scene;
		foreach (string b in new[] { "order", "attribute", "quality" }) Go(b, ui.screenWindow, typeof(UISprite), typeof(UIImageButton));
		screen.orderButton = root.transform.Find("screenWindow/order").gameObject;
		screen.attributeButton = root.transform.Find("screenWindow/attribute").gameObject;
		screen.qualityButton = root.transform.Find("screenWindow/quality").gameObject;
		screen.orderLayer = Go("orderLayer", ui.screenWindow);
		screen.attributeLayer = Go("attributeLayer", ui.screenWindow);
		screen.qualityLayer = Go("qualityLayer", ui.screenWindow);
		screen.desCB = Go("des", ui.screenWindow, typeof(UICheckbox));
		screen.byQualityCB = Go("byQuality", ui.screenWindow, typeof(UICheckbox));
		ui.screenWindow.SetActive(false);
		return ui;
	}

	static int[] Row(GameObject[] slots)
	{
		return slots.Select(s => s.GetComponent<UpdateSelectCard>().Element == null ? 0 : s.GetComponent<UpdateSelectCard>().Element.Pathid).ToArray();
	}

	// The deck opens on the current group (the list of the other cards is drawn by a prefab: it
	// stops there); the reserve card is dragged into the fourth fighting slot and the group saved:
	// setcard.do, the cards' states, back to CardShow.
	[Fact]
	public void DeckArrangedByDragIsSaved()
	{
		Player p = Login();
		UpdateCardConfigUI ui = CardConfig(out GameObject root);
		root.SetActive(true);
		Assert.Equal("1", Text(ui.CGButtonNumber));
		Assert.Equal(new[] { 1, 4, 7, -1, -1 }, Row(ui.fightCards));
		Assert.Equal(new[] { 10, 0, 0, 0, 0 }, Row(ui.prepareCards));
		Assert.Equal("u_icon_51_01", ui.prepareCards[1].GetComponent<UpdateSelectCard>().frame.GetComponent<UISprite>().spriteName);

		GameObject from = ui.prepareCards[0], to = ui.fightCards[3];
		Input.mousePosition = to.transform.position;
		from.SendMessage("OnDrag", Vector2.zero);
		to.SendMessage("OnDrop", from);
		from.SendMessage("OnPress", false);
		Assert.Equal(new[] { 1, 4, 7, 10, -1 }, Row(ui.fightCards));
		Assert.Equal(-1, Row(ui.prepareCards)[0]);

		ui.SendMessage("OnSaveButton");
		Scene.StepUntil(() => Application.loadedLevelName != null);
		Assert.Equal(GlobeScene.CardShow, GlobeScene.LoadName);
		Assert.Equal(new[] { 1, 2, 3, 4 }, new[] { 1, 4, 7, 10 }.Select(ex => p.cards.Find(c => c.Id4excel == ex).State));
		Assert.Equal(4, GameServer.World.ByAccount("test").Cards.Find(c => c.Ex == 10).St);
		Assert.Equal(0, p.cards.Find(c => c.Id4excel == 11).State);
	}

	// The filter hides cards by element and star but keeps the group's own, and sorts by the key and
	// direction chosen (at first star, descending; ties keep their order); a locked reserve slot
	// takes no card; a deck without fighting cards is not sent.
	[Fact]
	public void DeckRules()
	{
		Login();
		UpdateCardConfigUI ui = CardConfig(out GameObject root);
		root.SetActive(true);
		ui.SendMessage("ShowScreenWindow");
		Assert.True(ui.screenWindow.activeSelf);
		// It opens on the order tab.
		Engine.Step();
		UpdateScreenWindow screen = ui.screenWindow.GetComponent<UpdateScreenWindow>();
		Assert.True(screen.orderLayer.activeSelf && !screen.attributeLayer.activeSelf);
		ui.screenWindow.SendMessage("On2QCB", false);
		ui.SendMessage("OrderCards");
		Assert.False(ui.screenWindow.activeSelf);
		Assert.Equal(new[] { 7, 4, 10, 1 }, CardData.GetInstance().AllCards.Select(c => c.Pathid));
		Assert.Equal("(4/50)", Text(ui.totalLabel));
		ui.SendMessage("ShowScreenWindow");
		ui.screenWindow.SendMessage("OnAesCB", true);
		ui.screenWindow.SendMessage("OnByLevelCB", true);
		ui.SendMessage("OrderCards");
		Assert.Equal(new[] { 10, 1, 4, 7 }, CardData.GetInstance().AllCards.Select(c => c.Pathid));

		GameObject from = ui.fightCards[0], locked = ui.prepareCards[1];
		Input.mousePosition = locked.transform.position;
		from.SendMessage("OnDrag", Vector2.zero);
		locked.SendMessage("OnDrop", from);
		from.SendMessage("OnPress", false);
		Assert.Null(locked.GetComponent<UpdateSelectCard>().Element);

		Login(s => s.Cards.ForEach(c => c.St = c.Ex == 10 ? 6 : 0));
		ui = CardConfig(out root);
		root.SetActive(true);
		Assert.Equal(new[] { -1, -1, -1, -1, -1 }, Row(ui.fightCards));
		ui.SendMessage("OnSaveButton");
		Assert.False(HttpRequest.connect);
	}

	// The CardConfig2.0 scene with the objects the editor gives its scripts; it starts on the tab
	// the menu put in Define.tabID.
	static UpdateConfigSceneControl Formation(out UpdateCardConfigControl set)
	{
		GameObject root = Go("CardConfig2.0");
		root.SetActive(false);
		UpdateConfigSceneControl main = root.AddComponent<UpdateConfigSceneControl>();
		foreach (string b in new[] { "set", "equip", "unlock", "detail" }) Go(b + "but", root, typeof(UISprite));
		main.setbut = root.transform.Find("setbut").gameObject;
		main.equipbut = root.transform.Find("equipbut").gameObject;
		main.unlockbut = root.transform.Find("unlockbut").gameObject;
		main.detailbut = root.transform.Find("detailbut").gameObject;
		main.gold = Go("gold", root, typeof(UILabel));
		main.vcoin = Go("vcoin", root, typeof(UILabel));
		main.selfPanel = Go("selfPanel", root);
		main.equipscene = Go("equipscene", root);
		main.equipControler = Go("control", main.equipscene, typeof(UpdateEquipSceneControl));
		main.unlockscene = Go("unlockscene", root);
		main.unlocklogic = Go("control", main.unlockscene, typeof(CardSeal));
		main.detailscene = Go("detailscene", root);
		main.detailcontrol = Go("control", main.detailscene, typeof(CardDataShow));
		main.setscene = Go("setscene", root);
		main.setControler = Go("control", main.setscene);
		set = main.setControler.AddComponent<UpdateCardConfigControl>();
		set.main_scene = root;
		set.scene = main.setscene;
		set.selfDiaPanel = main.selfPanel;
		set.detailPanel = main.detailscene;
		set.detailControl = main.detailcontrol;
		set.cardPanel = Go("cardPanel", main.setscene, typeof(UIPanel), typeof(UIDraggablePanel));
		set.cardGrid = Go("cardGrid", set.cardPanel, typeof(UIGrid));
		Camera ca = Go("camera", root).AddComponent<Camera>();
		set.fightgrids = new System.Collections.Generic.List<GameObject>();
		set.pregrids = new System.Collections.Generic.List<GameObject>();
		set.fightimages = new System.Collections.Generic.List<GameObject>();
		set.preimages = new System.Collections.Generic.List<GameObject>();
		set.prelocks = new System.Collections.Generic.List<GameObject>();
		set.filterbuts = new System.Collections.Generic.List<GameObject>();
		for (int i = 0; i < 10; i++) {
			GameObject grid = Go("grid" + (i + 1), main.setscene, typeof(BoxCollider));
			grid.transform.localPosition = new Vector3(100 + 100 * (i % 5), i < 5 ? 500 : 300, 0);
			grid.GetComponent<BoxCollider>().size = new Vector3(2, 2, 0);
			UpdateCardDragEnd end = Go("drop", grid).AddComponent<UpdateCardDragEnd>();
			end.controlPanel = main.setControler;
			end.index = i + 1;
			end.ui = main.setscene;
			end.ca = ca;
			end.main_scene = root;
			(i < 5 ? set.fightgrids : set.pregrids).Add(grid);
			(i < 5 ? set.fightimages : set.preimages).Add(grid);
			if (i >= 5) set.prelocks.Add(Go("lock" + i, grid));
			else set.filterbuts.Add(Sprite(main.setscene, "star" + (i + 1)).gameObject);
		}
		root.SetActive(true);
		return main;
	}

	static GameServer.Card ServerCard(int ex) { return GameServer.World.ByAccount("test").Cards.Find(c => c.Ex == ex); }

	// Tab 1 shows the cards by their states (the cards themselves are drawn by prefabs: each redraw
	// stops there). A card taken from the list (its drag start is a prefab: the test sets what it
	// hands on) is dropped in fighting slot 4, another is dragged off its slot, the star filter
	// hides two-star cards, and the formation is saved: setcard.do renumbers the states.
	[Fact]
	public void FormationPlacedAndSaved()
	{
		Player p = Login();
		Define.tabID = 1;
		UpdateConfigSceneControl main = Formation(out UpdateCardConfigControl set);
		Engine.Step();
		Assert.Equal("cdcfg_ui_setbut_02", main.setbut.GetComponent<UISprite>().spriteName);
		Assert.Equal("cdcfg_ui_equipbut_01", main.equipbut.GetComponent<UISprite>().spriteName);
		Assert.True(main.setscene.activeSelf);
		Assert.False(main.equipscene.activeSelf);

		set.SendMessage("filter2");
		Assert.Equal("cdcfg_ui_starbut_3", set.filterbuts[1].GetComponent<UISprite>().spriteName);
		Assert.Equal("cdcfg_ui_starbut_2", set.filterbuts[0].GetComponent<UISprite>().spriteName);

		set.fromarea = 0;
		set.tmpcard = new MDataTmpCard(p.cards.Find(c => c.Id4excel == 11));
		set.fightgrids[3].transform.Find("drop").gameObject.SendMessage("OnDrop");
		set.fromarea = 3;
		set.tmpcard = new MDataTmpCard(p.cards.Find(c => c.Id4excel == 7));
		Input.mousePosition = Vector3.zero;
		set.fightgrids[2].transform.Find("drop").gameObject.SendMessage("OnPress", false);

		set.SendMessage("OnSaveSetting");
		Scene.StepUntil(() => !HttpRequest.connect);
		Engine.Step();
		Assert.Equal(new[] { 1, 2, 0, 6, 3 }, new[] { 1, 4, 7, 10, 11 }.Select(ex => p.cards.Find(c => c.Id4excel == ex).State));
		Assert.Equal(new[] { 1, 2, 0, 6, 3 }, new[] { 1, 4, 7, 10, 11 }.Select(ex => ServerCard(ex).St));

		main.SendMessage("OnDetailEnter");
		Assert.Equal("cdcfg_ui_detailbut_02", main.detailbut.GetComponent<UISprite>().spriteName);
		Assert.True(main.detailscene.activeSelf);
		Assert.False(main.setscene.activeSelf);
		main.SendMessage("OnSetEnter");
		Assert.True(main.setscene.activeSelf);
		Assert.False(main.detailscene.activeSelf);
	}

	// A locked reserve slot takes no card, two slots swap their cards, and a card dropped on a
	// taken slot sends the card there back to the list.
	[Fact]
	public void FormationRules()
	{
		Player p = Login();
		Define.tabID = 1;
		Formation(out UpdateCardConfigControl set);
		Engine.Step();
		MDataTmpCard rock = new MDataTmpCard(p.cards.Find(c => c.Id4excel == 11));
		void Drop(int from, MDataTmpCard card, int to)
		{
			set.fromarea = from;
			set.tmpcard = card;
			(to <= 5 ? set.fightgrids[to - 1] : set.pregrids[to - 6]).transform.Find("drop").gameObject.SendMessage("OnDrop");
		}
		Drop(0, rock, 7);
		Drop(1, new MDataTmpCard(p.cards.Find(c => c.Id4excel == 1)), 2);
		Drop(0, rock, 3);
		set.SendMessage("OnSaveSetting");
		Scene.StepUntil(() => !HttpRequest.connect);
		Engine.Step();
		Assert.Equal(new[] { 2, 1, 0, 6, 3 }, new[] { 1, 4, 7, 10, 11 }.Select(ex => p.cards.Find(c => c.Id4excel == ex).State));
	}

	// A locked reserve slot opens the price prompt (a prefab: the click stops there, the price
	// kept); its OK buys the slot: in the formation the second for 20 vcoin; in the deck, at VIP 4,
	// the third for 20 too, as the formation and the server price it there.
	[Fact]
	public void ReserveSlotsAreBoughtThroughThePricePrompt()
	{
		Player p = Login();
		GameServer.Player server = GameServer.World.ByAccount("test");
		Define.tabID = 1;
		UpdateConfigSceneControl main = Formation(out UpdateCardConfigControl set);
		Engine.Step();
		Assert.True(set.prelocks[1].activeSelf);
		set.SendMessage("ClickPre2");
		OpenTagOK(set, "OpenTag", "OnOpenTagOK", set.scene, set.selfDiaPanel);
		Assert.Equal(2, p.Pregr);
		Assert.False(set.prelocks[1].activeSelf);
		Assert.Equal("980", Text(main.vcoin));
		Assert.Equal(new long[] { 2, 980 }, new long[] { server.Pregr, server.Vcoin });
		p = Login(s => { s.Pregr = 2; s.Vip = 4; });
		server = GameServer.World.ByAccount("test");

		UpdateCardConfigUI ui = CardConfig(out GameObject root);
		root.SetActive(true);
		GameObject slot = ui.prepareCards[2];
		Assert.True(slot.GetComponent<UpdateSelectCard>().IsLocked);
		slot.SendMessage("OnClick");
		OpenTagOK(slot.GetComponent<UpdateCardConfigLittleCardDrag>(), "OpenTag", "OnOpenTagOK", ui.scene, ui.systemWindow);
		Assert.False(slot.GetComponent<UpdateSelectCard>().IsLocked);
		Assert.Equal(3, CardData.GetInstance().UnlockedPrepareAmount);
		Assert.Equal(980, p.Vcoin);
		Assert.Equal(new long[] { 3, 980 }, new long[] { server.Pregr, server.Vcoin });
	}

	// The book button of CardShow asks getphoto.do for the states of the book's cards (owned, seen,
	// never) and opens the CardPhoto scene. It shows ten cards a page, of all elements or of the one
	// a tab picks (each card is drawn by a prefab: the page stops there, past its count).
	[Fact]
	public void CardBookPagesByElement()
	{
		Player p = Login(s => s.Seen.Add(2));
		UpdateCardShowUI cardShow = CardShow(out GameObject cardShowRoot);
		cardShowRoot.SetActive(true);
		cardShow.SendMessage("HandBook");
		Scene.StepUntil(() => Application.loadedLevelName != null);
		Assert.Equal(GlobeScene.CardBook, GlobeScene.LoadName);
		Assert.Equal(11, p.cardphotos.Count);
		Assert.Equal(new[] { 1, 2, 0 }, new[] { 7, 2, 9 }.Select(i => p.cardphotos.Find(c => c.Index == i).State));
		Engine.Reset();

		GameObject root = Go("CardPhoto");
		root.SetActive(false);
		UpdateCardShow book = root.AddComponent<UpdateCardShow>();
		book.index = Go("index", root).AddComponent<UILabel>();
		book.cardGrid = Go("cardGrid", root, typeof(UIGrid));
		book.scene = root;
		book.panel = Go("panel", root);
		UpdateAllTab tabs = Go("tabs", root).AddComponent<UpdateAllTab>();
		tabs.Controler = root;
		tabs.eleTabs = new UISprite[6];
		for (int i = 0; i < 6; i++) {
			tabs.eleTabs[i] = Sprite(tabs.gameObject, "t" + (i + 1));
			tabs.eleTabs[i].gameObject.AddComponent<UpdateEleClick>().tab = tabs.gameObject;
		}
		UpdatePageControl next = Go("next", root).AddComponent<UpdatePageControl>();
		next.OpID = 2;
		next.Controler = root;
		UpdatePageControl back = Go("back", root).AddComponent<UpdatePageControl>();
		back.OpID = 1;
		back.Controler = root;
		root.SetActive(true);
		Engine.Step();
		Assert.Equal("1/2", book.index.text);
		next.SendMessage("OnClick");
		Assert.Equal("2/2", book.index.text);
		next.SendMessage("OnClick");
		Assert.Equal(2, book.pageselect);
		back.SendMessage("OnClick");
		Assert.Equal("1/2", book.index.text);

		tabs.eleTabs[3].SendMessage("OnClick");
		Assert.Equal("u_tab_tj_4", tabs.eleTabs[3].spriteName);
		Assert.Equal("u_taban_tj_1", tabs.eleTabs[0].spriteName);
		Assert.Equal("1/1", book.index.text);
		next.SendMessage("OnClick");
		Assert.Equal(1, book.pageselect);

		book.SendMessage("onReturn");
		Assert.Equal(GlobeScene.Menu, GlobeScene.LoadName);
	}
}
