/*
 * Drives the matrix and ranking scenes end to end, as a player would reach them from the menu.
 * Each test logs in with a setup that seeds the server-side player and enters a scene through a
 * PanelFight route. It then builds that scene's object tree by hand with the helpers shared from
 * BattleTests (Go, Button, Fill) and steps the engine. Clicks are sent as SendMessage calls by
 * method name. Server round trips are awaited with Scene.StepUntil on a visible effect or with
 * Answered. Every outcome is checked against both the client singletons and the server player read
 * through Remote.
 */
using UnityEngine;
using Xunit;
using static BattleTests;

/// <summary>
/// The trial matrix and the ranked arena, entered from the menu's fight panel as the game does.
/// </summary>
public class ArenaTests
{
	// Logs in and enters the matrix (czinit.do) or the ranking (pwinit.do) through the menu's panel.
	static void Enter(string route, System.Action<GameServer.Player> setup = null)
	{
		// The optional setup goes to Scene.Login, which is how each test seeds fields such as
		// MatA, MatRec, Rank or Attend on the server player.
		Scene.Login(setup);
		// The panel gets only the two window fields it needs. The route method runs on it
		// directly, without the rest of the menu.
		GameObject panel = Go("panelfight");
		PanelFight fight = panel.AddComponent<PanelFight>();
		fight.fightWindow = Go("fightWindow", panel);
		fight.systemDialog = Go("systemDialog", panel);
		// SendMessage calls the named route on the panel's components: GoMatrix or GoRank in these
		// tests.
		panel.SendMessage(route);
		// The route ends by loading a level, so the engine is stepped until
		// Application.loadedLevelName is set. The callers then read GlobeScene.LoadName to see
		// which scene was asked for.
		Scene.StepUntil(() => Application.loadedLevelName != null);
		// The reset clears the loaded level name, which later asserts in these tests expect to be
		// null again. Each scene helper is only called after this point.
		Engine.Reset();
	}

	// The matrix scene: ten pages of area buttons on the "Panel", the area's fight box beside it.
	static FightMatrix MatrixScene()
	{
		// The root stays inactive while its fields are filled. It is switched on at the end and
		// stepped once, so FightMatrix starts with every field already set.
		GameObject root = Go("Panel");
		root.SetActive(false);
		FightMatrix m = root.AddComponent<FightMatrix>();
		// Fill adds one child per named field, carrying the given component. For example,
		// matrixName becomes a child named matrixname with a UISprite.
		Fill(m, typeof(UISprite), "matrixName");
		Fill(m, typeof(UILabel), "matrixInfo nowPage nowTicket");
		m.butPageUp = Button("butpageup", root, "PageUp", root);
		m.butPageDw = Button("butpagedw", root, "PageDw", root);
		m.butPageRe = Button("butpagere", root, "Reset", root);
		// matrix is an array field, so Fill fills each existing element with a plain child named
		// matrix0, matrix1 and so on. The loop below assumes the array holds ten elements.
		Fill(m, null, "matrix");
		for (int p = 0; p < 10; p++)
		{
			// Each page object gets a Matrix script. Its matrixBut entries are then replaced with
			// real buttons.
			Matrix page = m.matrix[p].AddComponent<Matrix>();
			for (int a = 0; a < 10; a++)
			{
				// Each area button carries a UISprite for its icon, a BoxCollider for clicks and a
				// MatrixBut script.
				page.matrixBut[a] = Go<UISprite>("but" + a, m.matrix[p]);
				page.matrixBut[a].AddComponent<BoxCollider>();
				page.matrixBut[a].AddComponent<MatrixBut>();
				// The buttons are 50 units apart on x, so a highlight at x 50 sits on matrixBut[1]
				// and one at x 0 sits on matrixBut[0].
				page.matrixBut[a].transform.localPosition = new Vector3(50 * a, 0, 0);
				// Only buttons 1 to 9 add a line, so each page has nine lines and matrixButLine[0]
				// is the one added with button 1.
				if (a > 0) page.matrixButLine.Add(Go("line" + a, m.matrix[p]));
			}
			// All pages start hidden. The test expects the script to show only the current page
			// once it starts.
			m.matrix[p].SetActive(false);
		}
		// The area's fight box hangs under the same root, and its bgPanel points back at the root.
		GameObject boxGo = Go("fightmatrixbox", root);
		FightMatrixBox box = boxGo.AddComponent<FightMatrixBox>();
		box.bgPanel = root;
		Fill(box, typeof(UISprite), "matrixMonsPic");
		Fill(box, typeof(UILabel), "matrixMonsNm");
		// Five guard cells are placed 80 units apart. A selection marker at x 160 therefore marks
		// cell 2, the third guard.
		for (int i = 0; i < 5; i++)
		{
			GameObject cell = Go("cell" + i, boxGo);
			cell.transform.localPosition = new Vector3(80 * i, 0, 0);
			box.matrixMonsLk[i] = Go<UISprite>("lk", cell);
		}
		// The fight window starts hidden, and opening an area is expected to show it.
		box.fightWindow = Go("fightwindow", boxGo);
		box.fightWindow.SetActive(false);
		// The gofight button is a child of the window, where transform.Find reaches it, but its
		// click sends GoFight to the box object.
		Button("gofight", boxGo, "GoFight", box.fightWindow);
		// matrixPrize is an array, so its elements become plain children named matrixprize0 and
		// onward.
		Fill(box, null, "matrixPrize");
		// This call runs after the explicit assignments because it only fills GameObject fields
		// that are still null.
		Fill(box);
		m.fightMatrixBox = boxGo;
		Fill(m);
		// Activating the root and stepping once lets FightMatrix and FightMatrixBox run their
		// start-up code on the finished tree.
		root.SetActive(true);
		Engine.Step();
		return m;
	}

	static Matrix Page(FightMatrix m, int page)
	{
		// Pages are numbered from 1 in the tests, so page 2 is matrix[1].
		return m.matrix[page - 1].GetComponent<Matrix>();
	}

	static string Sprite(GameObject go)
	{
		return go.GetComponent<UISprite>().spriteName;
	}

	[Fact]
	public void MatrixShowsItsPagesOpensAnAreaAndFightsItsNextGuard()
	{
		// These three values come back after the fight as AreaNum 2, SceneNum 2 and NpcNum 3. The
		// scene opens on page 2.
		Enter("GoMatrix", p => { p.MatA = 2; p.MatS = 2; p.MatN = 3; });
		Assert.Equal(GlobeScene.Matrix, GlobeScene.LoadName);
		FightMatrix m = MatrixScene();
		// Page 2 is element 1, so that is the page expected to be shown.
		Assert.True(m.matrix[1].activeSelf);
		Assert.Equal("2", m.nowPage.GetComponent<UILabel>().text);
		Assert.Equal("matrix_t2", Sprite(m.matrixName));
		Assert.Equal("matrix_a2", Sprite(Page(m, 2).matrixBut[0]));
		Assert.Equal("matrix_b2", Sprite(Page(m, 2).matrixBut[1]));
		Assert.True(Page(m, 2).matrixButLine[0].activeSelf);
		// At the 50-unit spacing, x 50 marks the button at index 1, which is area 2 of the page.
		Assert.Equal(50f, m.matrixButLight.transform.localPosition.x);
		// The ticket label mirrors the server's count of item 1. One ticket is spent by the fight
		// below.
		Assert.Equal(Remote.Count(1).ToString(), m.nowTicket.GetComponent<UILabel>().text);

		// Pages turn round: back to 1 (cleared), back again to 10 (not reached yet).
		m.butPageUp.SendMessage("OnClick");
		// One PageUp goes from page 2 to page 1. The highlight is off there because the current
		// area is not on that page.
		Assert.True(m.matrix[0].activeSelf && !m.matrix[1].activeSelf);
		Assert.Equal("matrix_a1", Sprite(Page(m, 1).matrixBut[0]));
		Assert.False(m.matrixButLight.activeSelf);
		// A second PageUp from page 1 wraps round to page 10, where the cover is shown.
		m.butPageUp.SendMessage("OnClick");
		Assert.Equal("10", m.nowPage.GetComponent<UILabel>().text);
		Assert.True(m.matrixCover.activeSelf);
		// Two PageDw clicks go from page 10 to page 1 and then to page 2, the current page again.
		m.butPageDw.SendMessage("OnClick");
		m.butPageDw.SendMessage("OnClick");

		// Area 2 of page 2: guards 371-375, the third is next. Its drops are shown by a prefab.
		Page(m, 2).matrixBut[1].SendMessage("OnClick");
		FightMatrixBox box = m.fightMatrixBox.GetComponent<FightMatrixBox>();
		Assert.True(box.fightWindow.activeSelf);
		// While the fight box is open, the page buttons' colliders are off.
		Assert.False(m.butPageUp.GetComponent<BoxCollider>().enabled);
		// Cell index 2 shows guard 373, which is 371 + 2, the third guard of the area.
		Assert.Equal(Player.GetInstance().Bin_copynpcs[373].Name, box.matrixMonsNm[2].GetComponent<UILabel>().text);
		// Guards before the next one, the next one and those after it each get a different frame
		// sprite.
		Assert.Equal("u_frame_70_01", Sprite(box.matrixMonsLk[1]));
		Assert.Equal("u_frame_70_02", Sprite(box.matrixMonsLk[2]));
		Assert.Equal("u_frame_70_04", Sprite(box.matrixMonsLk[3]));
		// The marker at x 160 matches cell 2 at the 80-unit spacing, which is the next guard.
		Assert.Equal(160f, box.matrixMonsSeld.transform.localPosition.x);

		// The count is read before the click, so the assert after the fight can show that exactly
		// one ticket was spent.
		int tickets = Remote.Count(1);
		box.fightWindow.transform.Find("gofight").gameObject.SendMessage("OnClick");
		Scene.StepUntil(() => Application.loadedLevelName != null);
		Assert.Equal(GlobeScene.Game, GlobeScene.LoadName);
		Battle b = Battle.getInstance();
		Assert.Equal(Battle.FightMode.ChuangZhen, b.Mode);
		Assert.Equal(2, b.AreaNum);
		Assert.Equal(2, b.SceneNum);
		Assert.Equal(3, b.NpcNum);
		// The server, the client package and the label must all agree on the new ticket count.
		Assert.Equal(tickets - 1, Remote.Count(1));
		Assert.Equal(Remote.Count(1), Package.GetInstance().GetProp4excelId(1));
		Assert.Equal(Remote.Count(1).ToString(), m.nowTicket.GetComponent<UILabel>().text);
		// This win leaves exactly one of item 38 both on the server and in the client package.
		Assert.True(b.bResult.result);
		Assert.Equal(1, Remote.Count(38));
		Assert.Equal(1, Package.GetInstance().GetProp4excelId(38));
		// After the fight, MatrixData copies the server's MatN as npcNum.
		Assert.Equal(Remote.MatN, MatrixData.getInstance().npcNum);
		Assert.Equal(2, MatrixData.getInstance().nextMatrixNum);
	}

	[Fact]
	public void MatrixResetsAClearedPageAsksOnAFullBagAndShowsErrors()
	{
		Enter("GoMatrix", p => { p.MatA = 2; p.MatN = 2; p.Bag = 1; });
		FightMatrix m = MatrixScene();
		// Starting on page 2, PageDw moves to page 3, which has not been reached. Its Reset must
		// send nothing.
		WWW last = HttpRespone.respone;
		m.butPageDw.SendMessage("OnClick");
		m.butPageRe.SendMessage("OnClick");
		Engine.Step();
		// Seeing the same response object after a step shows that no request was made.
		Assert.Same(last, HttpRespone.respone);

		// Page 1 is cleared: its reset (the question answered yes) opens it again from guard 1.
		m.butPageUp.SendMessage("OnClick");
		m.butPageUp.SendMessage("OnClick");
		// The two PageUp clicks go from page 3 back to page 1, the cleared page.
		long vcoin = Player.GetInstance().Vcoin;
		// GoResetMatrix is the handler the question's yes answer leads to, so it is sent straight
		// to the FightMatrix.
		m.SendMessage("GoResetMatrix");
		// The wait ends when the client's record for page 1 reads 1, meaning guard 1 again. The
		// server's MatRec[0] must match it.
		Scene.StepUntil(() => MatrixData.getInstance().reRecord[0] == 1);
		Assert.Equal(1, Remote.MatRec[0]);
		// The reset costs the Price of Bin_prices[9]. The server's Vcoin must match the client's
		// afterwards.
		Assert.Equal(vcoin - Player.GetInstance().Bin_prices[9].Price, Player.GetInstance().Vcoin);
		Assert.Equal(Remote.Vcoin, Player.GetInstance().Vcoin);
		Assert.True(m.matrixButLight.activeSelf);
		// The highlight at x 0 marks button 0, the first area of the reopened page.
		Assert.Equal(0f, m.matrixButLight.transform.localPosition.x);

		// Three free places or fewer: the fight asks first.
		Page(m, 1).matrixBut[0].SendMessage("OnClick");
		FightMatrixBox box = m.fightMatrixBox.GetComponent<FightMatrixBox>();
		// After the reset, guard 1 in cell 0 carries the next-guard frame.
		Assert.Equal("u_frame_70_02", Sprite(box.matrixMonsLk[0]));
		// With Bag 1 the fight only asks a question first, so the response object must stay the
		// same.
		last = HttpRespone.respone;
		box.fightWindow.transform.Find("gofight").gameObject.SendMessage("OnClick");
		Engine.Step();
		Assert.Same(last, HttpRespone.respone);
		// Answered yes: the bag has no room for the drop, and no ticket is taken.
		int tickets = Package.GetInstance().GetProp4excelId(1);
		// GoFightNow is what the yes answer calls, so sending it directly makes the request.
		box.SendMessage("GoFightNow");
		Answered(last);
		// The refusal arrives as "e":20 in the response JSON. Because of it, no level loads and
		// Battle keeps no JsonD.
		Assert.Contains("\"e\":20", HttpRespone.respone.text);
		Assert.Equal(tickets, Package.GetInstance().GetProp4excelId(1));
		Assert.Null(Application.loadedLevelName);
		Assert.Null(Battle.getInstance().JsonD);

		// Back leaves for the menu. The second Enter then starts a fresh login.
		m.SendMessage("Back");
		Assert.Equal(GlobeScene.Menu, GlobeScene.LoadName);

		// Page 2's record names area 1, guard 1: area 2 is sent with that guard and refused (8).
		Enter("GoMatrix", p => { p.MatA = 3; p.MatRec[1] = 1; });
		m = MatrixScene();
		// With MatA 3 the scene opens on page 3, and one PageUp reaches page 2.
		m.butPageUp.SendMessage("OnClick");
		Page(m, 2).matrixBut[1].SendMessage("OnClick");
		box = m.fightMatrixBox.GetComponent<FightMatrixBox>();
		last = HttpRespone.respone;
		box.fightWindow.transform.Find("gofight").gameObject.SendMessage("OnClick");
		// The click sends the request at once here, because no bag question is asked without a Bag
		// setting.
		Answered(last);
		Assert.Contains("\"e\":8", HttpRespone.respone.text);
		// The refused request leaves the server's record for page 2 unchanged.
		Assert.Equal(1, Remote.MatRec[1]);
		Assert.Null(Application.loadedLevelName);
	}

	// The fightrank scene: eight rank slots (SelectPlay), three records, the count-down buttons.
	static FightRank RankScene()
	{
		GameObject root = Go("fightrank");
		root.SetActive(false);
		FightRank r = root.AddComponent<FightRank>();
		// Eight slots are placed 60 units apart downward, so slot i's cell sits at y -60·i; slot 3
		// is at -180.
		for (int i = 0; i < 8; i++)
		{
			GameObject cell = Go("cell" + i, root);
			cell.transform.localPosition = new Vector3(0, -60 * i, 0);
			// SelectPlay sits on a slot child with a BoxCollider. Its id is the slot index, and
			// fightRank links back to the root.
			SelectPlay s = Go<BoxCollider>("slot", cell).AddComponent<SelectPlay>();
			s.id = i;
			s.fightRank = root;
			Fill(s, typeof(UISprite), "headPic headBg");
			Fill(s, typeof(UILabel), "playLevel playName playRank playRankText");
			Fill(s);
			// The array holds the slot object, so a slot's transform.parent is its cell. That is
			// the position the tests compare with fightRankKug.
			r.fightRank[i] = s.gameObject;
		}
		for (int i = 0; i < 3; i++)
		{
			// Three record rows are built. The asserts read only rows 0 and 1 for the two seeded
			// log entries and row 0 in the top view.
			SelectPlayRecord rec = Go("record" + i, root).AddComponent<SelectPlayRecord>();
			Fill(rec, typeof(UISprite), "fightRecordBg");
			Fill(rec, typeof(UILabel), "fightRecordText fightRecordUp");
			r.fightRecord[i] = rec.gameObject;
		}
		// These four labels show the challenges left, the best rank and the two count-downs.
		Fill(r, typeof(UILabel), "fightLastNum fightRankMax fightChgButTimeT fightGetButTimeT");
		// The top-eight button sends ShowTop to the root. Its UIImageButton's normalSprite tells
		// which view is showing.
		r.fightFirst = Button("fightfirst", root, "ShowTop", root);
		r.fightFirst.AddComponent<UISprite>();
		r.fightFirst.AddComponent<UIImageButton>();
		// The remaining GameObject fields, such as the prize and challenge buttons and their
		// timers, are filled as plain objects.
		Fill(r);
		root.SetActive(true);
		Engine.Step();
		return r;
	}

	static SelectPlay Slot(FightRank r, int i)
	{
		return r.fightRank[i].GetComponent<SelectPlay>();
	}

	static string Text(GameObject go)
	{
		return go.GetComponent<UILabel>().text;
	}

	[Fact]
	public void RankShowsTheLadderTakesThePrizeAndChallengesTheChosenRival()
	{
		Enter("GoRank", p => { p.RankLog.Add("2,长风60,51"); p.RankLog.Add("0,白泽44,44"); });
		Assert.Equal(GlobeScene.FightRank, GlobeScene.LoadName);
		FightRank r = RankScene();
		// Ten challenges are left. The one fought below brings the server's Attend to 9.
		Assert.Equal("10", Text(r.fightLastNum));
		Assert.Equal("51", Text(r.fightRankMax));
		// The seven ranks above, best first, then the player.
		Assert.Equal("44", Text(Slot(r, 0).playRank));
		Assert.Equal("50", Text(Slot(r, 6).playRank));
		Assert.Equal(Player.GetInstance().Name, Text(Slot(r, 7).playName));
		// The player's own slot uses its own background sprite.
		Assert.Equal("fight_rank_bg1", Slot(r, 7).headBg.GetComponent<UISprite>().spriteName);
		// At the start, the choice marker sits on slot 0's cell.
		Assert.Equal(r.fightRank[0].transform.parent.localPosition, r.fightRankKug.transform.localPosition);
		// The last fights, newest last.
		Assert.Equal("长风60挑战你获胜", Text(r.fightRecord[0].GetComponent<SelectPlayRecord>().fightRecordText));
		Assert.Equal("排名降低至51", Text(r.fightRecord[0].GetComponent<SelectPlayRecord>().fightRecordUp));
		Assert.Equal("挑战白泽44失败", Text(r.fightRecord[1].GetComponent<SelectPlayRecord>().fightRecordText));
		// Both the prize button and the challenge button are shown before the prize is taken.
		Assert.True(r.fightGetBut.activeSelf && r.fightChgBut.activeSelf);
		Assert.Equal("b_rankfirst1", r.fightFirst.GetComponent<UIImageButton>().normalSprite);

		// The day's prize: copper and a ticket, once.
		int tickets = Package.GetInstance().GetProp4excelId(1);
		r.SendMessage("GetPrize");
		// The wait ends when the prize button hides, which happens after the server answers.
		Scene.StepUntil(() => !r.fightGetBut.activeSelf);
		Assert.Equal(Remote.Gold, Player.GetInstance().Gold);
		Assert.Equal(tickets + 1, Package.GetInstance().GetProp4excelId(1));
		Assert.True(r.fightGetButTime.activeSelf);
		// The count-down to the next prize, from the seconds pwinit.do gave.
		Engine.Step(1.1f);
		Engine.Step();
		// The label must equal the time left until midnight, give or take five seconds.
		Assert.InRange((System.DateTime.Today.AddDays(1) - System.DateTime.Now - System.TimeSpan.Parse(Text(r.fightGetButTimeT))).TotalSeconds, -5, 5);
		// A second GetPrize on the same day must send no request.
		WWW last = HttpRespone.respone;
		r.SendMessage("GetPrize");
		Engine.Step();
		Assert.Same(last, HttpRespone.respone);
		// The next day (taken yesterday, the count-down at 0) the prize is ready again.
		Remote.PrizeDay = System.DateTime.Today.AddDays(-1);
		// timeGet is private, so reflection sets it to 1. The next 1.1-second step runs it out and
		// the button shows again.
		typeof(FightRank).GetField("timeGet", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(r, 1);
		Engine.Step(1.1f);
		Engine.Step();
		// Because the server's PrizeDay now reads yesterday, the prize can be taken a second time.
		Assert.True(r.fightGetBut.activeSelf);
		r.SendMessage("GetPrize");
		Scene.StepUntil(() => !r.fightGetBut.activeSelf);
		Assert.Equal(tickets + 2, Package.GetInstance().GetProp4excelId(1));

		// The rival in slot 3 (rank 47): its prize is shown by a prefab, after the choice.
		r.fightRank[3].SendMessage("Show");
		Assert.Equal(r.fightRank[3].transform.parent.localPosition, r.fightRankKug.transform.localPosition);
		// Challenge fights the chosen rival, so the enemy's name ends with 47, the rank in slot 3.
		r.SendMessage("Challenge");
		Scene.StepUntil(() => Application.loadedLevelName != null);
		Assert.Equal(GlobeScene.Game, GlobeScene.LoadName);
		Assert.Equal(Battle.FightMode.PaiWei, Battle.getInstance().Mode);
		Assert.EndsWith("47", Enemy.GetInstance().Name);
		// One challenge is used on the server, and one more log entry is added to the two seeded
		// ones.
		Assert.Equal(9, Remote.Attend);
		Assert.Equal(3, Remote.RankLog.Count);
		Assert.Empty(FightRankData.getInstance().es);
	}

	[Fact]
	public void RankPaysForAChallengeAfterTheDaysAreUsedAndSparsWithTheTopEight()
	{
		// No challenge left today: code 12 asks to pay, and the paid challenge (t 2) is fought.
		Enter("GoRank", p => p.Attend = 0);
		// With Attend 0, Challenge gets "e":12 back and loads no level.
		FightRank r = RankScene();
		WWW last = HttpRespone.respone;
		r.SendMessage("Challenge");
		Answered(last);
		Assert.Contains("\"e\":12", HttpRespone.respone.text);
		Assert.Null(Application.loadedLevelName);
		long vcoin = Player.GetInstance().Vcoin;
		// CoinChallenge is what the pay answer calls. It loads the fight and costs the Price of
		// Bin_prices[77].
		r.SendMessage("CoinChallenge");
		Scene.StepUntil(() => Application.loadedLevelName != null);
		Assert.Equal(Battle.FightMode.PaiWei, Battle.getInstance().Mode);
		Assert.Equal(vcoin - Player.GetInstance().Bin_prices[77].Price, Player.GetInstance().Vcoin);
		Assert.Equal(Remote.Vcoin, Player.GetInstance().Vcoin);

		// The top eight, first place first, shown in the slots the ladder of a player ranked 5 left
		// empty. No spar left: code 17.
		Enter("GoRank", p => { p.Spars = 0; p.Rank = 5; });
		r = RankScene();
		// Before the top view, slot 7's show object is off.
		Assert.False(Slot(r, 7).show.activeSelf);
		// The top-eight button switches FightRankData's mode to Top and fills all eight slots.
		r.fightFirst.SendMessage("OnClick");
		Assert.Equal(FightRankData.RankMode.Top, FightRankData.getInstance().mode);
		// Slots 0 to 7 hold ranks 1 to 8, first place first.
		Assert.Equal("1", Text(Slot(r, 0).playRank));
		Assert.Equal("8", Text(Slot(r, 7).playRank));
		// In the top view, slot 7 is clickable and shown.
		Assert.True(Slot(r, 7).GetComponent<BoxCollider>().enabled && Slot(r, 7).show.activeSelf);
		// In this view the first record row shows the spars used out of 20.
		Assert.Equal("切磋次数0/20", Text(r.fightRecord[0].GetComponent<SelectPlayRecord>().fightRecordUp));
		// The top view shows its own challenge button in place of the ranking one and switches the
		// top button's sprite.
		Assert.True(r.fightChgTop.activeSelf && !r.fightChg.activeSelf);
		Assert.Equal("b_rankchg1", r.fightFirst.GetComponent<UIImageButton>().normalSprite);
		last = HttpRespone.respone;
		// With no spar left, the challenge comes back as "e":17 and no level loads.
		r.SendMessage("Challenge");
		Answered(last);
		Assert.Contains("\"e\":17", HttpRespone.respone.text);
		Assert.Null(Application.loadedLevelName);
	}
}
