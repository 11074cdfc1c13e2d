// Stand-in for the game server: the main menu's requests (bag, shop, gifts, lottery, mail, chat,
// CD-keys, tasks, scroll forge, card book).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class Menu
	{
		static Random random = new Random();
		// CD-keys: key, gift type, expired. Each key can be used once, each gift type once a player.
		static string[][] cdkeys = { new string[] { "GIFTKEY2013", "new", "0" }, new string[] { "GIFTKEY2014", "new", "0" }, new string[] { "GIFTKEY2012", "old", "1" } };
		// Items that give double exp: excel id -> hours. The shipped prop table has none, so a run
		// names them here.
		// The double-exp charm of the prop table: two hours of double exp.
		const int DoubleExpItem = 107;

		public static void Register(Dictionary<string, Handler> game)
		{
			game["getphoto.do"] = Photo;
			game["recfill.do"] = Fill;
			game["extendbag.do"] = ExtendBag;
			game["useprop.do"] = UseProp;
			game["sellprop.do"] = SellProp;
			game["shopbuy.do"] = ShopBuy;
			game["freelottery.do"] = FreeLottery;
			game["moneylottery.do"] = MoneyLottery;
			game["getMailProp.do"] = MailProp;
			game["readAndDelMail.do"] = ReadDelMail;
			game["mail2gm.do"] = MailGm;
			game["sendMsg.do"] = SendMsg;
			game["getMsg.do"] = r => Res(0);
			game["useCDKey.do"] = CdKey;
			game["detailtask.do"] = TaskDetail;
			game["achievetask.do"] = TaskFinish;
			game["mergestone.do"] = MergeStone;
			game["changestone.do"] = ChangeStone;
		}

		public static JsonObject Res(int res)
		{
			return new JsonObject { ["res"] = res };
		}

		// Card book: every card of the book (tujian.bin), 1 owned, 2 owned once, 0 never.
		static JsonObject Photo(Request r)
		{
			HashSet<int> book = new HashSet<int>();
			foreach (int t in Tables.Ids("tujian")) {
				for (int col = 3; col <= 5; col++) book.Add(Tables.Int("tujian", t, col));
			}
			JsonArray cards = new JsonArray();
			foreach (int ex in Tables.Ids("card")) {
				if (!book.Contains(ex)) continue;
				int s = r.P.Cards.Exists(c => c.Ex == ex) ? 1 : r.P.Seen.Contains(ex) ? 2 : 0;
				cards.Add(new JsonObject { ["i"] = ex, ["s"] = s });
			}
			JsonObject o = Res(0);
			o["cards"] = cards;
			return o;
		}

		// Timed gifts (type 1 ingots, 3 stamina, 5 copper), once a day.
		static JsonObject Fill(Request r)
		{
			Player p = r.P;
			int type = r.Int("type");
			DateTime now = DateTime.Now;
			DateTime start = now.Date;
			if (type != 1 && type != 3 && type != 5) return Res(2);
			DateTime last = type == 1 ? p.FillV : type == 3 ? p.FillT : p.FillG;
			if (last >= start) return Res(4);
			JsonObject o = Res(0);
			o["lastfill"] = World.Time(now);
			if (type == 3) {
				if (p.Mobility >= p.MaxMo) return Res(1);
				p.Mobility = p.MaxMo;
				p.FillT = now;
			} else if (type == 1) {
				p.FillV = now;
				p.Vcoin += 50;
				p.Charge += 5;
				int vip = p.Vip;
				foreach (int v in Tables.Ids("vip")) {
					if (p.Charge >= Tables.Int("vip", v, 2)) p.Vip = Math.Max(p.Vip, Tables.Int("vip", v, 1));
				}
				// What a new VIP level brings, as MenuCommon.vipAffect counts it: a bag page at 2, a
				// reserve slot at 4, the money tree's draws of the level.
				int[] tree = { 0, 5, 10, 20, 50, 100, 200, 300, 400, 500 };
				if (vip < 2 && p.Vip >= 2) p.Bag++;
				if (vip < 4 && p.Vip >= 4) p.Pregr++;
				p.TreeLott += tree[p.Vip] - tree[vip];
				o["addv"] = 50;
				o["maxmo"] = p.MaxMo;
			} else {
				p.FillG = now;
				p.Gold += 1000;
				o["gold"] = 1000;
			}
			return o;
		}

		// One more bag page (at most 8), priced by price.bin as OpenPack shows it.
		static JsonObject ExtendBag(Request r)
		{
			Player p = r.P;
			if (p.Bag >= 8) return Res(4);
			int index = (p.Vip >= 2 ? p.Bag - 1 : p.Bag) - 1;
			if (!p.Pay(Tables.PriceCurrency(index) == 1 ? 1 : 2, Tables.PriceOf(index))) return Res(1);
			p.Bag++;
			return Res(0);
		}

		// Usable items (Use 1): a number in the table's data is stamina (res 5); without one it is a
		// lucky bag that opens into one of the lottery's item prizes (res 0).
		static JsonObject UseProp(Request r)
		{
			Player p = r.P;
			Prop x = p.PropById(r.Int("id"));
			if (x == null || !x.InBag || Tables.PropUse(x.Ex) == 0) return Res(1);
			if (x.Ex == DoubleExpItem) {
				p.Dble = DateTime.Now.AddHours(2);
				p.Use(x, 1);
				JsonObject d = Res(6);
				d["dble"] = World.Time(p.Dble);
				return d;
			}
			int add;
			int.TryParse(Tables.PropData(x.Ex), out add);
			if (add <= 0) {
				List<int> items = new List<int>();
				foreach (int k in Tables.Ids("loginReward")) {
					int item = Tables.Int("loginReward", k, 1);
					if (Tables.Has("prop", item)) items.Add(item);
				}
				if (items.Count == 0) return Res(1);
				int got = items[random.Next(items.Count)];
				if (!p.Fits(got, 1)) return Res(7);
				p.Use(x, 1);
				JsonObject o = Res(0);
				o["prop"] = p.Give(got, 1);
				return o;
			}
			if (p.Mobility >= p.MaxMo) return Res(8);
			p.Mobility = Math.Min(p.MaxMo, p.Mobility + add);
			p.Use(x, 1);
			JsonObject m = Res(5);
			m["move"] = p.Mobility;
			return m;
		}

		static JsonObject SellProp(Request r)
		{
			Player p = r.P;
			Prop x = p.PropById(r.Int("id"));
			int n = r.Int("amount");
			if (x == null || !x.InBag || n < 1 || n > x.Am) return Res(1);
			p.Gold += (Tables.PropType(x.Ex) == 2 ? WeaponPrice(x) : Tables.PropSell(x.Ex)) * n;
			p.Use(x, n);
			return Res(0);
		}

		// ITools.priceOfSellWeapon: equipment sells for more with its level.
		static int WeaponPrice(Prop x)
		{
			int sell = Tables.PropSell(x.Ex);
			int price = 0;
			if (x.Lv > 30) {
				price = 464 * sell;
				for (int i = 31; i <= x.Lv; i++) price += sell * i + sell * (i - 30) * (i - 30);
			} else if (x.Lv > 1) {
				price = sell * (2 + x.Lv) * (x.Lv - 1) / 2;
			}
			return price / 5 + sell;
		}

		static float VipSale(int vip)
		{
			float[] sale = { 1f, 0.95f, 0.90f, 0.85f, 0.80f, 0.80f, 0.75f, 0.75f, 0.70f, 0.70f };
			return vip >= 0 && vip < sale.Length ? sale[vip] : 1f;
		}

		// Shop row (shop.bin): item, currency 1 gold (VIP price) / 2 vcoin / 3 another item, price.
		static JsonObject ShopBuy(Request r)
		{
			Player p = r.P;
			int id = r.Int("id");
			int n = r.Int("amount");
			if (!Tables.Has("shop", id) || n < 1 || n > 100) return Res(3);
			int item = Tables.Int("shop", id, 3);
			int currency = Tables.Int("shop", id, 4);
			int price = Tables.Int("shop", id, 6);
			if (!p.Fits(item, n)) return Res(6);
			if (currency == 3) {
				if (!p.Take(Tables.Int("shop", id, 5), price * n)) return Res(5);
			} else if (!p.Pay(currency, currency == 1 ? (int)(price * VipSale(p.Vip)) * n : price * n)) {
				return Res(5);
			}
			JsonArray props = new JsonArray();
			if (Tables.PropType(item) == 2) {
				for (int i = 0; i < n; i++) props.Add(p.Give(item, 1));
			} else {
				props.Add(p.Give(item, n));
			}
			JsonObject o = Res(0);
			o["props"] = props;
			return o;
		}

		// Free draw: a loginReward.bin row not drawn yet; item 0 is gold (res 0), else an item (res 1).
		static JsonObject FreeLottery(Request r)
		{
			Player p = r.P;
			List<int> keys = Tables.Ids("loginReward").FindAll(k => k <= 21 && !p.Lott.Contains(k));
			if (p.FreeLott <= 0 || keys.Count == 0) return Res(5);
			int key = keys[random.Next(keys.Count)];
			int item = Tables.Int("loginReward", key, 1);
			int n = Tables.Int("loginReward", key, 2);
			if (item != 0 && !p.Fits(item, n)) return Res(6);
			p.FreeLott--;
			p.Lott.Add(key);
			JsonObject o = Res(item == 0 ? 0 : 1);
			o["item"] = key;
			if (item == 0) {
				p.Gold += n;
			} else {
				o["props"] = new JsonArray(p.Give(item, n));
			}
			return o;
		}

		// Money tree: a gold row of loginReward.bin for the vcoin of Bin_prices[25].
		static JsonObject MoneyLottery(Request r)
		{
			Player p = r.P;
			List<int> keys = Tables.Ids("loginReward").FindAll(k => k <= 21 && Tables.Int("loginReward", k, 1) == 0);
			if (p.TreeLott <= 0 || keys.Count == 0) return Res(5);
			if (!p.Pay(2, Tables.PriceOf(25))) return Res(4);
			int key = keys[random.Next(keys.Count)];
			p.TreeLott--;
			p.Gold += Tables.Int("loginReward", key, 2);
			JsonObject o = Res(0);
			o["item"] = key;
			return o;
		}

		static Mail FindMail(Player p, Request r, out int res)
		{
			Mail m = p.Mails.Find(x => x.Id == r.Int("mid"));
			res = m == null ? 3 : m.OutTime < DateTime.Now ? 4 : 0;
			return m;
		}

		// The attachment: item 1000 is copper, 1001 ingots, any other an item of the bag.
		static JsonObject MailProp(Request r)
		{
			Player p = r.P;
			int res;
			Mail m = FindMail(p, r, out res);
			if (res != 0) return Res(res);
			if (m.Pid == 0) return Res(2);
			int gold = m.Pid == 1000 ? m.Pnum : 0;
			int vcoin = m.Pid == 1001 ? m.Pnum : 0;
			JsonObject mp = new JsonObject { ["gold"] = gold, ["vcoin"] = vcoin };
			if (gold == 0 && vcoin == 0) {
				if (!p.Fits(m.Pid, m.Pnum)) return Res(5);
				mp["prop"] = p.Give(m.Pid, m.Pnum);
			}
			p.Gold += gold;
			p.Vcoin += vcoin;
			m.Pid = 0;
			m.State = 1;
			JsonObject o = Res(0);
			o["mp"] = mp;
			return o;
		}

		// act 1 marks the mail read, 2 deletes it.
		static JsonObject ReadDelMail(Request r)
		{
			Player p = r.P;
			int res;
			Mail m = FindMail(p, r, out res);
			if (m == null) return Res(3);
			if (r.Int("act") == 2) {
				p.Mails.Remove(m);
				return Res(0);
			}
			if (res != 0) return Res(res);
			m.State = 1;
			return Res(0);
		}

		static JsonObject MailGm(Request r)
		{
			string text = r.Get("context").Trim();
			if (text.Length == 0) return Res(1);
			World.GmMails.Add(r.P.Name + ": " + text);
			return Res(0);
		}

		// Chat lines go to every player through the extra block's chats.
		static JsonObject SendMsg(Request r)
		{
			string msg = r.Get("msg").Trim();
			if (msg.Length == 0) return Res(1);
			World.Chats.Add(new JsonObject { ["id"] = World.NewId(), ["id4player"] = r.P.Id, ["msg"] = msg, ["name"] = r.P.Name, ["type"] = 1 });
			if (World.Chats.Count > 50) World.Chats.RemoveAt(0);
			return Res(0);
		}

		// Codes in the order of Info.FLAG_CDKEY: 0 SUCCESS, 1 CDKEY_USED (gift type already taken),
		// 2 NULL_CDKEY, 3 SAME_CDKEYACTIV, 4 USED_CDKEY, 5 PACKAGE_LESS, 6 OVERDUE_CDKEY.
		static JsonObject CdKey(Request r)
		{
			Player p = r.P;
			string key = r.Get("key").Trim().ToUpperInvariant();
			string[] row = Array.Find(cdkeys, k => k[0] == key);
			if (row == null) return Res(2);
			if (row[2] == "1") return Res(6);
			if (World.UsedKeys.Contains(key)) return Res(4);
			if (p.Keys.Contains(row[1])) return Res(1);
			if (!p.Fits(59, 2)) return Res(5);
			World.UsedKeys.Add(key);
			p.Keys.Add(row[1]);
			p.Gold += 1000;
			p.Vcoin += 100;
			JsonObject o = Res(0);
			o["props"] = new JsonArray(p.Give(59, 2));
			o["gold"] = 1000;
			o["vcoin"] = 100;
			return o;
		}

		static JsonObject TaskDetail(Request r)
		{
			Task t = r.P.Tasks.Find(x => x.Id == r.Int("id"));
			if (t == null) return Res(2);
			JsonObject o = Res(0);
			o["task"] = World.TaskJson(t);
			return o;
		}

		// A finished task (state 3) pays its table reward: items here, gold and exp as the client adds.
		static JsonObject TaskFinish(Request r)
		{
			Player p = r.P;
			Task t = p.Tasks.Find(x => x.Id == r.Int("id"));
			if (t == null || t.State != 3) return Res(2);
			JsonArray props = new JsonArray();
			for (int col = 10; col <= 12; col += 2) {
				int item = Tables.Int("task", t.Ex, col);
				int n = Tables.Int("task", t.Ex, col + 1);
				if (item > 0 && n > 0 && Tables.Has("prop", item) && !p.Fits(item, n)) return Res(6);
			}
			for (int col = 10; col <= 12; col += 2) {
				int item = Tables.Int("task", t.Ex, col);
				int n = Tables.Int("task", t.Ex, col + 1);
				if (item > 0 && n > 0 && Tables.Has("prop", item)) props.Add(p.Give(item, n));
			}
			p.Gold += Tables.Int("task", t.Ex, 9);
			p.AddExp(Tables.Int("task", t.Ex, 8));
			p.Tasks.Remove(t);
			JsonObject o = Res(0);
			o["props"] = props;
			return o;
		}

		// Scrolls 36-47: kind k, level l is 36+4(k-1)+(l-1). Five of a level make one of the next.
		static JsonObject MergeStone(Request r)
		{
			Player p = r.P;
			int type = r.Int("type");
			int book = (type - 36) % 4 + 1;
			if (type < 36 || type > 47 || book == 4) return Res(2);
			if (p.Count(type) < 5) return Res(5);
			if (!p.Fits(type + 1, 1)) return Res(6);
			if (!p.PayPrice(r.Int("pay") == 2 ? 25 + book : 28 + book)) return Res(7);
			p.Take(type, 5);
			JsonObject o = Res(0);
			o["prop"] = p.Give(type + 1, 1);
			return o;
		}

		// One scroll turns into the same level of the next kind: 41 gives 45, 47 gives 39.
		static JsonObject ChangeStone(Request r)
		{
			Player p = r.P;
			int type = r.Int("type");
			int book = (type - 36) % 4 + 1;
			int to = 36 + (type - 32) % 12;
			if (type < 36 || type > 47) return Res(2);
			if (p.Count(type) < 1) return Res(5);
			if (!p.Fits(to, 1)) return Res(6);
			if (!p.PayPrice(31 + book)) return Res(7);
			p.Take(type, 1);
			JsonObject o = Res(0);
			o["prop"] = p.Give(to, 1);
			return o;
		}
	}
}
