using System;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Equipment: the CardConfig2.0 scene's tab 2 and the Equip scene (wear, smelt, strengthen,
/// re-roll) on the stand-ins against the server stand-in. Lists of items, dialogs, effects and
/// windows opened from Resources are prefabs, which are not written: a job runs up to the first
/// one it needs.
/// </summary>
public class EquipTests
{
	static GameServer.Player Server { get { return GameServer.World.ByAccount("test"); } }

	static GameServer.Prop ServerItem(int ex) { return Server.Props.Find(x => x.Ex == ex); }

	// The test account logged in through UpdateServerSelect.DoLoginReq, after arrange has changed
	// its server state; EquipData is made anew from that package.
	static void Login(Action<GameServer.Player> arrange = null)
	{
		Scene.Login(arrange);
		Package.GetInstance().props.Clear();
		typeof(EquipData).GetField("data", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	// All three items worn: the Equip scene's rows then need no EquipCell prefab for a free item.
	static void WearAll(GameServer.Player s)
	{
		s.Props.Find(x => x.Ex == 303).St = 2;
		s.Props.Find(x => x.Ex == 305).St = 3;
	}

	// A script as its scene holds it, on a new inactive object under parent: each public
	// GameObject field (or array of them) and UILabel field gets an object with a sprite and a label.
	static T Put<T>(GameObject parent) where T : MonoBehaviour, new()
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		if (parent != null) go.transform.parent = parent.transform;
		T t = go.AddComponent<T>();
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			if (f.FieldType == typeof(GameObject) && f.GetValue(t) == null) {
				f.SetValue(t, Widget(go, f.Name));
			} else if (f.FieldType == typeof(GameObject[])) {
				GameObject[] a = (GameObject[])f.GetValue(t);
				for (int i = 0; i < a.Length; i++) a[i] = Widget(go, f.Name + i);
			} else if (f.FieldType == typeof(UILabel)) {
				f.SetValue(t, Widget(go, f.Name).GetComponent<UILabel>());
			}
		}
		return t;
	}

	static GameObject Widget(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.AddComponent<UISprite>();
		go.AddComponent<UILabel>();
		return go;
	}

	// Steps frames until the request sent last is answered and its caller has read the reply.
	static void Answered()
	{
		Scene.StepUntil(() => !HttpRequest.connect);
		Engine.Step();
	}

	static string Text(GameObject go) { return go.GetComponent<UILabel>().text; }

	static string Sprite(GameObject go) { return go.GetComponent<UISprite>().spriteName; }

	// The CardConfig2.0 scene opened on tab 2 (Define.tabID 2, as the menu's Equipment button sets it).
	static UpdateEquipSceneControl OpenTab2()
	{
		UpdateConfigSceneControl config = Put<UpdateConfigSceneControl>(null);
		UpdateEquipSceneControl c = Put<UpdateEquipSceneControl>(config.gameObject);
		config.equipControler = c.gameObject;
		c.avagrid.AddComponent<UIGrid>();
		for (int i = 0; i < 4; i++) {
			c.equipAttrList.Add(Widget(c.gameObject, "attr" + i));
			c.equipAttrImageList.Add(Widget(c.gameObject, "attrImage" + i));
		}
		for (int i = 1; i <= 3; i++) {
			UpdateEquipCell cell = Put<UpdateEquipCell>(c.gameObject);
			cell.index = i;
			cell.controler = c.gameObject;
			cell.gameObject.SetActive(true);
			c.equip3.Add(cell.gameObject);
		}
		UpdateStrPage page = Put<UpdateStrPage>(c.gameObject);
		page.allcontroler = config.gameObject;
		page.controler = c.gameObject;
		for (int i = 0; i < 4; i++) {
			page.attrlist.Add(Widget(page.gameObject, "attr" + i));
			page.attrlistafter.Add(Widget(page.gameObject, "after" + i));
			page.attrpagelist.Add(Widget(page.gameObject, "page" + i));
		}
		c.strpanel = page.gameObject;
		c.gameObject.SetActive(true);
		Define.tabID = 2;
		config.gameObject.SetActive(true);
		Engine.Step();
		return c;
	}

	// A row of items (UIGrid, CenterLocked) in its draggable panel, under a parent not yet active.
	static GameObject Row(GameObject parent)
	{
		GameObject panel = Widget(parent, "panel");
		panel.AddComponent<UIPanel>();
		panel.AddComponent<UIDraggablePanel>();
		GameObject row = new GameObject("row");
		row.transform.parent = panel.transform;
		row.AddComponent<UIGrid>();
		row.AddComponent<CenterLocked>().panel = panel;
		return row;
	}

	// The Equip scene: the wear slots, the item rows, the element rows and the smelt, strengthen
	// and re-roll windows (hidden until a button opens them).
	static UpdateEquipUI OpenEquipScene()
	{
		UpdateEquipUI ui = Put<UpdateEquipUI>(null);
		GameObject root = ui.gameObject;
		ui.weaponList = Row(root);
		ui.clothList = Row(root);
		ui.decorateList = Row(root);
		GameObject[] wears = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			UpdateEquipWear w = Put<UpdateEquipWear>(root);
			w.gameObject.AddComponent<UISprite>();
			w.type = i + 1;
			w.panel = root;
			w.gameObject.SetActive(true);
			wears[i] = w.gameObject;
		}
		ui.weaponWear = wears[0];
		ui.clothWear = wears[1];
		ui.decorateWear = wears[2];
		for (int i = 0; i < 5; i++) {
			UpdateEquipAddCardNumber n = Put<UpdateEquipAddCardNumber>(root);
			n.gameObject.SetActive(true);
			ui.addNumbers[i] = n.gameObject;
		}
		UpdateSmeltWindow smelt = Put<UpdateSmeltWindow>(root);
		smelt.ui = root;
		smelt.dragObject = Row(smelt.gameObject);
		UpdateEquipSelectSmelt materia = Put<UpdateEquipSelectSmelt>(smelt.gameObject);
		materia.gameObject.AddComponent<UISprite>();
		materia.smeltWindow = smelt.gameObject;
		materia.gameObject.SetActive(true);
		smelt.equipMateria = materia.gameObject;
		smelt.equipSelect = materia.gameObject;
		ui.smeltWindow = smelt.gameObject;
		ui.smeltEquipObj = smelt.dragObject;
		UpdateStrenWindow stren = Put<UpdateStrenWindow>(root);
		stren.ui = ui;
		for (int i = 0; i < 4; i++) {
			UpdateStrenBookCell book = Put<UpdateStrenBookCell>(stren.gameObject);
			book.gameObject.AddComponent<UISprite>();
			book.id = i + 1;
			book.parent = stren.gameObject;
			book.gameObject.SetActive(true);
			stren.books[i] = book.gameObject;
		}
		ui.strenWindow = stren.gameObject;
		UpdateResetWindow reset = Put<UpdateResetWindow>(root);
		reset.uiPanel = root;
		ui.resetWindow = reset.gameObject;
		root.SetActive(true);
		return ui;
	}

	// Tab 2 shows the worn slots, opens the list to wear an item in an empty slot, strengthens the
	// sword with gold and a scroll and with vcoin, and opens the scroll window (the
	// BookComposeWindow prefab).
	[Fact]
	public void Tab2ShowsSlotsAndStrengthens()
	{
		Login();
		UpdateEquipSceneControl c = OpenTab2();
		UpdateEquipCell[] cells = Array.ConvertAll(c.equip3.ToArray(), x => x.GetComponent<UpdateEquipCell>());
		Assert.Equal("prop301", Sprite(cells[0].prop));
		Assert.True(cells[1].empty.activeSelf && cells[2].empty.activeSelf);
		Assert.Equal("铁剑", Text(c.equipname));
		Assert.Equal("+30", Text(c.roleattack));

		// An empty slot opens the list of free items for it, which stops at its cells' prefab
		// (equipselectcell); the cloth's cell, set up as freshavaliablelist sets it, wears it.
		cells[1].SendMessage("CellClick");
		Assert.True(cells[1].selected.activeSelf && !cells[0].selected.activeSelf);
		Assert.True(c.avapage.activeSelf);
		UpdateEquipCell pick = Put<UpdateEquipCell>(c.avagrid);
		pick.InitEquip(c.myequips.Find(m => m.Body == 2 && m.State == 0), false, c.gameObject);
		c.availiableequips.Add(pick.gameObject);
		pick.gameObject.SetActive(true);
		pick.SendMessage("SelectClick");
		Answered();
		Assert.Equal(2, ServerItem(303).St);
		Assert.Equal(2, ITools.getPropByID(303).State);
		Assert.Equal("prop303", Sprite(cells[1].prop));
		Assert.False(cells[1].empty.activeSelf || c.avapage.activeSelf);
		Assert.Null(c.chooseOne);

		// Each strengthen runs up to the zhbqh effect prefab.
		Player p = Player.GetInstance();
		cells[0].SendMessage("CellClick");
		c.SendMessage("OnStrClick");
		UpdateStrPage page = c.strpanel.GetComponent<UpdateStrPage>();
		Assert.True(c.strpanel.activeSelf);
		Assert.Equal("5", page.bookamount.text);
		Assert.Equal("240", Text(page.gold));
		page.SendMessage("NormalStr");
		Scene.StepUntil(() => p.Gold != 50000);
		Assert.Equal(50000 - 240, p.Gold);
		Assert.Equal(4, ITools.getPropByID(36).Amount);
		Assert.Equal(2, ITools.getPropByID(301).Level);
		page.SendMessage("SuperStr");
		Scene.StepUntil(() => p.Vcoin != 1000);
		Assert.Equal(1000 - 9, p.Vcoin);
		Assert.Equal(3, ITools.getPropByID(301).Level);
		Assert.Equal(3, ServerItem(301).Lv);
		Assert.Equal(p.Gold, Server.Gold);
		Assert.Equal(p.Vcoin, Server.Vcoin);
		Assert.Equal(4, ServerItem(36).Am);

		// The scroll window: MergeBook stops at the BookComposeWindow prefab.
		page.SendMessage("MergeBook");
	}

	// Tab 2's strengthen: without the item's scroll the page refuses before asking; the server's
	// codes 5 (no scroll) and 6 (no money) charge nothing (their dialogs are prefabs).
	[Fact]
	public void Tab2StrengthenChargesNothingWhenRefused()
	{
		Login(s => s.Props.Find(x => x.Ex == 305).St = 3);
		UpdateEquipSceneControl c = OpenTab2();
		UpdateStrPage page = c.strpanel.GetComponent<UpdateStrPage>();
		Player p = Player.GetInstance();
		c.equip3[2].SendMessage("CellClick");
		c.SendMessage("OnStrClick");
		Assert.Equal("0", page.bookamount.text);
		page.SendMessage("NormalStr");
		Assert.False(HttpRequest.connect);

		Server.Props.Remove(ServerItem(36));
		Server.Vcoin = 0;
		c.equip3[0].SendMessage("CellClick");
		c.SendMessage("OnStrClick");
		page.SendMessage("NormalStr");
		Answered();
		page.SendMessage("SuperStr");
		Answered();
		Assert.Equal(50000, p.Gold);
		Assert.Equal(1000, p.Vcoin);
		Assert.Equal(5, ITools.getPropByID(36).Amount);
		Assert.Equal(1, ITools.getPropByID(301).Level);
		Assert.Equal(1, ServerItem(301).Lv);
	}

	// The Equip scene puts the worn items in the wear slots, goes back without saving, then saves
	// the set (setequip.do with battleequips and equipgroup) and leaves for CardShow. A free item's
	// cell, dragged onto a slot to wear or swap, is the EquipCell prefab.
	[Fact]
	public void EquipSceneSavesTheSetAndLeaves()
	{
		Login(s => { WearAll(s); s.EquipGroup = 2; });
		UpdateEquipUI ui = OpenEquipScene();
		UpdateEquipWear weapon = ui.weaponWear.GetComponent<UpdateEquipWear>();
		Assert.Equal("prop301", Sprite(ui.weaponWear));
		Assert.Equal(301, weapon.equip.Pathid);
		Assert.Equal("prop303", Sprite(ui.clothWear));
		Assert.Equal("prop305", Sprite(ui.decorateWear));
		Assert.Equal("1", Text(ui.groupID));
		Assert.Equal("1000", Text(ui.goldLabel));
		Assert.Equal("50000", Text(ui.moneyLabel));

		ui.SendMessage("OnBack");
		Assert.False(HttpRequest.connect);
		Assert.Equal(GlobeScene.CardShow, GlobeScene.LoadName);
		Assert.Equal("Loading", Application.loadedLevelName);

		Application.loadedLevelName = null;
		ui.SendMessage("OnSaveSet");
		Scene.StepUntil(() => Application.loadedLevelName != null);
		Assert.Equal(GlobeScene.CardShow, GlobeScene.LoadName);
		Assert.Equal(1, Server.EquipGroup);
		EquipData d = EquipData.GetInstance();
		Assert.Equal(new long[] { ServerItem(301).Id, ServerItem(303).Id, ServerItem(305).Id },
			new long[] { d.EquipGroupWithID[0, 0], d.EquipGroupWithID[0, 1], d.EquipGroupWithID[0, 2] });
		Assert.Equal(305, d.EquipGroup[0, 2]);
	}

	// The common dialog part of a dialog prefab: its OK button (a UIButtonMessage) is returned.
	static GameObject CommonDialog(GameObject dialog, GameObject ok)
	{
		dialog.AddComponent<UpdateCommonDialog>().okButton = ok;
		ok.AddComponent<UIButtonMessage>();
		ok.AddComponent<UpdateCommonDialogButton>().dialog = dialog;
		return ok;
	}

	static void SetField(object o, string name, object value)
	{
		o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, value);
	}

	// A material's cell (the EquipCell(Smelt) prefab) as UpdateSmeltWindow.InitEquipList sets it.
	static GameObject SmeltCell(UpdateSmeltWindow smelt, EquipElement e)
	{
		GameObject go = Widget(smelt.dragObject, "EquipCell(Smelt)");
		go.AddComponent<DragPanelContents>();
		UpdateEquipCellSmelt cell = go.AddComponent<UpdateEquipCellSmelt>();
		cell.equip = Widget(go, "equip");
		cell.equip.GetComponent<UISprite>().spriteName = "prop" + CommonTools.GetPropResourceID(e.Pathid);
		cell.equipInfo = e;
		cell.panel = smelt.panel;
		cell.panelInfo = smelt.information;
		cell.equipSelect = smelt.equipSelect;
		return go;
	}

	// The SelectAttributeDialog prefab's script (with its common dialog, OK button and attribute
	// buttons), set up as UpdateSmeltWindow.ShowSelectAttributeDialog sets it for copper.
	static UpdateSelectAttributeDialog AttributeDialog(UpdateSmeltWindow smelt)
	{
		UpdateSelectAttributeDialog d = Put<UpdateSelectAttributeDialog>(null);
		CommonDialog(d.gameObject, d.okButton);
		for (int i = 0; i < 5; i++) {
			UpdateSelectAttributeElement a = d.equipAttributeArray[i].AddComponent<UpdateSelectAttributeElement>();
			a.dialog = d.gameObject;
			a.id = i + 1;
		}
		d.gameObject.SetActive(true);
		d.scene = smelt.scene;
		d.dialogPanel = smelt.dialogPanel;
		d.smeltWindow = smelt.gameObject;
		d.ui = smelt.ui;
		d.EquipToInfo = smelt.EquipInfo;
		d.EquipInfo = smelt.equipMateria.GetComponent<UpdateEquipSelectSmelt>().equipInfo;
		d.isGoldPay = false;
		d.EquipName = Sprite(smelt.equipMateria);
		Dialog.ShowCommonDialog(d.gameObject, smelt.scene, smelt.selectAttributeDialogPanel, d.gameObject, "OnSelectOKButton");
		return d;
	}

	// Smelt: the sword (attribute 1) picked, the smelt button saves the set and opens the smelt
	// window for it; without a material its smelt button stops unasked at the "choose a material"
	// dialog (a prefab). Materials are free items, but a free item's row cell is the EquipCell
	// prefab and the save redraws the rows before the window lists its materials, so the ornament
	// (attribute 2) is taken off here once the window is open. Its cell is dragged to the material
	// slot, the smelt button stops at the attribute dialog (both prefabs, set up as above);
	// attribute 2 picked, meltequip.do pays 2000 copper, takes the ornament, gives the sword 2.
	[Fact]
	public void SmeltFusesAMaterialIntoThePickedItem()
	{
		Login(s => {
			WearAll(s);
			s.Props.Find(x => x.Ex == 301).Element = "1,";
			s.Props.Find(x => x.Ex == 305).Element = "2,";
		});
		// The login reply's items carry no attributes (InitProp1 leaves Element empty).
		ITools.getPropByID(301).Element = "1,";
		ITools.getPropByID(305).Element = "2,";
		UpdateEquipUI ui = OpenEquipScene();
		Player p = Player.GetInstance();
		ui.weaponWear.SendMessage("OnClick");
		Assert.Equal("铁剑", Text(ui.equipName));
		ui.SendMessage("OnSmeltButton");
		Scene.StepUntil(() => ui.smeltWindow.activeSelf);
		UpdateSmeltWindow smelt = ui.smeltWindow.GetComponent<UpdateSmeltWindow>();
		Assert.Equal(301, smelt.EquipInfo.Pathid);
		Assert.Equal("prop301", Sprite(smelt.equipEnd));
		Assert.Equal("铁剑", Text(smelt.nameObj));
		Assert.Equal(0, smelt.dragObject.transform.childCount);
		smelt.SendMessage("OnMoneySmeltButton");
		Assert.False(HttpRequest.connect);

		ServerItem(305).St = 0;
		EquipElement ornament = EquipData.GetInstance().AllList.Find(e => e.Pathid == 305);
		ornament.states = string.Empty;
		GameObject cell = SmeltCell(smelt, ornament);
		Input.mousePosition = Vector3.zero;
		cell.SendMessage("OnPress", true);
		Input.mousePosition = new Vector3(0, 50, 0);
		cell.SendMessage("OnDrag", Vector2.zero);
		cell.SendMessage("OnDrag", Vector2.zero);
		smelt.equipMateria.SendMessage("OnDrop", cell);
		cell.SendMessage("OnPress", false);
		Assert.Equal("prop305", Sprite(smelt.equipMateria));
		smelt.SendMessage("OnMoneySmeltButton");
		UpdateSelectAttributeDialog d = AttributeDialog(smelt);
		d.equipAttributeArray[1].SendMessage("OnClick");
		Assert.Equal(2, d.currentSelectID);
		d.okButton.SendMessage("OnClick");
		Answered();
		Assert.Equal(50000 - 2000, p.Gold);
		Assert.Equal(p.Gold, Server.Gold);
		Assert.Equal("48000", Text(ui.moneyLabel));
		Assert.Null(ServerItem(305));
		Assert.Null(ITools.getPropByID(305));
		Assert.DoesNotContain(EquipData.GetInstance().AllList, e => e.Pathid == 305);
		Assert.Equal("1,2,", ServerItem(301).Element);
		Assert.Equal("1,2,", ITools.getPropByID(301).Element);
		Assert.Equal("u_label_203", Sprite(ui.equipType[1]));
	}

	// An item without attributes (as every item logs in) takes the material's attribute too.
	[Fact]
	public void SmeltGivesAnItemWithoutAttributesItsFirst()
	{
		Login(s => { WearAll(s); s.Props.Find(x => x.Ex == 305).Element = "2,"; });
		ITools.getPropByID(305).Element = "2,";
		UpdateEquipUI ui = OpenEquipScene();
		ui.weaponWear.SendMessage("OnClick");
		ui.SendMessage("OnSmeltButton");
		Scene.StepUntil(() => ui.smeltWindow.activeSelf);
		UpdateSmeltWindow smelt = ui.smeltWindow.GetComponent<UpdateSmeltWindow>();
		ServerItem(305).St = 0;
		UpdateEquipSelectSmelt materia = smelt.equipMateria.GetComponent<UpdateEquipSelectSmelt>();
		materia.equipInfo = EquipData.GetInstance().AllList.Find(e => e.Pathid == 305);
		materia.hasEquip = true;
		smelt.SendMessage("OnMoneySmeltButton");
		UpdateSelectAttributeDialog d = AttributeDialog(smelt);
		d.equipAttributeArray[1].SendMessage("OnClick");
		d.okButton.SendMessage("OnClick");
		Answered();
		Assert.Equal("2,", ServerItem(301).Element);
		Assert.Equal("2,", ITools.getPropByID(301).Element);
	}

	// Strengthen in the Equip scene: the sword picked, the set saved, the window offers the weapon
	// scrolls; scroll 1 with copper sends strengthenequip.do with type and pay, pays copper and the
	// scroll and raises the level; the "强化成功" dialog is a prefab.
	[Fact]
	public void EquipSceneStrengthensWithAScroll()
	{
		Login(WearAll);
		UpdateEquipUI ui = OpenEquipScene();
		Player p = Player.GetInstance();
		ui.weaponWear.SendMessage("OnClick");
		ui.SendMessage("OnStrenButton");
		Scene.StepUntil(() => ui.strenWindow.activeSelf);
		UpdateStrenWindow stren = ui.strenWindow.GetComponent<UpdateStrenWindow>();
		Assert.Equal("5", Text(stren.bLabels[0]));
		Assert.Equal("200", Text(stren.moneyLabel));
		stren.books[0].SendMessage("OnClick");
		Assert.Equal(1, stren.CurrentBook);
		stren.SendMessage("OnMoneyButton");
		Scene.StepUntil(() => p.Gold != 50000);
		Assert.Equal(50000 - 200, p.Gold);
		Assert.Equal(p.Gold, Server.Gold);
		Assert.Equal("4", Text(stren.bLabels[0]));
		Assert.Equal(4, ITools.getPropByID(36).Amount);
		Assert.Equal(4, ServerItem(36).Am);
		Assert.Equal(2, ITools.getPropByID(301).Level);
		Assert.Equal(2, ServerItem(301).Lv);
		Assert.Equal("铁剑 +1", Text(ui.equipName));
		Assert.Equal("300", Text(stren.moneyLabel));
	}

	// The strengthen window asks for a scroll first; code 8 (at the maximum) charges nothing; with
	// vcoin it pays the premium price and needs no scroll.
	[Fact]
	public void EquipSceneStrengthenChecksAndMaximum()
	{
		Login(s => { WearAll(s); s.Props.Find(x => x.Ex == 301).Lv = 59; });
		UpdateEquipUI ui = OpenEquipScene();
		Player p = Player.GetInstance();
		UpdateStrenWindow stren = ui.strenWindow.GetComponent<UpdateStrenWindow>();
		ui.weaponWear.SendMessage("OnClick");
		ui.SendMessage("OnStrenButton");
		Scene.StepUntil(() => ui.strenWindow.activeSelf);
		stren.SendMessage("OnMoneyButton");
		Assert.False(HttpRequest.connect);
		stren.books[0].SendMessage("OnClick");
		stren.SendMessage("OnMoneyButton");
		Answered();
		Assert.Equal(50000, p.Gold);
		Assert.Equal("5", Text(stren.bLabels[0]));
		Assert.Equal(59, ITools.getPropByID(301).Level);

		ui.SendMessage("HideStrenWindow");
		ui.clothWear.SendMessage("OnClick");
		ui.SendMessage("OnStrenButton");
		Scene.StepUntil(() => ui.strenWindow.activeSelf);
		Assert.Equal("14", Text(stren.goldLabel));
		stren.SendMessage("OnGoldButton");
		Scene.StepUntil(() => p.Vcoin != 1000);
		Assert.Equal(1000 - 14, p.Vcoin);
		Assert.Equal(p.Vcoin, Server.Vcoin);
		Assert.Equal(2, ServerItem(303).Lv);
	}

	// Re-roll: the sword picked, the set saved, the window opens; attribute 1 re-rolled for 20
	// vcoin (no stone in the package): changeequipelement.do answers the new list, which the
	// sword, its prop and the element icons take.
	[Fact]
	public void ResetRerollsAnAttributeForVcoin()
	{
		Login(s => { WearAll(s); s.Props.RemoveAll(x => x.Ex == 104); });
		UpdateEquipUI ui = OpenEquipScene();
		Player p = Player.GetInstance();
		ui.weaponWear.SendMessage("OnClick");
		ui.SendMessage("OnResetButton");
		Scene.StepUntil(() => ui.resetWindow.activeSelf);
		UpdateResetWindow reset = ui.resetWindow.GetComponent<UpdateResetWindow>();
		Assert.True(reset.moneyResetLayer.activeSelf);
		reset.SendMessage("OnAttribute1");
		Assert.Equal(1, reset.currentAttribute);
		reset.SendMessage("OnResetButton");
		Scene.StepUntil(() => p.Vcoin != 1000);
		Assert.Equal(980, p.Vcoin);
		Assert.Equal(980, Server.Vcoin);
		string element = ServerItem(301).Element;
		Assert.Single(CommonTools.String2IArray(element));
		Assert.Equal(element, ITools.getPropByID(301).Element);
		Assert.Equal(element, ui.weaponWear.GetComponent<UpdateEquipWear>().equip.Element);
		int k = CommonTools.String2IArray(element)[0];
		Assert.Equal("u_label_20" + (2 * k - 1), Sprite(ui.equipType[k - 1]));
		Assert.Equal("+2", Text(ui.addNumbers[k - 1].GetComponent<UpdateEquipAddCardNumber>().atkNumber));
		Assert.Equal(-1, reset.currentAttribute);
	}

	// The re-roll asks for an attribute first; with a stone in the package it pays the stone
	// (prop 104), taken from the package too, and no vcoin. With both stones used, the window
	// opened again offers the vcoin re-roll.
	[Fact]
	public void ResetChecksAndPaysWithTheStone()
	{
		Login(WearAll);
		UpdateEquipUI ui = OpenEquipScene();
		ui.weaponWear.SendMessage("OnClick");
		ui.SendMessage("OnResetButton");
		Scene.StepUntil(() => ui.resetWindow.activeSelf);
		UpdateResetWindow reset = ui.resetWindow.GetComponent<UpdateResetWindow>();
		Assert.True(reset.propResetLayer.activeSelf);
		reset.SendMessage("OnResetButton");
		Assert.False(HttpRequest.connect);
		reset.SendMessage("OnAttribute2");
		reset.SendMessage("OnResetButton");
		Answered();
		Assert.Equal(1, ServerItem(104).Am);
		Assert.Equal(1000, Server.Vcoin);
		Assert.Equal(1000, Player.GetInstance().Vcoin);
		Assert.Equal(1, ITools.getPropByID(104).Amount);
		Assert.NotEqual("", ITools.getPropByID(301).Element);
		reset.SendMessage("OnAttribute" + CommonTools.String2IArray(ITools.getPropByID(301).Element)[0]);
		reset.SendMessage("OnResetButton");
		Answered();
		Assert.Equal(0, Package.GetInstance().GetProp4excelId(104));
		ui.SendMessage("HideResetWindow");
		ui.SendMessage("OnResetButton");
		Scene.StepUntil(() => ui.resetWindow.activeSelf);
		Assert.True(reset.moneyResetLayer.activeSelf && !reset.propResetLayer.activeSelf);
	}

	// The group window (the WeaponWindow prefab, set up as UpdateEquipUI.ShowWeaponWindow sets
	// it) shows the worn items in group 1; the locked group 3 opens the unlock offer (the OpenTag
	// prefab, set up as ShowOpenTag sets it), whose OK sends unlockequipgroup.do: 5 vcoin paid,
	// group 3 opened and picked. The window's OK sends changeequipgroup.do for it; the redrawn rows
	// then stop at the EquipCell prefab (every item is free in group 3).
	[Fact]
	public void GroupWindowUnlocksAndSwitchesAGroup()
	{
		Login(WearAll);
		UpdateEquipUI ui = OpenEquipScene();
		Player p = Player.GetInstance();
		ui.SendMessage("ShowWeaponWindow");
		UpdateWeaponWindow w = Put<UpdateWeaponWindow>(null);
		foreach (GameObject b in w.gButtons) b.AddComponent<UIImageButton>();
		GameObject ok = CommonDialog(w.gameObject, Widget(w.gameObject, "ok"));
		w.gameObject.SetActive(true);
		SetField(ui, "weaponWindow", w.gameObject);
		w.panelUi = ui.gameObject;
		w.OpPage = 2;
		w.OriGroup = ui.CurrentGroupID;
		Dialog.ShowCommonDialog(w.gameObject, ui.scene, ui.weaponWindowPanel, ui.gameObject, "OnWeaponWindowOK");
		Assert.Equal("u_button_2", Sprite(w.gButtons[0]));
		Assert.Equal("u_icon_4", Sprite(w.gButtons[2]));
		Assert.Equal(new[] { "prop301", "prop303", "prop305" }, Array.ConvertAll(w.weapons, Sprite));

		w.SendMessage("OnGroup3");
		ExtendInfoTag tag = Put<ExtendInfoTag>(null);
		GameObject sure = CommonDialog(tag.gameObject, Widget(tag.gameObject, "ok"));
		tag.gameObject.SetActive(true);
		SetField(ui, "openwindow", tag.gameObject);
		Dialog.ShowCommonDialog(tag.gameObject, ui.Panel_all, ui.dialogPanel, ui.gameObject, "OnOpenSure");
		SetField(ui, "costnow", 5);
		tag.InitMoney(5, "开启额外一个装备组");
		sure.SendMessage("OnClick");
		Answered();
		Assert.Equal(995, p.Vcoin);
		Assert.Equal(995, Server.Vcoin);
		Assert.Equal(3, Server.EquipGroups);
		Assert.Equal(3, EquipData.GetInstance().UnlockedAmount);
		Assert.Equal(3, w.CurrentGroup);
		Assert.Equal("u_button_6", Sprite(w.gButtons[2]));

		ok.SendMessage("OnClick");
		Answered();
		Assert.Equal(3, Server.EquipGroup);
		Assert.Equal(3, EquipData.GetInstance().CurrentGroupID);
		Assert.Equal("3", Text(ui.groupID));
	}
}
