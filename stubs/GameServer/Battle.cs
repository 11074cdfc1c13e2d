// Stand-in for the game server: fights (checkpoints, matrix, ranking) and their progress. A fight
// is a short plain replay that Battle.json2FightData and Game.cs can play: turns alternate (player
// first), each turn deals the next card of each side onto the field, every live card of the side
// hits the first live card across (type 13) or, with none left, the hero (type 6), for its attack.
// Dead cards leave the field at the end of the turn, as Game.MoveLiveCards does. The fight ends when
// a hero falls or after 30 turns (then the higher hero hp wins).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class Battle
	{
		class Fighter
		{
			public int Id, Ex, Lv, Att, Def, Hp, Exp;
			public int[] Sk = new int[6];
		}

		static string[] names = { "云中子", "青霞", "赤松", "玄冥", "白泽", "紫薇", "长风", "凌霄" };

		public static void Register(Dictionary<string, Handler> game)
		{
			game["pvefbbattle.do"] = CheckPoint;
			game["fbclear.do"] = ResetPlace;
			game["czinit.do"] = Matrix;
			game["pveczbattle.do"] = MatrixFight;
			game["czclear.do"] = MatrixReset;
			game["pwinit.do"] = Rank;
			game["pvppwbattle.do"] = r => RankFight(r, false);
			game["pvppwbattleNoOne.do"] = r => RankFight(r, true);
			game["pvppwGetjl.do"] = RankPrize;
			game["saveBattle.do"] = r => { r.P.SavedFight = r.P.LastFight; return Menu.Res(0); };
		}

		static JsonObject E(int e, string key = null, JsonNode value = null)
		{
			JsonObject o = new JsonObject { ["e"] = e };
			if (key != null) o[key] = value;
			return o;
		}

		static List<Card> Line(Player p)
		{
			List<Card> line = p.Cards.FindAll(c => c.St >= 1 && c.St <= 5);
			line.Sort((a, b) => a.St.CompareTo(b.St));
			return line;
		}

		// count enemy cards of the given level, the two enemy cards of card.bin in turn.
		static List<Fighter> Enemies(int count, int lv)
		{
			List<Fighter> list = new List<Fighter>();
			for (int i = 0; i < count; i++) {
				Card c = new Card { Ex = i % 2 == 0 ? 101 : 102, Lv = lv };
				list.Add(new Fighter { Id = i + 1, Ex = c.Ex, Lv = lv, Att = c.Att, Def = c.Def, Hp = c.Hp });
			}
			return list;
		}

		static JsonObject FighterJson(Fighter f)
		{
			return new JsonObject {
				["id"] = f.Id, ["cardlv"] = f.Lv, ["att"] = f.Att, ["def"] = f.Def, ["hp"] = f.Hp, ["expnow"] = f.Exp,
				["skill3ID"] = f.Sk[2], ["skill4ID"] = f.Sk[3], ["skill5ID"] = f.Sk[4], ["skill6ID"] = f.Sk[5], ["id4excel"] = f.Ex
			};
		}

		static JsonObject Hit(int att, int type, int def, int value)
		{
			return new JsonObject {
				["attArea"] = 1, ["attcardid"] = att, ["attStage"] = 0, ["attType"] = type, ["defcardid"] = def,
				["attValue"] = value, ["buffid"] = -1, ["buffindex"] = -1, ["skillid"] = 0
			};
		}

		// Plays the fight and answers body.b; the result block is filled by Reward on a win.
		static JsonObject Fight(Player p, string name, int level, int face, long enemyId, List<Fighter> enemy, out bool win)
		{
			List<Fighter> mine = Line(p).ConvertAll(c => new Fighter { Id = c.Id, Ex = c.Ex, Lv = c.Lv, Att = c.Att, Def = c.Def, Hp = c.Hp, Exp = c.Exp, Sk = c.Sk });
			List<Fighter>[] side = { mine, enemy };
			int[][] hp = { mine.ConvertAll(f => f.Hp).ToArray(), enemy.ConvertAll(f => f.Hp).ToArray() };
			List<int>[] live = { new List<int>(), new List<int>() };
			int[] dealt = { 0, 0 };
			int enemyHp = 200 + 100 * level;
			int[] hero = { p.Hp, enemyHp };
			long[] ids = { p.Id, enemyId };
			JsonArray atts = new JsonArray();
			for (int turn = 0; turn < 30 && hero[0] > 0 && hero[1] > 0; turn++) {
				for (int s = 0; s < 2; s++) {
					if (dealt[s] < side[s].Count) live[s].Add(dealt[s]++);
				}
				int me = turn % 2;
				int foe = 1 - me;
				JsonArray hits = new JsonArray();
				for (int i = 0; i < live[me].Count && hero[foe] > 0; i++) {
					int a = live[me][i];
					if (hp[me][a] <= 0) continue;
					int dmg = side[me][a].Att;
					int j = live[foe].FindIndex(k => hp[foe][k] > 0);
					if (j >= 0) {
						hp[foe][live[foe][j]] -= dmg;
						hits.Add(Hit(i, 13, j, -dmg));
					} else {
						hero[foe] -= dmg;
						hits.Add(Hit(i, 6, -1, -dmg));
					}
				}
				atts.Add(new JsonObject { ["attPlId"] = ids[me], ["defPlId"] = ids[foe], ["attacknum"] = hits.Count, ["attackIng"] = hits });
				for (int s = 0; s < 2; s++) {
					int k = s;
					live[s].RemoveAll(x => hp[k][x] <= 0);
				}
			}
			win = hero[1] <= 0 || (hero[0] > 0 && hero[0] >= hero[1]);
			JsonArray att = new JsonArray();
			foreach (Fighter f in mine) att.Add(FighterJson(f));
			JsonArray enemyCards = new JsonArray();
			foreach (Fighter f in enemy) enemyCards.Add(FighterJson(f));
			JsonArray equip = new JsonArray();
			foreach (Prop x in p.Props) {
				if (x.St > 0 && Tables.PropType(x.Ex) == 2) {
					equip.Add(new JsonObject {
						["id4prop"] = x.Ex, ["level"] = x.Lv, ["baseatt"] = Tables.Int("prop", x.Ex, 12),
						["basedef"] = Tables.Int("prop", x.Ex, 13), ["basehp"] = Tables.Int("prop", x.Ex, 14), ["herohp"] = Tables.Int("prop", x.Ex, 15)
					});
				}
			}
			return new JsonObject {
				["enemy"] = new JsonObject {
					["name"] = name, ["level"] = level, ["vip"] = 0, ["hp"] = enemyHp, ["face"] = face,
					["enemycard"] = enemyCards, ["equipnum"] = 0, ["equip"] = new JsonArray()
				},
				["attcard"] = att,
				["equipnum"] = equip.Count,
				["equip"] = equip,
				["atts"] = atts,
				["result"] = new JsonObject { ["s"] = win }
			};
		}

		// A win pays copper and exp by the enemy's level, exp to the battle and reserve cards (the
		// reserve ones are not listed, as FightLevel.saveWinData adds theirs), an optional item,
		// and moves the tasks on (a task is done after its table count of wins, else its target).
		static void Reward(Player p, JsonObject b, int level, int drop)
		{
			int money = 20 + 10 * level;
			int exp = 10 + 5 * level;
			p.Gold += money;
			int newLevel = p.AddExp(exp);
			JsonArray se = new JsonArray();
			if (drop > 0) se.Add(p.Give(drop, 1));
			JsonArray sc = new JsonArray();
			foreach (Card c in Line(p)) {
				p.AddCardExp(c, exp);
				sc.Add(World.CardResultJson(c));
			}
			foreach (Card c in p.Cards.FindAll(c => c.St > 5 && c.St <= 10)) p.AddCardExp(c, exp);
			foreach (Task t in p.Tasks) {
				if (t.State != 1) continue;
				t.Fini++;
				int goal = Tables.Int("task", t.Ex, 5) > 0 ? Tables.Int("task", t.Ex, 5) : Tables.Int("task", t.Ex, 4);
				if (t.Fini >= Math.Max(1, goal)) t.State = 3;
				t.Changed = true;
			}
			b["result"] = new JsonObject {
				["s"] = true, ["m"] = money, ["e"] = exp, ["pl"] = newLevel, ["pe"] = p.Exp, ["ph"] = p.Hp,
				["j"] = se.Count, ["se"] = se, ["l"] = sc.Count, ["sc"] = sc
			};
		}

		static JsonObject Done(Player p, JsonObject b)
		{
			p.LastFight = b;
			return E(0, "b", b.DeepClone());
		}

		// Checkpoint a (area 1-6), s (place 1-6), n (enemy 1-5, hard 6-10). Common enemies up to the
		// frontier; hard stage n-5 once the place is cleared and the stage before it won. A boss (n 5
		// or 10) drops a strengthening stone when the bag has room for it.
		static JsonObject CheckPoint(Request r)
		{
			Player p = r.P;
			int a = r.Int("a"), s = r.Int("s"), n = r.Int("n");
			if (a < 1 || a > 6 || s < 1 || s > 6 || n < 1 || n > 10) return E(3);
			int place = 6 * (a - 1) + s - 1;
			if (n <= 5 && a * 100 + s * 10 + n > p.CopyA * 100 + p.CopyS * 10 + p.CopyN) return E(8);
			if (n > 5 && (p.Hard[place] < 1 || n - 5 > p.Hard[place])) return E(8);
			if (Line(p).Count == 0) return E(4);
			if (p.Mobility < 1) return E(22);
			p.Mobility--;
			int npc = 30 * (a - 1) + 5 * (s - 1) + (n - 1) % 5 + 1;
			int level = place + n;
			bool win;
			JsonObject b = Fight(p, Name("copynpc", npc), level, Tables.Int("copynpc", npc, 3), 0, Enemies(1 + (n - 1) % 5 / 2, level), out win);
			if (win) {
				Reward(p, b, level, n % 5 == 0 && p.Fits(36, 1) ? 36 : 0);
				if (n > 5) {
					p.Hard[place]++;
					if (p.Hard[place] > p.Stars[place]) p.Stars[place]++;
				} else if (a == p.CopyA && s == p.CopyS && n == p.CopyN) {
					Advance(p, place);
				}
			}
			return Done(p, b);
		}

		static string Name(string table, int id)
		{
			string name = Tables.Str(table, id, 1);
			return name.Length > 0 ? name : "山贼";
		}

		// CheckPointData.CommonWin: next enemy, then place, then area; the boss opens hard mode.
		static void Advance(Player p, int place)
		{
			if (p.CopyN < 5) {
				p.CopyN++;
				return;
			}
			if (p.Hard[place] < 1) p.Hard[place] = 1;
			if (p.CopyS < 6) {
				p.CopyS++;
				p.CopyN = 1;
			} else if (p.CopyA < 6) {
				p.CopyA++;
				p.CopyS = 1;
				p.CopyN = 1;
			} else {
				p.CopyA = 7;
				p.CopyS = 6;
				p.CopyN = 5;
			}
		}

		// Resets a cleared place's hard mode to its first stage for Bin_prices[24] vcoin.
		static JsonObject ResetPlace(Request r)
		{
			Player p = r.P;
			int a = r.Int("a"), s = r.Int("s");
			if (a < 1 || a > 6 || s < 1 || s > 6) return E(3);
			int place = 6 * (a - 1) + s - 1;
			if (p.Hard[place] < 1) return E(8);
			if (!p.Pay(2, Tables.PriceOf(24))) return E(9);
			p.Hard[place] = 1;
			p.Resets[place]++;
			return E(0);
		}

		static JsonObject Matrix(Request r)
		{
			Player p = r.P;
			JsonObject c = new JsonObject { ["a"] = p.MatA, ["s"] = p.MatS, ["n"] = p.MatN };
			for (int i = 0; i < 10; i++) c["s" + i] = p.MatRec[i];
			return E(0, "c", c);
		}

		// Matrix page a (1-10), area s (1-a), npc n (1-5): one ticket (item 1) a fight, at the
		// frontier or at the page's replay record (k: area (k-1)/5+1, npc (k-1)%5+1, as
		// MatrixData reads it); a win moves the frontier, or the record.
		static JsonObject MatrixFight(Request r)
		{
			Player p = r.P;
			int a = r.Int("a"), s = r.Int("s"), n = r.Int("n");
			if (a < 1 || a > 10 || s < 1 || s > a || n < 1 || n > 5) return E(3);
			int k = p.MatRec[a - 1] - 1;
			if ((a != p.MatA || s != p.MatS || n != p.MatN) && (k < 0 || s != k / 5 + 1 || n != k % 5 + 1)) return E(8);
			if (Line(p).Count == 0) return E(4);
			int box = a * (a - 1) / 2 + s;
			int drop = 0;
			for (int col = 2; col <= 4 && drop == 0; col++) {
				int item = Tables.Int("czdrop", box, col);
				if (Tables.Has("prop", item)) drop = item;
			}
			if (drop > 0 && !p.Fits(drop, 1)) return E(20);
			if (!p.Take(1, 1)) return E(7);
			int npc = 361 + (box - 1) * 5 + n - 1;
			int level = 5 * a + s + n;
			bool win;
			JsonObject b = Fight(p, Name("copynpc", npc), level, Tables.Int("copynpc", npc, 3), 0, Enemies(1 + n / 2, level), out win);
			if (win) {
				Reward(p, b, level, drop);
				MatrixWin(p, a);
			}
			return Done(p, b);
		}

		// MatrixData.saveData, on the server's copy.
		static void MatrixWin(Player p, int page)
		{
			if (p.MatRec[page - 1] > 0) {
				p.MatRec[page - 1]++;
				if (p.MatRec[page - 1] > page * 5) p.MatRec[page - 1] = 0;
			} else if (p.MatN < 5) {
				p.MatN++;
			} else if (p.MatS < p.MatA) {
				p.MatS++;
				p.MatN = 1;
			} else if (p.MatA <= 10) {
				p.MatA++;
				p.MatS = 1;
				p.MatN = 1;
			}
		}

		// Replays a page from its start for Bin_prices[page+8] vcoin.
		static JsonObject MatrixReset(Request r)
		{
			Player p = r.P;
			int page = r.Int("a");
			if (page < 1 || page > 10 || page > p.MatA) return E(3);
			if (!p.Pay(2, Tables.PriceOf(page + 8))) return E(9);
			if (page < p.MatA) {
				p.MatRec[page - 1] = 1;
			} else {
				p.MatS = 1;
				p.MatN = 1;
			}
			return E(0);
		}

		static JsonObject Rival(Player p, int rank)
		{
			if (rank == p.Rank) {
				return new JsonObject { ["n"] = p.Name, ["r"] = rank, ["p"] = p.Face, ["l"] = p.Level };
			}
			return new JsonObject { ["n"] = names[rank % names.Length] + rank, ["r"] = rank, ["p"] = rank % 6 + 1, ["l"] = Math.Max(1, 59 - rank) };
		}

		// The ladder: the player's rank among rivals named by their rank; e = the 7 ranks above the
		// player (worst first), o = the top 8 (8th first), s = the last fights, b = spars left.
		static JsonObject Rank(Request r)
		{
			Player p = r.P;
			JsonArray above = new JsonArray();
			for (int k = p.Rank - 1; k >= Math.Max(1, p.Rank - 7); k--) above.Add(Rival(p, k));
			JsonArray top = new JsonArray();
			for (int k = 8; k >= 1; k--) top.Add(Rival(p, k));
			JsonArray log = new JsonArray();
			for (int i = p.RankLog.Count - 1; i >= 0 && i >= p.RankLog.Count - 5; i--) log.Add(p.RankLog[i]);
			int wait = (int)(DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds;
			return E(0, "p", new JsonObject {
				["c"] = p.Attend, ["r"] = p.Rank, ["m"] = p.RankBest, ["b"] = p.Spars, ["t"] = 0,
				["l"] = wait, ["g"] = p.PrizeDay != DateTime.Today ? 1 : 0, ["s"] = log,
				["x"] = above.Count, ["e"] = above, ["y"] = top.Count, ["o"] = top
			});
		}

		// t 1 uses one of the day's fights (12 when none are left), t 2 pays Bin_prices[77] vcoin;
		// r is a better rank than the player's (19 otherwise). A win takes that rank. A spar with
		// one of the top eight (pvppwbattleNoOne.do) uses one of the day's spars (17 when none are
		// left) and changes no rank ("切磋前八排名不变").
		static JsonObject RankFight(Request r, bool spar)
		{
			Player p = r.P;
			int rank = r.Int("r");
			if (rank < 1) return E(3);
			if (!spar && rank >= p.Rank) return E(19);
			if (Line(p).Count == 0) return E(4);
			if (spar) {
				if (p.Spars <= 0) return E(17);
				p.Spars--;
			} else if (r.Int("t") == 2) {
				if (!p.Pay(2, Tables.PriceOf(77))) return E(9);
			} else {
				if (p.Attend <= 0) return E(12);
				p.Attend--;
			}
			JsonObject rival = Rival(p, rank);
			int level = (int)rival["l"];
			bool win;
			JsonObject b = Fight(p, (string)rival["n"], level, (int)rival["p"], 100000 + rank, Enemies(3, Math.Max(1, level / 2)), out win);
			if (!spar) p.RankLog.Add((win ? 1 : 0) + "," + rival["n"] + "," + rank);
			if (win) Reward(p, b, level / 2, 0);
			if (win && !spar) {
				p.Rank = rank;
				p.RankBest = Math.Min(p.RankBest, rank);
			}
			return Done(p, b);
		}

		// The day's ranking prize: copper by rank and a ticket; 15 when taken today, 20 with a full bag.
		static JsonObject RankPrize(Request r)
		{
			Player p = r.P;
			if (p.PrizeDay == DateTime.Today) return E(15);
			if (!p.Fits(1, 1)) return E(20);
			int gold = 1000 + Math.Max(0, 100 - p.Rank) * 10;
			p.Gold += gold;
			p.PrizeDay = DateTime.Today;
			return E(0, "p", new JsonObject { ["m"] = gold, ["i"] = p.Give(1, 1) });
		}
	}
}
