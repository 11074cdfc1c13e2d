// Stand-in for the game server: equipment requests (wear, strengthen, re-roll and fuse attributes,
// equipment groups). A worn item has State = its body (1 weapon, 2 cloth, 3 ornament).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class Equip
	{
		static Random random = new Random();

		public static void Register(Dictionary<string, Handler> game)
		{
			game["setequip.do"] = SetEquip;
			game["strengthenequip.do"] = Strengthen;
			game["changeequipelement.do"] = Reroll;
			game["meltequip.do"] = Melt;
			game["changeequipgroup.do"] = ChangeGroup;
			game["unlockequipgroup.do"] = UnlockGroup;
		}

		static JsonObject Res(int res)
		{
			return Menu.Res(res);
		}

		static Prop Item(Player p, int id)
		{
			Prop x = p.PropById(id);
			return x != null && Tables.PropType(x.Ex) == 2 ? x : null;
		}

		// id4equip wears one item in its body slot; battleequips wears the listed ones of a group.
		static JsonObject SetEquip(Request r)
		{
			Player p = r.P;
			List<Prop> wear = new List<Prop>();
			if (r.Form.ContainsKey("id4equip")) {
				wear.Add(Item(p, r.Int("id4equip")));
			} else {
				wear = r.Ids("battleequips").ConvertAll(id => Item(p, id));
				int g = r.Int("equipgroup");
				if (g < 1 || g > p.EquipGroups) return Res(3);
				p.EquipGroup = g;
			}
			if (wear.Exists(x => x == null || x.Unl != 0)) return Res(3);
			foreach (Prop x in wear) {
				int body = Tables.PropBody(x.Ex);
				foreach (Prop o in p.Props) {
					if (o.St == body && Tables.PropType(o.Ex) == 2) o.St = 0;
				}
				x.St = body;
			}
			return Res(0);
		}

		// ITools.getstrMoney: 1 copper, 2 vcoin for the next level.
		static int Cost(Prop x, int type)
		{
			int n = x.Lv + 1;
			int k = type == 1 ? 120 : 3;
			return k * n + (n > 30 ? k * (n - 30) * (n - 30) : 0);
		}

		// ITools.getEquipStrPropId4excel: the scroll of the item's grade and body.
		static int Scroll(Prop x)
		{
			int grade = Tables.PropGrade(x.Ex);
			int body = Tables.PropBody(x.Ex);
			return 36 + (grade > 3 ? grade - 2 : grade - 1) + (body > 2 ? body - 2 : body > 1 ? body : body - 1) * 4;
		}

		// UpdateStrenWindow.RefreshLabel: 1 copper 50(q+1)(l+1), 2 vcoin 10+2q(l+1), q the grade.
		static int ForgeCost(Prop x, int pay)
		{
			int q = Tables.PropGrade(x.Ex);
			return pay == 1 ? 50 * (q + 1) * (x.Lv + 1) : 10 + 2 * q * (x.Lv + 1);
		}

		// Without "type" (equipment scene): pay 1 copper and the item's scroll, 2 vcoin; 5 no
		// scroll, 6 no money, lvup levels gained. With "type" (forge window): that scroll; 8 full.
		static JsonObject Strengthen(Request r)
		{
			Player p = r.P;
			Prop x = Item(p, r.Int("id"));
			int pay = r.Int("pay");
			if (x == null) return Res(3);
			bool forge = r.Form.ContainsKey("type");
			if (x.Lv >= 59) return Res(forge ? 8 : 3);
			int scroll = forge ? r.Int("type") : Scroll(x);
			int cost = forge ? ForgeCost(x, pay) : Cost(x, pay);
			if (pay == 1) {
				if (p.Count(scroll) < 1) return Res(5);
				if (!p.Pay(1, cost)) return Res(forge ? 5 : 6);
				p.Take(scroll, 1);
			} else if (!p.Pay(2, cost)) {
				return Res(forge ? 5 : 6);
			}
			x.Lv++;
			JsonObject o = Res(0);
			o["lvup"] = 1;
			return o;
		}

		static List<string> Elements(Prop x)
		{
			return new List<string>(x.Element.Split(',', StringSplitOptions.RemoveEmptyEntries));
		}

		// Re-rolls attribute 1-5 of the item into one it does not hold (item 104 or 20 vcoin); an
		// attribute it does not hold is rolled in. Answers the new comma-ended list.
		static JsonObject Reroll(Request r)
		{
			Player p = r.P;
			Prop x = Item(p, r.Int("id"));
			int element = r.Int("element");
			if (x == null || element < 1 || element > 5 || Elements(x).Count >= 5) return Res(3);
			if (!(r.Int("pay") == 1 ? p.Take(104, 1) : p.Pay(2, 20))) return Res(5);
			List<string> list = Elements(x);
			List<string> others = new List<string> { "1", "2", "3", "4", "5" };
			others.RemoveAll(e => list.Contains(e));
			string value = others[random.Next(others.Count)];
			int i = list.IndexOf("" + element);
			if (i >= 0) list[i] = value;
			else list.Add(value);
			x.Element = string.Join(",", list) + ",";
			JsonObject o = Res(0);
			o["element"] = x.Element;
			return o;
		}

		// Fuses a second item into the first, adding the chosen attribute (at most 5): 2000 copper or
		// 10 vcoin; 7 when the item holds 5 already, paid and the second item gone too, as the
		// client takes them on failure.
		static JsonObject Melt(Request r)
		{
			Player p = r.P;
			Prop x = Item(p, r.Int("id"));
			Prop use = Item(p, r.Int("iduseequip"));
			int element = r.Int("element");
			if (x == null || use == null || x == use || use.St != 0 || element < 1 || element > 5) return Res(3);
			if (!(r.Int("pay") == 2 ? p.Pay(2, 10) : p.Pay(1, 2000))) return Res(5);
			p.Props.Remove(use);
			if (Elements(x).Count >= 5) return Res(7);
			x.Element += element + ",";
			return Res(0);
		}

		static JsonObject ChangeGroup(Request r)
		{
			int g = r.Int("equipgroup");
			if (g < 1 || g > r.P.EquipGroups) return Res(3);
			r.P.EquipGroup = g;
			return Res(0);
		}

		// Two groups are open at first: the 3rd costs 5 vcoin, the 4th 25, the 5th 50
		// (UpdateEquipUI.ShowOpenTag).
		static JsonObject UnlockGroup(Request r)
		{
			Player p = r.P;
			int[] cost = { 5, 25, 50 };
			if (p.EquipGroups >= 5) return Res(4);
			if (!p.Pay(2, cost[p.EquipGroups - 2])) return Res(5);
			p.EquipGroups++;
			return Res(0);
		}
	}
}
