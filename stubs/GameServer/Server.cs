// Stand-in for the game's outside services: a plain stand-in for the login server
// (/fantasyLoginServer/), the game server (/fantasy/<name>.do) and the sign-in service
// (/json_*.do), on 127.0.0.1. It answers what the scripts in src/ ask, with the fields they read,
// computed from the request and a small in-memory world. No game rules beyond what a reply needs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
	public delegate JsonObject Handler(Request r);

	public class Request
	{
		public Dictionary<string, string> Form = new Dictionary<string, string>();
		public Player P;

		public string Get(string key)
		{
			string v;
			return Form.TryGetValue(key, out v) ? v : "";
		}

		public int Int(string key)
		{
			int v;
			return int.TryParse(Get(key), out v) ? v : 0;
		}

		// "12,15," -> 12, 15
		public List<int> Ids(string key)
		{
			List<int> ids = new List<int>();
			foreach (string s in Get(key).Split(',')) {
				int v;
				if (int.TryParse(s, out v)) ids.Add(v);
			}
			return ids;
		}
	}

	public class Server
	{
		public static int Port;
		// Where the tables are; found next to the program or in src/StreamingAssets when not set.
		public static string DataPath;
		static Dictionary<string, Handler> login = new Dictionary<string, Handler>();
		static Dictionary<string, Handler> game = new Dictionary<string, Handler>();
		static JsonSerializerOptions options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
		static object gate = new object();

		HttpListener listener;
		Thread thread;

		public void Start(int port)
		{
			lock (gate) {
				if (DataPath == null) DataPath = FindData();
				Tables.Load(DataPath);
				if (game.Count == 0) {
					Login.Register(login, game);
					Menu.Register(game);
					Cards.Register(game);
					Equip.Register(game);
					Battle.Register(game);
				}
				World.Reset();
				Port = port;
			}
			listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			thread = new Thread(Loop);
			thread.IsBackground = true;
			thread.Start();
		}

		public void Stop()
		{
			listener.Stop();
			listener.Close();
			thread.Join();
		}

		static string FindData()
		{
			string[] starts = { AppContext.BaseDirectory, Directory.GetCurrentDirectory() };
			foreach (string start in starts) {
				for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent) {
					foreach (string sub in new string[] { "StreamingAssets", "src/StreamingAssets" }) {
						string path = Path.Combine(d.FullName, sub);
						if (File.Exists(Path.Combine(path, "card.bin"))) return path;
					}
				}
			}
			throw new DirectoryNotFoundException("no StreamingAssets/card.bin found: give the tables' folder as the second argument");
		}

		void Loop()
		{
			while (true) {
				HttpListenerContext ctx;
				try {
					ctx = listener.GetContext();
				} catch (Exception) {
					return;
				}
				string text;
				try {
					string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
					lock (gate) {
						text = Answer(ctx.Request.Url.AbsolutePath, body);
					}
					if (text == null) ctx.Response.StatusCode = 404;
				} catch (Exception e) {
					Console.WriteLine(e);
					ctx.Response.StatusCode = 500;
					text = e.Message;
				}
				byte[] bytes = Encoding.UTF8.GetBytes(text ?? "not found");
				ctx.Response.ContentType = "text/plain; charset=utf-8";
				ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
				ctx.Response.Close();
			}
		}

		static string Answer(string path, string body)
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			Handler h;
			if (path.StartsWith("/json_")) {
				return Login.SignIn(name, body);
			}
			Request r = new Request { Form = ParseForm(body) };
			if (path.StartsWith("/fantasyLoginServer/") && login.TryGetValue(name, out h)) {
				return Write(h(r));
			}
			if (!path.StartsWith("/fantasy/") || !game.TryGetValue(name, out h)) {
				return null;
			}
			long id;
			long.TryParse(r.Get("playerId"), out id);
			r.P = World.ById(id);
			JsonObject b;
			if (r.P == null && name != "login.do" && name != "regist.do") {
				b = NotLoggedIn();
			} else if (r.P != null && !r.P.HasRole && name != "login.do" && name != "createrole.do" && name != "regist.do") {
				b = NotLoggedIn();
			} else {
				if (r.P != null) r.P.Grow();
				b = h(r);
			}
			// The body is made first, so what it hands over (mails at login) is not sent twice.
			return Write(new JsonObject { ["body"] = b, ["extra"] = Extra(r.P, name == "getMsg.do" || name == "sendMsg.do") });
		}

		// An unknown player id: the "not logged in" codes (res 3, e 1) of the callers.
		static JsonObject NotLoggedIn()
		{
			return new JsonObject { ["res"] = 3, ["e"] = 1 };
		}

		public static string Write(JsonNode n)
		{
			return n.ToJsonString(options);
		}

		// application/x-www-form-urlencoded, as WWWForm sends it.
		static Dictionary<string, string> ParseForm(string body)
		{
			Dictionary<string, string> form = new Dictionary<string, string>();
			foreach (string pair in body.Split('&')) {
				if (pair.Length == 0) continue;
				int eq = pair.IndexOf('=');
				string k = eq < 0 ? pair : pair.Substring(0, eq);
				string v = eq < 0 ? "" : pair.Substring(eq + 1);
				form[WebUtility.UrlDecode(k)] = WebUtility.UrlDecode(v);
			}
			return form;
		}

		// The block HttpRequest.POST reads from every reply: tasks that changed, stamina, time, new
		// mails and chats, broadcasts (system notices and GM notices, each sent once to each player).
		// The heartbeat's reader (POST2) takes no tasks, so their changes wait for the next reply.
		static JsonObject Extra(Player p, bool heartbeat)
		{
			JsonArray tasks = new JsonArray();
			JsonArray mails = new JsonArray();
			JsonArray chats = new JsonArray();
			JsonArray bs = new JsonArray();
			JsonArray gb = new JsonArray();
			if (p != null && p.HasRole) {
				foreach (Task t in p.Tasks) {
					if (!t.Changed || heartbeat) continue;
					tasks.Add(World.TaskJson(t));
					t.Changed = false;
				}
				foreach (Mail m in p.Mails) {
					if (!m.Sent) mails.Add(World.MailJson(m));
				}
				foreach (JsonObject c in World.Chats) {
					if ((int)c["id"] > p.ChatSeen) chats.Add(c.DeepClone());
				}
				if (World.Chats.Count > 0) p.ChatSeen = (int)World.Chats[World.Chats.Count - 1]["id"];
				for (; p.NoticeSeen < World.Notices.Count; p.NoticeSeen++) bs.Add(World.Notices[p.NoticeSeen]);
				for (; p.GmNoticeSeen < World.GmNotices.Count; p.GmNoticeSeen++) gb.Add(World.GmNotices[p.GmNoticeSeen]);
			}
			return new JsonObject {
				["flag"] = new JsonObject { ["ta"] = tasks.Count },
				["info"] = new JsonObject { ["tasks"] = tasks },
				["t"] = p == null ? 0 : p.Mobility,
				["d"] = World.Time(DateTime.Now),
				["mails"] = mails,
				["chats"] = chats,
				["bn"] = bs.Count,
				["bs"] = bs,
				["gn"] = gb.Count,
				["gb"] = gb
			};
		}
	}

	public static class Program
	{
		// GameServer [port] [tables folder]: starts the stand-in and waits.
		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 8090;
			if (args.Length > 1) Server.DataPath = args[1];
			new Server().Start(port);
			Console.WriteLine("GameServer on http://127.0.0.1:" + port + "/ (tables: " + Server.DataPath + ")");
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
