// Stand-in for the game's servers: the sign-in service (send.cs: AES-ECB/PKCS7, base64 JSON), the
// login server (gameLogin.do, getLastServerid.do) and the game server's login.do, regist.do and
// createrole.do, with the full player block they hand over.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class Login
	{
		public static string Key = "YOUR_AES_KEY_16B";

		public static void Register(Dictionary<string, Handler> login, Dictionary<string, Handler> game)
		{
			login["gameLogin.do"] = GameLogin;
			login["getLastServerid.do"] = LastServer;
			game["regist.do"] = Regist;
			game["login.do"] = LoginDo;
			game["createrole.do"] = CreateRole;
		}

		// json_activate.do, json_login.do, json_register.do: the body is base64 of the AES-encrypted
		// JSON; so is the reply. send.postLogIn takes the uid from the reply's third field and the
		// code from the text after its last ':', so the reply keeps that layout.
		public static string SignIn(string name, string body)
		{
			JsonNode q = JsonNode.Parse(Crypt(Convert.FromBase64String(body.Trim()), false));
			string user = (string)q["userId"] ?? "";
			string pass = (string)q["password"] ?? "";
			string reply;
			if (name == "json_login.do") {
				Player p = World.ByAccount(user);
				int code = p == null ? 10021 : p.Pass != pass ? 10022 : 10023;
				string msg = code == 10023 ? "登录成功" : code == 10021 ? "用户名不存在" : "密码错误";
				reply = "{\"msg\":\"" + msg + "\",\"state\":\"" + (code == 10023 ? 1 : 0) + "\",\"uid\":" + (code == 10023 ? p.Uid : 0) + ",\"code\":" + code + "}";
			} else if (name == "json_register.do") {
				int code = user.Length == 0 || pass.Length == 0 ? -1 : World.ByAccount(user) != null ? 10011 : 10012;
				if (code == 10012) World.AddAccount(user, pass);
				string msg = code == 10012 ? "注册成功" : code == 10011 ? "用户名已存在" : "参数有误";
				reply = "{\"msg\":\"" + msg + "\",\"code\":" + code + "}";
			} else if (name == "json_activate.do") {
				reply = "{\"msg\":\"激活成功\",\"code\":10000}";
			} else {
				return null;
			}
			return Crypt(Encoding.UTF8.GetBytes(reply), true);
		}

		// AES-ECB/PKCS7 with send.KEY; encrypting answers base64, decrypting answers the text.
		static string Crypt(byte[] data, bool encrypt)
		{
			using (Aes aes = Aes.Create()) {
				aes.Key = Encoding.UTF8.GetBytes(Key);
				if (encrypt) {
					return Convert.ToBase64String(aes.EncryptEcb(data, PaddingMode.PKCS7));
				}
				return Encoding.UTF8.GetString(aes.DecryptEcb(data, PaddingMode.PKCS7));
			}
		}

		// Login server: checks the account and lists the one game server, this program.
		static JsonObject GameLogin(Request r)
		{
			Player p = World.ByAccount(r.Get("name"));
			if (p == null || p.Pass != r.Get("password")) {
				return new JsonObject { ["res"] = 0 };
			}
			p.LoginUid = r.Get("uid");
			JsonObject server = new JsonObject { ["id"] = 1, ["name"] = "一区", ["ip_port"] = "127.0.0.1:" + Server.Port, ["state"] = 1 };
			return new JsonObject { ["res"] = 1, ["ls"] = p.LastServer, ["servers"] = new JsonArray(server) };
		}

		static JsonObject LastServer(Request r)
		{
			Player p = World.Players.Find(x => x.LoginUid != null && x.LoginUid == r.Get("uid"));
			if (p == null) {
				return new JsonObject { ["res"] = 0 };
			}
			p.LastServer = r.Int("id");
			return new JsonObject { ["res"] = 1 };
		}

		static JsonObject Regist(Request r)
		{
			string name = r.Get("name");
			string pwd = r.Get("pwd");
			if (name.Length == 0 || pwd.Length == 0) {
				return new JsonObject { ["res"] = 2 };
			}
			if (World.ByAccount(name) != null) {
				return new JsonObject { ["res"] = 1 };
			}
			World.AddAccount(name, pwd);
			return new JsonObject { ["res"] = 0 };
		}

		// res 0 with everything once the role exists, 1 (no role yet), 2 wrong password, 3 no player.
		static JsonObject LoginDo(Request r)
		{
			Player p = World.ByAccount(r.Get("name"));
			if (p == null) {
				return new JsonObject { ["res"] = 3 };
			}
			if (p.Pass != r.Get("password")) {
				return new JsonObject { ["res"] = 2 };
			}
			p.Session = Guid.NewGuid().ToString("N");
			r.P = p;
			if (!p.HasRole) {
				return new JsonObject { ["res"] = 1, ["playerId"] = p.Id, ["sessionId"] = p.Session };
			}
			// A new client session: the task list and the mails are handed over again.
			foreach (Task t in p.Tasks) t.Changed = true;
			return Everything(p, true);
		}

		// res 1 when the name is taken, 2 when it is empty, else the role with everything.
		static JsonObject CreateRole(Request r)
		{
			string name = r.Get("name").Trim();
			if (name.Length == 0) {
				return new JsonObject { ["res"] = 2 };
			}
			if (World.Players.Exists(x => x.HasRole && x.Name == name)) {
				return new JsonObject { ["res"] = 1 };
			}
			if (r.P.HasRole) {
				return new JsonObject { ["res"] = 3 };
			}
			World.MakeRole(r.P, name, r.Int("sex"), r.Int("pic"));
			// CreatRole reads no mails from the body: the welcome mail goes out in the extra block.
			return Everything(r.P, false);
		}

		static JsonObject Everything(Player p, bool withMails)
		{
			JsonArray cards = new JsonArray();
			foreach (Card c in p.Cards) cards.Add(World.CardJson(c));
			JsonArray props = new JsonArray();
			foreach (Prop x in p.Props) props.Add(World.PropJson(x, x.Am));
			JsonArray mails = new JsonArray();
			if (withMails) {
				foreach (Mail m in p.Mails) mails.Add(World.MailJson(m));
			}
			return new JsonObject {
				["res"] = 0,
				["playerId"] = p.Id,
				["sessionId"] = p.Session,
				["opencopy"] = p.CopyA,
				["player"] = PlayerJson(p),
				["cardsinfo"] = new JsonObject { ["cards"] = cards },
				["bags"] = new JsonObject { ["bag"] = p.Bag, ["props"] = props },
				["copy"] = CopyJson(p),
				["lot"] = new JsonObject { ["rl"] = p.FreeLott, ["rml"] = p.TreeLott, ["litem"] = string.Join(",", p.Lott) + (p.Lott.Count > 0 ? "," : ""), ["day"] = p.LoginDay },
				["ats"] = Activities(),
				["mails"] = mails
			};
		}

		static JsonObject PlayerJson(Player p)
		{
			return new JsonObject {
				["level"] = p.Level, ["gold"] = p.Gold, ["vcoin"] = p.Vcoin, ["face"] = p.Face, ["name"] = p.Name,
				["sex"] = p.Sex, ["exp"] = p.Exp, ["hp"] = p.Hp, ["charge"] = p.Charge, ["vip_level"] = p.Vip,
				["rank"] = p.Rank, ["maxmo"] = p.MaxMo, ["maxcard"] = p.MaxCard, ["pregr"] = p.Pregr, ["fresh"] = p.Fresh,
				["dble"] = World.Time(p.Dble), ["fillT"] = World.Time(p.FillT), ["fillV"] = World.Time(p.FillV), ["fillG"] = World.Time(p.FillG)
			};
		}

		// Checkpoint progress: frontier a/s/n and, for the 36 places, hard rate h, best s, resets c.
		public static JsonObject CopyJson(Player p)
		{
			JsonObject f = new JsonObject { ["a"] = p.CopyA, ["s"] = p.CopyS, ["n"] = p.CopyN };
			for (int i = 1; i <= 36; i++) {
				f["h" + i] = p.Hard[i - 1];
				f["s" + i] = p.Stars[i - 1];
				f["c" + i] = p.Resets[i - 1];
			}
			return new JsonObject { ["f"] = f };
		}

		// The timed gifts recfill.do hands out (aid 1 ingots, 3 stamina, 5 copper), open all day.
		static JsonArray Activities()
		{
			JsonArray ats = new JsonArray();
			string[] names = { "", "如意", "", "仙桃", "", "红包" };
			for (int aid = 1; aid <= 5; aid += 2) {
				JsonObject a = new JsonObject { ["aid"] = aid, ["name"] = names[aid], ["ill"] = "每日整点领取" };
				foreach (string w in new string[] { "A", "B", "C", "D" }) {
					bool open = w == "A";
					a["beTH" + w] = open ? 0 : -1;
					a["beTM" + w] = open ? 0 : -1;
					a["endTH" + w] = open ? 23 : -1;
					a["endTM" + w] = open ? 59 : -1;
				}
				ats.Add(a);
			}
			return ats;
		}
	}
}
