using UnityEngine;
using Xunit;

public class LevelUpTests
{
	public static void StartAt(int level, float experience)
	{
		Game.Start();
		PlayerPrefs.SetInt("LocalLevel", level);
		PlayerPrefs.SetFloat("LocalExperience", experience);
		Game.Restart();
	}

	[Theory]
	[InlineData(1, "ShareButtonHit", "[Android] share chooser shown")]
	[InlineData(2, "ContinueButtonHit", "Share and unlock 1 game")]
	[InlineData(3, "ShareButtonHit", "5 games for only 1 dollar!")]
	public void LevelUpScreenGivesItsRewardAndItsOffers(int level, string button, string shown)
	{
		StartAt(level, level * 100 - 10);
		MatchTests.QuitAfterOneGame();
		int reward = 300 + 120 * (level - 1);
		Assert.True(Game.Shows("LevelUp.currentLevelText: " + (level + 1)));
		Assert.True(Game.Shows("LevelUp.coinRewardText: +" + reward));
		Assert.Equal(10 + reward, PlayerPrefs.GetInt("Coins"));
		float y = LevelUp.lus.arrowImages[0].rectTransform.anchoredPosition.y;
		Game.Wait(0.05f);
		Assert.True(LevelUp.lus.arrowImages[0].rectTransform.anchoredPosition.y > y);
		Game.Press("LevelUp." + button);
		Assert.True(Game.Shows(shown) || Game.Log.Contains(shown));
		Game.Press("CustomPopUp.ContinueButton");
		Game.Wait(1);
		Assert.False(Game.Shows("CustomPopUp.dealText"));
		Game.Press("LevelUp.ContinueButtonHit");
		Game.Wait(1);
		Assert.False(LevelUp.lus.enabled);
		Assert.False(Game.Shows("LevelUp.coinRewardText"));
	}
}
