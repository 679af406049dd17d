/*
 * Checks the calls the game makes to outside services by what they print to Game.Log: Facebook
 * invites, achievements and the leaderboard on each platform, analytics events, rewarded video
 * retries, the push event subscription, and the storage of rating dates.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using CodeStage.AntiCheat.ObscuredTypes;
using Xunit;

public class ServicesTests
{
	[Theory]
	[InlineData("Android", "Social: achievement YOUR_ACHIEVEMENT_ID_INVITE_A_FRIEND 100%", "Social: achievement YOUR_ACHIEVEMENT_ID_FIFTY_MINI_GAMES 100%", "Social: leaderboard shown")]
	[InlineData("IPhonePlayer", "[Game Center] achievement InviteAFriend 100%", "[Game Center] achievement FiftyMiniGames 100%", "[Game Center] leaderboard MultiPlayerWins shown")]
	public void InvitesAndMiniGamesPlayedAreReportedAndTheLeaderboardOpensOnThePlatformService(string platform, string invite, string fiftyGames, string leaderboard)
	{
		Game.Start(fbUser: "1:Ann", friends: "2:Bob", platform: platform);
		Online.SignIn();
		Game.Press("SocialTab.InviteFriends");
		Game.Wait(0.5f);
		Assert.Contains("Facebook app request: \"Come play with me!\"", Game.Log);
		Assert.Contains(invite, Game.Log);
		Assert.Equal(1, ObscuredPrefs.GetInt("InviteAFriend"));
		Game.Press("GameCenter.GameCenterButtonHit");
		Assert.Contains(leaderboard, Game.Log);
		// With 49 games already counted, the first mini-game of this match raises the count to 50
		// within the 50 s wait, and the achievement is reported then.
		ObscuredPrefs.SetInt("MiniGamesPlayed", 49);
		Game.Press("InterfaceController.LocalPressed");
		MatchTests.StartLocal();
		Game.Press("Score.StopTutorial");
		// Before that game completes, the fifty-games achievement has not been reported.
		Assert.DoesNotContain(fiftyGames, Game.Log);
		Game.Wait(50);
		Assert.Equal(50, ObscuredPrefs.GetInt("MiniGamesPlayed"));
		Assert.Contains(fiftyGames, Game.Log);
	}

	[Fact]
	public void LoginTutorialShareAndMatchEventsAreSent()
	{
		Game.Start(fbUser: "1:Ann");
		Online.SignIn();
		Game.Press("Share.ShareButtonHit");
		Game.Press("InterfaceController.LocalPressed");
		Game.Press("LocalMenu.PlayButton");
		Game.Press("MainMenu.StartButton");
		// Each event must appear in the log; the match event carries a fresh install's settings:
		// 10 rounds, 0 points, 1 player.
		foreach (string e in new[] { "Facebook Logged In", "Social Tutorial Completed", "Share Button Hit", "CurrentGameStats {Rounds: 10, Points: 0, TotalPlayers: 1}" })
			Assert.Contains("Analytics event: " + e, Game.Log);
	}

	[Fact]
	public void WithNoVideoReadyTheNoticeOffersOneWhenItCloses()
	{
		Game.Start();
		Game.Wait(1);
		Game.Press("ChartboostAds.ShowVideoAd");
		// The first press shows a video; the second shows the notice, and when the notice closes
		// after about five seconds a second video is shown.
		Game.Press("ChartboostAds.ShowVideoAd");
		Assert.True(Game.Shows("Trying to find a video."));
		Assert.Single(Regex.Matches(Game.Log, "rewarded video shown"));
		Game.Wait(5.5f);
		Assert.False(Game.Shows("Trying to find a video."));
		Assert.Equal(2, Regex.Matches(Game.Log, "rewarded video shown").Count);
	}

	[Fact]
	public void PushBehaviourSubscribesToTheBackendsPushEvent()
	{
		// The event is the stand-in's; only its subscribers are read, to find PushBehaviour's handler.
		FieldInfo field = typeof(Parse.ParsePush).GetField("ParsePushNotificationReceived", BindingFlags.NonPublic | BindingFlags.Static);
		// Counts the event's subscribers whose method is declared in a type nested inside
		// PushBehaviour; the event is static, so handlers from earlier tests stay, and the count
		// is taken relative to before.
		int Count() => (field.GetValue(null) as Delegate)?.GetInvocationList().Count(d => d.Method.DeclaringType.DeclaringType == typeof(PushBehaviour)) ?? 0;
		int before = Count();
		Game.Start();
		// Starting the game adds exactly one such handler.
		Assert.Equal(before + 1, Count());
	}

	[Fact]
	public void RatingDatesRoundTripAndAMissingOneIsMaxValue()
	{
		Game.Start();
		// Milliseconds are included, so the round trip must keep them.
		DateTime date = new DateTime(2016, 3, 4, 5, 6, 7, 890);
		UniRatePlayerPrefs.SetDate("UniRateLaunchDate", date);
		Assert.Equal(date, UniRatePlayerPrefs.GetDate("UniRateLaunchDate"));
		// A key that was never set reads back as DateTime.MaxValue.
		Assert.Equal(DateTime.MaxValue, UniRatePlayerPrefs.GetDate("UniRateNoSuchDate"));
	}
}
