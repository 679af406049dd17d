/*
 * Plays local matches with pressed buttons and timed waits, through helpers the other test classes
 * reuse: Round plays a round for player 1, StartLocal opens a five-game match with extra players
 * joined, and QuitAfterOneGame leaves one after a single game. The tests check which games are
 * chosen and when they repeat, the point cap, the end-of-match results and coin bonuses, and the
 * pause menu's countdown, sound switch and game skipping.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests
{
	// One round: the rules tapped away if up, then player 1 taps once the round has turned true.
	public static void Round()
	{
		// If the explanation is up it is dismissed first, so the 4.1 s wait counts from play
		// rather than from the rules.
		if (MainMenu.mms.explanationText.enabled) Game.Press("Score.StopTutorial");
		Game.Wait(4.1f);
		Game.Run("tap 1");
	}

	/// <summary>
	/// Each name in joins is a MainMenu button pressed before Start to add a player; Select2Button,
	/// for example, gives two players.
	/// </summary>
	public static void StartLocal(params string[] joins)
	{
		Game.Wait(1);
		Game.Press("LocalMenu.FiveGamesButton");
		Game.Press("LocalMenu.PlayButton");
		foreach (string j in joins) Game.Press("MainMenu." + j);
		Game.Press("MainMenu.StartButton");
		Game.Wait(1);
	}

	// A 5-game match left from the pause menu after one game: the results count that one game.
	public static void QuitAfterOneGame()
	{
		StartLocal();
		Game.Press("Score.StopTutorial");
		Game.Press("PauseMenu.PauseButton");
		// NextGame moves past the first game, so the match has one game behind it when it is left
		// from the main menu button, and the 7 s wait lets the results screens appear.
		Game.Press("PauseMenu.NextGameButton");
		Game.Press("PauseMenu.PauseButton");
		Game.Press("PauseMenu.MainMenuButton");
		Game.Wait(7);
	}

	[Fact]
	public void LocalMatchPlaysTheSelectedGamesThenShowsTheWinnerAndResults()
	{
		Game.Start();
		StartLocal("Select2Button");
		Assert.Equal(2, MainMenu.mms.totalPlayers);
		// Three seconds later the explanation is still shown without a tap; Round clears it with
		// StopTutorial.
		Assert.True(Game.Shows("MainMenu.explanationText: "));
		Game.Wait(3);
		Assert.True(Game.Shows("MainMenu.explanationText: "));
		// The loop ends when gamesToPlay reaches 0, and the cap of 40 rounds makes a stalled match
		// fail instead of hanging.
		for (int i = 0; i < 40 && MainMenu.mms.gamesToPlay > 0; i++) Round();
		// The five games played are all different and all come from the selected pool.
		Assert.Equal(5, MainMenu.mms.lastGames.Distinct().Count());
		Assert.All(MainMenu.mms.lastGames, g => Assert.Contains(g, MainMenu.mms.pooledSelectedGames));
		// Player 2 never taps, so its points can only come from the hit bonus that RuleTests
		// checks.
		Assert.True(Score.ss.totalScore[1] >= 25);
		Assert.True(Game.Shows("Winner!"));
		Game.Wait(3);
		Assert.True(Game.Shows("MainMenu.mostPointsText: " + Score.ss.totalScore[0] + " points"));
		Assert.True(Game.Shows("% correct") && Game.Shows(" seconds"));
		Assert.True(Game.Shows("MainMenu.coinBonus: + 50"));
		Assert.True(Game.Shows("LevelUp.coinRewardText: +300") && Game.Shows("Level 2"));
		// 350 coins = the 300 level-up reward + the 50 match bonus.
		Assert.Equal(350, PlayerPrefs.GetInt("Coins"));
		Game.Press("LevelUp.ContinueButtonHit");
		Game.Press("MainMenu.BackToMainMenu");
		Game.Wait(1);
		Assert.True(Game.Shows("Coins: 350") && Game.Shows("Slot2: Tap to Join"));
		Assert.False(Game.Shows("MainMenu.mostPointsText"));
	}

	[Fact]
	public void PointCapEndsTheMatchEarlyAndFewGamesRepeat()
	{
		// Seeding Unity's random makes the game order repeatable.
		Random.InitState(5);
		Game.Start();
		Game.Wait(1);
		// With the first point cap, reaching 300 points ends the match while games are still left.
		Game.Press("LocalMenu.FirstPointsButton");
		Game.Press("LocalMenu.FiveGamesButton");
		Game.Press("LocalMenu.GameSelectionButton");
		Game.Press("GameSelectionMenu.AllGamesButton");
		// AllGames empties the selection, so HappyFaces becomes the only game; a repeat is then
		// allowed, and every slot holds HappyFaces.
		Game.Press("GameSelectionMenu.HappyFacesButton");
		Game.Press("GameSelectionMenu.BackButton");
		Game.Press("LocalMenu.PlayButton");
		Game.Press("MainMenu.StartButton");
		Assert.True(MainMenu.mms.allowSameGame);
		Assert.All(MainMenu.mms.whichGames, g => Assert.IsType<HappyFaces>(g));
		for (int i = 0; i < 40 && Score.ss.totalScore[0] < 300; i++) Round();
		Assert.True(Score.ss.totalScore[0] >= 300);
		Assert.True(MainMenu.mms.gamesToPlay > 0);
		Assert.False(Score.ss.currentGame.enabled);
		Game.Wait(7);
		Assert.True(Game.Shows("MainMenu.mostPointsText: " + Score.ss.totalScore[0] + " points"));
		// The bonus here is 30, against +50 for the full match above and +10 in the pause test
		// below.
		Assert.True(Game.Shows("MainMenu.coinBonus: + 30"));
	}

	[Fact]
	public void PauseResumesAfterACountdownAndOffersSoundNextLastAndMainMenu()
	{
		Game.Start();
		Game.Wait(1);
		// Music is switched off before the match, and the pause menu's sound image still shows
		// effects on.
		Game.Press("MainMenu.SettingsButton");
		Game.Press("SettingsMenu.MusicButton");
		Game.Press("SettingsMenu.BackButton");
		StartLocal();
		Game.Press("Score.StopTutorial");
		MonoBehaviour first = Score.ss.currentGame;
		Game.Press("PauseMenu.PauseButton");
		Assert.Equal(0f, Time.timeScale);
		Assert.Same(PauseMenu.pms.effectsOnSprite, PauseMenu.pms.soundImage.sprite);
		Game.Press("PauseMenu.SoundButton");
		// The first sound press turns both music and effects off (sum 0); the second turns both
		// back on (1 + 1 = 2).
		Assert.Equal(0, PlayerPrefs.GetInt("MusicOn") + PlayerPrefs.GetInt("SoundEffectsOn"));
		Assert.False(AudioControler.aCS.musicAudio.enabled);
		Game.Press("PauseMenu.SoundButton");
		Assert.Equal(2, PlayerPrefs.GetInt("MusicOn") + PlayerPrefs.GetInt("SoundEffectsOn"));
		// A second pause press resumes through a 3, 2, 1 countdown; after about four seconds the
		// time scale is 1 and the countdown text is hidden.
		Game.Press("PauseMenu.PauseButton");
		Assert.True(Game.Shows("3!"));
		Game.Wait(1);
		Assert.True(Game.Shows("2!"));
		Game.Wait(3.1f);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(PauseMenu.pms.countDownText.enabled);
		Game.Press("PauseMenu.PauseButton");
		Game.Press("PauseMenu.NextGameButton");
		// NextGame swaps in a different game and counts one off, 5 to 4; LastGame brings back the
		// same earlier instance and enables it again.
		Assert.NotSame(first, Score.ss.currentGame);
		Assert.Equal(4, MainMenu.mms.gamesToPlay);
		Game.Press("PauseMenu.PauseButton");
		Game.Press("PauseMenu.LastGameButton");
		Assert.Same(first, Score.ss.currentGame);
		Assert.True(first.enabled);
		Game.Press("PauseMenu.PauseButton");
		Game.Press("PauseMenu.MainMenuButton");
		// Leaving through the main menu sets the time scale back to 1, although pause had set it
		// to 0.
		Assert.Equal(1f, Time.timeScale);
		Game.Wait(7);
		Assert.True(Game.Shows("MainMenu.coinBonus: + 10"));
	}
}
