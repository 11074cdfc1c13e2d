// Stand-in for the game server: card requests (line-up, groups, strengthen, evolve, train, merge,
// unseal fragments, skills).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class Cards
	{
		public static void Register(Dictionary<string, Handler> game)
		{
			game["setcard.do"] = SetCards;
			game["unlockpre.do"] = UnlockPre;
			game["unlockgroup.do"] = UnlockGroup;
			game["changegroup.do"] = ChangeGroup;
			game["strengthencard.do"] = Strengthen;
			game["viewevocard.do"] = ViewEvolve;
			game["evolutecard.do"] = Evolve;
			game["resetculture.do"] = ResetCulture;
			game["culturecard.do"] = Culture;
			game["savvycard.do"] = Savvy;
			game["mergecard.do"] = Merge;
			game["setunlock.do"] = SetUnlock;
			game["withdrawunlock.do"] = StopUnlock;
			game["unlockcard.do"] = Unlock;
			game["receiveunlock.do"] = ReceiveUnlock;
			game["upgradecardskill.do"] = SkillUp;
			game["learncard.do"] = SkillLearn;
		}

		static JsonObject Res(int res)
		{
			return Menu.Res(res);
		}

		static JsonObject With(int res, string key, JsonNode value)
		{
			JsonObject o = Res(res);
			o[key] = value;
			return o;
		}

		// Battle cards take states 1-5 in the order sent, reserve cards 6-10, the rest 0.
		static JsonObject SetCards(Request r)
		{
			Player p = r.P;
			List<int> fight = r.Ids("battlecards");
			List<int> pre = r.Ids("precards");
			if (fight.Count > 5 || pre.Count > 5 || fight.Exists(id => p.CardById(id) == null) || pre.Exists(id => p.CardById(id) == null)) return Res(3);
			if (r.Form.ContainsKey("cardgroup")) {
				int g = r.Int("cardgroup");
				if (g < 1 || g > p.CardGroups) return Res(3);
				p.CardGroup = g;
			}
			foreach (Card c in p.Cards) {
				c.St = fight.Contains(c.Id) ? fight.IndexOf(c.Id) + 1 : pre.Contains(c.Id) ? pre.IndexOf(c.Id) + 6 : 0;
			}
			return Res(0);
		}

		// One more reserve slot for 20/100/500 vcoin (the fifth needs VIP 4).
		static JsonObject UnlockPre(Request r)
		{
			Player p = r.P;
			int next = p.Pregr + 1;
			int res = 0;
			if (next > 5 || (next > 4 && p.Vip < 4)) {
				res = 4;
			} else {
				int[] cost = { 20, 100, 500 };
				int i = Math.Max(0, (p.Vip >= 4 ? next - 1 : next) - 2);
				if (!p.Pay(2, cost[Math.Min(i, 2)])) res = 5;
				else p.Pregr++;
			}
			return With(res, "preparecardgrouplock", p.Pregr);
		}

		// Two groups are open at first: the 3rd costs 10 vcoin, the 4th 50, the 5th 100
		// (UpdateCardShowUI.ShowOpenTag, UpdateCardConfigUI.ShowOpenTag).
		static JsonObject UnlockGroup(Request r)
		{
			Player p = r.P;
			int[] cost = { 10, 50, 100 };
			if (p.CardGroups >= 5) return Res(4);
			if (!p.Pay(2, cost[p.CardGroups - 2])) return Res(5);
			p.CardGroups++;
			return Res(0);
		}

		static JsonObject ChangeGroup(Request r)
		{
			int g = r.Int("cardgroup");
			if (g < 1 || g > r.P.CardGroups) return Res(3);
			r.P.CardGroup = g;
			return Res(0);
		}

		// A stone (its table data is the bonus) and one potential point raise the stone's stat:
		// 36-39 attack, 40-43 defence, 44-47 health, as CardAttribute's three groups show it.
		static JsonObject Strengthen(Request r)
		{
			Player p = r.P;
			Card c = p.CardById(r.Int("id4card"));
			int stone = r.Int("type");
			if (c == null) return Res(3);
			int add;
			int.TryParse(Tables.PropData(stone), out add);
			if (stone < 36 || stone > 47 || c.Savh5 < 1 || add <= 0 || !p.Take(stone, 1)) return Res(5);
			c.Savh5--;
			if (stone < 40) c.PlusAtt += add;
			else if (stone < 44) c.PlusDef += add;
			else c.PlusHp += add;
			return With(0, "card", new JsonObject { ["allsavvyremain"] = c.Savh5, ["attack"] = c.Att, ["hp"] = c.Hp, ["defence"] = c.Def });
		}

		static int Target(Card c)
		{
			bool ok = Tables.Int("card", c.Ex, 5) != 0 && c.Lv >= Tables.Int("card", c.Ex, 6);
			int to = Tables.Int("card", c.Ex, 7);
			return ok && Tables.Has("card", to) ? to : 0;
		}

		static JsonObject ViewEvolve(Request r)
		{
			Card c = r.P.CardById(r.Int("id4card"));
			if (c == null || Target(c) == 0) return Res(3);
			Card after = new Card { Ex = Target(c), Lv = c.Lv, PlusAtt = c.PlusAtt, PlusDef = c.PlusDef, PlusHp = c.PlusHp };
			return With(0, "card", new JsonObject {
				["id4ex"] = after.Ex, ["insav"] = c.Insav, ["exsav"] = c.Exsav, ["savh5"] = c.Savh5,
				["hp"] = after.Hp, ["att"] = after.Att, ["def"] = after.Def
			});
		}

		// type 1 uses the evolution item of the target's star (55/56/57), type 2 Bin_prices[64-66].
		static JsonObject Evolve(Request r)
		{
			Player p = r.P;
			Card c = p.CardById(r.Int("id4card"));
			if (c == null) return Res(3);
			int to = Target(c);
			if (to == 0) return Res(1);
			int star = Tables.CardStar(to);
			int tier = star <= 2 ? 0 : star <= 4 ? 1 : 2;
			bool paid = r.Int("type") == 2 ? p.PayPrice(64 + tier) : p.Take(55 + tier, 1);
			if (!paid) return Res(5);
			JsonObject before = new JsonObject { ["id"] = c.Id, ["id4ex"] = c.Ex };
			c.Ex = to;
			p.Seen.Add(to);
			JsonObject o = With(0, "cardbefore", before);
			o["cardafter"] = World.CardJson(c);
			return o;
		}

		// Gives back the trained points: stats return to the level's, all potential is free again.
		static JsonObject ResetCulture(Request r)
		{
			Player p = r.P;
			Card c = p.CardById(r.Int("id4card"));
			if (c == null) return Res(3);
			if (!p.Pay(2, Tables.PriceOf(20))) return Res(5);
			c.PlusAtt = c.PlusDef = c.PlusHp = 0;
			c.Savh5 = c.Insav + c.Exsav;
			return With(0, "card", new JsonObject { ["attack"] = c.Att, ["hp"] = c.Hp, ["defence"] = c.Def, ["allsavvyremain"] = c.Savh5 });
		}

		// Raises the inborn potential by one (up to the card's top), with item 102 or vcoin; result is
		// where CardFoster's bar lands, on the same 0..top scale as the inborn potential.
		static JsonObject Culture(Request r)
		{
			Player p = r.P;
			Card c = p.CardById(r.Int("id4card"));
			int top = c == null ? 1 : Math.Max(1, Tables.Int("card", c.Ex, 9));
			int res = 0;
			if (c == null) res = 3;
			else if (c.Insav >= top) res = 6;
			else if (!(r.Int("type") == 1 ? p.Take(102, 1) : p.Pay(2, Tables.PriceOf(21)))) res = 5;
			JsonObject o = Res(res);
			if (res == 0) {
				c.Insav++;
				c.Savh5++;
				o["cardafter"] = new JsonObject { ["inbornsavvy"] = c.Insav, ["allsavvyremain"] = c.Savh5 };
			}
			o["result"] = c == null ? 0 : c.Insav;
			return o;
		}

		// Fragments feed the extra potential: 10 exp a grade each, 120 copper a fragment. The exp
		// adds up; level L needs 30 * L more than the one before (CardFoster.updateht), up to 10.
		static JsonObject Savvy(Request r)
		{
			Player p = r.P;
			Card c = p.CardById(r.Int("id4card"));
			List<Prop> seals = r.Ids("source").ConvertAll(id => p.PropById(id));
			if (c == null || seals.Count == 0 || seals.Exists(x => x == null || !x.InBag || Tables.PropType(x.Ex) != 6)) return Res(3);
			if (c.Exsav >= 10) return Res(6);
			if (!p.Pay(1, 120 * seals.Count)) return Res(5);
			foreach (Prop x in seals) {
				c.Savexp += 10 * Math.Max(1, Tables.PropGrade(x.Ex));
				p.Use(x, 1);
			}
			while (c.Exsav < 10 && c.Savexp >= 15 * (c.Exsav + 1) * (c.Exsav + 2)) {
				c.Exsav++;
				c.Savh5++;
			}
			return With(0, "cardafter", new JsonObject { ["extrasavvyfloor"] = c.Exsav, ["allsavvyremain"] = c.Savh5, ["savvyexp"] = c.Savexp });
		}

		// The second card goes into the first: a share of its exp by star (all of it for 50 vcoin).
		static JsonObject Merge(Request r)
		{
			Player p = r.P;
			Card c = p.CardById(r.Int("id"));
			Card use = p.CardById(r.Int("id4use"));
			int pay = r.Int("pay");
			if (c == null || use == null || c == use) return Res(3);
			if (c.Lv >= 59 || (pay == 2 && p.Vip < 5)) return Res(5);
			if (pay == 2 && !p.Pay(2, 50)) return Res(6);
			int exp = pay == 2 ? use.Exp : (int)(use.Exp * (Tables.CardStar(use.Ex) * 0.1f + 0.4f));
			p.AddCardExp(c, exp);
			p.Cards.Remove(use);
			return With(0, "card", World.CardResultJson(c));
		}

		static int StarLocks(Prop x)
		{
			int[] locks = { 1, 1, 1, 2, 4, 6 };
			int star = Tables.CardStar(Tables.Int("prop", x.Ex, 11));
			return locks[Math.Max(0, Math.Min(star, 5))];
		}

		static Prop Fragment(Request r)
		{
			Prop x = r.P.PropById(r.Int("id4prop"));
			return x != null && Tables.PropType(x.Ex) == 6 && x.St == 0 ? x : null;
		}

		// A fragment goes into unseal slot 1-3; it needs 1, 1, 2, 4, 6 unseals by the card's star.
		static JsonObject SetUnlock(Request r)
		{
			Prop x = Fragment(r);
			int slot = r.Int("unlockpool");
			if (x == null || x.Unl != 0 || slot < 1 || slot > 3 || r.P.Props.Exists(o => o.Unl == slot)) return Res(3);
			x.Unl = slot;
			x.Le5lo = StarLocks(x);
			return Res(0);
		}

		static JsonObject StopUnlock(Request r)
		{
			Player p = r.P;
			Prop x = Fragment(r);
			if (x == null || x.Unl == 0) return Res(3);
			if (p.Stacks() + (x.Am - 1) / Tables.PropPile(x.Ex) + 1 > p.Bag * 12) return Res(1);
			x.Unl = 0;
			x.Le5lo = 0;
			return Res(0);
		}

		// type 1: one unseal a day; type 2: all at once for Bin_prices[19] vcoin.
		static JsonObject Unlock(Request r)
		{
			Player p = r.P;
			Prop x = Fragment(r);
			if (x == null || x.Unl == 0) return Res(3);
			if (r.Int("type") == 2) {
				if (!p.Pay(2, Tables.PriceOf(19))) return Res(6);
				x.Le5lo = 0;
			} else {
				if (x.UnlockDay.Date == DateTime.Today) return Res(1);
				x.Le5lo = Math.Max(0, x.Le5lo - 1);
				x.UnlockDay = DateTime.Now;
			}
			return Res(0);
		}

		// A fully unsealed fragment becomes its card (the prop's table data is the card id).
		static JsonObject ReceiveUnlock(Request r)
		{
			Player p = r.P;
			Prop x = Fragment(r);
			if (x == null || x.Unl == 0) return Res(3);
			if (x.Le5lo > 0) return Res(6);
			if (p.Cards.Count >= p.MaxCard) return Res(1);
			Card c = p.AddCard(Tables.Int("prop", x.Ex, 11), 1, 0);
			p.Use(x, 1);
			x.Le5lo = StarLocks(x);
			x.UnlockDay = DateTime.Now;
			return With(0, "card", World.CardJson(c));
		}

		// The next level of a skill is the next id; type 1 uses book 48-51, type 2 Bin_prices[70-73].
		static JsonObject SkillUp(Request r)
		{
			Player p = r.P;
			Card c = p.CardById(r.Int("id4card"));
			int slot = r.Int("skill");
			if (c == null || slot < 1 || slot > 6) return Res(3);
			int sk = c.Sk[slot - 1];
			if (sk == 0) return Res(6);
			int lv = Tables.SkillLevel(sk);
			if (lv >= 5 || Tables.SkillLevel(sk + 1) != lv + 1) return Res(3);
			bool paid = r.Int("type") == 2 ? p.PayPrice(69 + lv) : p.Take(47 + lv, 1);
			if (!paid) return Res(5);
			c.Sk[slot - 1] = sk + 1;
			return With(0, "card", World.SkillsJson(c));
		}

		// A skill book (its table data is the skill): grade 2 skills go to slot 6, others to 3-5,
		// of an open slot, on a card of the skill's element (0 = any).
		static JsonObject SkillLearn(Request r)
		{
			Player p = r.P;
			Card c = p.CardById(r.Int("id4card"));
			Prop book = p.PropById(r.Int("id4prop"));
			int slot = r.Int("skill");
			if (c == null || book == null || !book.InBag || Tables.PropType(book.Ex) != 5 || slot < 1 || slot > 6) return Res(3);
			int sk = Tables.Int("prop", book.Ex, 11);
			int element = Tables.SkillElement(sk);
			bool slotOk = Tables.SkillGrade(sk) >= 2 ? slot == 6 : slot >= 3 && slot <= 5;
			if (!Tables.Has("skill", sk) || !slotOk || c.Open(slot) == 0 || (element != 0 && element != Tables.CardElement(c.Ex))) return Res(5);
			c.Sk[slot - 1] = sk;
			p.Use(book, 1);
			return With(0, "card", World.SkillsJson(c));
		}
	}
}
