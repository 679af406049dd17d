using System;
using System.Reflection;
using System.Text.RegularExpressions;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class ServicesTests
{
	[Theory]
	[InlineData("Android", "Social: achievement YOUR_ACHIEVEMENT_ID_INVITE_A_FRIEND 100%", "Social: leaderboard shown")]
	[InlineData("IPhonePlayer", "[Game Center] achievement InviteAFriend 100%", "[Game Center] leaderboard MultiPlayerWins shown")]
	public void AnInviteIsReportedAndTheLeaderboardOpensOnThePlatformService(string platform, string achievement, string leaderboard)
	{
		Game.Start(fbUser: "1:Ann", friends: "2:Bob", platform: platform);
		Online.SignIn();
		Game.Press("SocialTab.InviteFriends");
		Game.Wait(0.5f);
		Assert.Contains("Facebook app request: \"Come play with me!\"", Game.Log);
		Assert.Contains(achievement, Game.Log);
		Assert.Equal(1, ObscuredPrefs.GetInt("InviteAFriend"));
		Game.Press("GameCenter.GameCenterButtonHit");
		Assert.Contains(leaderboard, Game.Log);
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
		foreach (string e in new[] { "Facebook Logged In", "Social Tutorial Completed", "Share Button Hit", "CurrentGameStats {Rounds: 10, Points: 0, TotalPlayers: 1}" })
			Assert.Contains("Analytics event: " + e, Game.Log);
	}

	[Fact]
	public void ANoticePulsesAndHidesByItself()
	{
		Game.Start();
		ObscuredPrefs.SetInt("Emoji3", -1);
		Game.Press("EmojiSelection.ChangeEmojiPressed", "3");
		Color before = Game.Get<Color>("Notifications.notificationText.color");
		Game.Wait(0.5f);
		Assert.True(Game.Shows("Notifications.notificationText: This emoji is locked!"));
		Assert.NotEqual(before, Game.Get<Color>("Notifications.notificationText.color"));
		Game.Wait(3);
		Assert.False(Game.Shows("This emoji is locked!"));
	}

	[Fact]
	public void TheYesNoPromptShowsItsButtonsUntilAnswered()
	{
		Game.Start();
		Game.Press("LocalMenu.GameSelectionButton");
		Game.Press("GameSelectionMenu.AstroidsButton");
		Assert.True(Game.Shows("Yes: Yes") && Game.Shows("No: No") && Game.Shows("Do you want to go to the shop?"));
		Assert.Equal(80f, Game.Get<Vector3>("Notifications.notificationText.rectTransform.anchoredPosition3D").y);
		Game.Wait(6);
		Assert.True(Game.Shows("Do you want to go to the shop?"));
		Game.Press("GameSelectionMenu.StayOnGameSelection");
		Game.Wait(1);
		Assert.False(Game.Shows("Yes: Yes") || Game.Shows("Do you want to go to the shop?"));
		Assert.Equal(0f, Game.Get<Vector3>("Notifications.notificationText.rectTransform.anchoredPosition3D").y);
	}

	[Fact]
	public void WithNoVideoReadyTheNoticeOffersOneWhenItCloses()
	{
		Game.Start();
		Game.Wait(1);
		Game.Press("ChartboostAds.ShowVideoAd");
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
		FieldInfo field = typeof(Parse.ParsePush).GetField("ParsePushNotificationReceived", BindingFlags.NonPublic | BindingFlags.Static);
		int Count() => (field.GetValue(null) as Delegate)?.GetInvocationList().Length ?? 0;
		int before = Count();
		Game.Start();
		Assert.Equal(before + 1, Count());
		((Delegate)field.GetValue(null)).DynamicInvoke(null, new Parse.ParsePushNotificationEventArgs());
	}

	[Fact]
	public void RatingDatesRoundTripAndAMissingOneIsMaxValue()
	{
		Game.Start();
		DateTime date = new DateTime(2016, 3, 4, 5, 6, 7, 890);
		UniRatePlayerPrefs.SetDate("UniRateLaunchDate", date);
		Assert.Equal(date, UniRatePlayerPrefs.GetDate("UniRateLaunchDate"));
		Assert.Equal(DateTime.MaxValue, UniRatePlayerPrefs.GetDate("UniRateNoSuchDate"));
	}
}
