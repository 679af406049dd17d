/*
 * Checks the level-up screen after one short match: the new level, the coin reward and the stored
 * coins, the arrow animation, sharing, and closing the screen.
 */
using UnityEngine;
using Xunit;

public class LevelUpTests
{
	/// <summary>
	/// Start clears the prefs, so level and experience are written after it and then loaded by the
	/// Restart.
	/// </summary>
	public static void StartAt(int level, float experience, string platform = "Android")
	{
		Game.Start(platform: platform);
		PlayerPrefs.SetInt("LocalLevel", level);
		PlayerPrefs.SetFloat("LocalExperience", experience);
		Game.Restart();
	}

	[Fact]
	public void LevelUpScreenGivesItsRewardAndShares()
	{
		StartAt(1, 90);
		MatchTests.QuitAfterOneGame();
		Assert.True(Game.Shows("LevelUp.currentLevelText: 2"));
		Assert.True(Game.Shows("LevelUp.coinRewardText: +300"));
		// The 310 coins are the +300 reward plus a 10-coin match bonus.
		Assert.Equal(310, PlayerPrefs.GetInt("Coins"));
		float y = LevelUp.lus.arrowImages[0].rectTransform.anchoredPosition.y;
		Game.Wait(0.05f);
		// The first arrow's y rises within 0.05 s, so the arrows move upward.
		Assert.True(LevelUp.lus.arrowImages[0].rectTransform.anchoredPosition.y > y);
		Game.Press("LevelUp.ShareButtonHit");
		Assert.Contains("[Android] share chooser shown", Game.Log);
		Game.Press("LevelUp.ContinueButtonHit");
		Game.Wait(1);
		Assert.False(LevelUp.lus.enabled);
		Assert.False(Game.Shows("LevelUp.coinRewardText"));
	}
}
