/*
 * Tests start-up: the first-run saved defaults, the menu music timing, and how DVHustle reads its
 * values from the game server. The server tests serve fixed files from a local folder with
 * python3's http.server. The same values are then checked both for a working server and for no
 * server, where the retry counts are read at two points in time.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class StartUpTests
{
	[Fact]
	public void WakesWithTheLocalTabAndFirstRunDefaults()
	{
		Game.Start(skipGuide: false);
		Game.Wait(1.4f);
		// Checking at 1.4 s and again at 1.6 s shows the music starts between those two times.
		Assert.False(Game.Get<bool>("AudioControler.musicAudio.isPlaying"));
		Game.Wait(0.2f);
		Assert.True(Game.Get<bool>("AudioControler.musicAudio.isPlaying"));
		// Chest music is started first and fast-game music second; the clip after 1.5 s is the
		// gameplay menu theme, so the later call wins.
		Game.Press("AudioControler.PlayChestMusic");
		Game.Press("AudioControler.StartFastGamePlayMusicFromMenu");
		Game.Wait(1.5f);
		Assert.Same(AudioControler.aCS.gamePlayMenuTheme, AudioControler.aCS.musicAudio.clip);
		Assert.True(Game.Shows("Coins: 0"));
		Assert.True(Game.Shows("Hearts: 5 / 5"));
		Assert.Equal(10, PlayerPrefs.GetInt("GameAmount"));
		Assert.Equal(0, PlayerPrefs.GetInt("PointAmount"));
		Assert.Equal(1, PlayerPrefs.GetInt("ArrowBullseye"));
		Assert.Equal(-1, PlayerPrefs.GetInt("Astroids"));
		Assert.Equal(13, MainMenu.mms.pooledSelectedGames.Count);
	}

	/// <summary>
	/// Starts http.server bound to loopback on the port, serving root. It then tries a TCP connect
	/// every 50 ms for up to 10 s and returns the process on the first success. If no connect
	/// succeeds, it kills the process and throws.
	/// </summary>
	static Process GameServer(int port, string root)
	{
		var p = Process.Start(new ProcessStartInfo("python3", $"-m http.server {port} --bind 127.0.0.1 --directory {root}") { RedirectStandardOutput = true, RedirectStandardError = true });
		for (var clock = Stopwatch.StartNew(); clock.ElapsedMilliseconds < 10000; System.Threading.Thread.Sleep(50))
		{
			try { using var c = new TcpClient("127.0.0.1", port); return p; } catch (SocketException) { }
		}
		p.Kill();
		throw new Exception("game server stand-in did not start");
	}

	[Fact]
	public void DVHustleReadsTheGameServerAndHandsDvNumToTheAds()
	{
		string root = Path.Combine(Game.Root, "game-server");
		Directory.CreateDirectory(Path.Combine(root, "SysFunk"));
		// http.server sends the .php file as plain text, so the body read is just 7.
		File.WriteAllText(Path.Combine(root, "SysFunk", "STRads.php"), "7");
		File.WriteAllText(Path.Combine(root, "SysFunk", "STRforceupgrade.php"), "*");
		int port = Game.FreePort();
		using Process server = GameServer(port, root);
		try
		{
			Game.Start(gameServer: port);
			Game.Wait(0.5f);
			Assert.Equal(7, Game.Get<int>("DVHustle.howManyGamesTillPopup"));
			Assert.Equal(7, ChartboostAds.cas.dvNum);
			Assert.True(DVHustle.dVHS.serverConnectionSuccess);
			Assert.False(DVHustle.dVHS.forceAnUpgrade);
		}
		finally
		{
			// Killing the server in finally stops it even when an assertion fails.
			server.Kill();
		}
	}

	[Fact]
	public void WithTheServerDownDVHustleRetriesAndKeepsItsDefaults()
	{
		// Without a gameServer port no server answers, so both reads fail and the defaults below
		// remain.
		Game.Start();
		Game.Wait(4.5f);
		Assert.Equal(2, Game.Get<int>("DVHustle.adTries"));
		Game.Wait(40);
		Assert.Equal(6, Game.Get<int>("DVHustle.adTries"));
		Assert.Equal(5, Game.Get<int>("DVHustle.upgradeTries"));
		Assert.Equal(0, DVHustle.dVHS.howManyGamesTillPopup);
		Assert.Equal(3, ChartboostAds.cas.dvNum);
		Assert.False(DVHustle.dVHS.serverConnectionSuccess);
		Assert.False(DVHustle.dVHS.forceAnUpgrade);
	}
}
