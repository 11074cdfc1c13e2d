using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: does the engine's part for the first scene (UpdateInitialize) and no more. It points
/// the scripts at the server stand-in, sets the data path, creates the objects the scene gives the
/// script, and steps frames until the script asks for the next scene.
/// Usage: dotnet run --project host [-- server-address], e.g. 127.0.0.1:8090 (the default).
/// </summary>
public static class Host
{
	public static void Main(string[] args)
	{
		Configure(args.Length > 0 ? args[0] : "127.0.0.1:8090");
		UpdateInitialize update = CreateUpdateScene();
		string shown = null;
		string scene = Run(() => {
			string line = update.explainLabel.GetComponent<UILabel>().text + "  " + update.rateLabel.GetComponent<UILabel>().text;
			if (line != shown && line.Trim().Length > 0) Console.WriteLine(shown = line);
		});
		Console.WriteLine("scene asked for: " + scene);
	}

	// The one setting: the address (host:port) of the login server, game server and sign-in service.
	public static void Configure(string server)
	{
		URL.GAME_LOGIN_SERVER = "http://" + server + "/fantasyLoginServer/";
		URL.GAME_LOGIN = URL.GAME_LOGIN_SERVER + "gameLogin.do";
		send.logUrl = "http://" + server + "/json_login.do";
		send.regUrl = "http://" + server + "/json_register.do";
		send.actUrl = "http://" + server + "/json_activate.do";
		Application.streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
		Application.persistentDataPath = Path.Combine(AppContext.BaseDirectory, "persistent");
		Directory.CreateDirectory(Application.persistentDataPath);
	}

	// The update scene as the editor gives it to UpdateInitialize.
	public static UpdateInitialize CreateUpdateScene()
	{
		GameObject root = new GameObject("UpdateInitialize");
		root.SetActive(false);
		UpdateInitialize update = root.AddComponent<UpdateInitialize>();
		update.logoPic = Child(root, "logoPic");
		update.logoBg = Child(root, "logoBg");
		update.bar = Child(root, "bar");
		update.bar.AddComponent<UIFilledSprite>();
		update.rateLabel = Child(root, "rateLabel");
		update.rateLabel.AddComponent<UILabel>();
		update.explainLabel = Child(root, "explainLabel");
		update.explainLabel.AddComponent<UILabel>();
		update.bgPic = Child(root, "bgPic");
		update.bgPic.AddComponent<UISprite>();
		root.SetActive(true);
		return update;
	}

	private static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	// Steps frames (at most a simulated minute) until a scene is asked for; returns its name.
	public static string Run(Action eachFrame = null)
	{
		for (int frame = 0; frame < 3000 && Application.loadedLevelName == null; frame++)
		{
			Engine.Step();
			eachFrame?.Invoke();
		}
		return Application.loadedLevelName;
	}
}
