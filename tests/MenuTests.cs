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
	// The tables, then login.do as the server-select screen sends it; the shared lists of mails,
	// chats, missions and notices start empty.
	static GameServer.Player Login(Action<GameServer.Player> before = null)
	{
		Scene.LoadTables();
		MailData.getInstance().mails.Clear();
		MissionData.MissionList.Clear();
		typeof(ChatData).GetField("chatData", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Activator.CreateInstance(typeof(ChatData), true));
		typeof(AnounceData).GetField("data", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		GameServer.Player server = GameServer.World.ByAccount("test");
		before?.Invoke(server);
		Player p = Player.GetInstance();
		p.Account = "test";
		p.Pass = "123456";
		p.Uid = "1";
		URL.refreshLOCAL_URL("127.0.0.1:" + Scene.Port);
		new GameObject("select").AddComponent<UpdateServerSelect>().StartCoroutine("DoLoginReq");
		Scene.StepUntil(() => Application.loadedLevelName != null);
		Assert.Equal("Loading", Application.loadedLevelName);
		Application.loadedLevelName = null;
		return server;
	}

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

	// A request's coroutine is done when the single reply slot holds the reply of that URL.
	static void StepUntilReply(string url)
	{
		Scene.StepUntil(() => HttpRespone.respone != null && HttpRespone.respone.url == url);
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
		Login(s => { s.Dble = DateTime.Today.AddHours(13); s.Mobility = 50; });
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
		// One stamina point every 180 s.
		p.TimeStren = 179.99f;
		Engine.Step();
		Assert.Equal(51, p.Mobility);
		Assert.Equal("51/100", Text(m.playStren.GetComponent<Strength>().strNum));
		// Sound off and on again: the setting is kept and the button's sprites follow.
		m.gameObject.SendMessage("Sound");
		Assert.Equal(p.Music == 1 ? "b_soundon1" : "b_soundoff1", m.musicIcon.GetComponent<UISprite>().spriteName);
		Assert.Equal(p.Music, PlayerPrefs.GetInt("music"));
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
		GameServer.Player s = Login();
		GameObject menu = Go("Main");
		GameObject ticker = Go("ticker", menu);
		texttranslate t = ticker.AddComponent<texttranslate>();
		t.labletext = Label(ticker, "text");
		t.lableend = Go("end", ticker);
		t.di = Sprite(ticker, "di");
		t.labletext.SetActive(false);
		t.di.SetActive(false);
		// What the server has for the player by the next heartbeat.
		s.Mobility = 60;
		s.Mail("补偿", "维护补偿", 1001, 20);
		GameServer.World.Notices.Add("仙界大会即将开始");
		ChatScene(menu);
		StepUntilReply(URL.Url_GetMsg);
		Player p = Player.GetInstance();
		Assert.Equal(60, p.Mobility);
		Assert.Equal(3, MailData.getInstance().mails.Count);
		Assert.Equal("补偿", MailData.getInstance().mails[0].Title);
		// The ticker takes the broadcast, scrolls it once and hides again.
		Engine.Step();
		Assert.True(t.labletext.activeSelf && t.di.activeSelf);
		Assert.Equal("仙界大会即将开始", Text(t.labletext));
		Assert.Empty(p.Broadcast);
		for (int i = 0; i < 12 && t.di.activeSelf; i++) Engine.Step(1f);
		Assert.False(t.labletext.activeSelf || t.di.activeSelf);
	}
}
