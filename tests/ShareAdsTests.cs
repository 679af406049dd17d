using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using CodeStage.AntiCheat.ObscuredTypes;
using Xunit;

public class ShareAdsTests
{
	[Theory]
	[InlineData("IPhonePlayer", "[iOS] share sheet shown: \"Get ")]
	[InlineData("Android", "[Android] share chooser shown: \"Share Brain Jolt\" \"Get ")]
	public void TheShareButtonOpensTheNativeShare(string platform, string shown)
	{
		Game.Start(platform: platform);
		Game.Press("Share.ShareButtonHit");
		Assert.Contains(shown, Game.Log);
	}

	[Fact]
	public void OnIosTheFacebookAndTwitterPostsAreSentAndConfirmed()
	{
		Game.Start(platform: "IPhonePlayer");
		Game.Press("Share.FacebookButton");
		Game.Press("Share.TwitterButton");
		Game.Wait(0.1f);
		Assert.Contains("[iOS] Facebook post sent", Game.Log);
		Assert.Contains("[iOS] Twitter post sent", Game.Log);
		Assert.Equal(2, Regex.Matches(Game.Log, "Post Success!").Count);
	}

	[Theory]
	[InlineData("IPhonePlayer", "[iOS] Facebook post sent")]
	[InlineData("Android", "[Android] share chooser shown for facebook.katana")]
	public void ACompletedRewardShareUnlocksAGame(string platform, string posted)
	{
		Game.Start(platform: platform);
		Game.Wait(1);
		int locked = Game.Get<List<int>>("GameSelectionMenu.games").Count(g => g == -1);
		Game.Press("LevelUp.RewardShareAsk");
		Assert.True(Game.Shows("Share and unlock 1 game"));
		Game.Press("Share.FacebookButton");
		Game.Wait(3.5f);
		Assert.Contains(posted, Game.Log);
		Assert.Equal(locked - 1, Game.Get<List<int>>("GameSelectionMenu.games").Count(g => g == -1));
		Assert.False(Game.Shows("Share and unlock 1 game"));
	}

	[Theory]
	[InlineData(0, 1)]
	[InlineData(1, 0)]
	public void AnInterstitialFollowsEveryThirdMatchUnlessSomethingWasBought(int bought, int ads)
	{
		Game.Start();
		ObscuredPrefs.SetInt("BoughtSomething", bought);
		Game.Wait(2);
		for (int m = 0; m < 3; m++)
		{
			Assert.DoesNotContain("interstitial", Game.Log);
			Game.Press("LocalMenu.FiveGamesButton");
			Game.Press("LocalMenu.PlayButton");
			Game.Press("MainMenu.StartButton");
			Game.Wait(2);
			for (int g = 0; g < 5; g++) { Game.Press("PauseMenu.NextGameButton"); Game.Wait(1); }
			Game.Wait(15);
			Game.Press("MainMenu.BackToMainMenu");
		}
		Assert.Equal(ads, Regex.Matches(Game.Log, "interstitial ad shown").Count);
	}

	[Fact]
	public void AWatchedVideoDoublesExperienceForTwoHoursWithACountdown()
	{
		Game.Start();
		Game.Wait(1);
		Game.Press("ChartboostAds.ShowVideoAd");
		Assert.Contains("rewarded video shown", Game.Log);
		Assert.Equal(2, ObscuredPrefs.GetInt("ExpMultiplierVid"));
		Game.Wait(2);
		Assert.True(Game.Shows("ChartboostAds.displayTime: 1:59:5"));
	}
}
