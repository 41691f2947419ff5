// What every test starts from: a fresh run of the scene as example/ builds it, with the game server
// stand-in answering on a free loopback port (GAME_SERVER points the game's WWW at it).
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public abstract class Scene
{
	static HttpListener server;
	protected static string tables;

	protected Scene()
	{
		if (server == null) {
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			tables = Path.Combine(Path.GetTempPath(), "gameserver-" + port + ".json");
			File.Copy(Path.Combine(AppContext.BaseDirectory, "server.json"), tables, true);
			server = GameServer.Program.Serve(port, tables);
			Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + port);
		}
		Environment.SetEnvironmentVariable("PLAYERPREFS", null);
		Host.Reset();
		Program.BuildScene();
		Host.Frame();
	}

	protected static GameCtrl G { get { return GameCtrl.instance; } }

	protected static int Pref(string key, int def = 0) { return EncryptedPlayerPrefs.GetInt(key, def); }

	/// <summary>The example's own lines, in turn; a hit that finds no weapon in flight lands nothing.</summary>
	protected static void Play(params string[] lines)
	{
		foreach (string line in lines) {
			try { Program.Do(line); } catch (InvalidOperationException) { }
		}
	}

	/// <summary>Plays the lines again and again, at most n times, until done holds.</summary>
	protected static bool PlayUntil(Func<bool> done, int n, params string[] lines)
	{
		for (int i = 0; i < n && !done(); i++) Play(lines);
		return done();
	}

	/// <summary>Restarts the game on the same device: the scene is built anew over the saved prefs.</summary>
	protected static void Restart()
	{
		Application.LoadLevel("GameScene");
		Host.Frame();
	}

}
