using UnityEngine;
using Xunit;

public class TutorialTests
{
	/// <summary>
	/// Prefixing the field name makes only the tutorial's own hint text match.
	/// </summary>
	static bool Hint(string text) => Game.Shows("FirstPlayTutorial.hintText: " + text);

	[Fact]
	public void FirstLaunchGuidesThroughTheTutorialGameToTheShopThenNeverAgain()
	{
		Game.Start(skipGuide: false);
		Game.Wait(1);
		Assert.True(Hint("Tap Play"));
		Game.Press("LocalMenu.PlayButton");
		Assert.True(Hint("Tap Start"));
		Game.Press("MainMenu.StartButton");
		// The tutorial always plays pooled game 27.
		Assert.Same(MainMenu.mms.pooledGames[27], Score.ss.currentGame);
		Assert.True(Hint("Read the rules"));
		Game.Press("PauseMenu.PauseButton");
		// Pausing during the tutorial game leaves time running, unlike after StopTutorial below.
		Assert.Equal(1f, Time.timeScale);
		// Plays rounds until the game disables itself, up to 12.
		for (int i = 0; i < 12 && Score.ss.currentGame.enabled; i++) MatchTests.Round();
		Game.Wait(8);
		Assert.True(Game.Shows("MainMenu.coinBonus"));
		Assert.True(LevelUp.lus.enabled);
		Assert.True(Hint("Tap Shop"));
		Game.Press("LevelUp.ShopButtonHit");
		Assert.True(ShopMenu.sms.enabled);
		Assert.False(FirstPlayTutorial.fPTS.enabled);
		// The saved flag is what keeps the tutorial off after the restart.
		Assert.Equal(1, PlayerPrefs.GetInt("FirstPlayTutorial"));
		Game.Restart();
		Game.Wait(1);
		Assert.False(FirstPlayTutorial.fPTS.enabled);
		Assert.False(Game.Shows("FirstPlayTutorial.hintText"));
	}

	[Fact]
	public void QuittingTheTutorialGameFromThePauseMenuStartsTheGuideOver()
	{
		Game.Start(skipGuide: false);
		Game.Wait(1);
		Game.Press("LocalMenu.PlayButton");
		Game.Press("MainMenu.StartButton");
		// Stopping the tutorial first makes the pause freeze time.
		Game.Press("Score.StopTutorial");
		Game.Press("PauseMenu.PauseButton");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Hint("Paused."));
		Game.Press("PauseMenu.MainMenuButton");
		Game.Wait(1);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Hint("Tap Play"));
		Assert.True(LocalMenu.lms.enabled && FirstPlayTutorial.fPTS.enabled);
		Assert.False(Score.ss.currentGame.enabled);
		Game.Press("LocalMenu.PlayButton");
		Assert.True(Hint("Tap Start"));
	}
}
