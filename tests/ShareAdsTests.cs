/*
 * Checks sharing and ads by the lines the platform services print: the share button and the
 * Facebook and Twitter posts on iOS and Android, the level-three share offer that unlocks a game,
 * interstitials after matches, and the rewarded video's experience boost.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using CodeStage.AntiCheat.ObscuredTypes;
using Xunit;

public class ShareAdsTests
{
	/// <summary>
	/// Counts the -1 entries of the game states, which are the locked games.
	/// </summary>
	static int Locked() => Game.Get<List<int>>("GameSelectionMenu.games").Count(g => g == -1);

	/// <summary>
	/// confirmed is the expected number of Post Success! lines: two on iOS, for the Facebook and
	/// Twitter posts, and none on Android, where only the chooser is shown.
	/// </summary>
	[Theory]
	[InlineData("IPhonePlayer", 2, "[iOS] share sheet shown: \"Get ", "[iOS] Facebook post sent: \"Get ", "[iOS] Twitter post sent: \"Get ")]
	[InlineData("Android", 0, "[Android] share chooser shown: \"Share Brain Jolt\" \"Get ", "[Android] share chooser shown for facebook.katana: \"Get ", "[Android] share chooser shown: \"\" \"Get ")]
	public void TheShareButtonAndTheFacebookAndTwitterPostsSendTheTextAndAPlainShareUnlocksNothing(string platform, int confirmed, params string[] sent)
	{
		Game.Start(platform: platform);
		Game.Wait(1);
		int locked = Locked();
		Game.Press("Share.ShareButtonHit");
		Game.Press("Share.FacebookButton");
		Game.Press("Share.TwitterButton");
		Game.Wait(3.5f);
		Assert.All(sent, line => Assert.Contains(line, Game.Log));
		Assert.Equal(confirmed, Regex.Matches(Game.Log, "Post Success!").Count);
		// A plain share leaves the locked count unchanged, even when the posts succeed.
		Assert.Equal(locked, Locked());
	}

	[Theory]
	[InlineData("IPhonePlayer", "[iOS] Facebook post sent")]
	[InlineData("Android", "[Android] share chooser shown for facebook.katana")]
	public void AtLevelThreeTheShareOfferUnlocksALockedGame(string platform, string posted)
	{
		// Level 2 with 190 experience reaches level 3 after one match, and closing the level-up
		// screen brings up the share offer.
		LevelUpTests.StartAt(2, 190, platform);
		MatchTests.QuitAfterOneGame();
		Assert.True(Game.Shows("LevelUp.currentLevelText: 3"));
		int locked = Locked();
		Game.Press("LevelUp.ContinueButtonHit");
		Assert.True(Game.Shows("Share and unlock 1 game"));
		Game.Press("Share.FacebookButton");
		Game.Wait(3.5f);
		Assert.Contains(posted, Game.Log);
		// One Facebook post from the offer unlocks exactly one game and closes the offer.
		Assert.Equal(locked - 1, Locked());
		Assert.False(Game.Shows("Share and unlock 1 game"));
	}

	[Theory]
	[InlineData(0, 1)]
	[InlineData(1, 0)]
	public void AnInterstitialFollowsEveryThirdMatchUnlessSomethingWasBought(int bought, int ads)
	{
		Game.Start();
		// BoughtSomething is set before any match, so it is in place by the end of the third.
		ObscuredPrefs.SetInt("BoughtSomething", bought);
		Game.Wait(2);
		// Three five-game matches, with a check at the top of each that no interstitial has come
		// yet, so the expected one can only follow the third match.
		for (int m = 0; m < 3; m++)
		{
			Assert.DoesNotContain("interstitial", Game.Log);
			Game.Press("LocalMenu.FiveGamesButton");
			Game.Press("LocalMenu.PlayButton");
			Game.Press("MainMenu.StartButton");
			Game.Wait(2);
			// Five pause-and-next presses run through all five games, and the 15 s wait lets the
			// results finish.
			for (int g = 0; g < 5; g++)
			{
				Game.Press("PauseMenu.PauseButton");
				Game.Press("PauseMenu.NextGameButton");
				Game.Wait(1);
			}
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
		// The video sets the experience multiplier to 2, and two seconds later the countdown reads
		// 1:59:5x, two hours less the time passed.
		Assert.Equal(2, ObscuredPrefs.GetInt("ExpMultiplierVid"));
		Game.Wait(2);
		Assert.True(Game.Shows("ChartboostAds.displayTime: 1:59:5"));
	}
}
