using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What every test starts from: an empty scene, a new Player, the shipped tables loaded through
/// the first scene as the start example runs it.
/// </summary>
public static class Scene
{
	private static GameServer.Server server;
	public static int Port;

	// The server stand-in, started once on a free port of 127.0.0.1; each test gets its state anew.
	static Scene()
	{
		System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		probe.Start();
		Port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		server = new GameServer.Server();
		server.Start(Port);
	}

	public static void Reset()
	{
		Engine.Reset();
		GameServer.World.Reset();
		PlayerPrefs.DeleteAll();
		typeof(Player).GetField("player_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		// The game's other singletons as a new start has them: the lazy ones unmade, the others new.
		Type[] made = { typeof(Battle), typeof(MatrixData), typeof(FightRankData), typeof(ChatData), typeof(MailData) };
		foreach (Type t in new[] { typeof(CheckPointData), typeof(CardData), typeof(EquipData), typeof(ProductData), typeof(AnounceData) }.Concat(made))
			foreach (FieldInfo f in t.GetFields(BindingFlags.NonPublic | BindingFlags.Static))
				if (f.FieldType == t) f.SetValue(null, made.Contains(t) ? Activator.CreateInstance(t, true) : null);
		MissionData.MissionList.Clear();
		HttpRespone.heartbeat = null;
		Game.FIGHT_REVIEW = false;
		Host.Configure("127.0.0.1:" + Port);
	}

	// The start-up job: UpdateInitialize loads every table, then asks for "Load".
	public static string LoadTables()
	{
		Reset();
		Host.CreateUpdateScene();
		string scene = Host.Run();
		Engine.Reset();
		Application.loadedLevelName = null;
		return scene;
	}

	// The default account signed in as the server-select screen does it (login.do through
	// UpdateServerSelect.DoLoginReq), after before has changed its state on the server; the scene
	// is emptied again. Returns the server's player.
	public static GameServer.Player Login(Action<GameServer.Player> before = null)
	{
		LoadTables();
		GameServer.Player server = GameServer.World.ByAccount("test");
		before?.Invoke(server);
		PlayerPrefs.SetString("uname", "test");
		PlayerPrefs.SetString("upass", "123456");
		ITools.getPlayerData();
		Player.GetInstance().Uid = "1";
		URL.refreshLOCAL_URL("127.0.0.1:" + Port);
		new GameObject("login").AddComponent<UpdateServerSelect>().SendMessage("DoLoginReq");
		StepUntil(() => Application.loadedLevelName != null);
		Assert.Equal("Loading", Application.loadedLevelName);
		Engine.Reset();
		return server;
	}

	// Steps frames until done() holds or the frames run out.
	public static void StepUntil(Func<bool> done, int frames = 600)
	{
		for (int i = 0; i < frames && !done(); i++) Engine.Step();
	}
}
