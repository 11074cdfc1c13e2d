using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The main menu's jobs, each run through its scripts against the server stand-in, after the
/// login the game does (login.do through UpdateServerSelect.DoLoginReq).
/// </summary>
public class MenuTests
{

	static GameObject Go(string name, GameObject parent = null, params Type[] types)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		foreach (Type t in types) go.AddComponent(t);
		return go;
	}

	static GameObject Label(GameObject parent, string name = "label") { return Go(name, parent, typeof(UILabel)); }
	static GameObject Sprite(GameObject parent, string name = "sprite") { return Go(name, parent, typeof(UISprite)); }
	static string Text(GameObject go) { return go.GetComponent<UILabel>().text; }

	static GameObject ImageButton(GameObject parent, string name)
	{
		GameObject go = Go(name, parent, typeof(UISprite), typeof(BoxCollider));
		go.AddComponent<UIImageButton>().target = go.GetComponent<UISprite>();
		return go;
	}

	// Until the single reply slot holds the reply of that URL, then the frames in which the
	// request's coroutine and its caller go on.
	static void StepUntilReply(string url)
	{
		Scene.StepUntil(() => Array.Exists(new[] { HttpRespone.respone, HttpRespone.heartbeat }, r => r != null && r.url == url));
		Engine.Step();
		Engine.Step();
	}

	// The menu scene's MenuCommon, with the objects the editor gives it.
	static MenuCommon MenuScene()
	{
		GameObject scene = Go("Main");
		GameObject go = Go("MenuCommon", scene);
		go.SetActive(false);
		MenuCommon m = go.AddComponent<MenuCommon>();
		m.scene = scene;
		m.systemDialog = Go("SystemDialog");
		m.disObj = scene;
		m.playHead = Sprite(scene, "playHead");
		m.playName = Label(scene, "playName");
		m.playCoin = Label(scene, "playCoin");
		m.playGold = Label(scene, "playGold");
		m.playLevel = Label(scene, "playLevel");
		m.playVip = Go("playVip", scene, typeof(NumberPic));
		m.playStren = Go("playStren", scene);
		Strength s = m.playStren.AddComponent<Strength>();
		s.strNum = Label(m.playStren);
		s.strObj = Go("bar", m.playStren, typeof(Blood));
		m.doubleExp = Go("doubleExp", scene);
		m.doubleExp.SetActive(false);
		m.doubleExp.AddComponent<DoubleExp>().lastTime = Label(m.doubleExp);
		m.mailIconBg = Sprite(scene, "mailIconBg");
		m.mailIconNum = Label(scene, "mailIconNum");
		m.mailIconPar = Go("mailIconPar", scene);
		m.musicIcon = ImageButton(scene, "musicIcon");
		m.peachIcon = Go("peachIcon", scene, typeof(TweenScale), typeof(BoxCollider));
		m.redbagIcon = Go("redbagIcon", scene, typeof(TweenScale), typeof(BoxCollider));
		m.ruyiIcon = Go("ruyiIcon", scene, typeof(TweenScale), typeof(BoxCollider));
		m.playSetting = Go("playSetting", scene);
		m.playSetting.SetActive(false);
		go.SetActive(true);
		return m;
	}

	[Fact]
	public void MenuShowsThePlayerAndKeepsItUpToDate()
	{
		Scene.Login(s => { s.Dble = DateTime.Today.AddHours(13); s.Mobility = 50; });
		Player p = Player.GetInstance();
		p.Dt = DateTime.Today.AddHours(12);
		MenuCommon m = MenuScene();
		Engine.Step();
		Assert.Equal("测试仙人", Text(m.playName));
		Assert.Equal("50000", Text(m.playGold));
		Assert.Equal("1000", Text(m.playCoin));
		Assert.Equal("5", Text(m.playLevel));
		Assert.Equal("head1", m.playHead.GetComponent<UISprite>().spriteName);
		Assert.Equal(0, m.playVip.GetComponent<NumberPic>().num);
		Assert.Equal("0", m.playVip.GetComponentInChildren<UISprite>().spriteName);
		// Two unread mails from the login; the gifts are open all day and not taken yet.
		Assert.True(m.mailIconBg.activeSelf);
		Assert.Equal("2", Text(m.mailIconNum));
		Assert.True(m.peachIcon.GetComponent<TweenScale>().enabled && m.ruyiIcon.GetComponent<TweenScale>().enabled && m.redbagIcon.GetComponent<TweenScale>().enabled);
		// Double exp counts down from the login's dble.
		Assert.True(m.doubleExp.activeSelf);
		Assert.Equal("01:00:00", Text(m.doubleExp.GetComponent<DoubleExp>().lastTime));
		Engine.Step(1.1f);
		Assert.Equal("00:59:59", Text(m.doubleExp.GetComponent<DoubleExp>().lastTime));
		// One stamina point every 180 s.
		p.TimeStren = 179.99f;
		Engine.Step();
		Assert.Equal(51, p.Mobility);
		Assert.Equal("51/100", Text(m.playStren.GetComponent<Strength>().strNum));
	}

	// The menu's chat bar (InputAll) as the scene holds it.
	static InputAll ChatScene(GameObject panelMenu)
	{
		GameObject go = Go("InputAll", panelMenu);
		go.SetActive(false);
		InputAll c = go.AddComponent<InputAll>();
		c.panelMenu = panelMenu;
		c.chatBg = Go("chatBg", go);
		c.chatText = Go("chatText", go, typeof(UIPanel));
		c.chatText.GetComponent<UIPanel>().clipRange = new Vector4(0, 0, 320, 240);
		c.chatLabel = Label(c.chatText, "chatLabel");
		c.chatLabel.transform.localScale = new Vector3(24, 24, 1);
		c.inputBox = Go("inputBox", go, typeof(BoxCollider));
		c.inputLabel = Label(c.inputBox, "inputLabel");
		c.openBut = Go("openBut", go, typeof(BoxCollider));
		c.sendBut = Go("sendBut", go, typeof(BoxCollider));
		go.SetActive(true);
		return c;
	}

	[Fact]
	public void HeartbeatBringsStaminaMailsAndBroadcastsToTheTicker()
	{
		GameServer.Player s = Scene.Login();
		MenuCommon common = MenuScene();
		GameObject menu = common.scene;
		GameObject ticker = Go("ticker", menu);
		texttranslate t = ticker.AddComponent<texttranslate>();
		t.labletext = Label(ticker, "text");
		t.lableend = Go("end", ticker);
		t.di = Sprite(ticker, "di");
		t.labletext.SetActive(false);
		t.di.SetActive(false);
		// What the server has for the player by the next heartbeat: stamina 60, counted 4 x 180 s ago.
		s.Mobility = 60;
		s.MobilityAt = DateTime.Now.AddSeconds(-4 * 180 - 30);
		s.Mail("补偿", "维护补偿", 1001, 20);
		GameServer.World.Notices.Add("比武大会即将开始");
		GameServer.World.GmNotices.Add("今晚停服维护");
		// A request still waiting when the heartbeat starts reads its own reply.
		common.gameObject.SendMessage("RedBag");
		ChatScene(menu);
		StepUntilReply(URL.Url_GetMsg);
		Player p = Player.GetInstance();
		Assert.Equal(51000, p.Gold);
		Assert.Equal(64, p.Mobility);
		Assert.Equal(3, MailData.getInstance().mails.Count);
		Assert.Equal("补偿", MailData.getInstance().mails[0].Title);
		Engine.Step();
		Assert.Equal("3", Text(common.mailIconNum));
		// The ticker scrolls the GM notice first, three times (10 s each), then the system notice
		// once, and hides again.
		Engine.Step();
		Assert.True(t.labletext.activeSelf && t.di.activeSelf);
		Assert.Equal("今晚停服维护", Text(t.labletext));
		for (int i = 0; i < 25; i++) Engine.Step(1f);
		Assert.Equal("今晚停服维护", Text(t.labletext));
		for (int i = 0; i < 10 && Text(t.labletext) != "比武大会即将开始"; i++) Engine.Step(1f);
		Assert.Equal("比武大会即将开始", Text(t.labletext));
		Assert.Empty(p.Broadcast);
		for (int i = 0; i < 12 && t.di.activeSelf; i++) Engine.Step(1f);
		Assert.False(t.labletext.activeSelf || t.di.activeSelf);
	}

	// The main menu's Menu script with its panels as the scene holds them (the fight door and the
	// lottery panel), under the menu's root.
	static Menu MainMenu(GameObject scene, MenuCommon common)
	{
		GameObject go = Go("Menu", scene);
		go.SetActive(false);
		Menu m = go.AddComponent<Menu>();
		m.scene = scene;
		m.MainMenu = go;
		m.menuBg = new GameObject[] { Go("day", go), Go("night", go) };
		m.menuBgCloud = new GameObject[] { Go("cloud1", go), Go("cloud2", go), Go("cloud3", go) };
		m.DiaFreshPanel = Go("Dia&Fresh", scene);
		m.lockScreenButtons = new GameObject[7];
		m.panelFight = Go("panelFight", scene);
		m.panelFight.SetActive(false);
		PanelFight f = m.panelFight.AddComponent<PanelFight>();
		f.menu = go;
		f.systemDialog = common.systemDialog;
		f.fightWindow = Go("fightWindow", m.panelFight, typeof(BoxCollider));
		f.fightClose = Go("fightClose", m.panelFight, typeof(BoxCollider));
		f.fightNm = Sprite(m.panelFight, "fightNm");
		for (int i = 0; i < 3; i++) {
			f.fightPic[i] = Sprite(f.fightWindow, "fightPic" + i);
			f.fightPicNm[i] = Sprite(f.fightWindow, "fightPicNm" + i);
		}
		m.panelLott = Go("panelLott", scene);
		m.panelLott.SetActive(false);
		Lottery l = m.panelLott.AddComponent<Lottery>();
		l.mainMenu = go;
		l.commMenu = common.gameObject;
		l.panelTitle = Sprite(m.panelLott, "panelTitle");
		l.loginText = Go("loginText", m.panelLott);
		l.loginDay = Label(l.loginText, "loginDay");
		l.freeNum = Label(l.loginText, "freeNum");
		l.vipNum = Label(l.loginText, "vipNum");
		l.treeText = Go("treeText", m.panelLott);
		l.treePay = Label(l.treeText, "treePay");
		l.treeNum = Label(l.treeText, "treeNum");
		l.panelActiv = Go("panelActiv", scene);
		l.panelActiv.SetActive(false);
		for (int i = 0; i < l.lotteryBut.Length; i++) {
			GameObject b = Go("lotteryBut" + i, m.panelLott, typeof(BoxCollider));
			LotteryBut lb = b.AddComponent<LotteryBut>();
			lb.lottery = m.panelLott;
			lb.systemDialog = common.systemDialog;
			lb.bg = Sprite(b, "bg");
			lb.prop = Sprite(b, "prop");
			lb.cover = Go("cover", b);
			lb.num = Label(b, "num");
			l.lotteryBut[i] = b;
		}
		go.SetActive(true);
		return m;
	}

	[Fact]
	public void WorldMapAndCheckpointButtonOpenTheStory()
	{
		Scene.Login(s => { s.CopyA = 2; s.FreeLott = 0; });
		Player p = Player.GetInstance();
		MenuCommon common = MenuScene();
		GameObject map = Go("panelMap", common.scene);
		map.SetActive(false);
		PanelMap pm = map.AddComponent<PanelMap>();
		common.panelMap = map;
		pm.menuCommon = common.gameObject;
		pm.systemDialog = common.systemDialog;
		pm.menuMask = Go("menuMask", common.systemDialog);
		pm.menuMask.SetActive(false);
		for (int i = 0; i < 5; i++) pm.copyLock[i] = Go("lock" + i, map);
		pm.nowPlayPos = Go("nowPlayPos", map);
		Menu menu = MainMenu(common.scene, common);
		Engine.Step();
		// The map opens over a frozen menu: area 2 is unlocked, the marker stands on the menu.
		common.gameObject.SendMessage("openMap");
		Assert.True(map.activeSelf && pm.menuMask.activeSelf);
		Assert.False(common.peachIcon.GetComponent<BoxCollider>().enabled);
		Assert.False(pm.copyLock[0].activeSelf);
		Assert.True(pm.copyLock[1].activeSelf);
		Assert.Equal(new Vector3(-408, -100, 0), pm.nowPlayPos.transform.localPosition);
		map.SendMessage("GoCopy3");
		Assert.Null(Application.loadedLevelName);
		map.SendMessage("Exit");
		Scene.StepUntil(() => !map.activeSelf);
		Assert.True(common.peachIcon.GetComponent<BoxCollider>().enabled);
		map.SendMessage("GoCopy2");
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal(GlobeScene.CheckPoint, GlobeScene.LoadName);
		Assert.Equal(2, p.NowCopyId);
		Assert.Equal(2, PlayerPrefs.GetInt("copy"));
		// The story button goes back to the last area; one beyond the areas reached falls back to 1.
		Application.loadedLevelName = null;
		p.NowCopyId = 0;
		menu.gameObject.SendMessage("CheckPoint");
		Assert.Equal(2, p.NowCopyId);
		Assert.Equal("Loading", Application.loadedLevelName);
		p.Last_copyid = 3;
		menu.gameObject.SendMessage("CheckPoint");
		Assert.Equal(1, p.NowCopyId);
	}

	[Fact]
	public void VipPanelShowsLevelsAndWhatTheNextNeeds()
	{
		Scene.Login(s => { s.Charge = 15; s.Vip = 1; });
		Player p = Player.GetInstance();
		MenuCommon common = MenuScene();
		GameObject panel = Go("vipInfo", common.systemDialog);
		panel.SetActive(false);
		VIPShow v = panel.AddComponent<VIPShow>();
		common.vipInfo = panel;
		v.menuCommon = common.gameObject;
		v.systemDialog = common.systemDialog;
		v.playPic = Sprite(panel, "playPic");
		foreach (string n in new[] { "playName", "playLevel", "playSpeed", "playHp", "playExp", "vipNum", "vipInfo", "nextVip", "nextVipText" })
			typeof(VIPShow).GetField(n).SetValue(v, Label(panel, n));
		v.playVipPic = Go("playVipPic", panel, typeof(NumberPic));
		v.sliderExp = Go("sliderExp", panel, typeof(Blood));
		v.sliderVip = Go("sliderVip", panel, typeof(Blood));
		Engine.Step();
		common.gameObject.SendMessage("VipInfo");
		Assert.True(panel.activeSelf);
		Assert.Equal("测试仙人", Text(v.playName));
		Assert.Equal("120", Text(v.playSpeed));
		Assert.Equal("0/" + p.Bin_exps[6].Player, Text(v.playExp));
		Assert.Equal(p.Vip_level, v.playVipPic.GetComponent<NumberPic>().num);
		Assert.Equal("150/500", Text(v.nextVip));
		Assert.Equal("升级至VIP2还需充值350元宝", Text(v.nextVipText));
		Assert.Equal("1", Text(v.vipNum));
		Assert.Equal(p.Bin_vips[1].Instruction, Text(v.vipInfo));
		panel.SendMessage("PageDown");
		Assert.Equal("2", Text(v.vipNum));
		panel.SendMessage("PageUp");
		panel.SendMessage("PageUp");
		Assert.Equal("1", Text(v.vipNum));
		panel.SendMessage("Exit");
		Assert.False(panel.activeSelf);
		Assert.True(common.peachIcon.GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void SoundButtonAndSettingsPanel()
	{
		Scene.Login();
		GameObject anchor = Go("Anchor", null, typeof(AudioSource));
		Go("music", anchor, typeof(UpdateMusicVolumn));
		MenuCommon common = MenuScene();
		GameObject panel = common.playSetting;
		UpdateUserSetting set = panel.AddComponent<UpdateUserSetting>();
		set.menucommon = common.gameObject;
		set.settingpanel = panel;
		set.music_on = Go("music_on", panel);
		set.music_off = Go("music_off", panel);
		set.music_slider = Go("music_slider", panel, typeof(UISlider));
		set.sound_on = Go("sound_on", panel);
		set.sound_off = Go("sound_off", panel);
		set.sound_slider = Go("sound_slider", panel, typeof(UISlider));
		Engine.Step();
		AudioSource audio = anchor.GetComponent<AudioSource>();
		Assert.Equal("b_soundon1", common.musicIcon.GetComponent<UISprite>().spriteName);
		Assert.True(audio.enabled);
		// The sound button mutes the menu's music and keeps the choice.
		common.gameObject.SendMessage("Sound");
		Engine.Step();
		Assert.Equal("b_soundoff1", common.musicIcon.GetComponent<UISprite>().spriteName);
		Assert.Equal("b_soundoff2", common.musicIcon.GetComponent<UIImageButton>().pressedSprite);
		Assert.Equal(0, PlayerPrefs.GetInt("music"));
		Assert.False(audio.enabled);
		Assert.Equal(0f, audio.volume);
		common.gameObject.SendMessage("Sound");
		Engine.Step();
		Assert.True(audio.enabled);
		// The settings panel opens on Player.Music; its switches follow the sliders; a slider at 0
		// turns the sound off, one above 0 on; saving keeps it, shows it on the menu's icon and gives
		// the menu back.
		common.gameObject.SendMessage("InitSetting");
		Engine.Step();
		Assert.True(panel.activeSelf);
		Assert.False(common.peachIcon.GetComponent<BoxCollider>().enabled);
		Assert.True(set.music_on.activeSelf && !set.music_off.activeSelf && !set.sound_off.activeSelf);
		set.sound_slider.GetComponent<UISlider>().sliderValue = 0f;
		panel.SendMessage("OnSoundSliderChange");
		Assert.True(set.sound_off.activeSelf && !set.sound_on.activeSelf);
		Engine.Step();
		Assert.False(audio.enabled);
		set.music_slider.GetComponent<UISlider>().sliderValue = 0.5f;
		panel.SendMessage("OnMusicSliderChange");
		Engine.Step();
		Assert.True(audio.enabled);
		panel.SendMessage("OnMusicOnTouched");
		Assert.Equal(0f, set.music_slider.GetComponent<UISlider>().sliderValue);
		Assert.True(set.music_off.activeSelf && !set.music_on.activeSelf);
		panel.SendMessage("OnMusicSliderChange");
		panel.SendMessage("OnSaveVolumn");
		Assert.Equal(0, PlayerPrefs.GetInt("music"));
		Assert.Equal("b_soundoff1", common.musicIcon.GetComponent<UISprite>().spriteName);
		Assert.False(panel.activeSelf);
		Assert.True(common.peachIcon.GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void HelpShowsThePageOfTheRowChosen()
	{
		Scene.Login();
		Player p = Player.GetInstance();
		MenuCommon common = MenuScene();
		GameObject panel = Go("panelHelp", common.systemDialog);
		panel.SetActive(false);
		common.panelHelp = panel;
		Mainhelp h = panel.AddComponent<Mainhelp>();
		h.menuCommon = common.gameObject;
		h.mainhelp = panel;
		h.trogectmain = Go("list", panel);
		h.labdata = Label(panel, "content");
		h.lablogic = Go("contentPanel", panel, typeof(UIDraggablePanel));
		Engine.Step();
		common.gameObject.SendMessage("Help");
		Engine.Step();
		// The first page's text is shown; the list rows are the helpdata prefab.
		Assert.Equal(p.Bin_help[1].Content.Replace("\\n", "\n"), Text(h.labdata));
		Assert.False(common.peachIcon.GetComponent<BoxCollider>().enabled);
		// The rows as init_help makes them: under the list, a caption, a frame (the first lit), the
		// page's id and the panel to tell. The second row's click shows its page.
		for (int i = 1; i <= p.Bin_help.Count; i++) {
			GameObject row = Go("helpdata", h.trogectmain, typeof(BoxCollider));
			helpdata d = row.AddComponent<helpdata>();
			d.labdata = Label(row, "caption");
			d.labdata.GetComponent<UILabel>().text = p.Bin_help[i].Caption;
			d.labkuang = Sprite(row, "frame");
			d.labkuang.GetComponent<UISprite>().spriteName = i == 1 ? "menu_lott_t2" : "menu_lott_t1";
			d.trogectmain = panel;
			d.labid = p.Bin_help[i].Id;
			h.helps.Add(row);
		}
		h.helps[1].SendMessage("OnClick");
		Assert.Equal(p.Bin_help[2].Content, Text(h.labdata));
		Assert.Equal("menu_lott_t2", SpriteOf(h.helps[1].GetComponent<helpdata>().labkuang));
		Assert.Equal("menu_lott_t1", SpriteOf(h.helps[0].GetComponent<helpdata>().labkuang));
		panel.SendMessage("closehelpmain");
		Assert.False(panel.activeSelf);
		Assert.True(common.peachIcon.GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void BackKeyAsksAndTheExitDialogQuitsOrCancels()
	{
		Scene.Reset();
		GameObject main = Go("Main");
		GameObject button = Go("button", main, typeof(BoxCollider));
		Go("SystemDialog");
		Exit exit = Go("exit", main).AddComponent<Exit>();
		Engine.Step();
		Assert.Same(main, exit.disableObj);
		// The back key asks through the exit dialog, a prefab that is not written; here the dialog
		// object stands as ShowExitDialog would fill it.
		Input.keysDown.Add(KeyCode.Escape);
		Engine.Step();
		Input.keysDown.Clear();
		button.GetComponent<BoxCollider>().enabled = false;
		UpdateExitDialog dialog = Go("ExitDialog").AddComponent<UpdateExitDialog>();
		dialog.exitObj = exit.gameObject;
		dialog.bcDic = new Dictionary<BoxCollider, bool> { { button.GetComponent<BoxCollider>(), true } };
		dialog.gameObject.SendMessage("Cancel");
		Engine.Step();
		Assert.True(button.GetComponent<BoxCollider>().enabled);
		Assert.False(Application.isQuit);
		dialog = Go("ExitDialog").AddComponent<UpdateExitDialog>();
		dialog.exitObj = exit.gameObject;
		dialog.gameObject.SendMessage("Exit");
		Engine.Step();
		Engine.Step();
		Assert.True(Application.isQuit);
		Application.isQuit = false;
	}

	// The notice panel and the CD-key panel beside it.
	static UpdateCDkeyInput NoticeScene(MenuCommon common, out UpdateAnounceView view)
	{
		GameObject panel = Go("panelActiv", common.systemDialog);
		panel.SetActive(false);
		common.panelActiv = panel;
		view = panel.AddComponent<UpdateAnounceView>();
		view.menuCommon = common.gameObject;
		view.anounceGrid = Go("grid", panel, typeof(UIGrid));
		view.desCripLabel = Label(panel, "des");
		view.lottBut = ImageButton(panel, "lottBut");
		GameObject cd = Go("panelCDkey", common.systemDialog);
		cd.SetActive(false);
		view.panelCDkey = cd;
		UpdateCDkeyInput input = cd.AddComponent<UpdateCDkeyInput>();
		input.panelActiv = panel;
		input.cdkeytext = Label(cd, "cdkeytext");
		input.disableobj = cd;
		input.sysdia = common.systemDialog;
		input.cdkeyreward = Go("cdkeyreward", common.systemDialog);
		input.cdkeyreward.SetActive(false);
		UpdateCDkeyReward reward = input.cdkeyreward.AddComponent<UpdateCDkeyReward>();
		reward.goldNum = Label(input.cdkeyreward, "goldNum");
		reward.vcoinNum = Label(input.cdkeyreward, "vcoinNum");
		reward.parent = Go("grid", input.cdkeyreward, typeof(UIGrid));
		return input;
	}

	static void SubmitKey(UpdateCDkeyInput input, string key)
	{
		input.gameObject.SetActive(true);
		input.cdkeytext.GetComponent<UILabel>().text = key;
		HttpRespone.respone = null;
		input.gameObject.SendMessage("Submit");
		Engine.Step();
	}

	[Fact]
	public void NoticesLeadToTheCdKeyPanelAndAKeyPaysItsGift()
	{
		Scene.Login();
		Player p = Player.GetInstance();
		MenuCommon common = MenuScene();
		UpdateAnounceView view;
		UpdateCDkeyInput input = NoticeScene(common, out view);
		Engine.Step();
		// The notices are the server's activities; their list rows are the anounceItem prefab.
		common.gameObject.SendMessage("Activity");
		Assert.True(view.gameObject.activeSelf);
		Assert.Equal("b_lottery1", view.lottBut.GetComponent<UISprite>().spriteName);
		Assert.Equal(new[] { 1, 3, 5 }, AnounceData.GetInstance().AllAnounce.ConvertAll(a => a.Id).ToArray());
		Assert.Equal("仙桃", AnounceData.GetInstance().AllAnounce[1].Name);
		view.gameObject.SendMessage("popCDkey");
		Assert.False(view.gameObject.activeSelf);
		Assert.True(input.gameObject.activeSelf);
		Assert.Same(common.gameObject, input.menucommon);
		int peaches = Package.GetInstance().GetProp4excelId(59);
		SubmitKey(input, "GIFTKEY2013");
		StepUntilReply(URL.URL_CDKEY1);
		Assert.Equal(51000, p.Gold);
		Assert.Equal(1100, p.Vcoin);
		Assert.Equal("51000", Text(common.playGold));
		Assert.Equal("1100", Text(common.playCoin));
		Assert.Equal(peaches + 2, Package.GetInstance().GetProp4excelId(59));
		Assert.False(input.gameObject.activeSelf);
		Assert.Equal("", Text(input.cdkeytext));
		// The reward panel shows the sums; its item icons are the packprop prefab.
		Assert.Equal("1000", Text(input.cdkeyreward.GetComponent<UpdateCDkeyReward>().goldNum));
		Assert.Equal("100", Text(input.cdkeyreward.GetComponent<UpdateCDkeyReward>().vcoinNum));
	}

	[Fact]
	public void CdKeyLocalChecksAndRefusalsChangeNothing()
	{
		Scene.Login(s => s.Bag = 1);
		Player p = Player.GetInstance();
		MenuCommon common = MenuScene();
		UpdateAnounceView view;
		UpdateCDkeyInput input = NoticeScene(common, out view);
		Engine.Step();
		common.gameObject.SendMessage("Activity");
		view.gameObject.SendMessage("popCDkey");
		// An empty key, and a bag with fewer than 5 free places, stop before the request.
		SubmitKey(input, "");
		Assert.Null(HttpRespone.respone);
		Assert.True(Package.GetInstance().getPackageNumLast() < 5);
		SubmitKey(input, "GIFTKEY2013");
		Assert.Null(HttpRespone.respone);
		// With room, a refusal (this gift type is already taken) changes nothing.
		Package.GetInstance().PackageNum = 3;
		GameServer.World.ByAccount("test").Bag = 3;
		SubmitKey(input, "GIFTKEY2013");
		StepUntilReply(URL.URL_CDKEY1);
		int gold = p.Gold;
		int count = Package.GetInstance().prop_store.Count;
		SubmitKey(input, "GIFTKEY2014");
		StepUntilReply(URL.URL_CDKEY1);
		Assert.Equal((int)Info.FLAG_CDKEY.CDKEY_USED, SimpleJSON.JSONNode.Parse(HttpRespone.respone.text)["body"]["res"].AsInt);
		Assert.True(input.gameObject.activeSelf);
		Assert.Equal(gold, p.Gold);
		Assert.Equal(count, Package.GetInstance().prop_store.Count);
	}

	// The mail panel: five mail rows, the open mail, its attachment and the GM form.
	static MailUI MailScene(MenuCommon common)
	{
		GameObject panel = Go("panelMail", common.systemDialog);
		panel.SetActive(false);
		common.panelMail = panel;
		MailUI ui = panel.AddComponent<MailUI>();
		ui.menuCommon = common.gameObject;
		ui.systemDialog = common.systemDialog;
		for (int i = 0; i < 5; i++) {
			GameObject row = Go("mail" + i, panel, typeof(BoxCollider));
			MailIcon icon = row.AddComponent<MailIcon>();
			icon.id = i;
			icon.mailUI = panel;
			icon.mailBg = Sprite(row, "bg");
			icon.mailIcon = Sprite(row, "icon");
			icon.mailName = Label(row, "name");
			icon.mailTime = Label(row, "time");
			ui.mailIcon[i] = row;
		}
		ui.mailPageLabel = Label(panel, "page");
		ui.mailInfoTitle = Label(panel, "title");
		ui.mailInfoFrom = Label(panel, "from");
		ui.mailInfoText = Label(panel, "text");
		ui.mailFile = Go("file", panel);
		ui.mailFileInfo = Go("fileInfo", panel);
		ui.mailFileProp = Go("fileProp", ui.mailFile);
		PackProp pp = ui.mailFileProp.AddComponent<PackProp>();
		pp.propPic = Sprite(ui.mailFileProp, "pic");
		pp.propNum = Label(ui.mailFileProp, "num");
		ui.mailButGet = Go("get", panel, typeof(BoxCollider));
		ui.mailDelConfirm = Go("delConfirm", panel);
		ui.contactGm = Go("contactGm", common.systemDialog);
		ui.contactGm.SetActive(false);
		ContactGm gm = ui.contactGm.AddComponent<ContactGm>();
		gm.mailUi = panel;
		gm.sendTip = Go("tip", ui.contactGm);
		gm.infoText = Label(ui.contactGm, "info");
		return ui;
	}

	[Fact]
	public void MailIsReadTakenDeletedAndTheGmWrittenTo()
	{
		GameServer.Player s = Scene.Login(x => { x.Mail("旧信", "已过期", 0, 0); x.Mails[2].OutTime = DateTime.Now.AddDays(-1); });
		Player p = Player.GetInstance();
		Assert.Equal(3, MailData.getInstance().mails.Count);
		MenuCommon common = MenuScene();
		MailUI ui = MailScene(common);
		Engine.Step();
		// The menu prunes the expired mail before it counts the unread ones.
		Assert.Equal(2, MailData.getInstance().mails.Count);
		Assert.Equal("2", Text(common.mailIconNum));
		// Opening shows the newest first and reads it.
		common.gameObject.SendMessage("OpenMail");
		Assert.Equal("1/1", Text(ui.mailPageLabel));
		Assert.False(ui.mailIcon[2].activeSelf);
		Assert.Equal("奖励", Text(ui.mailInfoTitle));
		Assert.Equal("prop59", ui.mailFileProp.GetComponent<PackProp>().propPic.GetComponent<UISprite>().spriteName);
		Assert.Equal("2", Text(ui.mailFileProp.GetComponent<PackProp>().propNum));
		StepUntilReply(URL.Url_ReadDel);
		Mail reward = MailData.getInstance().mails[0];
		Assert.Equal(1, reward.State);
		Assert.Equal(1, s.Mails.Find(m => m.Id == reward.Id).State);
		Engine.Step();
		Assert.Equal("1", Text(common.mailIconNum));
		// The attachment: an item into the bag (its toast is a prefab that is not written) ...
		int peaches = Package.GetInstance().GetProp4excelId(59);
		ui.gameObject.SendMessage("GetFile");
		StepUntilReply(URL.Url_GetMail);
		Assert.Equal(peaches + 2, Package.GetInstance().GetProp4excelId(59));
		// ... and copper from the other mail, chosen in its row.
		ui.mailIcon[1].SendMessage("OnClick");
		Assert.Equal("欢迎", Text(ui.mailInfoTitle));
		Assert.Equal("mail_bg2", ui.mailIcon[1].GetComponent<MailIcon>().mailBg.GetComponent<UISprite>().spriteName);
		Assert.Equal("mail_bg1", ui.mailIcon[0].GetComponent<MailIcon>().mailBg.GetComponent<UISprite>().spriteName);
		StepUntilReply(URL.Url_ReadDel);
		ui.gameObject.SendMessage("GetFile");
		StepUntilReply(URL.Url_GetMail);
		Assert.Equal(51000, p.Gold);
		Assert.Equal("51000", Text(common.playGold));
		// Delete (what the confirm dialog's OK sends): the mail leaves both lists.
		long id = MailData.getInstance().mails[1].Id;
		ui.gameObject.SendMessage("DelMailOk");
		StepUntilReply(URL.Url_ReadDel);
		Assert.Single(MailData.getInstance().mails);
		Assert.DoesNotContain(s.Mails, m => m.Id == id);
		Assert.False(ui.mailIcon[1].activeSelf);
		Assert.Equal("奖励", Text(ui.mailInfoTitle));
		// Contact GM: a blank text is not sent; the sent one reaches the server.
		ui.gameObject.SendMessage("OpenGm");
		Assert.True(ui.contactGm.activeSelf);
		Assert.False(ui.mailIcon[0].GetComponent<BoxCollider>().enabled);
		ui.contactGm.SendMessage("inputString", "[ff0000] [-]");
		HttpRespone.respone = null;
		ui.contactGm.SendMessage("ButOk");
		Assert.Null(HttpRespone.respone);
		ui.contactGm.SendMessage("inputString", "[ff0000]希望多开活动[-]");
		for (int i = 0; i < 6; i++) s.Mail("信" + i, "", 0, 0);
		ui.contactGm.SendMessage("ButOk");
		StepUntilReply(URL.Url_ContactGm);
		Assert.Equal(new[] { "测试仙人: 希望多开活动" }, GameServer.World.GmMails.ToArray());
		ui.contactGm.SendMessage("ButCancel");
		Assert.False(ui.contactGm.activeSelf);
		Assert.True(ui.mailIcon[0].GetComponent<BoxCollider>().enabled);
		ui.gameObject.SendMessage("Exit");
		Assert.False(ui.gameObject.activeSelf);
		Assert.True(common.peachIcon.GetComponent<BoxCollider>().enabled);
		// Six mails came with that reply: 7 on 2 pages. Deleting row 2 of page 1 selects the mail
		// that takes its row.
		common.gameObject.SendMessage("OpenMail");
		Assert.Equal("1/2", Text(ui.mailPageLabel));
		ui.mailIcon[2].SendMessage("OnClick");
		StepUntilReply(URL.Url_ReadDel);
		HttpRespone.respone = null;
		ui.gameObject.SendMessage("DelMailOk");
		StepUntilReply(URL.Url_ReadDel);
		Assert.Equal(6, MailData.getInstance().mails.Count);
		Assert.Equal(MailData.getInstance().mails[2].Title, Text(ui.mailInfoTitle));
	}

	// Another player's chat line on the server.
	static void Say(string name, string msg)
	{
		GameServer.World.Chats.Add(new System.Text.Json.Nodes.JsonObject { ["id"] = GameServer.World.NewId(), ["id4player"] = 1, ["msg"] = msg, ["name"] = name, ["type"] = 1 });
	}

	[Fact]
	public void ChatPreviewsOpensSendsAndPolls()
	{
		Scene.Login();
		MenuCommon common = MenuScene();
		InputAll chat = ChatScene(Go("chatRoot"));
		chat.panelMenu = common.scene;
		// The first heartbeat brings a line; closed, the chat previews it in the input.
		Say("青云", "大家好");
		StepUntilReply(URL.Url_GetMsg);
		Assert.Equal("[青云]:大家好", Text(chat.inputLabel));
		Assert.False(chat.sendBut.activeSelf);
		chat.gameObject.SendMessage("butOpen");
		Assert.True(chat.chatBg.activeSelf && chat.chatText.activeSelf && chat.sendBut.activeSelf && !chat.openBut.activeSelf);
		Assert.True(chat.inputBox.GetComponent<BoxCollider>().enabled);
		Assert.False(common.peachIcon.GetComponent<BoxCollider>().enabled);
		Assert.Equal("[00ffff][青云][-]:大家好\n", Text(chat.chatLabel));
		Assert.Equal("", Text(chat.inputLabel));
		// Blank input is not sent; a line is sent without its colour codes and comes back.
		HttpRespone.heartbeat = null;
		chat.gameObject.SendMessage("inputChat", "[ff0000]  [-]");
		chat.gameObject.SendMessage("butSend");
		Assert.Null(HttpRespone.heartbeat);
		chat.gameObject.SendMessage("inputChat", "[ff0000]你好[-] ");
		chat.gameObject.SendMessage("butSend");
		StepUntilReply(URL.Url_SendMsg);
		Assert.Equal("你好", (string)GameServer.World.Chats[1]["msg"]);
		Assert.EndsWith("[00ffff][测试仙人][-]:你好\n", Text(chat.chatLabel));
		// While open, the chat is polled every second.
		Say("青云", "欢迎");
		Engine.Step(1.1f);
		StepUntilReply(URL.Url_GetMsg);
		Assert.EndsWith("[00ffff][青云][-]:欢迎\n", Text(chat.chatLabel));
		chat.gameObject.SendMessage("butHide");
		Assert.False(chat.chatBg.activeSelf);
		Assert.True(common.peachIcon.GetComponent<BoxCollider>().enabled);
		HttpRespone.heartbeat = null;
		Engine.Step(1.1f);
		Engine.Step(1.1f);
		Assert.Null(HttpRespone.heartbeat);
	}

	[Fact]
	public void MissionsListDetailFinishAndGoToTheirPlace()
	{
		GameServer.Player s = Scene.Login(x => x.Tasks[0].State = 3);
		Player p = Player.GetInstance();
		MenuCommon common = MenuScene();
		GameObject listGo = Go("missions", common.scene);
		listGo.SetActive(false);
		UpdateMissionList list = listGo.AddComponent<UpdateMissionList>();
		list.taskbg = Go("taskbg", listGo);
		GameObject effect = Go("effectfont", common.systemDialog, typeof(effectfont));
		for (int i = 0; i < 3; i++) {
			list.missionList[i] = ImageButton(listGo, "mission" + i);
			UpdateMissionCell cell = list.missionList[i].AddComponent<UpdateMissionCell>();
			cell.scene = common.scene;
			cell.menuCommon = common.gameObject;
			cell.missionLayer = common.systemDialog;
			cell.dialogLayer = common.systemDialog;
			cell.effectfont = effect;
			list.finishList[i] = Go("finish" + i, listGo);
			list.finishList2[i] = Go("finish2_" + i, listGo);
			list.todoList[i] = Go("todo" + i, listGo);
		}
		listGo.SetActive(true);
		Engine.Step();
		// The list shows the first three by type; the finished one is marked.
		Func<int, int> slot = ex => Array.FindIndex(list.missionList, m => m.GetComponent<UpdateMissionCell>().Misson.pathid == ex);
		Assert.Equal("ub_menu_task_2", list.missionList[2].GetComponent<UISprite>().spriteName);
		Assert.True(list.finishList[slot(1)].activeSelf && !list.todoList[slot(1)].activeSelf);
		Assert.True(list.todoList[slot(2)].activeSelf);
		// The server finishes the second task (say, in a battle): the next reply's extra block marks
		// it here, past a heartbeat (which reads no tasks). Asking for its detail is that reply; the
		// detail window is a prefab.
		s.Tasks[1].State = 3;
		s.Tasks[1].Changed = true;
		ChatScene(common.scene);
		StepUntilReply(URL.Url_GetMsg);
		list.missionList[slot(2)].SendMessage("OnClick");
		StepUntilReply(URL.URL_MISSION_INFORMATION1);
		Engine.Step();
		Assert.True(list.finishList[slot(2)].activeSelf);
		// The mission window as its prefab holds it, opened on the finished task.
		GameObject win = Go("MissionWindow", common.systemDialog);
		UpdateMissonWindow w = win.AddComponent<UpdateMissonWindow>();
		UpdateMissionExplain explain = Go("explain", win).AddComponent<UpdateMissionExplain>();
		explain.title = Label(win, "title");
		explain.explaination = Label(win, "explain");
		explain.rateTitle = Go("rateTitle", win);
		explain.rate = Label(win, "rate");
		UpdateMissoinReward reward = Go("reward", win).AddComponent<UpdateMissoinReward>();
		reward.money = Label(win, "money").GetComponent<UILabel>();
		reward.exp = Label(win, "exp").GetComponent<UILabel>();
		reward.finish = Go("finish", win);
		reward.gotobutton = Go("goto", win);
		reward.propAtt = Go("propAtt", win);
		for (int i = 0; i < 2; i++) {
			reward.prop[i] = Go("prop" + i, win);
			PackProp pp = reward.prop[i].AddComponent<PackProp>();
			pp.propPic = Sprite(reward.prop[i], "pic");
			pp.propNum = Label(reward.prop[i], "num");
			reward.amount[i] = Label(win, "amount" + i).GetComponent<UILabel>();
		}
		w.explain = explain;
		w.reward = reward;
		w.menuCommon = common.gameObject;
		w.systemLayer = common.systemDialog;
		w.effectfont = effect;
		MissionElement second = MissionData.MissionList.Find(m => m.pathid == 2);
		w.InitMissionWindow(second, null);
		Assert.Equal("小试牛刀", Text(explain.title));
		Assert.Equal("1000", reward.money.text);
		Assert.Equal("prop36", reward.prop[0].GetComponent<PackProp>().propPic.GetComponent<UISprite>().spriteName);
		Assert.Equal("1", reward.amount[1].text);
		Assert.True(reward.finish.activeSelf && !reward.gotobutton.activeSelf);
		// Finishing: the server pays; here the job goes on to the effect's particle prefab, before
		// the client adds the reward.
		int gold = s.Gold;
		win.SendMessage("OnFinish");
		StepUntilReply(URL.URL_MISSION_FINISH1);
		Assert.Equal(gold + 1000, s.Gold);
		Assert.DoesNotContain(s.Tasks, t => t.Ex == 2);
		Assert.True(effect.activeSelf);
		// An unfinished task is refused.
		MissionElement third = MissionData.MissionList.Find(m => m.pathid == 3);
		w.InitMissionWindow(third, null);
		Assert.True(reward.gotobutton.activeSelf);
		win.SendMessage("OnFinish");
		StepUntilReply(URL.URL_MISSION_FINISH1);
		Assert.Equal(2, SimpleJSON.JSONNode.Parse(HttpRespone.respone.text)["body"]["res"].AsInt);
		Assert.Contains(s.Tasks, t => t.Ex == 3);
		// Its place: area 1 (number 30: place 6, enemy 5) opens the story there.
		win.SendMessage("OnGotoFB");
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal(GlobeScene.CheckPoint, GlobeScene.LoadName);
		Assert.Equal(1, p.NowCopyId);
	}

	// The bag panel with its page icons, the unlock, sell and use panels.
	static PackageUi BagScene(MenuCommon common)
	{
		GameObject panel = Go("panelPack", common.systemDialog);
		panel.SetActive(false);
		common.panelPack = panel;
		PackageUi ui = panel.AddComponent<PackageUi>();
		ui.menuCommon = common.gameObject;
		ui.systemDialog = common.systemDialog;
		ui.gold = Label(panel, "gold");
		ui.coin = Label(panel, "coin");
		ui.useBut = ImageButton(panel, "useBut");
		ui.propSelect = Go("select", panel);
		ui.propAttach = Go("attach", panel);
		for (int i = 0; i < 8; i++) {
			ui.pageIcon[i] = Go("page" + (i + 1), panel, typeof(UISprite), typeof(BoxCollider));
			ui.pageIcon[i].AddComponent<PageIcon>().packageUi = panel;
		}
		for (int i = 0; i < 12; i++) ui.pageBg[i] = Go("slot" + i, panel);
		ui.openProp = Go("openProp", panel);
		ui.openProp.SetActive(false);
		OpenPack open = ui.openProp.AddComponent<OpenPack>();
		open.packageUi = panel;
		open.systemDialog = common.systemDialog;
		open.payType = Sprite(ui.openProp, "payType");
		open.payNum = Label(ui.openProp, "payNum");
		open.info1 = Go("info1", ui.openProp);
		open.info2 = Go("info2", ui.openProp);
		open.butOk = Go("butOk", ui.openProp, typeof(BoxCollider));
		ui.propSell = Go("propSell", panel);
		ui.propSell.SetActive(false);
		PropSell sell = ui.propSell.AddComponent<PropSell>();
		sell.packageUi = panel;
		sell.messWarn = common.systemDialog;
		sell.propPos = Go("pos", ui.propSell);
		sell.propName = Label(ui.propSell, "name");
		sell.propNum = Label(ui.propSell, "num");
		sell.sellCurrency = Sprite(ui.propSell, "currency");
		sell.sellPrice = Label(ui.propSell, "price");
		ui.propUse = Go("propUse", panel);
		ui.propUse.SetActive(false);
		PropUse use = ui.propUse.AddComponent<PropUse>();
		use.packageUi = panel;
		use.propPos = Go("pos", ui.propUse);
		use.propName = Label(ui.propUse, "name");
		use.propNum = Label(ui.propUse, "num");
		return ui;
	}

	// The page's cells as updatePageProp makes them from the packprop prefab: each under its slot,
	// told its item, its place and the bag, and kept in the bag's lists of the page.
	static List<GameObject> BagCells(PackageUi ui)
	{
		BindingFlags f = BindingFlags.NonPublic | BindingFlags.Instance;
		List<GameObject> cells = (List<GameObject>)typeof(PackageUi).GetField("props", f).GetValue(ui);
		List<Prop> items = (List<Prop>)typeof(PackageUi).GetField("props_source", f).GetValue(ui);
		List<Prop> p = Package.GetInstance().props;
		for (int i = (ui.Page - 1) * 12; i < p.Count && i < ui.Page * 12; i++) {
			GameObject g = Go("packprop", ui.pageBg[cells.Count], typeof(BoxCollider));
			PackProp pp = g.AddComponent<PackProp>();
			pp.propPic = Sprite(g, "pic");
			pp.propNum = Label(g, "num");
			pp.Init(p[i], cells.Count, ui.gameObject, ui.propAttach);
			cells.Add(g);
			items.Add(p[i]);
		}
		return cells;
	}

	// One of an item alone in the bag, chosen in its cell (its tooltip is a prefab) and used. The
	// use empties the page, so the grid the reply rebuilds asks for no packprop prefab.
	static PackageUi UseAlone(int ex, out GameServer.Player s, out MenuCommon common)
	{
		s = Scene.Login(x => { x.Props.Clear(); x.Give(ex, 1); x.Mobility = 40; });
		common = MenuScene();
		PackageUi ui = BagScene(common);
		Engine.Step();
		common.gameObject.SendMessage("InitPackage");
		BagCells(ui)[0].SendMessage("Show");
		Assert.Equal("b_use1", SpriteOf(ui.useBut));
		Assert.True(ui.useBut.GetComponent<BoxCollider>().enabled);
		ui.gameObject.SendMessage("PropUse");
		StepUntilReply(URL.URL_USEPROP1);
		return ui;
	}

	[Fact]
	public void UsingAnItemOpensAGiftFillsStaminaOrStartsDoubleExp()
	{
		GameServer.Player s;
		MenuCommon common;
		// 0: the bronze bag gives a login prize. The result panel opens over a frozen bag (its own
		// icon is the packprop prefab); the prize joins the bag when it closes.
		PackageUi ui = UseAlone(105, out s, out common);
		Assert.True(ui.propUse.activeSelf);
		Assert.False(ui.useBut.GetComponent<BoxCollider>().enabled);
		Assert.Empty(Package.GetInstance().prop_store);
		GameServer.Prop got = s.Props.Find(x => x.InBag);
		ui.propUse.SendMessage("Back");
		Assert.False(ui.propUse.activeSelf);
		Assert.True(ui.useBut.GetComponent<BoxCollider>().enabled);
		Prop added = Assert.Single(Package.GetInstance().prop_store);
		Assert.Equal(got.Id, added.Id);
		Assert.Equal(got.Ex, added.Id4excel);
		// 5: a small peach, 20 stamina.
		UseAlone(59, out s, out common);
		Assert.Equal(60, Player.GetInstance().Mobility);
		Assert.Equal(60, s.Mobility);
		Assert.Empty(Package.GetInstance().prop_store);
		Assert.Empty(s.Props.FindAll(x => x.InBag));
		// 6: double exp until the time the server gives, shown on the menu.
		UseAlone(107, out s, out common);
		Assert.Equal(GameServer.World.Time(s.Dble), Player.GetInstance().Dble.ToString("yyyy-MM-dd HH:mm:ss"));
		Assert.True(s.Dble > DateTime.Now.AddHours(1.9));
		Assert.True(common.doubleExp.activeSelf);
		Assert.Empty(Package.GetInstance().prop_store);
	}

	static string SpriteOf(GameObject go) { return go.GetComponent<UISprite>().spriteName; }

	[Fact]
	public void BagPagesAndUnlockingAPage()
	{
		GameServer.Player s = Scene.Login();
		Player p = Player.GetInstance();
		MenuCommon common = MenuScene();
		PackageUi ui = BagScene(common);
		Engine.Step();
		// The bag opens on page 1; its item slots are the packprop prefab, not written.
		common.gameObject.SendMessage("InitPackage");
		Assert.True(ui.gameObject.activeSelf);
		Assert.Equal("50000", Text(ui.gold));
		Assert.Equal("1000", Text(ui.coin));
		Assert.Equal(new[] { "b_page_up1", "b_page_dw2", "b_page_lock" }, new[] { SpriteOf(ui.pageIcon[0]), SpriteOf(ui.pageIcon[1]), SpriteOf(ui.pageIcon[2]) });
		ui.pageIcon[1].SendMessage("OnClick");
		Assert.Equal(2, ui.Page);
		Assert.Equal("b_page_dw1", SpriteOf(ui.pageIcon[0]));
		Assert.Equal("b_page_up2", SpriteOf(ui.pageIcon[1]));
		// A locked page offers itself for its price (page 3: price.bin row 1, gold) and unlocks.
		ui.pageIcon[2].SendMessage("OnClick");
		Assert.True(ui.openProp.activeSelf);
		Assert.False(ui.pageIcon[0].GetComponent<BoxCollider>().enabled);
		OpenPack open = ui.openProp.GetComponent<OpenPack>();
		Assert.Equal("gold", SpriteOf(open.payType));
		Assert.Equal("10000", Text(open.payNum));
		open.butOk.AddComponent<UIButtonMessage>().target = ui.openProp;
		open.butOk.GetComponent<UIButtonMessage>().functionName = "OpenPackage";
		open.butOk.SendMessage("OnClick");
		StepUntilReply(URL.URL_OPENPACKAGE1);
		Assert.Equal(3, Package.GetInstance().PackageNum);
		Assert.Equal(3, s.Bag);
		Assert.Equal(40000, p.Gold);
		Assert.Equal(40000, s.Gold);
		Assert.Equal("40000", Text(ui.gold));
		Assert.Equal("40000", Text(common.playGold));
		Assert.Equal("b_page_dw3", SpriteOf(ui.pageIcon[2]));
		Assert.False(ui.openProp.activeSelf);
		Assert.True(ui.pageIcon[0].GetComponent<BoxCollider>().enabled);
		ui.gameObject.SendMessage("Exit");
		Assert.False(ui.gameObject.activeSelf);
	}

	[Fact]
	public void SellingAnItemPaysItsPrice()
	{
		GameServer.Player s = Scene.Login();
		Player p = Player.GetInstance();
		MenuCommon common = MenuScene();
		PackageUi ui = BagScene(common);
		Engine.Step();
		common.gameObject.SendMessage("InitPackage");
		// The sell panel for 挑战令 (8, sold at 10), opened as the bag's sell button opens it; its
		// item icon is the packprop prefab. The player types 3 and confirms.
		Prop token = ITools.getPropByID(1);
		Assert.Throws<NullReferenceException>(() => ui.propSell.GetComponent<PropSell>().Init(token));
		Assert.True(ui.propSell.activeSelf);
		Assert.Equal("挑战令", Text(ui.propSell.GetComponent<PropSell>().propName));
		ui.propSell.SendMessage("inputNum", "3");
		Assert.Equal("30", Text(ui.propSell.GetComponent<PropSell>().sellPrice));
		ui.propSell.SendMessage("SellOk");
		StepUntilReply(URL.URL_SELLPROP1);
		Assert.Equal(50030, p.Gold);
		Assert.Equal(50030, s.Gold);
		Assert.Equal("50030", Text(ui.gold));
		Assert.Equal("50030", Text(common.playGold));
		Assert.Equal(5, Package.GetInstance().GetProp4excelId(1));
		Assert.Equal(5, s.Count(1));
	}

	// The stamina panel (two peach slots) as the menu holds it.
	static StrengthOpen StaminaScene(MenuCommon common)
	{
		GameObject panel = Go("panelStren", common.systemDialog);
		panel.SetActive(false);
		common.panelStren = panel;
		StrengthOpen so = panel.AddComponent<StrengthOpen>();
		so.menuCommon = common.gameObject;
		so.systemDialog = common.systemDialog;
		so.buyProp = Go("buyProp", panel);
		so.pos1 = Go("pos1", panel);
		so.pos1.transform.localPosition = new Vector3(-100, 0, 0);
		so.pos2 = Go("pos2", panel);
		so.pos2.transform.localPosition = new Vector3(100, 0, 0);
		so.num1 = Label(panel, "num1");
		so.num2 = Label(panel, "num2");
		so.sel = Go("sel", panel);
		Go("butOk", panel, typeof(BoxCollider));
		return so;
	}

	[Fact]
	public void StaminaPeachesAreEatenAndBought()
	{
		GameServer.Player s = Scene.Login(x => x.Mobility = 40);
		Player p = Player.GetInstance();
		MenuCommon common = MenuScene();
		StrengthOpen so = StaminaScene(common);
		Engine.Step();
		common.gameObject.SendMessage("Strength");
		Assert.True(so.gameObject.activeSelf);
		Assert.False(common.peachIcon.GetComponent<BoxCollider>().enabled);
		Assert.Equal("5", Text(so.num1));
		Assert.Equal("1", Text(so.num2));
		// A small peach (20), then the big one (50).
		so.gameObject.SendMessage("butOk");
		StepUntilReply(URL.URL_USEPROP1);
		Assert.Equal(60, p.Mobility);
		Assert.Equal("4", Text(so.num1));
		Assert.Equal(4, Package.GetInstance().GetProp4excelId(59));
		so.gameObject.SendMessage("sel2");
		Assert.Equal(new Vector3(100, 0, 0), so.sel.transform.localPosition);
		so.gameObject.SendMessage("butOk");
		StepUntilReply(URL.URL_USEPROP1);
		Assert.Equal(100, p.Mobility);
		Assert.Equal(100, s.Mobility);
		Assert.Equal("0", Text(so.num2));
		Assert.Equal(0, Package.GetInstance().GetProp4excelId(60));
		// No big peach left: its slot opens the purchase, the buyprop prefab. The purchase panel as
		// that prefab holds it, for shop row 68: two big peaches for 2 x 20 ingots.
		HttpRespone.respone = null;
		so.gameObject.SendMessage("sel2");
		so.gameObject.SendMessage("butOk");
		Assert.Null(HttpRespone.respone);
		GameObject buy = Go("buyprop", so.buyProp);
		BuyProp b = buy.AddComponent<BuyProp>();
		b.propPic = Sprite(buy, "pic");
		b.propName = Label(buy, "name");
		b.propNum = Label(buy, "num");
		b.buyCurrency = Sprite(buy, "currency");
		b.buyPrice = Label(buy, "price");
		b.Init(68, BuyProp.BuyPropKind.Strength, so.gameObject, common.systemDialog);
		Assert.Equal("大仙桃", Text(b.propName));
		Assert.Equal("prop60", SpriteOf(b.propPic));
		Assert.Equal("coin", SpriteOf(b.buyCurrency));
		buy.SendMessage("AddNum");
		Assert.Equal("2", Text(b.propNum));
		Assert.Equal("40", Text(b.buyPrice));
		buy.SendMessage("ButOk");
		StepUntilReply(URL.URL_MARKET_BUY1);
		Assert.Equal(960, p.Vcoin);
		Assert.Equal(960, s.Vcoin);
		Assert.Equal("960", Text(common.playCoin));
		Assert.Equal(2, Package.GetInstance().GetProp4excelId(60));
		Assert.Equal("2", Text(so.num2));
		Engine.Step();
		Assert.False(buy);
		so.gameObject.SendMessage("butCancel");
		Assert.False(so.gameObject.activeSelf);
		Assert.True(common.peachIcon.GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void TimedGiftsPayOncePerWindowAndAFullStaminaRefusesThePeach()
	{
		GameServer.Player s = Scene.Login(x => x.Charge = 45);
		Player p = Player.GetInstance();
		MenuCommon common = MenuScene();
		Engine.Step();
		// Full stamina: the peach stops before the request.
		HttpRespone.respone = null;
		common.gameObject.SendMessage("Peach");
		Assert.Null(HttpRespone.respone);
		// Copper, then ingots that lift VIP 0 to 2: a bag page, more money-tree draws, the VIP number.
		common.gameObject.SendMessage("RedBag");
		StepUntilReply(URL.URL_USEPEACH1);
		Assert.Equal(51000, p.Gold);
		Assert.Equal("51000", Text(common.playGold));
		Assert.NotEqual(default(DateTime), p.Lastfillgold);
		int tree = p.TreeLott;
		common.gameObject.SendMessage("Ruyi");
		StepUntilReply(URL.URL_USEPEACH1);
		Assert.Equal(1050, p.Vcoin);
		Assert.Equal("1050", Text(common.playCoin));
		Assert.Equal(2, p.Vip_level);
		Assert.Equal(2, s.Vip);
		Assert.Equal(tree + 10, p.TreeLott);
		Assert.Equal(s.TreeLott, p.TreeLott);
		Assert.Equal(3, Package.GetInstance().PackageNum);
		Assert.Equal(3, s.Bag);
		Assert.Equal(2, common.playVip.GetComponent<NumberPic>().num);
		// Taken gifts stop pulsing; a second copper gift waits for the next window.
		Engine.Step();
		Assert.False(common.redbagIcon.GetComponent<TweenScale>().enabled);
		Assert.False(common.ruyiIcon.GetComponent<TweenScale>().enabled);
		Assert.True(common.peachIcon.GetComponent<TweenScale>().enabled);
		// Its reply brings the stamina spent meanwhile, which the peach then fills.
		s.Mobility = 30;
		common.gameObject.SendMessage("RedBag");
		StepUntilReply(URL.URL_USEPEACH1);
		Assert.Equal(51000, p.Gold);
		Assert.Equal(30, p.Mobility);
		common.gameObject.SendMessage("Peach");
		StepUntilReply(URL.URL_USEPEACH1);
		Assert.Equal(p.MaxMobility, p.Mobility);
		Assert.Equal(s.MaxMo, s.Mobility);
		// Next day, ingots that lift the charge past the last row keep VIP 9.
		s.FillV = DateTime.Today.AddDays(-1);
		s.Charge = p.ChargeNum = 19999;
		s.Vip = p.Vip_level = 9;
		common.gameObject.SendMessage("Ruyi");
		StepUntilReply(URL.URL_USEPEACH1);
		Assert.Equal(9, p.Vip_level);
		Assert.Equal(9, s.Vip);
		Assert.Equal("1100", Text(common.playCoin));
	}

	static LotteryBut Card(Lottery l, int i) { return l.lotteryBut[i].GetComponent<LotteryBut>(); }

	[Fact]
	public void LoginDrawOpensWithTheMenuAndTurnsEveryCard()
	{
		GameServer.Player s = Scene.Login();
		Player p = Player.GetInstance();
		MenuCommon common = MenuScene();
		Menu menu = MainMenu(common.scene, common);
		Lottery l = menu.panelLott.GetComponent<Lottery>();
		Engine.Step();
		// Fresh from the guide with a free draw: the menu opens the login lottery over itself.
		Assert.True(l.gameObject.activeSelf && l.loginText.activeSelf && !l.treeText.activeSelf);
		Assert.False(p.ShowLott);
		Assert.Equal("p_title_loginpriz", SpriteOf(l.panelTitle));
		Assert.Equal("1", Text(l.freeNum));
		Assert.Equal("1", Text(l.loginDay));
		Assert.False(common.peachIcon.GetComponent<BoxCollider>().enabled);
		int gold = p.Gold;
		Dictionary<int, int> before = new Dictionary<int, int>();
		foreach (Prop x in Package.GetInstance().prop_store) before[x.Id4excel] = Package.GetInstance().GetProp4excelId(x.Id4excel);
		l.lotteryBut[4].SendMessage("Open");
		StepUntilReply(URL.URL_FREELOTT1);
		int key = p.Lott[0];
		LoginRewardBin prize = p.Bin_logins[key];
		Assert.Equal(0, p.FreeLott);
		Assert.Equal(new[] { key }, s.Lott.ToArray());
		Assert.Equal("0", Text(l.freeNum));
		if (prize.Item == 0) Assert.Equal(gold + prize.Number, p.Gold);
		else Assert.Equal(prize.Number, Package.GetInstance().GetProp4excelId(prize.Item) - (before.ContainsKey(prize.Item) ? before[prize.Item] : 0));
		// The card turns over to its prize; then the others show what they held.
		Scene.StepUntil(() => l.allButState(LotteryBut.LottAction.Open));
		Assert.Equal(prize.Item == 0 ? "prop_m" : "prop" + p.Bin_props[prize.Item].Resource, SpriteOf(Card(l, 4).prop));
		Assert.Equal(prize.Number.ToString(), Text(Card(l, 4).num));
		Assert.True(Card(l, 4).cover.activeSelf);
		Assert.False(Card(l, 0).cover.activeSelf);
		Assert.NotEqual("", Text(Card(l, 0).num));
		// No draw left: a click does nothing; leaving gives the menu back.
		HttpRespone.respone = null;
		l.lotteryBut[0].SendMessage("Open");
		Assert.Null(HttpRespone.respone);
		l.gameObject.SendMessage("Exit");
		Assert.False(l.gameObject.activeSelf);
		Assert.True(common.peachIcon.GetComponent<BoxCollider>().enabled);
		Assert.Equal(p.Gold.ToString(), Text(common.playGold));
	}

	[Fact]
	public void MoneyTreeDrawsGoldForIngotsAndResets()
	{
		GameServer.Player s = Scene.Login(x => x.FreeLott = 0);
		Player p = Player.GetInstance();
		MenuCommon common = MenuScene();
		Menu menu = MainMenu(common.scene, common);
		Lottery l = menu.panelLott.GetComponent<Lottery>();
		Engine.Step();
		Assert.False(l.gameObject.activeSelf);
		menu.gameObject.SendMessage("lottTree");
		Assert.True(l.gameObject.activeSelf && l.treeText.activeSelf);
		Assert.Equal("p_title_tree", SpriteOf(l.panelTitle));
		Assert.Equal("20", Text(l.treePay));
		Assert.Equal("3", Text(l.treeNum));
		int gold = p.Gold;
		l.lotteryBut[0].SendMessage("Open");
		StepUntilReply(URL.URL_TREELOTT1);
		Assert.Equal(980, p.Vcoin);
		Assert.Equal(980, s.Vcoin);
		Assert.Equal(2, p.TreeLott);
		Assert.Equal("2", Text(l.treeNum));
		Assert.Equal(s.Gold, p.Gold);
		Assert.True(p.Gold > gold);
		Scene.StepUntil(() => l.allButState(LotteryBut.LottAction.Open));
		Assert.Equal((p.Gold - gold).ToString(), Text(Card(l, 0).num));
		for (int i = 1; i < 9; i++) Assert.Equal("prop_m", SpriteOf(Card(l, i).prop));
		// A click on the opened cards turns them all back for the next draw.
		l.lotteryBut[3].SendMessage("Open");
		Scene.StepUntil(() => l.allButState(LotteryBut.LottAction.Init));
		Assert.True(l.allButState(LotteryBut.LottAction.Init));
		Assert.Equal("", Text(Card(l, 0).num));
		l.gameObject.SendMessage("Exit");
		Assert.False(l.gameObject.activeSelf);
		Assert.True(common.peachIcon.GetComponent<BoxCollider>().enabled);
		Assert.Equal(p.Gold.ToString(), Text(common.playGold));
	}

	[Fact]
	public void ArenaAndMatrixDoorsCheckTheLevelThenOpenTheirScene()
	{
		GameServer.Player s = Scene.Login(x => { x.FreeLott = 0; x.Level = 10; });
		Player p = Player.GetInstance();
		MenuCommon common = MenuScene();
		Menu menu = MainMenu(common.scene, common);
		PanelFight f = menu.panelFight.GetComponent<PanelFight>();
		Engine.Step();
		// The arena door at level 10: the level check (15) stops it before the request.
		menu.gameObject.SendMessage("openFight");
		Assert.True(f.gameObject.activeSelf);
		Assert.Equal("p_fight_title", SpriteOf(f.fightNm));
		Assert.False(common.peachIcon.GetComponent<BoxCollider>().enabled);
		HttpRespone.respone = null;
		f.gameObject.SendMessage("FightOrder");
		Assert.Null(HttpRespone.respone);
		f.closeFight();
		Scene.StepUntil(() => !f.gameObject.activeSelf);
		Assert.True(common.peachIcon.GetComponent<BoxCollider>().enabled);
		// The matrix door needs 10: its data, then the matrix scene.
		menu.gameObject.SendMessage("openLockMons");
		Assert.Equal("p_tower_title", SpriteOf(f.fightNm));
		f.gameObject.SendMessage("FightOrder");
		StepUntilReply(URL.URL_MATRIX1);
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal(GlobeScene.Matrix, GlobeScene.LoadName);
		Assert.Equal(1, MatrixData.getInstance().matrixNum);
		// The arena at level 15: its ranking data, then the fightrank scene.
		Application.loadedLevelName = null;
		f.showFight(true, 1);
		p.Level = 15;
		f.gameObject.SendMessage("FightOrder");
		StepUntilReply(URL.URL_RANK1);
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal(GlobeScene.FightRank, GlobeScene.LoadName);
		Assert.Equal(s.Rank, FightRankData.getInstance().rankNum);
		Assert.Equal(FightRankData.RankMode.Common, FightRankData.getInstance().mode);
		Assert.Equal(8, FightRankData.getInstance().top.Count);
	}

	[Fact]
	public void CardBookDoorLoadsThePhotosThenTheBook()
	{
		Scene.Login();
		Player p = Player.GetInstance();
		MenuCommon common = MenuScene();
		Engine.Step();
		common.gameObject.SendMessage("Achievement");
		StepUntilReply(URL.URL_CARD_PHOTO1);
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal(GlobeScene.CardBook, GlobeScene.LoadName);
		// Owned cards are 1, the rest of the book 0.
		Assert.Equal(1, p.cardphotos.Find(c => c.Index == 1).State);
		Assert.Contains(p.cardphotos, c => c.State == 0);
		Assert.All(p.cardphotos, c => Assert.True(p.Bin_cards.ContainsKey(c.Index)));
	}

	[Fact]
	public void LoginLotteryShowsTodaysEarlierDrawFirstWithoutAsking()
	{
		GameServer.Player s = Scene.Login(x => x.Lott.Add(3));
		Player p = Player.GetInstance();
		MenuCommon common = MenuScene();
		Menu menu = MainMenu(common.scene, common);
		Lottery l = menu.panelLott.GetComponent<Lottery>();
		Engine.Step();
		Assert.Equal(2, l.FreeN);
		int gold = p.Gold;
		HttpRespone.respone = null;
		l.lotteryBut[0].SendMessage("Open");
		Assert.Null(HttpRespone.respone);
		Scene.StepUntil(() => Card(l, 0).action == LotteryBut.LottAction.Open);
		Assert.Equal("2000", Text(Card(l, 0).num));
		Assert.Equal(gold, p.Gold);
		Assert.Equal("1", Text(l.freeNum));
		l.lotteryBut[1].SendMessage("Open");
		StepUntilReply(URL.URL_FREELOTT1);
		Assert.Equal(2, s.Lott.Count);
		Assert.Equal(0, l.FreeN);
	}

	[Fact]
	public void BagRefusalsChangeNothingAndSalesPayAlike()
	{
		GameServer.Player s = Scene.Login(x => { x.Gold = 6000; x.Props.Find(i => i.Ex == 303).Lv = 5; });
		Player p = Player.GetInstance();
		MenuCommon common = MenuScene();
		PackageUi ui = BagScene(common);
		StrengthOpen so = StaminaScene(common);
		Engine.Step();
		common.gameObject.SendMessage("InitPackage");
		// Page 3 costs 10000 copper: the server refuses, the bag stays at two pages.
		ui.pageIcon[2].SendMessage("OnClick");
		ui.openProp.SendMessage("OpenPackage");
		StepUntilReply(URL.URL_OPENPACKAGE1);
		Assert.Equal(2, Package.GetInstance().PackageNum);
		Assert.Equal(6000, p.Gold);
		Assert.Equal(2, s.Bag);
		// A peach at full stamina is refused and kept.
		common.gameObject.SendMessage("Strength");
		so.gameObject.SendMessage("butOk");
		StepUntilReply(URL.URL_USEPROP1);
		Assert.Equal("5", Text(so.num1));
		Assert.Equal(5, Package.GetInstance().GetProp4excelId(59));
		Assert.Equal(5, s.Count(59));
		// Armour sells by its level: the client adds what the server pays.
		Prop armour = ITools.getPropByID(303);
		Assert.Throws<NullReferenceException>(() => ui.propSell.GetComponent<PropSell>().Init(armour));
		ui.propSell.SendMessage("inputNum", "1");
		Assert.Equal("380", Text(ui.propSell.GetComponent<PropSell>().sellPrice));
		ui.propSell.SendMessage("SellOk");
		StepUntilReply(URL.URL_SELLPROP1);
		Assert.Equal(6380, p.Gold);
		Assert.Equal(6380, s.Gold);
		Assert.Null(ITools.getPropByID(303));
	}
}
