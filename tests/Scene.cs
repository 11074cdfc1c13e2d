using System;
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

	// Steps frames until done() holds or the frames run out.
	public static void StepUntil(Func<bool> done, int frames = 600)
	{
		for (int i = 0; i < frames && !done(); i++) Engine.Step();
	}
}
