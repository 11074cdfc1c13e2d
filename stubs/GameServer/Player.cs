// Stand-in for the game's servers: the small in-memory world (accounts, their player, cards, props,
// mails, tasks, progress) and the JSON shapes the scripts read for them (JsonTools.InitCard/InitProp,
// InitPlayer1, InitMail1 ...).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public class Card
	{
		public int Id, Ex, Lv = 1, Exp, Insav, Exsav, Savexp, Savh5, St, PlusHp, PlusAtt, PlusDef;
		public int[] Sk = new int[6];

		// The table has growths only: stats are the growth times (level + 9), hp twice that, plus
		// what was trained.
		public int Att { get { return Tables.Int("card", Ex, 10) * (Lv + 9) + PlusAtt; } }
		public int Def { get { return Tables.Int("card", Ex, 11) * (Lv + 9) + PlusDef; } }
		public int Hp { get { return Tables.Int("card", Ex, 12) * (Lv + 9) * 2 + PlusHp; } }

		// cl1..cl6: 1 = open. Slots 1-3 are open, 4 opens at card level 10, 5 at 25, 6 at 40
		// (SkillIcon.locklevel).
		public int Open(int slot)
		{
			int[] level = { 0, 0, 0, 10, 25, 40 };
			return Lv >= level[slot - 1] ? 1 : 0;
		}
	}

	public class Prop
	{
		public int Id, Ex, Am, Lv = 1, Le5lo, St, Unl;
		public DateTime UnlockDay;
		public string Element = "";

		public bool InBag { get { return Unl == 0 && St == 0; } }
	}

	public class Mail
	{
		public int Id, Pid, Pnum, State;
		public string Title, Context, SendName;
		public DateTime OutTime;
		public bool Sent;
	}

	public class Task
	{
		public int Id, Ex, State = 1, Fini;
		public bool Changed = true;
	}

	public class Player
	{
		// Account (sign-in service and login server).
		public string Account, Pass, LoginUid, Session = "";
		public int Uid, LastServer;
		public long Id;
		// Role.
		public bool HasRole;
		public string Name = "";
		public int Sex, Face, Level = 1, Gold, Hp, Charge, Vip, Mobility, MaxMo = 100, MaxCard = 50, Pregr = 1, Fresh = 1;
		public long Exp, Vcoin;
		public DateTime FillT, FillV, FillG, Dble;
		// When stamina was last counted.
		public DateTime MobilityAt = DateTime.Now;
		public List<Card> Cards = new List<Card>();
		public List<Prop> Props = new List<Prop>();
		public int Bag = 2;
		public List<Mail> Mails = new List<Mail>();
		public List<Task> Tasks = new List<Task>();
		public HashSet<int> Seen = new HashSet<int>();
		public HashSet<string> Keys = new HashSet<string>();
		public int ChatSeen, NoticeSeen, GmNoticeSeen;
		// Checkpoints: frontier area/place/enemy, and per place the hard rate, best hard rate, resets.
		public int CopyA = 1, CopyS = 1, CopyN = 1;
		public int[] Hard = new int[36], Stars = new int[36], Resets = new int[36];
		// Lottery.
		public int FreeLott = 1, TreeLott = 3, LoginDay = 1;
		public List<int> Lott = new List<int>();
		// Matrix: frontier page/area/npc and the replay record of each page.
		public int MatA = 1, MatS = 1, MatN = 1;
		public int[] MatRec = new int[10];
		// Ranking.
		public int Rank = 51, RankBest = 51, Attend = 10, Spars = 20;
		public DateTime PrizeDay;
		public List<string> RankLog = new List<string>();
		// Card and equipment groups.
		public int CardGroups = 2, EquipGroups = 2, CardGroup = 1, EquipGroup = 1;
		public JsonObject LastFight, SavedFight;

		// Stamina grows one every 180 s since it was last counted (MenuCommon's timer), not past
		// the maximum.
		public void Grow()
		{
			int n = (int)((DateTime.Now - MobilityAt).TotalSeconds / 180);
			MobilityAt = MobilityAt.AddSeconds(n * 180);
			Mobility = Math.Max(Mobility, Math.Min(MaxMo, Mobility + n));
		}

		public Card CardById(int id)
		{
			return Cards.Find(c => c.Id == id);
		}

		public Prop PropById(int id)
		{
			return Props.Find(p => p.Id == id);
		}

		public int Count(int ex)
		{
			int n = 0;
			foreach (Prop p in Props) {
				if (p.Ex == ex && p.InBag) n += p.Am;
			}
			return n;
		}

		// Takes n of an item from the bag; false (and nothing taken) when there are fewer.
		public bool Take(int ex, int n)
		{
			if (Count(ex) < n) return false;
			foreach (Prop p in Props.ToArray()) {
				if (n == 0) break;
				if (p.Ex != ex || !p.InBag) continue;
				int k = Math.Min(n, p.Am);
				Use(p, k);
				n -= k;
			}
			return true;
		}

		public void Use(Prop p, int n)
		{
			p.Am -= n;
			if (p.Am <= 0) Props.Remove(p);
		}

		// Currency 1 is gold, 2 is vcoin; false (and nothing paid) when short.
		public bool Pay(int currency, int amount)
		{
			if (currency == 2) {
				if (Vcoin < amount) return false;
				Vcoin -= amount;
			} else {
				if (Gold < amount) return false;
				Gold -= amount;
			}
			return true;
		}

		public bool PayPrice(int priceId)
		{
			return Pay(Tables.PriceCurrency(priceId), Tables.PriceOf(priceId));
		}

		// Bag slots used: stacks of Pile, as Package.getPackageNum counts them.
		public int Stacks()
		{
			int n = 0;
			foreach (Prop p in Props) {
				if (p.InBag) n += (p.Am - 1) / Tables.PropPile(p.Ex) + 1;
			}
			return n;
		}

		Prop Stack(int ex)
		{
			if (Tables.PropType(ex) == 2) return null;
			return Props.Find(p => p.Ex == ex && p.InBag);
		}

		public bool Fits(int ex, int amount)
		{
			int pile = Tables.PropPile(ex);
			Prop s = Stack(ex);
			int need = Tables.PropType(ex) == 2 ? amount : s == null ? (amount - 1) / pile + 1 : (s.Am + amount - 1) / pile - (s.Am - 1) / pile;
			return Stacks() + need <= Bag * 12;
		}

		// Adds an item and answers it as the client adds it: same id means "add am to it".
		public JsonObject Give(int ex, int amount)
		{
			Prop s = Stack(ex);
			if (s == null) {
				s = new Prop { Id = World.NewId(), Ex = ex };
				Props.Add(s);
			}
			s.Am += amount;
			return World.PropJson(s, amount);
		}

		public Card AddCard(int ex, int lv, int st)
		{
			int insav = Math.Max(1, Tables.Int("card", ex, 8));
			Card c = new Card { Id = World.NewId(), Ex = ex, Lv = lv, St = st, Insav = insav, Savh5 = insav };
			c.Exp = World.ExpFor(lv, 1);
			c.Sk[0] = 101;
			c.Sk[1] = 106;
			Cards.Add(c);
			Seen.Add(ex);
			return c;
		}

		// Adds experience; answers the new level, or 0 when the level did not change.
		public int AddExp(int e)
		{
			Exp += e;
			int lv = World.LevelFor(Exp, 2);
			if (lv <= Level) return 0;
			Hp += 100 * (lv - Level);
			MaxMo += lv - Level;
			Level = lv;
			return lv;
		}

		public void AddCardExp(Card c, int e)
		{
			c.Exp += e;
			c.Lv = Math.Max(c.Lv, World.LevelFor(c.Exp, 1));
		}

		public void Mail(string title, string context, int pid, int pnum)
		{
			Mails.Add(new Mail { Id = World.NewId(), Title = title, Context = context, Pid = pid, Pnum = pnum, OutTime = DateTime.Now.AddDays(7), SendName = "系统" });
		}
	}

	public static class World
	{
		public static List<Player> Players = new List<Player>();
		public static List<JsonObject> Chats = new List<JsonObject>();
		public static List<string> GmMails = new List<string>();
		// Broadcasts: system notices (bs) and GM notices (gb).
		public static List<string> Notices = new List<string>(), GmNotices = new List<string>();
		// CD-keys already used, by any player.
		public static HashSet<string> UsedKeys = new HashSet<string>();
		static int nextId;

		public static void Reset()
		{
			Players.Clear();
			Chats.Clear();
			GmMails.Clear();
			Notices.Clear();
			GmNotices.Clear();
			UsedKeys.Clear();
			nextId = 1000;
			// The default account already has a role, so a run can sign in and play at once.
			Player p = AddAccount("test", "123456");
			MakeRole(p, "测试仙人", 1, 1);
			p.Level = 5;
			p.Exp = ExpFor(5, 2);
			p.Hp = 1400;
			p.Gold = 50000;
			p.Vcoin = 1000;
			p.Fresh = 13;
			p.Cards.Clear();
			p.AddCard(1, 12, 1);
			p.AddCard(4, 16, 2);
			p.AddCard(7, 21, 3);
			p.AddCard(10, 5, 6);
			p.AddCard(11, 3, 0);
			int[] items = { 1, 5, 36, 5, 44, 3, 48, 2, 55, 1, 59, 3, 60, 1, 102, 3, 104, 2, 105, 1, 201, 1, 401, 1 };
			for (int i = 0; i < items.Length; i += 2) {
				p.Give(items[i], items[i + 1]);
			}
			p.Give(301, 1);
			p.Give(303, 1);
			p.Give(305, 1);
			p.Props.Find(x => x.Ex == 301).St = 1;
			p.Mail("奖励", "仙友的奖励", 59, 2);
		}

		public static int NewId()
		{
			return ++nextId;
		}

		public static Player ByAccount(string name)
		{
			return Players.Find(p => p.Account == name);
		}

		public static Player ById(long id)
		{
			return Players.Find(p => p.Id == id);
		}

		public static Player AddAccount(string name, string pass)
		{
			Player p = new Player { Account = name, Pass = pass, Uid = NewId(), Id = NewId() };
			Players.Add(p);
			return p;
		}

		// A new role: level 1, two battle cards, a few items, every task of the table, a welcome mail.
		public static void MakeRole(Player p, string name, int sex, int face)
		{
			p.HasRole = true;
			p.Name = name;
			p.Sex = sex;
			p.Face = face;
			p.Hp = 1000;
			p.Gold = 10000;
			p.Vcoin = 100;
			p.Mobility = p.MaxMo;
			p.AddCard(1, 1, 1);
			p.AddCard(4, 1, 2);
			p.Give(1, 3);
			p.Give(59, 2);
			foreach (int t in Tables.Ids("task")) {
				p.Tasks.Add(new Task { Id = NewId(), Ex = t });
			}
			p.Mail("欢迎", "欢迎来到游戏", 1000, 1000);
		}

		// Experience to reach a level: the sum of the exp table up to it (col 1 cards, 2 players).
		public static int ExpFor(int lv, int col)
		{
			int sum = 0;
			for (int i = 1; i <= lv && lv > 1; i++) sum += Tables.Int("exp", i, col);
			return sum;
		}

		public static int LevelFor(long exp, int col)
		{
			int lv = 1;
			long sum = 0;
			for (int i = 1; i < 60; i++) {
				sum += Tables.Int("exp", i, col);
				if (sum > exp) break;
				lv = i;
			}
			return lv;
		}

		public static string Time(DateTime t)
		{
			return t == DateTime.MinValue ? "" : t.ToString("yyyy-MM-dd HH:mm:ss");
		}

		public static JsonObject CardJson(Card c)
		{
			JsonObject o = new JsonObject {
				["id"] = c.Id, ["id4ex"] = c.Ex, ["exp"] = c.Exp, ["lv"] = c.Lv, ["insav"] = c.Insav, ["exsav"] = c.Exsav,
				["savexp"] = c.Savexp, ["savh5"] = c.Savh5, ["hp"] = c.Hp, ["att"] = c.Att, ["def"] = c.Def, ["st"] = c.St
			};
			for (int i = 1; i <= 6; i++) {
				o["cl" + i] = c.Open(i);
				o["sk" + i] = c.Sk[i - 1];
			}
			return o;
		}

		// The card block of battle results and merges (expnow, level, attack ..., clock1..6).
		public static JsonObject CardResultJson(Card c)
		{
			JsonObject o = new JsonObject {
				["id"] = c.Id, ["expnow"] = c.Exp, ["level"] = c.Lv, ["hp"] = c.Hp, ["attack"] = c.Att, ["defence"] = c.Def
			};
			for (int i = 1; i <= 6; i++) o["clock" + i] = c.Open(i);
			return o;
		}

		public static JsonObject SkillsJson(Card c)
		{
			JsonObject o = new JsonObject();
			for (int i = 1; i <= 6; i++) o["skill" + i + "ID"] = c.Sk[i - 1];
			return o;
		}

		// am is the amount the client adds (the whole stack in a full list, the change otherwise).
		public static JsonObject PropJson(Prop p, int am)
		{
			return new JsonObject {
				["am"] = am, ["pile"] = Tables.PropPile(p.Ex), ["id"] = p.Id, ["id4ex"] = p.Ex, ["lv"] = p.Lv,
				["ultday"] = p.UnlockDay.Date == DateTime.Today, ["le5lo"] = p.Le5lo, ["st"] = p.St, ["unl"] = p.Unl,
				["bh"] = Tables.Int("prop", p.Ex, 14), ["ba"] = Tables.Int("prop", p.Ex, 12),
				["bd"] = Tables.Int("prop", p.Ex, 13), ["bs"] = Tables.Int("prop", p.Ex, 15)
			};
		}

		public static JsonObject MailJson(Mail m)
		{
			m.Sent = true;
			return new JsonObject {
				["id"] = m.Id, ["title"] = m.Title, ["context"] = m.Context, ["pid"] = m.Pid, ["pnum"] = m.Pnum,
				["state"] = m.State, ["outTime"] = Time(m.OutTime), ["sendName"] = m.SendName
			};
		}

		public static JsonObject TaskJson(Task t)
		{
			return new JsonObject { ["id"] = t.Id, ["id4excel"] = t.Ex, ["state"] = t.State, ["fini"] = t.Fini };
		}
	}
}
