using System;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The market scene: browsing the shop table by kind and page, buying eggs and props.
/// </summary>
public class MarketTests
{
	// The default account signed in through login.do as the server-select scene does it, with the
	// card, equipment and shop singletons of an earlier test dropped. change edits the server's
	// player first.
	internal static Player Login(Action<GameServer.Player> change = null)
	{
		Scene.Login(change);
		return Player.GetInstance();
	}

	internal static GameObject Go(string name, GameObject parent = null, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	internal static string Text(GameObject go) { return go.GetComponent<UILabel>().text; }

	// The Market scene with the objects the editor gives its scripts; the title buttons stay off
	// until the test opens the screen.
	class Market
	{
		public GameObject root, scene, titlesObject;
		public UpdateMarketUI ui;
		public UpdateMarketTitleButton titles;
		public UpdateProductsCard eggs;
		public UpdateProductsProp props;
		public UpdateMarketBuyWindow buy;
		public UpdateEggResultWindow eggResult;

		public Market()
		{
			root = Go("Market");
			scene = Go("scene", root);
			Go("button", scene, typeof(BoxCollider));
			ui = Go("ui", scene).AddComponent<UpdateMarketUI>();
			ui.moneyLabel = Go("money", scene, typeof(UILabel));
			ui.goldLabel = Go("gold", scene, typeof(UILabel));
			ui.pageLabel = Go("page", scene, typeof(UILabel));
			ui.pagecontrol = Go("pages", scene, typeof(UIGrid), typeof(UpdateMarketPages));
			ui.scene = scene;
			ui.systemWindow = Go("SystemWindow", root);
			ui.window = Go("window", root);
			ui.forbidWindow = Go("forbid", root);
			ui.DiaFreshPanel = Go("fresh", root);
			ui.mainMenu = Go("menu", root);
			ui.freshButtons = new[] { Go("f0", root), Go("f1", root), Go("f2", root) };

			ui.eggPanel = Go("eggPanel", scene);
			eggs = ui.eggPanel.AddComponent<UpdateProductsCard>();
			for (int i = 0; i < 4; i++) {
				UpdateMarketCellCard c = Go("egg" + i, ui.eggPanel).AddComponent<UpdateMarketCellCard>();
				c.infoLabel = Go("info", c.gameObject, typeof(UILabel));
				c.nameLabel = Go("name", c.gameObject, typeof(UILabel));
				c.priceLabel = Go("price", c.gameObject, typeof(UILabel));
				c.goldIcon = Go("goldIcon", c.gameObject, typeof(UISprite));
				c.moneyIcon = Go("moneyIcon", c.gameObject, typeof(UISprite));
				c.convertIcon = Go("convertIcon", c.gameObject, typeof(UISprite));
				c.prop = Go("prop", c.gameObject, typeof(UISprite));
				c.payButton = PayButton(c.gameObject);
				eggs.cells[i] = c.gameObject;
				eggs.vto[i] = Go("to" + i, ui.eggPanel).transform;
			}
			ui.propPanel = Go("propPanel", scene);
			props = ui.propPanel.AddComponent<UpdateProductsProp>();
			for (int i = 0; i < 6; i++) {
				UpdateMarketCellProp c = Go("prop" + i, ui.propPanel).AddComponent<UpdateMarketCellProp>();
				c.nameLabel = Go("name", c.gameObject, typeof(UILabel));
				c.priceLabel = Go("price", c.gameObject, typeof(UILabel));
				c.nowpricelabel = Go("nowprice", c.gameObject, typeof(UILabel));
				c.priceremove = Go("priceremove", c.gameObject, typeof(UISprite));
				c.moneyIcon = Go("moneyIcon", c.gameObject, typeof(UISprite));
				c.goldIcon = Go("goldIcon", c.gameObject, typeof(UISprite));
				c.convertIcon = Go("convertIcon", c.gameObject, typeof(UISprite));
				c.prop = Go("prop", c.gameObject, typeof(UISprite));
				c.introduce = Go("introduce", root);
				PayButton(c.gameObject);
				props.cells[i] = c.gameObject;
				props.vto[i] = Go("to" + i, ui.propPanel).transform;
			}

			ui.buyWindow = Go("buyWindow", root);
			buy = ui.buyWindow.AddComponent<UpdateMarketBuyWindow>();
			buy.ui = ui;
			buy.prop = Go("prop", ui.buyWindow, typeof(UISprite));
			buy.amountLabel = Go("amount", ui.buyWindow, typeof(UILabel));
			buy.propName = Go("name", ui.buyWindow).AddComponent<UILabel>();
			buy.buyCurrency1 = Go("currency1", ui.buyWindow, typeof(UISprite));
			buy.buyCurrency2 = Go("currency2", ui.buyWindow, typeof(UISprite));
			buy.buyPrice = Go("price", ui.buyWindow, typeof(UILabel));
			ui.buyWindow.SetActive(false);

			ui.eggResultWindow = Go("eggResult", root);
			eggResult = ui.eggResultWindow.AddComponent<UpdateEggResultWindow>();
			eggResult.ui = ui;
			eggResult.prop = Go("prop", ui.eggResultWindow, typeof(UISprite));
			eggResult.nameLabel = Go("name", ui.eggResultWindow, typeof(UILabel));
			eggResult.amountLabel = Go("amount", ui.eggResultWindow, typeof(UILabel));
			ui.eggResultWindow.SetActive(false);

			titlesObject = Go("titles", scene);
			titlesObject.SetActive(false);
			titles = titlesObject.AddComponent<UpdateMarketTitleButton>();
			titles.ui = ui;
			for (int i = 0; i < 5; i++) {
				UpdateMarketTitleButtonCell cell = Go("title" + (i + 1), titlesObject).AddComponent<UpdateMarketTitleButtonCell>();
				cell.id = i + 1;
				cell.pathid = 2 * i + 2;
				cell.button = Go("sprite", cell.gameObject, typeof(UISprite));
				cell.bControl = titles;
				titles.buttons[i] = cell;
			}
		}

		GameObject PayButton(GameObject cell)
		{
			UpdateMarketBuyButton b = Go("pay", cell, typeof(BoxCollider)).AddComponent<UpdateMarketBuyButton>();
			b.ui = ui;
			b.cell = cell;
			return b.gameObject;
		}

		// Opens the screen (the title buttons' OnEnable) and, as the page setter does past the
		// page-marker prefab, fills the page's cells from the shop rows of the view.
		public void Open(int view)
		{
			titlesObject.SetActive(true);
			if (view != 1) titles.buttons[view - 1].SendMessage("OnClick");
			ProductElement[] rows = ProductData.GetInstance().AllProduct.FindAll(e => e.type == view).ToArray();
			if (view == 1) eggs.InitCells(rows, true);
			else props.InitCells(rows, true);
		}

		public void Pay(int view, int cell)
		{
			GameObject[] cells = view == 1 ? eggs.cells : props.cells;
			cells[cell].transform.Find("pay").gameObject.SendMessage("OnClick");
		}
	}

	// Opening the market shows the purses and the egg view on page 1 of 1; a title button switches
	// the kind. The page markers are a prefab: each page change stops there, before the cells.
	[Fact]
	public void BrowseShowsTheKindsOfTheShopTable()
	{
		Login();
		Market m = new Market();
		m.titlesObject.SetActive(true);
		Assert.Equal("50000", Text(m.ui.moneyLabel));
		Assert.Equal("1000", Text(m.ui.goldLabel));
		Assert.Equal(1, m.ui.ViewID);
		Assert.Equal(1, m.ui.CurrentPage);
		Assert.True(m.ui.eggPanel.activeSelf);
		Assert.False(m.ui.propPanel.activeSelf);

		m.titles.buttons[1].SendMessage("OnClick");
		Assert.Equal(2, m.ui.ViewID);
		Assert.False(m.ui.eggPanel.activeSelf);
		Assert.True(m.ui.propPanel.activeSelf);
		Assert.Equal(1, m.ui.CurrentPage);

		// A fling either way stays on the one page the five props fill.
		UpdatePageFling fling = m.ui.propPanel.AddComponent<UpdatePageFling>();
		fling.panelUI = m.ui.gameObject;
		fling.productPanel = m.ui.propPanel;
		Engine.Step();
		Input.mousePosition = new Vector3(600, 300, 0);
		fling.SendMessage("OnPress", true);
		Input.mousePosition = new Vector3(400, 300, 0);
		fling.SendMessage("OnPress", false);
		Assert.Equal(1, m.ui.CurrentPage);
	}

	// An egg is bought at once: the item goes into the bag, the result window shows it and its
	// vcoin price is taken.
	[Fact]
	public void BuyingAnEggShowsWhatCameOut()
	{
		Player p = Login();
		Market m = new Market();
		m.Open(1);
		Assert.Equal("青铜福袋", Text(m.eggs.cells[0].GetComponent<UpdateMarketCellCard>().nameLabel));
		int before = Package.GetInstance().GetProp(105).Amount;

		m.Pay(1, 0);
		Scene.StepUntil(() => m.ui.eggResultWindow.activeSelf);
		Assert.Equal("青铜福袋", Text(m.eggResult.nameLabel));
		Assert.Equal("X1", Text(m.eggResult.amountLabel));
		Assert.Equal(before + 1, Package.GetInstance().GetProp(105).Amount);
		Assert.Equal(950, p.Vcoin);
		Assert.Equal("950", Text(m.ui.goldLabel));
		Assert.Equal(950, GameServer.World.ByAccount("test").Vcoin);
	}

	// A prop goes through the amount window: three pills of cultivation cost three times the gold
	// price.
	[Fact]
	public void BuyingAPropTakesTheAmountChosen()
	{
		Player p = Login();
		Market m = new Market();
		m.Open(2);
		m.Pay(2, 2);
		Assert.True(m.ui.buyWindow.activeSelf);
		Assert.Equal("悟性丹", m.buy.propName.text);
		m.buy.SendMessage("OnRightButton");
		m.buy.SendMessage("OnRightButton");
		Assert.Equal("3", Text(m.buy.amountLabel));
		Assert.Equal("6000", Text(m.buy.buyPrice));

		m.buy.SendMessage("OnOKButton");
		Assert.False(m.ui.buyWindow.activeSelf);
		Scene.StepUntil(() => p.Gold != 50000);
		Assert.Equal(44000, p.Gold);
		Assert.Equal("44000", Text(m.ui.moneyLabel));
		Assert.Equal(6, Package.GetInstance().GetProp(102).Amount);
		Assert.Equal(44000, GameServer.World.ByAccount("test").Gold);
	}

	// What the row says is paid: gold at the VIP price (each unit truncated), or the exchange item.
	// Money the server finds short (res 5) changes nothing here: the notice is a prefab.
	[Fact]
	public void PaymentFollowsTheRow()
	{
		Player p = Login(s => { s.Vip = 3; s.Give(103, 12); s.Vcoin = 30; });
		Market m = new Market();
		m.Open(2);
		m.Pay(2, 2);
		Assert.Equal("1700", Text(m.buy.buyPrice));
		m.buy.SendMessage("OnOKButton");
		Scene.StepUntil(() => p.Gold != 50000);
		Assert.Equal(48300, p.Gold);
		Assert.Equal(48300, GameServer.World.ByAccount("test").Gold);

		m.Open(5);
		m.Pay(5, 0);
		Assert.Equal("prop103", m.buy.buyCurrency2.GetComponent<UISprite>().spriteName);
		m.buy.SendMessage("OnRightButton");
		m.buy.SendMessage("OnOKButton");
		Scene.StepUntil(() => Package.GetInstance().GetProp(103).Amount != 12);
		Assert.Equal(2, Package.GetInstance().GetProp(103).Amount);
		Assert.Equal(3, Package.GetInstance().GetProp(55).Amount);

		int eggs = Package.GetInstance().GetProp(105).Amount;
		m.Open(1);
		m.Pay(1, 0);
		Scene.StepUntil(() => !HttpRequest.connect);
		Engine.Step();
		Engine.Step();
		Assert.Equal(30, p.Vcoin);
		Assert.Equal(eggs, Package.GetInstance().GetProp(105).Amount);
		Assert.False(m.ui.eggResultWindow.activeSelf);
	}
}
