/*
 * Builds the checkpoint map, the stage window and the game scene by hand, then drives them with
 * SendMessage clicks. Results are checked on the client singletons (Player, Battle,
 * CheckPointData, Package) and on the server player read through Remote. The internal helpers here
 * are shared with ArenaTests through using static. A typical test logs in with a setup that seeds
 * the server player, opens a stage window and starts a fight. It steps until a level is loaded,
 * resets the engine and builds the game scene to watch the replay. Server answers arrive over
 * engine steps, so the tests wait with Scene.StepUntil or Answered.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Checkpoints and battles: the checkpoint map, a stage fight, the replay, the result, a saved
/// battle. The scenes are built as the editor gives them to their scripts.
/// </summary>
public class BattleTests
{

	// Steps until the request sent after last is answered and its caller has read the answer.
	internal static void Answered(WWW last)
	{
		Scene.StepUntil(() => HttpRespone.respone != last && HttpRespone.respone.isDone);
		// Two more frames give the caller's polling code time to act on the answer before the
		// asserts run.
		Engine.Step();
		Engine.Step();
	}

	internal static GameObject Go(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		// Without a parent, the object stays at the top of the scene.
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	internal static GameObject Go<T>(string name, GameObject parent = null) where T : Component, new()
	{
		// The new() constraint matches the component types used with it, such as UISprite, UILabel
		// and BoxCollider.
		GameObject go = Go(name, parent);
		go.AddComponent<T>();
		return go;
	}

	// A button whose click NGUI hands to target's function.
	internal static GameObject Button(string name, GameObject target, string function, GameObject parent = null)
	{
		// The BoxCollider is what lets the button receive clicks.
		GameObject go = Go<BoxCollider>(name, parent);
		// UIButtonMessage calls functionName on target. This is why target and parent can differ:
		// a button can live under one object and call another.
		UIButtonMessage m = go.AddComponent<UIButtonMessage>();
		m.target = target;
		m.functionName = function;
		return go;
	}

	// Gives each named GameObject field (each element of an array field) of script an object under
	// it, named as the scene names it (lower case), carrying a component of that type.
	internal static void Fill(MonoBehaviour script, Type type, string names)
	{
		// Names are split on single spaces, so each space-separated word must be a public field of
		// the script.
		foreach (string name in names.Split(' '))
		{
			// GetField(string) finds only public fields. Any other name gives null, and the next
			// line then throws.
			System.Reflection.FieldInfo f = script.GetType().GetField(name);
			// An array field is filled element by element as name0, name1 and so on, so the script
			// must already have allocated it. Its length decides how many children are made.
			if (f.GetValue(script) is GameObject[] all)
				for (int i = 0; i < all.Length; i++) all[i] = Part(script, name + i, type);
			else f.SetValue(script, Part(script, name, type));
		}
	}

	// The rest of script's GameObject fields, as plain objects.
	internal static void Fill(MonoBehaviour script)
	{
		// Only public fields whose type is exactly GameObject and whose value is still null are
		// filled. Array fields and fields set earlier are left as they are.
		foreach (System.Reflection.FieldInfo f in script.GetType().GetFields())
			if (f.FieldType == typeof(GameObject) && (GameObject)f.GetValue(script) == null) Fill(script, null, f.Name);
	}

	static GameObject Part(MonoBehaviour script, string name, Type type)
	{
		// Children are named in lower case, so fightRecordUp becomes fightrecordup. A null type
		// gives a plain object.
		GameObject go = Go(name.ToLower(), script.gameObject);
		if (type != null) go.AddComponent(type);
		return go;
	}

	/// <summary>
	/// The server player of the test account is looked up afresh on each read.
	/// </summary>
	internal static GameServer.Player Remote { get { return GameServer.World.ByAccount("test"); } }

	// The CheckPoint scene: six stage buttons over the area's background.
	static CheckPointUI CheckPointScene()
	{
		GameObject root = Go("CheckPoint");
		root.SetActive(false);
		CheckPointUI ui = root.AddComponent<CheckPointUI>();
		ui.bg = Go<UISprite>("bg", root);
		ui.scene = Go("scene", root);
		ui.panelFight = Go("panelFight", root);
		ui.systemDialog = Go("systemDialog", root);
		ui.DiaFreshPanel = Go("DiaFreshPanel", root);
		ui.mainMenu = Go("mainMenu", root);
		// freshButtons gets an array of five with every element left null.
		ui.freshButtons = new GameObject[5];
		// The menu bar is the menu's part: here it only shows the money.
		MenuCommon menu = Go("menuCommon", root).AddComponent<MenuCommon>();
		// The menu bar's script is disabled, so its own code does not run. Only its gold and coin
		// labels are read.
		menu.enabled = false;
		menu.playGold = Go<UILabel>("gold", menu.gameObject);
		menu.playCoin = Go<UILabel>("coin", menu.gameObject);
		ui.menuCommon = menu.gameObject;
		// Six places are numbered 1 to 6 in id. No positions are set here; the test expects the
		// script to place them from Bin_copy4uis.
		for (int i = 0; i < 6; i++)
		{
			GameObject place = Go("place" + (i + 1), root);
			UpdateCheckPointBut b = place.AddComponent<UpdateCheckPointBut>();
			b.id = i + 1;
			b.copyUi = root;
			// Each place's main button sends clickBut to the place itself.
			b.butAll = Button("butAll", place, "clickBut", place);
			b.butIcon = Go<UISprite>("icon", place);
			b.butName = Go<UISprite>("name", place);
			b.starPos = Go("starPos", place);
			// Five stars sit under starPos, and Stars counts the active ones.
			for (int s = 0; s < 5; s++) b.star[s] = Go("star" + s, b.starPos);
			ui.place[i] = place;
		}
		root.SetActive(true);
		Engine.Step();
		return ui;
	}

	static UpdateCheckPointBut Place(CheckPointUI ui, int place)
	{
		return ui.place[place - 1].GetComponent<UpdateCheckPointBut>();
	}

	static int Stars(CheckPointUI ui, int place)
	{
		// The count of active stars is what the map shows for that place.
		return Array.FindAll(Place(ui, place).star, s => s.activeSelf).Length;
	}

	[Fact]
	public void CheckPointMapShowsTheAreaOpensAStageChangesAreaAndGoesBack()
	{
		Scene.Login(p => { p.CopyA = 2; p.CopyS = 3; p.CopyN = 2; p.Hard[1] = 3; p.Hard[2] = 1; });
		CheckPointUI ui = CheckPointScene();
		// The map opens on area 1 even though area 2 is open. The saved "copy" preference set
		// below is what moves it to area 2.
		Assert.Equal(1, ui.AreaID);
		Assert.Equal("copy_bg1", ui.bg.GetComponent<UISprite>().spriteName);
		Assert.Equal("copy_icon6", Place(ui, 6).butIcon.GetComponent<UISprite>().spriteName);
		Assert.True(Place(ui, 6).butAll.GetComponent<BoxCollider>().enabled);
		// Place 2 shows two stars and place 3 none, following the seeded Hard values.
		Assert.Equal(2, Stars(ui, 2));
		Assert.Equal(0, Stars(ui, 3));
		// place[1] is place 2, and its x matches entry 2 of Bin_copy4uis, which is keyed from 1.
		Assert.Equal(Player.GetInstance().Bin_copy4uis[2].X, ui.place[1].transform.localPosition.x);

		// A stage opens its window: the window is a prefab, so this runs up to it.
		Place(ui, 2).butAll.SendMessage("OnClick");
		Assert.Null(Application.loadedLevelName);

		// Area 2 is open (opencopy 2); area 3 is not.
		ui.OnRecfinish("3");
		Assert.Null(Application.loadedLevelName);
		ui.OnRecfinish("2");
		Assert.Equal(GlobeScene.CheckPoint, GlobeScene.LoadName);
		// Area 2 is accepted. The Loading level is loaded while CheckPoint is the name asked for
		// next, and the choice is saved as "copy" 2.
		Assert.Equal(GlobeScene.Loading, Application.loadedLevelName);
		Assert.Equal(2, PlayerPrefs.GetInt("copy"));
		Engine.Reset();
		ui = CheckPointScene();
		Assert.Equal(2, ui.AreaID);
		// With CopyS 3, place 3 of area 2 is open and place 4 is shown with its closed icon and no
		// active collider.
		Assert.Equal("copy_icon3", Place(ui, 3).butIcon.GetComponent<UISprite>().spriteName);
		Assert.Equal("copy_icond4", Place(ui, 4).butIcon.GetComponent<UISprite>().spriteName);
		Assert.False(Place(ui, 4).butAll.GetComponent<BoxCollider>().enabled);

		ui.SendMessage("Back");
		Assert.Equal(GlobeScene.Menu, GlobeScene.LoadName);
		// Going back clears the player's current checkpoint id to 0.
		Assert.Equal(0, Player.GetInstance().NowCopyId);
	}

	// The stage window prefab's objects, handed over as CheckPointUI.OnCheckPointPop does after
	// its Instantiate (the click on the stage runs up to that point).
	static UpdateCheckPointWindow Window(CheckPointUI ui, int place)
	{
		// The window is built inactive and switched on before the stage click, so its script has
		// every field set when it starts.
		GameObject root = Go("CheckPointWindow");
		root.SetActive(false);
		UpdateCheckPointWindow w = root.AddComponent<UpdateCheckPointWindow>();
		w.title = Go<UISprite>("title", root);
		for (int i = 0; i < 5; i++)
		{
			// Levels are numbered from 1 and placed 100 units apart, so a selection frame at x 400
			// marks level 5.
			GameObject level = Go("level" + (i + 1), root);
			UpdateCheckPointElement e = level.AddComponent<UpdateCheckPointElement>();
			e.id = i + 1;
			e.window = root;
			e.frame = Go<UISprite>("frame", level);
			e.icon = Go<UISprite>("icon", level);
			e.label = Go<UILabel>("label", level);
			level.transform.localPosition = new Vector3(100 * i, 0, 0);
			w.levels[i] = level;
		}
		w.frameSel = Go("frameSel", root);
		w.commonButtonFrame = Go("commonButtonFrame", root);
		w.hardButtonFrame = Go("hardButtonFrame", root);
		// All four buttons send their handler to the window root.
		w.refreshButton = Button("refreshButton", root, "OnRefreshButton", root);
		w.fightButton = Button("fightButton", root, "OnFightButton", root);
		w.commonModeButton = Button("commonModeButton", root, "OnCommonModeButton", root);
		w.hardModeButton = Button("hardModeButton", root, "OnHardModeButton", root);
		root.SetActive(true);
		// The stage click runs the map's handler and sets CheckPointData for this place before the
		// window is initialised.
		Place(ui, place).butAll.SendMessage("OnClick");
		CheckPointData d = CheckPointData.getInstance();
		// When AreaID*6+place is below GetCurrentPlaceRate(), the window gets 6; otherwise it gets
		// EnemyID. For example, area 1 place 2 compares 8 with that rate.
		int enemies = ui.AreaID * 6 + place < d.GetCurrentPlaceRate() ? 6 : d.EnemyID;
		w.InitWindow(ui.AreaID, place, enemies, d.GetHardModeRate(ui.AreaID, place));
		// The window is parented to the map, as the map's handler would have done.
		w.SetParent(ui.gameObject);
		return w;
	}

	static string Frame(UpdateCheckPointWindow w, int enemy)
	{
		return w.levels[enemy - 1].GetComponent<UpdateCheckPointElement>().frame.GetComponent<UISprite>().spriteName;
	}

	[Fact]
	public void StageFightFillsTheBattleAddsTheDropAndAsksForTheGame()
	{
		Scene.Login(p => p.CopyN = 5);
		UpdateCheckPointWindow w = Window(CheckPointScene(), 1);
		// With CopyN 5, level 5 shows Bin_copynpcs[5]'s name and the next-enemy frame.
		Assert.Equal(Player.GetInstance().Bin_copynpcs[5].Name, w.levels[4].GetComponent<UpdateCheckPointElement>().label.GetComponent<UILabel>().text);
		Assert.Equal("u_frame_70_02", Frame(w, 5));
		// Clicking level 5 selects it, and the frame moves to x 400 (index 4 × 100).
		w.levels[4].SendMessage("OnClick");
		Assert.Equal(5, w.CurrentID);
		Assert.Equal(400f, w.frameSel.transform.localPosition.x);
		// Item 36 is counted before the fight, because the win below adds one.
		int stones = Package.GetInstance().GetProp4excelId(36);

		w.fightButton.SendMessage("OnClick");
		Scene.StepUntil(() => Application.loadedLevelName != null);
		Battle b = Battle.getInstance();
		Assert.Equal(GlobeScene.Game, GlobeScene.LoadName);
		// This enemy has not been beaten before, so IsClean is false and the fight cannot be
		// skipped.
		Assert.Equal(Battle.FightMode.FuBen, b.Mode);
		Assert.Equal(5, b.NpcNum);
		Assert.False(b.IsClean);
		Assert.Equal(3, Player.GetInstance().attCards.Count);
		Assert.Single(Player.GetInstance().attCardsPre);
		Assert.Equal(3, Enemy.GetInstance().attCards.Count);
		Assert.Equal(700, Enemy.GetInstance().Hp);
		// The replay holds one attack for each entry in the server's "atts" array of the last
		// fight.
		Assert.Equal(((System.Text.Json.Nodes.JsonArray)Remote.LastFight["atts"]).Count, b.attacks.Count);
		Assert.True(b.bResult.result);
		Assert.Equal(stones + 1, Package.GetInstance().GetProp4excelId(36));
		// Each fight takes one Mobility on the server. The restart in the replay test leaves 98.
		Assert.Equal(99, Remote.Mobility);
		// The boss opens the next place and its hard mode, and the map tells of it.
		CheckPointData d = CheckPointData.getInstance();
		// Beating enemy 5 opens place 2, sets hard mode for area 1 place 1 to 1 and counts one
		// unlock.
		Assert.Equal(2, d.PlaceID);
		Assert.Equal(1, d.GetHardModeRate(1, 1));
		Assert.Equal(1, d.UnlockNum);
	}

	[Fact]
	public void StageWindowStopsBeforeTheRequestShowsErrorsAndResetsAPlace()
	{
		Scene.Login(p => { p.CopyS = 3; p.Hard[0] = 6; p.Stars[0] = 5; p.Bag = 1; p.Mobility = 0; });
		CheckPointUI ui = CheckPointScene();
		// Stars[0] = 5 shows as five lit stars on place 1.
		Assert.Equal(5, Stars(ui, 1));
		WWW last = HttpRespone.respone;

		// Place 2: every common enemy beaten, hard mode not yet open.
		UpdateCheckPointWindow w = Window(ui, 2);
		// Hard mode on place 2 is not open, so the click leaves the hard frame hidden.
		w.hardModeButton.SendMessage("OnClick");
		Assert.False(w.hardButtonFrame.activeSelf);
		// With no enemy chosen (-1) the fight button does nothing. With enemy 2 and Bag 1 it only
		// asks a question; neither sends a request.
		w.CurrentID = -1;
		w.fightButton.SendMessage("OnClick");
		w.CurrentID = 2;
		w.fightButton.SendMessage("OnClick");
		Engine.Step();
		Assert.Same(last, HttpRespone.respone);
		// The full bag's question, answered yes: no stamina left.
		w.SendMessage("OnFightButtonNow");
		Answered(last);
		Assert.Contains("\"e\":22", HttpRespone.respone.text);
		Assert.Null(Battle.getInstance().JsonD);
		Assert.Null(Application.loadedLevelName);

		// Place 1: all five hard enemies beaten.
		w = Window(ui, 1);
		w.hardModeButton.SendMessage("OnClick");
		// Hard[0] = 6 puts CurrentID past the fifth enemy, so every hard frame shows as beaten.
		Assert.True(w.hardButtonFrame.activeSelf);
		Assert.Equal(6, w.CurrentID);
		Assert.Equal("u_frame_70_01", Frame(w, 5));
		last = HttpRespone.respone;
		// When every enemy is beaten, fighting only asks whether to reset, so no request is sent.
		w.fightButton.SendMessage("OnClick");
		Engine.Step();
		Assert.Same(last, HttpRespone.respone);

		// The reset's question, answered yes.
		long vcoin = Player.GetInstance().Vcoin;
		// OnRefreshOKButton is the yes answer. The wait ends when hard mode for area 1 place 1 is
		// back to 1.
		w.SendMessage("OnRefreshOKButton");
		Scene.StepUntil(() => CheckPointData.getInstance().GetHardModeRate(1, 1) == 1);
		Assert.Equal(1, w.CurrentID);
		Assert.Equal("u_frame_70_02", Frame(w, 1));
		Assert.Equal(1, CheckPointData.getInstance().GetHaveRefreshRate(1, 1));
		// The reset costs the Price of Bin_prices[24]. The menu bar's coin label shows the
		// server's new Vcoin.
		Assert.Equal(vcoin - Player.GetInstance().Bin_prices[24].Price, Player.GetInstance().Vcoin);
		Assert.Equal(Remote.Vcoin, Player.GetInstance().Vcoin);
		Assert.Equal(Remote.Vcoin.ToString(), ui.menuCommon.GetComponent<MenuCommon>().playCoin.GetComponent<UILabel>().text);
		// After the reset, place 1 shows no stars.
		Assert.Equal(0, Stars(ui, 1));
	}

	// The game scene: the field's slots, the heroes' panels, the intro and hp comparison pieces,
	// the element wheel, the skill banner and the result screens (FightPrize, FightLevel).
	internal static Game GameScene()
	{
		GameObject root = Go("game");
		root.SetActive(false);
		Game game = root.AddComponent<Game>();
		Fill(game, typeof(UILabel), "playerName playerHp playerHpTotal playerLevel enemyName enemyHp enemyHpTotal enemyLevel");
		Fill(game, typeof(UISprite), "fightBgPic playerFace enemyFace copyPic hpCompEhead hpCompEheadCp jumpFightPic");
		// Blood, NumberPic, Five and FightSkill are game scripts, so these children carry working
		// components rather than plain objects.
		Fill(game, typeof(Blood), "playerBlood enemyBlood hpSlidePpic hpSlideEpic");
		Fill(game, typeof(NumberPic), "fightRoundNum playerSpeed enemySpeed playerVip enemyVip");
		Fill(game, typeof(BoxCollider), "plitem emitem");
		Fill(game, typeof(Five), "fiveObj");
		// The element wheel's own GameObject fields are filled as plain objects under it.
		Fill(game.fiveObj.GetComponent<Five>());
		Fill(game, typeof(FightSkill), "fightSkill");
		Fill(game.fightSkill.GetComponent<FightSkill>(), typeof(UISprite), "skillIcon skillText");
		// The skip button sends JumpFight to the game root.
		game.jumpFightBut = Button("jumpfightbut", root, "JumpFight", root);

		// The result screen has a BoxCollider, so the OnClick sent by CloseLevelUps reaches
		// FightPrize.
		GameObject prizeGo = Go<BoxCollider>("fightprize", root);
		prizeGo.SetActive(false);
		FightPrize prize = prizeGo.AddComponent<FightPrize>();
		Fill(prize, typeof(UILabel), "prizeGold prizeExp losePlVec losePlEquip losePlCard losePlFight loseEmVec loseEmEquip loseEmCard loseEmFight");
		Fill(prize, typeof(UISprite), "prizePic prizePicBg");
		// The restart button lives on the result screen but sends Restart to the game root. The
		// exit button sends GameBack to the result screen itself.
		prize.prizeButRe = Button("prizebutre", root, "Restart", prizeGo);
		prize.prizeButRe.AddComponent<UISprite>();
		prize.prizeButRe.AddComponent<UIImageButton>();
		prize.prizeButExit = Button("prizebutexit", prizeGo, "GameBack", prizeGo);
		prize.game = root;
		// fightProp is an array, filled as fightprop0 and onward.
		Fill(prize, null, "fightProp");
		// The level-up panel hangs under the game root, starts hidden and links back to the result
		// screen.
		GameObject levelGo = Go("prizelevel", root);
		levelGo.SetActive(false);
		FightLevel level = levelGo.AddComponent<FightLevel>();
		Fill(level, typeof(UILabel), "pLevelTo pHp1 pHp2 cName cLevelTo cHp1 cHp2 cAtt1 cAtt2 cDef1 cDef2");
		Fill(level, typeof(UISprite), "pHeadPic cPic");
		level.fightPrize = prizeGo;
		Fill(level);
		// The result screen and the game share the same level-up panel.
		prize.prizeLevel = game.prizeLevel = levelGo;
		game.fightPrize = prizeGo;
		// These calls run last, so only fields still null become plain objects.
		Fill(prize);
		Fill(game);
		root.SetActive(true);
		Engine.Step();
		return game;
	}

	// Logs in, fights the stage's enemy through its window and opens the game scene.
	internal static Game PlayStage(int place, int enemy, Action<GameServer.Player> setup = null)
	{
		// The setup seeds the server player before login, as in every test.
		Scene.Login(setup);
		UpdateCheckPointWindow w = Window(CheckPointScene(), place);
		// The enemy number is counted from 1, so enemy 1 is levels[0].
		w.levels[enemy - 1].SendMessage("OnClick");
		w.fightButton.SendMessage("OnClick");
		Scene.StepUntil(() => Application.loadedLevelName != null);
		Assert.Equal(GlobeScene.Game, GlobeScene.LoadName);
		// The reset clears the loaded level, so the game scene is built as the one that was just
		// asked for.
		Engine.Reset();
		return GameScene();
	}

	static T Part<T>(Game game, string name) where T : Component
	{
		// This reads a public GameObject field of Game by name and returns one of its components.
		return ((GameObject)typeof(Game).GetField(name).GetValue(game)).GetComponent<T>();
	}

	[Fact]
	public void ReplayRunsTheIntroDealsTheFirstTurnSkipsToThePrizeAndRestarts()
	{
		// CopyN 2 means enemy 1 was beaten already, so IsClean is true and the skip works.
		Game game = PlayStage(1, 1, p => p.CopyN = 2);
		Player pl = Player.GetInstance();
		Assert.True(Battle.getInstance().IsClean);
		Assert.Equal(pl.Name, Part<UILabel>(game, "playerName").text);
		// The hp labels show 1400 for the player and 300 for the enemy's total.
		Assert.Equal("1400", Part<UILabel>(game, "playerHp").text);
		Assert.Equal("300", Part<UILabel>(game, "enemyHpTotal").text);
		Assert.Equal("c_lbody_" + Enemy.GetInstance().Face, Part<UISprite>(game, "copyPic").spriteName);
		// The enemy's face stays hidden while its body picture is shown.
		Assert.False(game.enemyFace.activeSelf);
		// Speed 95 + 5 a level + the worn sword's 10; the enemy shows none outside the ranking.
		Assert.Equal(130, Part<NumberPic>(game, "playerSpeed").num);
		// NumberPic's num is read directly, not from a label.
		Assert.Equal(0, Part<NumberPic>(game, "enemySpeed").num);
		Assert.False(game.plitem[0].activeSelf);

		// The replay uses up attacks as it plays, so a shorter list means the first turn has been
		// dealt.
		int turns = Battle.getInstance().attacks.Count;
		Scene.StepUntil(() => Battle.getInstance().attacks.Count < turns);
		// After the first turn, the item slots of both sides are shown and the player moves first.
		Assert.True(game.plitem[0].activeSelf && game.emitem[4].activeSelf);
		Assert.True(game.playerFirst.activeSelf);
		Assert.Equal(1, Part<NumberPic>(game, "fightRoundNum").num);

		// The first card would be dealt from the card prefab; a cleared stage may be skipped.
		game.jumpFightBut.SendMessage("OnClick");
		// The skip goes straight to the result screen, and the win panel shows the battle's money.
		Scene.StepUntil(() => game.fightPrize.activeSelf);
		Assert.True(game.fightPrize.GetComponent<FightPrize>().win.activeSelf);
		Assert.Equal(Battle.getInstance().bResult.money.ToString(), game.fightPrize.GetComponent<FightPrize>().prizeGold.GetComponent<UILabel>().text);
		Assert.False(game.fightSkill.activeSelf);

		// Restart, once the level panels are closed: the stage is fought again and replayed anew.
		CloseLevelUps(game);
		// Restart sends the stage fight again, so it costs one more Mobility and refills attacks
		// from the new fight.
		game.fightPrize.GetComponent<FightPrize>().prizeButRe.SendMessage("OnClick");
		Scene.StepUntil(() => !game.fightPrize.activeSelf);
		Assert.Equal(98, Remote.Mobility);
		Assert.Equal(((System.Text.Json.Nodes.JsonArray)Remote.LastFight["atts"]).Count, Battle.getInstance().attacks.Count);
		// The replay starts over: the round counter is back to 0 and the item slots are hidden.
		Assert.Equal(0, Part<NumberPic>(game, "fightRoundNum").num);
		Assert.False(game.plitem[0].activeSelf);
		Assert.True(game.fightPrize.GetComponent<FightPrize>().prizeButExit.GetComponent<BoxCollider>().enabled);
	}

	// Clicks the result screen until every level panel has been shown and closed.
	internal static void CloseLevelUps(Game game)
	{
		// The exit button's collider turns on only after every level panel is closed, so it marks
		// when to stop.
		BoxCollider exit = game.fightPrize.GetComponent<FightPrize>().prizeButExit.GetComponent<BoxCollider>();
		// Each click is followed by ten frames. After ten clicks the loop stops, even if exit is
		// still off, and the caller's asserts catch that.
		for (int i = 0; i < 10 && !exit.enabled; i++)
		{
			game.fightPrize.SendMessage("OnClick");
			for (int f = 0; f < 10; f++) Engine.Step();
		}
	}

	[Fact]
	public void WinSavesMoneyExpLevelAndCardExpThenGoesBackToTheMap()
	{
		// Exp 1490 is enough for this win to raise the player to level 6.
		Game game = PlayStage(1, 1, p => p.Exp = 1490);
		Player pl = Player.GetInstance();
		int gold = pl.Gold;
		// The card with State 6 is tracked by itself; it gains 15 exp from the win.
		Card reserve = pl.cards.Find(c => c.State == 6);
		int reserveExp = reserve.Exp;
		game.jumpFightBut.SendMessage("OnClick");
		Scene.StepUntil(() => game.fightPrize.activeSelf);
		FightLevel level = game.prizeLevel.GetComponent<FightLevel>();
		// The level-up panel shows level 6 and the old hp of 1400, while Health is already 1500.
		Assert.True(level.playerLevelUp.activeSelf);
		Assert.Equal("6", level.pLevelTo.GetComponent<UILabel>().text);
		Assert.Equal("1400", level.pHp1.GetComponent<UILabel>().text);
		Assert.Equal(6, pl.Level);
		Assert.Equal(1500, pl.Health);
		// Exit stays off until the level-up panels are closed.
		Assert.False(game.fightPrize.GetComponent<FightPrize>().prizeButExit.GetComponent<BoxCollider>().enabled);

		CloseLevelUps(game);
		// The win pays 30 gold, and the server's gold and exp must match the client's.
		Assert.Equal(gold + 30, pl.Gold);
		Assert.Equal(Remote.Gold, pl.Gold);
		Assert.Equal(Remote.Exp, pl.Exp);
		// Every server card's exp and level must match the client card with the same id.
		foreach (GameServer.Card c in Remote.Cards)
		{
			Card mine = pl.cards.Find(x => x.Id == c.Id);
			Assert.Equal(c.Exp, mine.Exp);
			Assert.Equal(c.Lv, mine.Level);
		}
		Assert.Equal(reserveExp + 15, reserve.Exp);

		game.fightPrize.GetComponent<FightPrize>().prizeButExit.SendMessage("OnClick");
		Assert.Equal(GlobeScene.CheckPoint, GlobeScene.LoadName);
		// Leaving returns to the checkpoint map and empties the battle's attack list.
		Assert.Empty(Battle.getInstance().attacks);
	}

	[Fact]
	public void SkipIsRefusedUntilTheStageIsWon()
	{
		// Without a setup, enemy 1 has not been beaten, so the fight is not clean.
		Game game = PlayStage(1, 1);
		Assert.False(Battle.getInstance().IsClean);
		UISprite notice = Part<UISprite>(game, "jumpFightPic");
		// The notice's alpha is zeroed first, so reading 1 afterwards proves the refused skip
		// showed it.
		notice.alpha = 0;
		game.jumpFightBut.SendMessage("OnClick");
		for (int i = 0; i < 20; i++) Engine.Step();
		Assert.Equal(1f, notice.alpha);
		Assert.False(game.fightPrize.activeSelf);
		for (int i = 0; i < 100; i++) Engine.Step();
		// After about a hundred more frames the notice has faded to 0, and the result screen never
		// opened.
		Assert.Equal(0f, notice.alpha);
	}

	[Fact]
	public void LossShowsTheComparisonAndEachModeGoesBackItsWay()
	{
		// The "copy" preference is set to 6 so the map opens on area 6, where place 6 enemy 4 is
		// fought and lost.
		Game game = PlayStage(6, 4, p => { p.CopyA = 6; p.CopyS = 6; p.CopyN = 5; PlayerPrefs.SetInt("copy", 6); });
		Player pl = Player.GetInstance();
		int gold = pl.Gold;
		game.jumpFightBut.SendMessage("OnClick");
		Scene.StepUntil(() => game.fightPrize.activeSelf);
		FightPrize prize = game.fightPrize.GetComponent<FightPrize>();
		Assert.False(Battle.getInstance().bResult.result);
		Assert.True(prize.lose.activeSelf);
		Assert.Equal("fight_lose_text", prize.prizePic.GetComponent<UISprite>().spriteName);
		// The comparison shows 130 speed for the player against 0 for the enemy, with the player's
		// value in green.
		Assert.Equal("130", prize.losePlVec.GetComponent<UILabel>().text);
		Assert.Equal("0", prize.loseEmVec.GetComponent<UILabel>().text);
		Assert.Equal(Color.green, prize.losePlVec.GetComponent<UILabel>().color);
		Assert.Equal("fight_prize_restart1", prize.prizeButRe.GetComponent<UIImageButton>().normalSprite);
		// A loss leaves gold unchanged.
		Assert.Equal(gold, pl.Gold);
		// improve3 opens the card scene on tab 4.
		prize.SendMessage("improve3");
		Assert.Equal(GlobeScene.CardCon, GlobeScene.LoadName);
		Assert.Equal(4, Define.tabID);

		// The mode is switched by hand so that GameBack's return path can be checked for each
		// fight mode in turn.
		Battle.getInstance().Mode = Battle.FightMode.ChuangZhen;
		prize.GameBack();
		Assert.Equal(GlobeScene.Matrix, GlobeScene.LoadName);
		Battle.getInstance().Mode = Battle.FightMode.QieCuo;
		prize.GameBack();
		Assert.Equal(GlobeScene.Menu, GlobeScene.LoadName);
		Battle.getInstance().Mode = Battle.FightMode.PaiWei;
		prize.GameBack();
		// Going back from a ranked fight reloads the ranking first. rankNum must then match the
		// server rank, with seven entries loaded.
		Scene.StepUntil(() => GlobeScene.LoadName == GlobeScene.FightRank);
		Assert.Equal(Remote.Rank, FightRankData.getInstance().rankNum);
		Assert.Equal(7, FightRankData.getInstance().es.Count);
	}

	[Fact]
	public void BattleIsSavedAndPlayedBackWithoutRewards()
	{
		Game game = PlayStage(1, 1, p => p.CopyN = 2);
		game.jumpFightBut.SendMessage("OnClick");
		Scene.StepUntil(() => game.fightPrize.activeSelf);
		CloseLevelUps(game);
		Player pl = Player.GetInstance();
		int gold = pl.Gold;
		long exp = pl.Exp;

		// The review taps in the result's corners: three top left and three bottom left save it.
		Game.FIGHT_REVIEW = true;
		foreach (string tap in new[] { "touchLeftTop", "touchLeftTop", "touchLeftTop", "touchLeftDown", "touchLeftDown", "touchLeftDown" })
			game.fightPrize.SendMessage(tap);
		// Six taps save the fight. The saved fight is the same JSON object as the last fight.
		Scene.StepUntil(() => Remote.SavedFight != null);
		Assert.Same(Remote.LastFight, Remote.SavedFight);

		// Three top right play it back.
		for (int i = 0; i < 3; i++) game.fightPrize.SendMessage("touchRightTop");
		Assert.False(game.fightPrize.activeSelf);
		Assert.True(Battle.getInstance().TestFlag);
		Assert.Equal(((System.Text.Json.Nodes.JsonArray)Remote.SavedFight["atts"]).Count, Battle.getInstance().attacks.Count);
		Engine.Step();
		game.jumpFightBut.SendMessage("OnClick");
		Scene.StepUntil(() => game.fightPrize.activeSelf);
		CloseLevelUps(game);
		// After the played-back fight closes, TestFlag is off and gold, exp and Mobility are
		// unchanged, so no reward or cost was applied.
		Assert.False(Battle.getInstance().TestFlag);
		Assert.Equal(gold, pl.Gold);
		Assert.Equal(exp, pl.Exp);
		Assert.Equal(99, Remote.Mobility);
		Game.FIGHT_REVIEW = false;
	}

	[Fact]
	public void ElementWheelAndSkillBannerPlayAndHide()
	{
		// As the replay plays them for a clash of elements and a skill; the replay itself is held.
		Game game = PlayStage(1, 1, p => p.CopyN = 2);
		// With the Game script disabled, only the wheel and banner advance on each step.
		game.enabled = false;
		Five five = game.fiveObj.GetComponent<Five>();
		// PkE with WOOD_LAND turns the wheel to 144 degrees on z and shows the player's side at
		// scale 210.
		five.Init(Five.AttAction.PkE, Five.AttFive.WOOD_LAND);
		Assert.True(game.fiveObj.activeSelf);
		for (int i = 0; i < 20; i++) Engine.Step();
		Assert.Equal(new Vector3(0, 180, 144), five.fivePic.transform.localEulerAngles);
		Assert.True(five.fiveBgP.activeSelf && five.fiveDotP.activeSelf && !five.fiveBgE.activeSelf);
		Assert.Equal(210f, five.fiveBgP.transform.localScale.x);
		// About a hundred frames after it started, the wheel and its text are hidden again.
		for (int i = 0; i < 80; i++) Engine.Step();
		Assert.False(game.fiveObj.activeSelf);
		Assert.False(five.fiveText.activeSelf);

		// Only a skill above grade 1 gets the banner.
		FightSkill banner = game.fightSkill.GetComponent<FightSkill>();
		game.fightSkill.SetActive(false);
		// Skill 101 does not show the banner. Skill 126 shows it with the st6 text sprite, and it
		// hides again after 70 frames.
		banner.Init(101);
		Assert.False(game.fightSkill.activeSelf);
		banner.Init(126);
		Assert.True(game.fightSkill.activeSelf);
		Assert.Equal("st6", banner.skillText.GetComponent<UISprite>().spriteName);
		for (int i = 0; i < 70; i++) Engine.Step();
		Assert.False(game.fightSkill.activeSelf);
	}
}
