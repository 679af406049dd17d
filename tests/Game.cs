// Starts the game for a test as the host does: its own PlayerPrefs and data files, the scene host/ builds,
// the first frame run; what the game and the stand-ins print is kept in Log. The game server is a closed
// port of this machine unless a test serves it, and each test's files go when it ends.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;

[assembly: Game.CleanUp]

public static class Game
{
	public static readonly string Root = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
	public static string Dir;
	static StringWriter log;

	[AttributeUsage(AttributeTargets.Assembly)]
	public sealed class CleanUpAttribute : Xunit.Sdk.BeforeAfterTestAttribute
	{
		public override void After(MethodInfo test)
		{
			if (Directory.Exists(Root)) Directory.Delete(Root, true);
		}
	}

	/// <summary>A port of this machine that nothing listens on.</summary>
	public static int FreePort()
	{
		var l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	/// <summary>A new install on a new phone: empty prefs; skipGuide stores the first-play guide as done.
	/// parseData: the backend's file, shared by two players' phones; gameServer: the port serving the game server.</summary>
	public static void Start(bool skipGuide = true, string fbUser = "", string friends = "", string platform = "Android", string parseData = null, int gameServer = 0)
	{
		Dir = Path.Combine(Root, Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Dir);
		Environment.SetEnvironmentVariable("WWW_HOSTS", "game-server.example=127.0.0.1:" + (gameServer == 0 ? FreePort() : gameServer));
		Environment.SetEnvironmentVariable("UNITY_PREFS", Path.Combine(Dir, "prefs.json"));
		Environment.SetEnvironmentVariable("PARSE_DATA", parseData ?? Path.Combine(Dir, "parse.json"));
		Environment.SetEnvironmentVariable("FB_USER", fbUser);
		Environment.SetEnvironmentVariable("FB_FRIENDS", friends);
		Environment.SetEnvironmentVariable("UNITY_PLATFORM", platform);
		EngineHost.Reset();
		if (skipGuide) PlayerPrefs.SetInt("FirstPlayTutorial", 1);
		Restart();
	}

	/// <summary>Closes the app and opens it again, keeping its files (fbUser: sign in as another player).</summary>
	public static void Restart(string fbUser = null)
	{
		if (fbUser != null) Environment.SetEnvironmentVariable("FB_USER", fbUser);
		log = new StringWriter();
		Console.SetOut(log);
		SceneBuilder.Build();
		EngineHost.Step();
	}

	public static string Log => log.ToString();
	public static void Press(string target, string arg = null) => Commands.Press(target, arg);
	public static void Run(params string[] lines) { foreach (string l in lines) Commands.Run(l); }
	public static void Wait(float seconds) => EngineHost.RunSeconds(seconds);
	public static List<string> Show() => Commands.Show();
	public static bool Shows(string text) => Show().Any(l => l.Contains(text));
	public static T Get<T>(string path) => (T)Commands.Get(path);
}
