using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The CardConfig2.0 scene's tabs 3 and 4: a card's detail and the work on it (strengthen, fuse,
/// evolve, cultivate, skills, unseal, scrolls), against the server stand-in.
/// </summary>
public class CardWorkTests
{
	// The scene as the editor links it: each script on its GameObject, the fields a script reads
	// set to the scene's objects, every other GameObject field given a plain widget.
	class Config
	{
		public UpdateConfigSceneControl main;
		public CardDataShow show, box;
		public CardAttribute qh;
		public CardFuse rh;
		public CardEvolution jh;
		public CardFoster py;
		public CardSkill skill;
		public SkillIcon[] icons = new SkillIcon[4];
		public CardSeal jf;
	}

	// Signs in test/123456 through login.do as the server select screen does, then builds the
	// scene with the tab Define.tabID opens.
	static Config Open(int tab, System.Action<GameServer.Player> account = null)
	{
		Scene.Login(account);
		Define.tabID = tab;

		Config s = new Config();
		GameObject root = new GameObject("CardConfig");
		root.SetActive(false);
		s.main = root.AddComponent<UpdateConfigSceneControl>();
		GameObject detail = Child(root, "detailscene");
		s.show = Add<CardDataShow>(detail, "togeter_main");
		s.box = Add<CardDataShow>(detail, "CardWithInfo");
		s.box.gameObject.AddComponent<UpdateCardWithInfo>();
		GameObject effect = Add<effectfont>(detail, "effectfont").gameObject;
		s.qh = Add<CardAttribute>(Child(detail, "qh_main"), "qh_logic");
		s.rh = Add<CardFuse>(Child(detail, "rh_main"), "rh_logic");
		s.jh = Add<CardEvolution>(Child(detail, "jh_main"), "jh_logic");
		s.py = Add<CardFoster>(Child(detail, "py_main"), "py_logic");
		s.skill = Add<CardSkill>(Child(detail, "jn_main"), "jn_logic");
		s.jf = Add<CardSeal>(Child(root, "unlockscene"), "jf_logic");

		s.main.detailscene = detail;
		s.main.detailcontrol = s.show.gameObject;
		s.main.unlockscene = s.jf.transform.parent.gameObject;
		s.main.unlocklogic = s.jf.gameObject;
		GameObject cards = List(detail);
		foreach (CardDataShow c in new[] { s.show, s.box }) {
			c.cd_main = detail;
			c.togeter_main = s.show.gameObject;
			c.CardWithInfo = s.box.gameObject;
			c.ScrollView = cards;
			c.geteffect = effect;
		}
		s.show.qh_main = s.qh.transform.parent.gameObject;
		s.show.qh_logic = s.qh.gameObject;
		s.show.rh_main = s.rh.transform.parent.gameObject;
		s.show.rh_logic = s.rh.gameObject;
		s.show.jh_main = s.jh.transform.parent.gameObject;
		s.show.jh_logic = s.jh.gameObject;
		s.show.py_main = s.py.transform.parent.gameObject;
		s.show.py_logic = s.py.gameObject;
		for (int i = 0; i < 4; i++) {
			s.icons[i] = Add<SkillIcon>(detail, "skill" + (i + 1));
			s.icons[i].select = i + 3;
			s.icons[i].cardskill = s.skill.transform.parent.gameObject;
			s.icons[i].cd_main = detail;
			s.icons[i].carddataupdate = s.show.gameObject;
			s.icons[i].ScrollView = s.show.ScrollView;
		}
		s.show.skill1 = s.icons[0].gameObject;
		s.show.skill2 = s.icons[1].gameObject;
		s.show.skill3 = s.icons[2].gameObject;
		s.show.skill4 = s.icons[3].gameObject;

		s.qh.qh_main = s.show.qh_main;
		s.qh.qh_logic = s.qh.gameObject;
		s.qh.fathermain = detail;
		s.qh.smallcard = Small(s.qh.gameObject);
		for (int i = 1; i <= 4; i++) {
			CardAttribute stone = Add<CardAttribute>(s.qh.gameObject, "qhjzshow" + i);
			stone.selectindex = i - 1;
			stone.gameObject.AddComponent<UISprite>();
			stone.qh_logic = s.qh.gameObject;
			typeof(CardAttribute).GetField("qhjzshow" + i).SetValue(s.qh, stone.gameObject);
		}
		s.rh.cf_main = s.show.rh_main;
		s.rh.togter_main = s.show.rh_main;
		s.rh.fathermain = detail;
		s.rh.fuse1 = Small(s.rh.gameObject);
		s.rh.fuse2 = Small(s.rh.gameObject);
		s.rh.fuse2.AddComponent<CardFuse>();
		s.rh.smallcardback = Add<CardFuse>(s.rh.gameObject, "smallcardback").gameObject;
		s.rh.ScrollView = List(s.show.rh_main);
		s.jh.cf_main = s.show.jh_main;
		s.jh.fathermain = detail;
		s.jh.fuse1 = Small(s.jh.gameObject);
		s.jh.fuse2 = Small(s.jh.gameObject);
		s.py.py_main = s.show.py_main;
		s.py.fathermain = detail;
		s.py.smallcard = Small(s.py.gameObject);
		s.py.ScrollView = List(s.show.py_main);
		s.skill.jn_main = s.skill.transform.parent.gameObject;
		s.skill.ScrollView = s.show.ScrollView;
		s.jf.jf_main = s.main.unlockscene;
		s.jf.jf_logic = s.jf.gameObject;
		s.jf.ScrollView = List(s.main.unlockscene);
		Cardget get = Add<Cardget>(s.jf.gameObject, "cardget");
		get.CardWithInfo = Add<UpdateCardWithInfo>(get.gameObject, "CardWithInfo").gameObject;
		s.jf.cardget = get.gameObject;
		foreach (MonoBehaviour m in new MonoBehaviour[] { s.qh, s.rh, s.jh, s.py, s.skill, s.jf }) {
			FieldInfo data = m.GetType().GetField("carddataupdate");
			if (data != null) data.SetValue(m, s.show.gameObject);
			m.GetType().GetField("effectfont").SetValue(m, effect);
		}
		foreach (MonoBehaviour m in root.GetComponentsInChildren<MonoBehaviour>(true)) {
			if (m.GetType().Assembly == typeof(Card).Assembly) Fill(m);
		}
		Share(s.qh);
		Share(s.rh);
		foreach (GameObject panel in new[] { s.show.qh_main, s.show.rh_main, s.show.jh_main, s.show.py_main, s.skill.jn_main }) {
			panel.SetActive(false);
		}
		root.SetActive(true);
		Engine.Step();
		return s;
	}

	// The stone icons and the fuse screen's card boxes carry their own copy of the screen's script,
	// linked to the same objects.
	static void Share<T>(T main) where T : MonoBehaviour
	{
		foreach (T copy in main.GetComponentsInChildren<T>(true).Skip(1)) {
			foreach (FieldInfo f in typeof(T).GetFields()) {
				if (f.FieldType == typeof(GameObject)) f.SetValue(copy, f.GetValue(main));
			}
		}
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.AddComponent<BoxCollider>();
		return go;
	}

	static T Add<T>(GameObject parent, string name) where T : MonoBehaviour, new()
	{
		return Child(parent, name).AddComponent<T>();
	}

	// Every GameObject field left empty gets a widget child: label, sprite, checkbox, slider.
	static void Fill(MonoBehaviour m)
	{
		foreach (FieldInfo f in m.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			if (f.FieldType != typeof(GameObject) || f.GetValue(m) != null) continue;
			GameObject w = Child(m.gameObject, f.Name);
			w.AddComponent<UILabel>();
			w.AddComponent<UISprite>();
			w.AddComponent<UICheckbox>();
			w.AddComponent<UISlider>();
			f.SetValue(m, w);
		}
	}

	// The card that a node of the card list hands on when clicked.
	static Card Pick(Config s, int id4excel)
	{
		Card card = Player.GetInstance().cards.First(c => c.Id4excel == id4excel);
		s.show.init_card(card);
		return card;
	}

	static GameObject Small(GameObject parent)
	{
		return Add<SmallCard>(parent, "smallcard").gameObject;
	}

	// A card or prop list: its root, the draggable panel and the grid with CardScrollView and
	// CenterLocked; the confirm button sends its message to whoever opens the list.
	static GameObject List(GameObject parent)
	{
		GameObject root = Child(parent, "ScrollView");
		root.SetActive(false);
		GameObject panel = Child(root, "panel");
		panel.AddComponent<UIPanel>().clipRange = new Vector4(0, 0, 800, 200);
		panel.AddComponent<UIDraggablePanel>();
		GameObject grid = Child(panel, "grid");
		grid.AddComponent<UIGrid>().cellWidth = 160;
		CardScrollView list = grid.AddComponent<CardScrollView>();
		CenterLocked locked = grid.AddComponent<CenterLocked>();
		locked.panel = panel;
		locked.leftButton = Child(root, "left");
		locked.rightButton = Child(root, "right");
		list.panelobject = panel;
		list.ScrollView_main = root;
		list.ListNode = grid;
		list.button = Child(root, "button");
		list.button.AddComponent<UIButtonMessage>();
		return root;
	}

	static CardScrollView ListOf(GameObject scrollView)
	{
		return scrollView.GetComponentsInChildren<CardScrollView>(true)[0];
	}

	// A node of a prop list as the list's code sets it up after Instantiate (its prefab is not
	// written): the node's script under the grid, its widgets, and the node in the list's cards.
	static T Node<T>(CardScrollView list, System.Action<T> set) where T : MonoBehaviour, new()
	{
		T node = Add<T>(list.gameObject, "node" + (list.cards.Count + 1));
		set(node);
		Fill(node);
		list.cards.Add(node.gameObject);
		return node;
	}

	// The scroll window as the BookComposeWindow prefab would hold it, set up as
	// CardAttribute.BookCompose sets it after Instantiate (which stops there on the stand-ins).
	static UpdateBookComposeWindow Window(Config s)
	{
		GameObject go = new GameObject("BookComposeWindow");
		go.SetActive(false);
		go.transform.parent = s.qh.mydialog.transform;
		UpdateBookComposeWindow w = go.AddComponent<UpdateBookComposeWindow>();
		for (int i = 0; i < 4; i++) {
			UpdateBookComposeBook b = Add<UpdateBookComposeBook>(go, "book" + (i + 1));
			b.id = i + 1;
			b.window = w;
			b.gameObject.AddComponent<UISprite>();
			w.books[i] = b.gameObject;
			w.frames[i] = Child(go, "frame");
			w.labels[i] = Child(go, "label");
			w.labels[i].AddComponent<UILabel>();
		}
		for (int i = 0; i < 3; i++) {
			UpdateBookComposeButton k = Add<UpdateBookComposeButton>(go, "kind" + (i + 1));
			k.id = i + 1;
			k.window = w;
			k.gameObject.AddComponent<UISprite>();
			w.buttons[i] = k.gameObject;
			w.noteLabels[i] = Child(go, "note");
			w.noteLabels[i].AddComponent<UILabel>();
			w.noteButtons[i] = Child(go, "noteButton");
		}
		Fill(w);
		go.SetActive(true);
		w.InitWindow(s.qh.qhtype == 0 ? 3 : s.qh.qhtype);
		w.scene = s.qh.mydialog;
		w.MainFurnace = s.qh.gameObject;
		w.target = s.main.gameObject;
		w.effectfont = s.qh.effectfont;
		return w;
	}

	// Frames for a request's reply to be read (the stand-in's WWW answers at once).
	static void Frames(int n)
	{
		for (int i = 0; i < n; i++) Engine.Step();
	}

	static string Text(GameObject label)
	{
		return label.GetComponent<UILabel>().text;
	}

	static GameServer.Player Server()
	{
		return GameServer.World.ByAccount("test");
	}

	// 1. The detail tab opens empty; pressing the card box opens the card list, which stops at the
	// CardWithInfo prefab of its nodes; with every star filtered out it builds empty and pages
	// nothing. A node's click (the CardScrollView initListlist adds to it) shows its card.
	[Fact]
	public void DetailShowsTheCardPickedFromTheList()
	{
		Config s = Open(4);
		Assert.True(s.main.detailscene.activeSelf);
		Assert.False(s.main.unlockscene.activeSelf);
		Assert.Equal("cdcfg_ui_detailbut_02", s.main.detailbut.GetComponent<UISprite>().spriteName);
		Assert.Equal("50000", Text(s.main.gold));
		Assert.Equal(0, s.show.cardshow.Id);

		s.box.gameObject.SendMessage("OnPress", true);
		CardScrollView list = ListOf(s.show.ScrollView);
		Assert.True(s.show.ScrollView.activeSelf);
		Assert.Empty(list.cards);
		for (int star = 1; star <= 3; star++) list.gameObject.SendMessage("select" + star);
		Assert.Equal(new[] { false, false, false, true, true, true }, list.StarType);
		Assert.Empty(list.cards);
		Assert.Equal(1, list.GetComponent<CenterLocked>().cellAmount);
		Assert.False(list.GetComponent<CenterLocked>().leftButton.activeSelf);

		Card card = Player.GetInstance().cards.First(c => c.Id4excel == 7);
		GameObject node = Child(list.gameObject, "node1");
		CardScrollView pick = node.AddComponent<CardScrollView>();
		pick.card = card;
		pick.togter_main = list.togter_main;
		pick.fathermain = list.fathermain;
		pick.All_main = list.All_main;
		pick.ScrollView_main = list.ScrollView_main;
		node.SendMessage("OnClick");
		Assert.False(s.show.ScrollView.activeSelf);
		Assert.Same(card, s.show.cardshow);
		Assert.Equal("碧水妖", Text(s.show.name));
		Assert.Equal("21", Text(s.show.lv));
		Assert.Equal("" + card.Attack, Text(s.show.att));
		Assert.True(s.show.star3.activeSelf && !s.show.star4.activeSelf);
		Assert.True(s.show.geteffect.activeSelf);
	}

	// 2. The attack group, its first stone: the card gains the stone's bonus on attack only, one
	// potential point and the stone are used; the screen stops at the effect's prefab.
	[Fact]
	public void StrengthenRaisesOneStatWithAStone()
	{
		Config s = Open(4);
		Card card = Pick(s, 1);
		s.show.gameObject.SendMessage("openQH0");
		Assert.True(s.show.qh_main.activeSelf);
		Assert.Equal("" + card.Allsavvyremain, Text(s.qh.wx));
		s.qh.gameObject.SendMessage("qh_select3", true);
		s.qh.qhjzshow1.SendMessage("OnPress", true);
		Assert.Equal(1, s.qh.qhtype);
		Assert.Equal("5", Text(s.qh.prop1num));
		Assert.Equal("" + (card.Attack + 10), Text(s.qh.toatt));

		int att = card.Attack, hp = card.Health, def = card.Defense, savvy = card.Allsavvyremain;
		s.qh.gameObject.SendMessage("qhsendserver");
		Scene.StepUntil(() => card.Attack != att);
		Assert.Equal(att + 10, card.Attack);
		Assert.Equal(hp, card.Health);
		Assert.Equal(def, card.Defense);
		Assert.Equal(savvy - 1, card.Allsavvyremain);
		Assert.Equal(4, Package.GetInstance().GetProp4excelId(36));
		Assert.Equal(att + 10, Server().CardById(card.Id).Att);
		Assert.Equal(4, Server().Count(36));
	}

	// 3. The premium way (VIP 5): the picker stops at its node prefab, the card it hands on is
	// previewed with all its exp; the server merges and 50 vcoin are paid; the client's cards wait
	// for the effect, whose prefab is not written.
	[Fact]
	public void FuseFeedsACardToAnotherForVcoin()
	{
		Config s = Open(4, p => p.Vip = 5);
		Card kept = Pick(s, 7);
		Card fed = Player.GetInstance().cards.First(c => c.Id4excel == 4);
		s.show.gameObject.SendMessage("openRH");
		Engine.Step();
		Assert.True(s.show.rh_main.activeSelf);
		s.rh.smallcardback.SendMessage("OnPress", true);
		Assert.True(s.rh.ScrollView.activeSelf);
		Assert.Empty(ListOf(s.rh.ScrollView).cards);
		s.rh.init_card2(fed);
		s.rh.gameObject.SendMessage("select2");
		Assert.Equal(Strings.CardManager_Fuse5 + fed.Exp + Strings.CardManager_Fuse4, Text(s.rh.font3));
		Assert.Equal("26", Text(s.rh.lv2));

		s.rh.gameObject.SendMessage("Fuse");
		Scene.StepUntil(() => Player.GetInstance().Vcoin != 1000);
		Assert.Equal(950, Player.GetInstance().Vcoin);
		Assert.Equal("950", Text(s.main.vcoin));
		Assert.Equal(950, Server().Vcoin);
		Assert.Null(Server().CardById(fed.Id));
		Assert.Equal(26, Server().CardById(kept.Id).Lv);
		Assert.Contains(fed, Player.GetInstance().cards);
	}

	// 4. A card at its evolution level: the preview comes from viewevocard.do; with the item the
	// server evolves it and takes the item; without it (code 5) the confirm dialog's prefab stops
	// the screen, and the price way it calls pays in copper. The client's card changes after the
	// effect, whose prefab is not written.
	[Fact]
	public void EvolveWithTheItemOrThePrice()
	{
		Config s = Open(4);
		Card card = Pick(s, 1);
		s.show.gameObject.SendMessage("openJH");
		Scene.StepUntil(() => s.jh.cardshow2 != null && s.jh.cardshow2.Name != null);
		Assert.Equal("青锋剑侠", s.jh.cardshow2.Name);
		Assert.Equal("" + 12 * (12 + 9), Text(s.jh.att2));
		Assert.Equal(Strings.CardManager_Evolution7 + "1/1" + Strings.CardManager_Evolution8, Text(s.jh.font4));
		s.jh.gameObject.SendMessage("jhsendserver");
		Frames(5);
		Assert.Equal(0, Server().Count(55));
		Assert.Equal(2, Server().CardById(card.Id).Ex);
		Assert.Equal(1, Package.GetInstance().GetProp4excelId(55));
		Assert.Same(card, ITools.getCardByID(card.Id));

		Card other = Pick(s, 4);
		s.show.gameObject.SendMessage("openJH");
		Scene.StepUntil(() => s.jh.cardshow2.Id4excel == 5);
		s.jh.gameObject.SendMessage("jhsendserver");
		Frames(5);
		Assert.Equal(4, Server().CardById(other.Id).Ex);
		s.jh.gameObject.SendMessage("moneyEvolution");
		Frames(5);
		Assert.Equal(5, Server().CardById(other.Id).Ex);
		Assert.Equal(50000 - 20000, Server().Gold);
		Assert.Equal(50000, Player.GetInstance().Gold);
	}

	// 5. A trained card (30 attack, 3 potential points used): culturing with item 102 raises its
	// aptitude, the bar lands on the new value and stops at the effect's prefab; the reset, which
	// the confirm dialog calls, gives the points back for 20 vcoin and stops at the notice's
	// prefab. The seal list stops at its node prefab; with seal 401's node selected (120 copper),
	// its confirm sends the seal: 10 exp (no new level, whose effect has a prefab), paid and used.
	[Fact]
	public void CultivateRaisesAptitudeAndResetCosts()
	{
		Config s = Open(4, p => { p.Cards[0].PlusAtt = 30; p.Cards[0].Savh5 = 7; });
		Card card = Pick(s, 1);
		int att = card.Attack;
		s.show.gameObject.SendMessage("openPY");
		Engine.Step();
		Assert.Equal("20", Text(s.py.money));
		Assert.Equal("7/10", Text(s.py.ql));
		Assert.Equal(Strings.CardManager_Foster1, Text(s.py.itemnum));
		s.py.gameObject.SendMessage("bornsavvy");
		Scene.StepUntil(() => !s.py.huangsetiao.activeSelf);
		Assert.Equal(11, card.Inbornsavvy);
		Assert.Equal(8, card.Allsavvyremain);
		Assert.Equal(2, Package.GetInstance().GetProp4excelId(102));
		Assert.Equal(11f / 40 * 276 - 138, s.py.huangsetiao.transform.localPosition.x, 3);
		Assert.Equal(2, Server().Count(102));

		s.py.gameObject.SendMessage("updateChongZhi");
		Frames(3);
		Assert.Equal(att - 30, card.Attack);
		Assert.Equal(11, card.Allsavvyremain);
		Assert.Equal("11/11", Text(s.py.ql));
		Assert.Equal(980, Player.GetInstance().Vcoin);
		Assert.Equal(980, Server().Vcoin);

		s.py.gameObject.SendMessage("htFoster");
		Assert.True(s.py.ScrollView.activeSelf);
		CardScrollView seals = ListOf(s.py.ScrollView);
		Assert.Empty(seals.cards);
		PropSeal seal = Node<PropSeal>(seals, n => { n.prop = Package.GetInstance().GetProp(401); n.scrollview = seals.gameObject; n.gameObject.tag = "card"; });
		seal.gameObject.SendMessage("OnClick");
		Assert.Equal("120", Text(seals.moneylab));
		s.py.gameObject.SendMessage("htfoster");
		Frames(3);
		Assert.Equal(10, card.Extrasavvyexp);
		Assert.Equal("10/30", Text(s.py.jindunum));
		Assert.Equal(49880, Player.GetInstance().Gold);
		Assert.Null(Package.GetInstance().GetProp(401));
		Assert.Equal(49880, Server().Gold);
		Assert.False(s.py.ScrollView.activeSelf);
	}

	// 6. Slot 3 holds 金刚击 Lv1: its icon opens the skill panel up to the panel's skillIcon
	// prefab; a level up uses book 48; without book 49 the confirm dialog's prefab stops it and
	// the paid way it calls costs 20 vcoin on the server (the client charges after the prefab).
	// Learning (from the panel for slot 3, or an empty slot's icon) opens the book list with 天雷's
	// book (金刚击's is the slot's own line), which stops at its node prefab. With that node
	// selected, the slot's confirm learns 天雷 into slot 4; the client takes the book after the
	// notice's prefab, so only the server has used it.
	[Fact]
	public void SkillsLevelUpAndTheBookListOpens()
	{
		Config s = Open(4, p => { p.Cards[0].Sk[2] = 111; p.Give(203, 1); });
		Card card = Pick(s, 1);
		Assert.Equal("金刚击", Text(s.icons[0].name));
		Assert.Equal("Lv1", Text(s.icons[0].level));
		s.icons[0].gameObject.SendMessage("OnClick");
		Assert.True(s.skill.jn_main.activeSelf);
		Assert.Same(card.skills[2], s.skill.showskill);

		s.skill.gameObject.SendMessage("skilllvup");
		Frames(3);
		Assert.Equal(112, card.skills[2].Id);
		Assert.Equal(2, card.skills[2].Level);
		Assert.Equal(1, Package.GetInstance().GetProp4excelId(48));
		Assert.Equal(1, Server().Count(48));
		s.skill.gameObject.SendMessage("skilllvup");
		Frames(3);
		Assert.Equal(112, Server().CardById(card.Id).Sk[2]);
		s.skill.gameObject.SendMessage("moneyskilllvup");
		Frames(3);
		Assert.Equal(113, card.skills[2].Id);
		Assert.Equal(980, Server().Vcoin);
		Assert.Equal(1000, Player.GetInstance().Vcoin);

		s.skill.gameObject.SendMessage("learnnewskill");
		Assert.True(s.show.ScrollView.activeSelf);
		Assert.Equal(3, ListOf(s.show.ScrollView).select);
		s.show.ScrollView.SetActive(false);
		s.icons[1].gameObject.SendMessage("OnClick");
		Assert.True(s.show.ScrollView.activeSelf);
		Assert.Equal(11, ListOf(s.show.ScrollView).type);
		Assert.Equal(4, ListOf(s.show.ScrollView).select);
		CardScrollView books = ListOf(s.show.ScrollView);
		Assert.Empty(books.cards);
		PropSkill book = Node<PropSkill>(books, n => { n.cards = books.cards; n.prop = Package.GetInstance().GetProp(203); });
		book.gameObject.SendMessage("OnClick");
		s.icons[1].gameObject.SendMessage("skillleaning");
		Frames(3);
		Assert.Equal(121, card.skills[3].Id);
		Assert.Equal("天雷", card.skills[3].Name);
		Assert.Equal(121, Server().CardById(card.Id).Sk[3]);
		Assert.Equal(0, Server().Count(203));
		Assert.Equal(1, Package.GetInstance().GetProp4excelId(203));
	}

	// 7. Tab 3 with fragment 403 (a 3-star card, two unseals): a swipe turns to slot 2, the left
	// button back to 1; the fragment list stops at its node prefab and the fragment a node hands
	// on goes into the slot; a day's unseal stops at the slot's effect prefab (a second one the
	// same day is refused), the quick unseal pays 50 vcoin, and the card is received.
	[Fact]
	public void UnsealAFragmentIntoItsCard()
	{
		Config s = Open(3, p => p.Give(403, 1));
		Assert.True(s.main.unlockscene.activeSelf);
		Assert.False(s.main.detailscene.activeSelf);
		TuoDong drag = Add<TuoDong>(s.main.unlockscene, "drag");
		drag.mains = s.jf.gameObject;
		drag.mainLogic = s.jf.gameObject;
		Input.mousePosition = new Vector3(600, 300, 0);
		Input.mouseDown.Add(0);
		Input.mouseButtons.Add(0);
		Engine.Step();
		Input.mouseDown.Clear();
		Input.mousePosition = new Vector3(200, 300, 0);
		Engine.Step();
		Input.mouseButtons.Clear();
		Input.mouseUp.Add(0);
		Engine.Step();
		Input.mouseUp.Clear();
		Assert.True(s.jf.dian2.activeSelf && !s.jf.dian1.activeSelf);
		s.jf.gameObject.SendMessage("buttonlift");
		Assert.True(s.jf.dian1.activeSelf);

		s.jf.gameObject.SendMessage("jfselectprop");
		Assert.True(s.jf.ScrollView.activeSelf);
		Assert.Empty(ListOf(s.jf.ScrollView).cards);
		Prop fragment = Package.GetInstance().GetProp(403);
		s.jf.selectprops(fragment);
		Frames(3);
		Assert.Equal(1, fragment.Unl);
		Assert.Equal(2, fragment.Le5lo);
		Assert.Equal("封印卡牌碧水妖", Text(s.jf.name));
		Assert.Equal("0/ 2", Text(s.jf.jd));

		s.jf.gameObject.SendMessage("seal");
		Frames(3);
		Assert.Equal(1, Server().PropById(fragment.Id).Le5lo);
		s.jf.gameObject.SendMessage("seal");
		Frames(3);
		Assert.Equal(1, Server().PropById(fragment.Id).Le5lo);
		s.jf.gameObject.SendMessage("quickSeals");
		Frames(3);
		Assert.Equal(950, Player.GetInstance().Vcoin);
		Assert.Equal(950, Server().Vcoin);
		Assert.Equal(0, fragment.Le5lo);
		Assert.True(s.jf.button4.activeSelf && !s.jf.button1.activeSelf);

		s.jf.gameObject.SendMessage("getSeal");
		Frames(3);
		Assert.Equal(2, Player.GetInstance().cards.Count(c => c.Id4excel == 7));
		Assert.Null(Package.GetInstance().GetProp(403));
		Assert.True(s.jf.cardget.activeSelf);
		Assert.Equal("c_name_7", s.jf.cardget.GetComponent<Cardget>().CardWithInfo.GetComponent<UpdateCardWithInfo>().name.GetComponent<UISprite>().spriteName);
		Assert.Equal(string.Empty, Text(s.jf.name));
		s.jf.cardget.SendMessage("OnClick");
		Assert.False(s.jf.cardget.activeSelf);
	}

	// 8. From the strengthen screen the window's prefab stops BookCompose; the window as set up
	// then opens on the health scrolls. Attack: five of the first make one of the second for
	// 1000 copper; defence: the same for 10 vcoin; the second defence scroll turns into the
	// second health scroll for 1000 copper. The client pays after the effect's or the notice's
	// prefab, so only the server has charged.
	[Fact]
	public void ScrollsComposeForCopperOrVcoinAndConvert()
	{
		Config s = Open(4, p => p.Give(40, 5));
		Pick(s, 1);
		s.show.gameObject.SendMessage("openQH0");
		s.qh.gameObject.SendMessage("BookCompose");
		UpdateBookComposeWindow w = Window(s);
		Assert.Equal("3", Text(w.labels[0]));
		w.buttons[0].SendMessage("OnClick");
		Assert.Equal("5", Text(w.labels[0]));
		Assert.Equal("需要5个破损攻击卷轴，并花费1000铜钱，有90%几率合成普通攻击卷轴。", Text(w.noteLabels[0]));
		Assert.Equal("需要5个破损攻击卷轴，并花费10元宝，100%合成普通攻击卷轴。", Text(w.noteLabels[1]));
		Assert.Equal("花费500铜钱将破损攻击卷轴转化为破损防御卷轴", Text(w.noteLabels[2]));
		w.gameObject.SendMessage("OnMoneyCompose");
		Frames(3);
		Assert.Equal("0", Text(w.labels[0]));
		Assert.Equal("1", Text(w.labels[1]));
		Assert.Equal(1, Package.GetInstance().GetProp4excelId(37));
		Assert.Equal(49000, Server().Gold);
		Assert.Equal(1, Server().Count(37));

		w.buttons[1].SendMessage("OnClick");
		Assert.Equal("5", Text(w.labels[0]));
		w.gameObject.SendMessage("OnGoldCompose");
		Frames(3);
		Assert.Equal("1", Text(w.labels[1]));
		Assert.Equal(990, Server().Vcoin);
		w.books[1].SendMessage("OnClick");
		Assert.Equal(2, w.currentBook);
		w.gameObject.SendMessage("OnConvert");
		Frames(3);
		Assert.Equal("0", Text(w.labels[1]));
		Assert.Equal(1, Package.GetInstance().GetProp4excelId(45));
		Assert.Equal(48000, Server().Gold);
		Assert.Equal(1, Server().Count(45));
		Assert.Equal(50000, Player.GetInstance().Gold);
	}

	// Checks that stop before the request: premium fusion under VIP 5, culture at the aptitude
	// top, a level-5 skill's level-up, composing a scroll the player has none of.
	[Fact]
	public void LocalChecksSendNothing()
	{
		Config s = Open(4, p => { p.Cards[0].Insav = 40; p.Cards[0].Sk[2] = 115; });
		Card card = Pick(s, 1);
		s.show.gameObject.SendMessage("openRH");
		Engine.Step();
		s.rh.init_card2(Player.GetInstance().cards.First(c => c.Id4excel == 4));
		s.rh.gameObject.SendMessage("select2");
		s.rh.gameObject.SendMessage("Fuse");
		Frames(3);
		Assert.Equal(5, Server().Cards.Count);
		Assert.Equal(1000, Server().Vcoin);

		s.show.gameObject.SendMessage("openPY");
		Engine.Step();
		s.py.gameObject.SendMessage("bornsavvy");
		Frames(3);
		Assert.Equal(3, Server().Count(102));
		Assert.Equal(3, Package.GetInstance().GetProp4excelId(102));

		s.icons[0].gameObject.SendMessage("OnClick");
		s.skill.gameObject.SendMessage("skilllvup");
		Frames(3);
		Assert.Equal(2, Server().Count(48));

		s.show.gameObject.SendMessage("openQH0");
		UpdateBookComposeWindow w = Window(s);
		w.buttons[0].SendMessage("OnClick");
		w.books[1].SendMessage("OnClick");
		w.gameObject.SendMessage("OnMoneyCompose");
		w.gameObject.SendMessage("OnConvert");
		Frames(3);
		Assert.Equal(50000, Server().Gold);
		Assert.Equal(5, Server().Count(36));
	}

	// Server refusals change nothing: strengthening with a stone not owned (5), a reset without
	// the vcoin (5), scrolls short on the server's count of five (5), with a full bag (6), without
	// the copper (7).
	[Fact]
	public void RefusedRequestsChangeNothing()
	{
		Config s = Open(4, p => p.Give(44, 1));
		Card card = Pick(s, 1);
		int def = card.Defense, savvy = card.Allsavvyremain;
		s.show.gameObject.SendMessage("openQH0");
		s.qh.gameObject.SendMessage("qh_select2", true);
		s.qh.gameObject.SendMessage("qhsendserver");
		Frames(3);
		Assert.Equal(def, card.Defense);
		Assert.Equal(savvy, card.Allsavvyremain);

		Server().Vcoin = 10;
		s.show.gameObject.SendMessage("openPY");
		Engine.Step();
		s.py.gameObject.SendMessage("updateChongZhi");
		Frames(3);
		Assert.Equal(1000, Player.GetInstance().Vcoin);
		Assert.Equal(savvy, card.Allsavvyremain);

		UpdateBookComposeWindow w = Window(s);
		w.buttons[2].SendMessage("OnClick");
		Assert.Equal("4", Text(w.labels[0]));
		w.gameObject.SendMessage("OnMoneyCompose");
		Frames(3);
		Assert.Equal("4", Text(w.labels[0]));
		w.buttons[0].SendMessage("OnClick");
		Server().Bag = 1;
		w.gameObject.SendMessage("OnMoneyCompose");
		Frames(3);
		Server().Bag = 2;
		Server().Gold = 999;
		w.gameObject.SendMessage("OnMoneyCompose");
		Frames(3);
		Assert.Equal("5", Text(w.labels[0]));
		Assert.Equal(5, Server().Count(36));
		Assert.Equal(999, Server().Gold);
	}

	// A slotted fragment can be taken back to the bag, and is not received before its unseals.
	[Fact]
	public void SealStopsAndWaitsForItsUnseals()
	{
		Config s = Open(3);
		Prop fragment = Package.GetInstance().GetProp(401);
		s.jf.selectprops(fragment);
		Frames(3);
		Assert.Equal(1, fragment.Unl);
		s.jf.gameObject.SendMessage("getSeal");
		Frames(3);
		Assert.Equal(5, Player.GetInstance().cards.Count);
		Assert.Same(fragment, Package.GetInstance().GetProp(401));
		s.jf.gameObject.SendMessage("stopSeal");
		Frames(3);
		Assert.Equal(0, fragment.Unl);
		Assert.Equal(0, Server().PropById(fragment.Id).Unl);
		Assert.Equal(string.Empty, Text(s.jf.name));
	}

	// The card list pages by whole cells: with nine cards (ten cells) the row starts at the first,
	// the left arrow moves it one cell on, the right one back.
	[Fact]
	public void CardListPagesByCells()
	{
		Config s = Open(4);
		s.box.gameObject.SendMessage("OnPress", true);
		CenterLocked locked = ListOf(s.show.ScrollView).GetComponent<CenterLocked>();
		Scene.StepUntil(() => !locked.dragLocked);
		Transform panel = locked.panel.transform;
		locked.UpdateCellAmount(10);
		Assert.Equal(-320f, panel.localPosition.x, 3);
		Assert.True(locked.leftButton.activeSelf && !locked.rightButton.activeSelf);
		locked.OnCardsLeft();
		Scene.StepUntil(() => !locked.dragLocked);
		Assert.Equal(-480f, panel.localPosition.x, 3);
		Assert.True(locked.leftButton.activeSelf && locked.rightButton.activeSelf);
		locked.OnCardsRight();
		Scene.StepUntil(() => !locked.dragLocked);
		Assert.Equal(-320f, panel.localPosition.x, 3);
		Assert.False(locked.rightButton.activeSelf);
	}
}
