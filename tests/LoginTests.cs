using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Signing in through to the first scene of the game: the login scene's panels (LoginRole,
/// UpdateCrRegist, UpdateServerSelect, CreatRole), the opening story and the Loading scene, run
/// against the server stand-in.
/// </summary>
public class LoginTests
{
	// The login scene as the editor gives it: the Anchor (LoginPanelChange) over the first-login
	// panel, the register panel, the server list and the role panel (HeadMove on Panel_CreatRole,
	// RandomName on the name box).
	private static LoginPanelChange LoginScene()
	{
		// The reply codes start empty so a test can wait for them to change, and LOCAL_URL starts
		// null so a test can show that no server was chosen.
		Scene.LoadTables();
		send.logCode = send.logUid = send.regCode = string.Empty;
		URL.LOCAL_URL = null;
		GameObject anchor = new GameObject("Anchor");
		LoginPanelChange change = anchor.AddComponent<LoginPanelChange>();
		change.scene = anchor;
		change.diradio = Child(anchor, "diradio");
		change.diradio.AddComponent<UIFilledSprite>();
		change.logoParti = Child(anchor, "logo");
		// One SystemDialog object is shared as the alert target of every panel below.
		GameObject sysalert = Child(anchor, "SystemDialog");

		change.firsttimelogin = Child(anchor, "firsttimelogin");
		LoginRole login = change.firsttimelogin.AddComponent<LoginRole>();
		login.name = Label(change.firsttimelogin, "name");
		login.password = Label(change.firsttimelogin, "password");
		login.fstLogin = change.firsttimelogin;
		login.sysalert = sysalert;
		login.diradio = change.diradio;
		login.logoParti = change.logoParti;

		change.selectServer = Child(anchor, "selectServer");
		// The server panel starts hidden; SignIn takes it becoming active as the sign that login
		// succeeded.
		change.selectServer.SetActive(false);
		UpdateServerSelect select = change.selectServer.AddComponent<UpdateServerSelect>();
		select.ServersParent = Child(change.selectServer, "grid");
		select.ServersParent.AddComponent<UIGrid>();
		select.lastSerParent = Child(change.selectServer, "last");
		select.fstLogin = change.firsttimelogin;
		select.scene = anchor;
		select.sysdia = sysalert;
		// The login panel holds the server panel so that it can switch to it after a good login.
		login.slctServer = change.selectServer;

		change.regist = Child(anchor, "regist");
		change.regist.SetActive(false);
		UpdateCrRegist regist = change.regist.AddComponent<UpdateCrRegist>();
		regist.accout_input = Label(change.regist, "account");
		regist.pwd_input = Label(change.regist, "pwd");
		regist.pwd_sure_input = Label(change.regist, "pwdSure");
		regist.controler = anchor;
		regist.sysalert = sysalert;
		regist.logopar = change.logoParti;
		regist.dilogo = change.diradio;

		// Role creation starts hidden; Enter waits either for this panel or for a loaded level,
		// whichever the account leads to.
		change.creatrole = Child(anchor, "Panel_CreatRole");
		change.creatrole.SetActive(false);
		CreatRole create = change.creatrole.AddComponent<CreatRole>();
		create.Success = Child(change.creatrole, "Success");
		create.LongNameLength = Child(change.creatrole, "LongNameLength");
		create.UnsafeName = Child(change.creatrole, "UnsafeName");
		create.UsedName = Child(change.creatrole, "UsedName");
		create.RoleName = Child(change.creatrole, "RoleName");
		// The name label is RoleName's only child, which the tests read back through GetChild(0).
		Label(create.RoleName, "Label");
		create.RoleName.AddComponent<RandomName>();
		create.sysdialogue = sysalert;
		create.disObj = anchor;
		create.logopar = change.logoParti;
		create.dilogo = change.diradio;
		HeadMove head = change.creatrole.AddComponent<HeadMove>();
		head.temp1 = Child(change.creatrole, "temp1").transform;
		head.temp2 = Child(change.creatrole, "temp2").transform;
		head.temp3 = Child(change.creatrole, "temp3").transform;
		// The head slots sit 150 apart: temp1 on the left, temp2 at the centre and temp3 on the
		// right, with head1 and head3 placed on their outer marks and head2 left at the centre.
		head.temp1.localPosition = new Vector3(-150, 0, 0);
		head.temp3.localPosition = new Vector3(150, 0, 0);
		head.head1 = Child(change.creatrole, "head1").transform;
		head.head2 = Child(change.creatrole, "head2").transform;
		head.head3 = Child(change.creatrole, "head3").transform;
		head.head1.position = head.temp1.position;
		head.head3.position = head.temp3.position;
		head.head1pic = Sprite(head.head1.gameObject, "pic");
		head.head2pic = Sprite(head.head2.gameObject, "pic");
		head.head3pic = Sprite(head.head3.gameObject, "pic");
		head.Man = Sprite(change.creatrole, "Man");
		head.Woman = Sprite(change.creatrole, "Woman");
		head.picshine = Child(change.creatrole, "picshine");
		// One frame lets the added components run their start-up code before a test acts.
		Engine.Step();
		return change;
	}

	/// <summary>
	/// Objects made here are active and parented, and Label and Sprite only add their one widget on
	/// top.
	/// </summary>
	private static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	private static GameObject Label(GameObject parent, string name)
	{
		GameObject go = Child(parent, name);
		go.AddComponent<UILabel>();
		return go;
	}

	private static GameObject Sprite(GameObject parent, string name)
	{
		GameObject go = Child(parent, name);
		go.AddComponent<UISprite>();
		return go;
	}

	private static string Text(GameObject go) { return go.GetComponent<UILabel>().text; }

	// The login button: the account typed in, then gameLogin.
	private static void SignIn(LoginPanelChange scene, string account, string pass)
	{
		LoginRole login = scene.firsttimelogin.GetComponent<LoginRole>();
		login.name.GetComponent<UILabel>().text = account;
		login.password.GetComponent<UILabel>().text = pass;
		scene.firsttimelogin.SendMessage("gameLogin");
		// The server panel turning active marks the end of a good login; a refused login leaves it
		// hidden.
		Scene.StepUntil(() => scene.selectServer.activeSelf, 30);
	}

	// The server screen's rows, one ServerCell a server as InitServerPage fills it; the prefab is
	// not written, so the rows are made here with what it holds.
	private static List<GameObject> ServerRows(UpdateServerSelect select)
	{
		// Each row is filled from one entry in Player.Servers and added to select.servers, which
		// is what Enter clicks.
		foreach (Server s in Player.GetInstance().Servers) {
			GameObject go = Child(select.ServersParent, "ServerCell");
			go.AddComponent<BoxCollider>();
			UpdateCellServer cell = go.AddComponent<UpdateCellServer>();
			cell.di = Sprite(go, "di");
			cell.serverNum = Label(go, "num").GetComponent<UILabel>();
			cell.serverName = Label(go, "name").GetComponent<UILabel>();
			cell.selected = Child(go, "selected");
			cell.controler = select.gameObject;
			cell.InitCellElement(new ServerCellElement(s.Id, s.Name, s.Ip_port, s.State), false, false, true);
			select.servers.Add(go);
		}
		return select.servers;
	}

	[Fact]
	public void SignInListsTheServersAndSavesTheAccount()
	{
		LoginPanelChange scene = LoginScene();
		SignIn(scene, "test", "123456");
		// 10023 is the code a good sign-in leaves; the wrong-password test below sees 10022.
		Assert.Equal("10023", send.logCode);
		Server server = Assert.Single(Player.GetInstance().Servers);
		Assert.Equal("127.0.0.1:" + Scene.Port, server.Ip_port);
		Assert.Equal("test", PlayerPrefs.GetString("uname"));
		Assert.Equal("123456", PlayerPrefs.GetString("upass"));
		Assert.Equal(ITools.UID, PlayerPrefs.GetString("uid"));
		// The client stores the encrypted logUid, and the server recorded the same value as the
		// account's LoginUid.
		Assert.Equal(ITools.Encrypt(send.logUid), Player.GetInstance().Uid);
		Assert.Equal(Player.GetInstance().Uid, GameServer.World.ByAccount("test").LoginUid);
		Assert.False(scene.firsttimelogin.activeSelf);
		// InitServerData has the list; its rows are the ServerCell prefab, which is not written.
		Assert.Equal("一区", Assert.Single(scene.selectServer.GetComponent<UpdateServerSelect>().SerCellEles).Name);
	}

	[Fact]
	public void WrongPasswordStopsBeforeTheLoginServer()
	{
		LoginPanelChange scene = LoginScene();
		SignIn(scene, "test", "654321");
		Assert.Equal("10022", send.logCode);
		Assert.Null(GameServer.World.ByAccount("test").LoginUid);
		Assert.Empty(Player.GetInstance().Servers);
		// A refused login saves nothing to PlayerPrefs.
		Assert.False(PlayerPrefs.HasKey("uname"));
		Assert.True(scene.firsttimelogin.activeSelf);
		Assert.False(scene.selectServer.activeSelf);

		// A quote or backslash in what is typed stays inside its JSON string.
		send.logCode = string.Empty;
		SignIn(scene, "test", "12\"34\\56");
		Assert.Equal("10022", send.logCode);
	}

	[Fact]
	public void RegisterThroughTheSignInServiceAndTheGameServer()
	{
		LoginPanelChange scene = LoginScene();
		scene.regist.SetActive(true);
		UpdateCrRegist regist = scene.regist.GetComponent<UpdateCrRegist>();
		regist.accout_input.GetComponent<UILabel>().text = "player01";
		regist.pwd_input.GetComponent<UILabel>().text = "secret1";
		regist.pwd_sure_input.GetComponent<UILabel>().text = "secret1";
		scene.regist.SendMessage("SureRegist");
		// Waits for the reply code to leave the empty value LoginScene set.
		Scene.StepUntil(() => send.regCode != string.Empty, 30);
		Assert.Equal("10012", send.regCode);
		Assert.Equal("secret1", GameServer.World.ByAccount("player01").Pass);
		// The success toast (a prefab) comes before the redirect to the login form.

		// regist.do is on the game server, so it goes where the chosen server set LOCAL_URL.
		URL.refreshLOCAL_URL("127.0.0.1:" + Scene.Port);
		regist.accout_input.GetComponent<UILabel>().text = "player02";
		// Only the account changes; both password boxes still hold "secret1" from the first
		// registration.
		scene.regist.SendMessage("Regist");
		Scene.StepUntil(() => GameServer.World.ByAccount("player02") != null, 30);
		Assert.Equal("secret1", GameServer.World.ByAccount("player02").Pass);
	}

	[Fact]
	public void RegisterChecksStopBeforeAnyRequest()
	{
		LoginPanelChange scene = LoginScene();
		scene.regist.SetActive(true);
		UpdateCrRegist regist = scene.regist.GetComponent<UpdateCrRegist>();
		string[][] refused = {
			new[] { "player01", "", "" },				// empty field
			new[] { "player01", "secret1", "secret2" },	// passwords differ
			new[] { "pl01", "secret1", "secret1" },		// account too short
			new[] { "player01", "abc", "abc" },			// password too short
			new[] { "玩家一号玩家", "secret1", "secret1" },	// not letters and digits
		};
		// Each row holds the account, the password and the confirmation.
		foreach (string[] input in refused) {
			regist.accout_input.GetComponent<UILabel>().text = input[0];
			regist.pwd_input.GetComponent<UILabel>().text = input[1];
			regist.pwd_sure_input.GetComponent<UILabel>().text = input[2];
			scene.regist.SendMessage("SureRegist");
			// The condition never holds, so frames run up to the limit and give any request time
			// to go out before the asserts.
			Scene.StepUntil(() => false, 5);
		}
		Assert.Equal(string.Empty, send.regCode);
		// Only the seeded test account exists, so no refused input created a player.
		Assert.Single(GameServer.World.Players);
	}

	// The server screen's buttons: the first row picked, then the login button.
	private static void Enter(LoginPanelChange scene)
	{
		UpdateServerSelect select = scene.selectServer.GetComponent<UpdateServerSelect>();
		// Rows are made only if a test has not already made them, so no server appears twice.
		if (select.servers.Count == 0) ServerRows(select);
		select.servers[0].SendMessage("OnClick");
		Assert.True(select.servers[0].GetComponent<UpdateCellServer>().IsChoosen);
		scene.selectServer.SendMessage("OnLogin");
		// An account with a role ends in a loaded level, and a new account ends on the role panel.
		Scene.StepUntil(() => Application.loadedLevelName != null || scene.creatrole.activeSelf, 30);
	}

	[Fact]
	public void ChooseAServerAndEnterFillsThePlayerAndAsksForLoading()
	{
		LoginPanelChange scene = LoginScene();
		GameServer.Player p = GameServer.World.ByAccount("test");
		// Saved progress 2, 8, 3 is checked further down as the client's area, place and enemy
		// ids.
		p.CopyA = 2;
		p.CopyS = 8;
		p.CopyN = 3;
		// Clearing the client's mails lets the count after login be compared with the server's
		// mails.
		MailData.getInstance().mails.Clear();
		SignIn(scene, "test", "123456");
		// No server chosen: the toast, and no request.
		ServerRows(scene.selectServer.GetComponent<UpdateServerSelect>());
		scene.selectServer.SendMessage("OnLogin");
		Scene.StepUntil(() => false, 10);
		// LOCAL_URL still null and LastServer still 0 show that no request went out.
		Assert.Null(URL.LOCAL_URL);
		Assert.Equal(0, p.LastServer);

		Enter(scene);
		// The game server URL is built from the chosen row's address under the /fantasy/ path.
		Assert.Equal("http://127.0.0.1:" + Scene.Port + "/fantasy/", URL.LOCAL_URL);
		Assert.Equal(1, p.LastServer);
		Player me = Player.GetInstance();
		Assert.Equal(p.Id, me.PlayerId);
		Assert.Equal("测试仙人", me.Name);
		Assert.Equal(5, me.Level);
		Assert.Equal(p.Cards.Count, me.cards.Count);
		Assert.Equal(p.Props.Count, Package.GetInstance().prop_store.Count);
		Assert.Equal(new[] { 2, 8, 3 }, new[] { CheckPointData.getInstance().AreaID, CheckPointData.getInstance().PlaceID, CheckPointData.getInstance().EnemyID });
		Assert.Equal(p.FreeLott, me.FreeLott);
		Assert.Equal(3, me.Bin_anounce.Count);
		Assert.Equal(p.Mails.Count, MailData.getInstance().mails.Count);
		Assert.Equal(GlobeScene.Menu, GlobeScene.LoadName);
		Assert.Equal(GlobeScene.Loading, Application.loadedLevelName);
	}

	[Fact]
	public void ANewAccountEntersRoleCreationAndCreatesItsRole()
	{
		LoginPanelChange scene = LoginScene();
		// The new account has no role yet, so Enter lands on role creation instead of Loading.
		GameServer.Player p = GameServer.World.AddAccount("player01", "secret1");
		SignIn(scene, "player01", "secret1");
		Enter(scene);
		Assert.True(scene.creatrole.activeSelf);
		Assert.False(scene.selectServer.activeSelf);
		Assert.Equal(p.Id, Player.GetInstance().PlayerId);
		Assert.Null(Application.loadedLevelName);
		// One frame lets the now active role panel start.
		Engine.Step();

		HeadMove head = scene.creatrole.GetComponent<HeadMove>();
		scene.creatrole.SendMessage("IsWoman");
		scene.creatrole.SendMessage("ClickHeadThree");
		// Frames run for the head move to finish before its results are read.
		Scene.StepUntil(() => false, 30);
		Assert.Equal(2, head.sexNum);
		Assert.Equal(3, head.picNum);
		Assert.Equal("head3", head.head3pic.GetComponent<UISprite>().spriteName);
		Assert.Equal(144f, head.head3pic.transform.localScale.x);

		CreatRole create = scene.creatrole.GetComponent<CreatRole>();
		create.RoleName.SendMessage("GetName");
		string name = Text(create.RoleName.transform.GetChild(0).gameObject);
		// The random name is one to four characters long.
		Assert.InRange(name.Length, 1, 4);
		scene.creatrole.SendMessage("CheckSubmit");
		// HasRole turns true once the server accepts the role, which carries the name, sex 2 and
		// face 3 chosen above.
		Scene.StepUntil(() => p.HasRole, 30);
		Assert.Equal(name, p.Name);
		Assert.Equal(2, p.Sex);
		Assert.Equal(3, p.Face);
		// The success toast (a prefab) comes before the player is filled and OpenWord is asked for.
	}

	[Fact]
	public void RoleNameChecksStopBeforeAnyRequest()
	{
		LoginPanelChange scene = LoginScene();
		// The reply slot is cleared; if it is still null at the end, no request was answered.
		HttpRespone.respone = null;
		scene.creatrole.SetActive(true);
		Engine.Step();
		GameObject label = scene.creatrole.GetComponent<CreatRole>().RoleName.transform.GetChild(0).gameObject;
		// The test only shows that none of these names reaches the server through CheckSubmit.
		foreach (string name in new[] { "八个字的角色名字", "Admin仙人", "仙人客服", "仙 人", "仙人!" }) {
			label.GetComponent<UILabel>().text = name;
			scene.creatrole.SendMessage("CheckSubmit");
			Engine.Step();
		}
		Assert.Null(HttpRespone.respone);
	}

	[Fact]
	public void OpeningStoryScrollsThenSetsTheShowFightAndAsksForTheGame()
	{
		Scene.LoadTables();
		// Attacks are cleared so the count of 4 below comes from the story's show fight alone.
		Battle.getInstance().attacks.Clear();
		GameObject story = new GameObject("OpenWord");
		UIPanel panel = story.AddComponent<UIPanel>();
		// The clip starts at x 150, and the assert after the wait needs x at 100 or less, so the
		// story must have scrolled at least 50.
		panel.clipRange = new Vector4(150, 0, 960, 640);
		UpdateOpenWord open = story.AddComponent<UpdateOpenWord>();
		// The cover fades in over the story and then calls GotoNextScene.
		open.cover = Sprite(story, "cover");
		// The cover starts hidden; once the story shows it, the fade runs from 0 and calls
		// GotoNextScene on the story object when it finishes.
		open.cover.SetActive(false);
		TweenAlpha fade = open.cover.AddComponent<TweenAlpha>();
		fade.from = 0f;
		fade.eventReceiver = story;
		fade.callWhenFinished = "GotoNextScene";
		Scene.StepUntil(() => Application.loadedLevelName != null);
		Assert.True(panel.clipRange.x <= 100f);
		Assert.True(open.cover.activeSelf);
		Assert.Equal(Battle.FightMode.ShowAnim, Battle.getInstance().Mode);
		Assert.Equal(5, Player.GetInstance().attCards.Count);
		Assert.Equal("魔神", Enemy.GetInstance().Name);
		Assert.Equal(5, Enemy.GetInstance().attCards.Count);
		Assert.Equal(4, Battle.getInstance().attacks.Count);
		Assert.Equal(1, Player.GetInstance().FreshLevel);
		Assert.Equal(GlobeScene.Game, GlobeScene.LoadName);
		Assert.Equal(GlobeScene.Loading, Application.loadedLevelName);
	}

	[Fact]
	public void LoadingShowsATipAndLoadsTheNextScene()
	{
		Scene.LoadTables();
		// Loading reads LoadName to know which scene to load after showing its tip.
		GlobeScene.LoadName = GlobeScene.Game;
		GameObject go = new GameObject("Loading");
		Loading loading = go.AddComponent<Loading>();
		loading.bgPic = Sprite(go, "bg");
		loading.tipLabel = Label(go, "tip");
		Engine.Step();
		string tip = Text(loading.tipLabel);
		// The tip shown is one of the player's tips followed by " .     ".
		Assert.Contains(Player.GetInstance().Tips, t => tip == t + " .     ");
		Assert.Contains(loading.bgPic.GetComponent<UISprite>().spriteName, new[] { "s_bg2", "s_bg3" });
		Assert.Equal(GlobeScene.Game, Application.loadedLevelName);
	}
}
