/*
 * End-to-end tests of friend and random challenges. Each test writes a JSON data file, launches
 * the game on it as one user with Game.Start, drives it with presses, waits and touch commands,
 * then checks the shown text and what the game stored in the file. Starting again on the same path
 * as another user plays the opponent's side, so what one session stores is what the next one
 * reads. Online holds the file builders and the step sequences the tests share.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

// Online play through the Parse stand-in: one data file is the backend two phones share.
static class Online
{
	/// <summary>
	/// Each call gets a new random file name under Game.Root, so each test starts from its own
	/// data; called with no argument, it writes an empty file.
	/// </summary>
	public static string NewData(string json = "")
	{
		string path = Path.Combine(Game.Root, Guid.NewGuid().ToString("N") + ".json");
		Directory.CreateDirectory(Game.Root);
		File.WriteAllText(path, json);
		return path;
	}

	// Ann (1) challenged Bob (2) with the given score; optionally Bob already answered.
	public static string Challenge(string id, string p1, string p2, int score, bool answered = false) =>
		$"\"{id}\":{{\"Player1\":\"{p1}\",\"Player2\":\"{p2}\",\"Seed\":77,\"Player1Score\":{score},\"Player1Accuracy\":80,\"Player1Reflex\":0.5" +
		(answered ? ",\"Player2Score\":10,\"Player2Accuracy\":50,\"Player2Reflex\":1.5}" : "}");

	/// <summary>
	/// Users 1 to 5 are Ann, Bob, Cid, Dan and Eve, with object ids o1 to o5, followed by the given
	/// challenges and an empty RandomQueue; for example, Data(Challenge("c1", "2", "1", 50)) stores
	/// one challenge from Bob to Ann that she has not answered.
	/// </summary>
	public static string Data(params string[] challenges) => NewData("{\"Users\":{" + string.Join(",", new[] { "Ann", "Bob", "Cid", "Dan", "Eve" }
		.Select((n, i) => $"\"{i + 1}\":{{\"ObjectId\":\"o{i + 1}\",\"Name\":\"{n}\",\"Level\":1,\"GamesWon\":0,\"Emoji\":0}}")) +
		"},\"Challenges\":{" + string.Join(",", challenges) + "},\"RandomQueue\":[]}");

	/// <summary>
	/// The file is parsed anew on each call, so assertions see what the game has written so far.
	/// </summary>
	public static JsonObject Stored(string path) => JsonNode.Parse(File.ReadAllText(path)).AsObject();

	/// <summary>
	/// Signs in by opening the social tab; tests call this after each Game.Start, before any online
	/// action.
	/// </summary>
	public static void SignIn()
	{
		Game.Wait(2);
		Game.Press("InterfaceController.SocialTabPressed");
		Game.Wait(2);
	}

	public static void OpenActivity()
	{
		SignIn();
		Game.Press("InterfaceController.ActivityPressed");
		Game.Wait(2);
	}

	/// <summary>The intro, then three games; taps: rounds a game in which player 1 taps once the state is true.</summary>
	public static List<string> Play(int taps)
	{
		List<string> games = new List<string>();
		Game.Wait(6);
		// 540, 960 is the centre of the fixed 1080 by 1920 stub screen; this touch passes the
		// intro.
		Game.Run("touch 540 960");
		Game.Wait(2);
		for (int g = 0; g < 3; g++)
		{
			// Records the type name of each game as it starts, so two sessions playing the same
			// stored challenge can be compared game by game.
			games.Add(Game.Get<object>("Score.currentGame").GetType().Name);
			Game.Press("Score.StopTutorial");
			for (int r = 0; r < 5; r++)
			{
				Game.Wait(3.1f);
				// With taps 5, player 1 taps in every round; with 0, in none, and each untapped
				// round waits 5 instead.
				if (r < taps) Game.Run("tap 1"); else Game.Wait(5);
				Game.Wait(1);
			}
			Game.Wait(1);
		}
		return games;
	}

	/// <summary>After a new challenge: "Tap to continue!", then back to the menu.</summary>
	public static void Continue()
	{
		Game.Wait(8);
		// Sent once the wait is over, this centre touch answers "Tap to continue!".
		Game.Run("touch 540 960");
		Game.Wait(4);
	}
}

public class ChallengeTests
{
	/// <summary>
	/// Ann sends Bob a challenge on an empty file; then Bob, started on the same file, finds it in
	/// the activity list, plays it and loses.
	/// </summary>
	[Fact]
	public void AChallengeIsIntroducedPlayedStoredThenAcceptedWithTheChallengersGamesAndFinished()
	{
		string data = Online.NewData();
		// Users and friends are given as id:name, so Ann is user 1 and Bob user 2, the ids the
		// stored challenge holds.
		Game.Start(fbUser: "1:Ann", friends: "2:Bob", parseData: data);
		Online.SignIn();
		Game.Press("FriendButton.PlayFriend");
		Game.Wait(5);
		Assert.True(Game.Shows("LoadOnline.topNameText: Ann") && Game.Shows("LoadOnline.botNameText: Bob"));
		List<string> annGames = Online.Play(5);
		// Three distinct names mean each of the three games is a different type.
		Assert.Equal(3, annGames.Distinct().Count());
		Game.Wait(3);
		Assert.True(Game.Shows("Sending Challenge!"));
		Online.Continue();
		Assert.True(Game.Shows("FriendButton.friendNameText: Bob") && Game.Shows("Hearts: 4 / 5"));
		// Single also checks that exactly one challenge was stored, and Player2 holds Bob's id.
		JsonNode c = Online.Stored(data)["Challenges"].AsObject().Single().Value;
		Assert.Equal("2", (string)c["Player2"]);
		Assert.True((int)c["Player1Score"] > 0);
		// A second Start on the same file plays Bob's phone, which reads what Ann's session
		// stored.
		Game.Start(fbUser: "2:Bob", friends: "1:Ann", parseData: data);
		Online.SignIn();
		Assert.True(Game.Shows("Activity.activityNotificationsText: 1"));
		Game.Press("InterfaceController.ActivityPressed");
		Game.Wait(2);
		Assert.True(Game.Shows("ChallengeButton.status: has challenged you."));
		Game.Press("ChallengeButton.PlayChallenge");
		// Bob gets Ann's three games in the same order though he never taps, so they come from the
		// stored challenge; with no taps he loses to Ann's score above zero, for 50 coins.
		Assert.Equal(annGames, Online.Play(0));
		Game.Wait(3);
		Assert.True(Game.Shows("ShowWinner.localPlayerStatusText: Defeat") && Game.Shows("ShowWinner.coinsCountText: + 50"));
		Assert.True(Game.Shows("ShowWinner.levelXPText: "));
		// Bob's answer is written back into the same stored challenge.
		Assert.NotNull(Online.Stored(data)["Challenges"].AsObject().Single().Value["Player2Score"]);
	}

	[Fact]
	public void ActivityListsChallengesByTheirStoredStatus()
	{
		// Ann (1) sees c1 from Bob as a challenge to her, c2 to Cid as still open and c3 to Dan as
		// answered, but no row for c4, which Eve sent and Ann already answered.
		string data = Online.Data(Online.Challenge("c1", "2", "1", 50), Online.Challenge("c2", "1", "3", 50),
			Online.Challenge("c3", "1", "4", 50, answered: true), Online.Challenge("c4", "5", "1", 50, answered: true));
		Game.Start(fbUser: "1:Ann", parseData: data);
		Online.OpenActivity();
		// Joined with | so that each Contains checks a name row directly followed by its status
		// row, in the order Game.Show lists them.
		string rows = string.Join("|", Game.Show());
		Assert.Contains("challengeText: Bob|ChallengeButton.status: has challenged you.", rows);
		Assert.Contains("challengeText: Cid|ChallengeButton.status: has not accepted this challenge yet.", rows);
		Assert.Contains("challengeText: Dan|ChallengeButton.status: has completed the match.", rows);
		Assert.DoesNotContain("Eve", rows);
	}

	[Fact]
	public void PullingTheListDownRefreshesIt()
	{
		string data = Online.Data();
		Game.Start(fbUser: "1:Ann", parseData: data);
		Online.OpenActivity();
		// Overwrites the shared file with one holding a challenge from Bob; the next assert shows
		// the open list does not pick it up by itself.
		File.Copy(Online.Data(Online.Challenge("c1", "2", "1", 50)), data, true);
		Assert.False(Game.Shows("has challenged you."));
		// A drag from y 1800 to y 100: with the origin at the bottom of the 1920-high screen, this
		// pulls downward, which reloads the list.
		Game.Run("touch 540 1800 540 100");
		Game.Wait(1);
		Assert.True(Game.Shows("ChallengeButton.status: has challenged you."));
		File.Copy(Online.Data(), data, true);   // the challenge is gone: its row goes too
		Game.Run("touch 540 1800 540 100");
		Game.Wait(1);
		Assert.False(Game.Shows("has challenged you."));
	}

	[Fact]
	public void AFailedPictureDownloadShowsTheDefaultsAndIsNotCached()
	{
		Game.Start(fbUser: "1:Ann", friends: "2:Bob");
		Online.SignIn();
		// Emptied first, so the later Assert.Empty shows the failed downloads added nothing to the
		// cache.
		ChallengeButton.profilePictureDict.Clear();
		// A URL on a local port from Game.FreePort, on which the test expects each download to
		// fail.
		string down = "http://127.0.0.1:" + Game.FreePort() + "/picture.png";
		LoadOnline lo = LoadOnline.los;
		// Runs the picture download of the first friend button, and the bot picture and cover
		// downloads of LoadOnline, directly.
		Download(SocialTab.sts.friendButtons[0], "QueryPicture", down);
		Download(lo, "QueryPicture", down, lo.profilePictureBot);
		Download(lo, "QueryCover", down, lo.botCoverImage);
		Game.Wait(1);
		Assert.Empty(ChallengeButton.profilePictureDict);
		// After the failures, the bot images keep their default sprites, compared by reference.
		Assert.Same(lo.defaultPicture, lo.profilePictureBot.sprite);
		Assert.Same(lo.defaultCover, lo.botCoverImage.sprite);
	}

	/// <summary>
	/// Calls the named private instance method to get its enumerator and runs that as a coroutine
	/// on the same script; a public method is not found by these flags, so GetMethod gives null.
	/// </summary>
	static void Download(UnityEngine.MonoBehaviour script, string coroutine, params object[] args) =>
		script.StartCoroutine((System.Collections.IEnumerator)script.GetType().GetMethod(coroutine, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(script, args));

	[Fact]
	public void DecliningAChallengeRemovesIt()
	{
		string data = Online.Data(Online.Challenge("c1", "2", "1", 50));
		Game.Start(fbUser: "1:Ann", parseData: data);
		Online.OpenActivity();
		Assert.True(Game.Shows("has challenged you."));
		Game.Press("ChallengeButton.DeleteChallenge");
		Game.Wait(1);
		Assert.False(Game.Shows("has challenged you."));
		// Declining also deletes the challenge from the stored file, not just its row.
		Assert.Empty(Online.Stored(data)["Challenges"].AsObject());
	}

	[Fact]
	public void ACompletedMatchShowsItsResultsThenGoes()
	{
		// Ann challenged Bob with 50 and Bob answered with 10, so Ann sees Victory, 100 coins and
		// 10 points for the opponent.
		string data = Online.Data(Online.Challenge("c1", "1", "2", 50, answered: true));
		Game.Start(fbUser: "1:Ann", parseData: data);
		Online.OpenActivity();
		Game.Press("ChallengeButton.ViewReplay");
		Game.Wait(2);
		Assert.True(Game.Shows("ShowWinner.localPlayerStatusText: Victory") && Game.Shows("ShowWinner.coinsCountText: + 100"));
		Assert.True(Game.Shows("ShowWinner.scoreResultOpponentText: 10 points"));
		// Viewing the result removes the finished challenge from the file.
		Assert.Empty(Online.Stored(data)["Challenges"].AsObject());
	}

	/// <summary>
	/// Bob challenged Ann with -10 or with 0, and Ann plays without tapping; the test expects that
	/// run to beat -10 for 100 coins and to tie 0 for 75.
	/// </summary>
	[Theory]
	[InlineData(-10, "Victory", "+ 100")]
	[InlineData(0, "Tie", "+ 75")]
	public void AnAnsweredChallengeIsWonOrTiedAgainstTheStoredScore(int challengerScore, string result, string coins)
	{
		string data = Online.Data(Online.Challenge("c1", "2", "1", challengerScore));
		Game.Start(fbUser: "1:Ann", parseData: data);
		Online.OpenActivity();
		Game.Press("ChallengeButton.PlayChallenge");
		Online.Play(0);
		Game.Wait(2);
		Assert.True(Game.Shows("ShowWinner.localPlayerStatusText: " + result));
		Assert.True(Game.Shows("ShowWinner.coinsCountText: " + coins));
	}

	[Fact]
	public void ARandomMatchIsQueuedThenPlayedBySomeoneElseWithItsSeed()
	{
		string data = Online.NewData();
		Game.Start(fbUser: "1:Ann", parseData: data);
		Online.SignIn();
		// With the queue empty, Ann's press starts a random match, which is stored in RandomQueue
		// once she has played it.
		Game.Press("ParseCode.PlayRandom");
		List<string> annGames = Online.Play(5);
		Online.Continue();
		Assert.Single(Online.Stored(data)["RandomQueue"].AsArray());
		Game.Start(fbUser: "2:Bob", parseData: data);
		Online.SignIn();
		// Bob's press takes Ann's queued match, so he gets her games and loses to her; the entry
		// then leaves the queue and becomes a challenge holding his score.
		Game.Press("ParseCode.PlayRandom");
		Assert.Equal(annGames, Online.Play(0));
		Game.Wait(3);
		Assert.True(Game.Shows("ShowWinner.opponentPlayerNameText: Ann") && Game.Shows("ShowWinner.localPlayerStatusText: Defeat"));
		JsonObject stored = Online.Stored(data);
		Assert.Empty(stored["RandomQueue"].AsArray());
		Assert.NotNull(stored["Challenges"].AsObject().Single().Value["Player2Score"]);
	}
}
