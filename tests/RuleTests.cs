/*
 * Pins the scoring and progression rules with exact numbers: tap points by reaction time, the
 * wrong-tap penalty, the hit bonus, end-of-match stats, the hourly heart refill, stacked level-up
 * rewards, and game selection states read from prefs. Most tests set state directly on Score or in
 * prefs, then restart or play to see the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RuleTests
{
	[Theory]
	[InlineData(0.5f, 20)]
	[InlineData(3f, 10)]
	public void ATapScoresFullPointsWithinTheWindowThenFallsOffLinearly(float reaction, int points)
	{
		Game.Start();
		MatchTests.StartLocal();
		// With the arguments 5 and 1, a 0.5 s reaction gets the full 20 and 3 s gets 10, which
		// fits a linear drop from 1 s to 5 s: 20 × (1 − 2/4) = 10.
		Score.ss.UpdateScore(reaction, 5f, 1f);
		Assert.Equal(points, Score.ss.totalScore[0]);
		Assert.Equal("+" + points + " Points!", Score.ss.playerScores[0].text);
	}

	[Theory]
	[InlineData(15, 5)]
	[InlineData(5, 5)]
	public void AWrongTapCostsTenButNeverGoesBelowZero(int before, int after)
	{
		Game.Start();
		MatchTests.StartLocal();
		Game.Press("Score.StopTutorial");
		Score.ss.totalScore[0] = before;
		// A tap 0.8 s in comes while the round is false: 15 drops to 5, while 5 stays at 5 instead
		// of going negative.
		Game.Wait(0.8f);
		Game.Run("tap 1");
		Assert.Equal(after, Score.ss.totalScore[0]);
		Assert.True(Game.Shows("-10 Points!"));
	}

	[Fact]
	public void AHitGivesFivePointsToTheLowestOtherPlayerAndNoneWhenTheHitterIsLowest()
	{
		Game.Start();
		MatchTests.StartLocal("Select2Button", "Select3Button", "Select5Button", "Select6Button", "Select7Button");
		Game.Press("Score.StopTutorial");
		List<int> score = Score.ss.totalScore;
		// Players 2 to 5 hold 30 and player 6 holds 10, so player 6 is the lowest other player and
		// goes from 10 to 15 when player 1 scores.
		score[1] = score[2] = score[3] = score[4] = 30;
		score[5] = 10;
		Game.Wait(3.1f);
		Game.Run("tap 1");
		// A tap 3.1 s in gives player 1 between 10 and 20.
		Assert.InRange(score[0], 10, 20);
		Assert.Equal(new[] { 30, 30, 30, 30, 15 }, score.Skip(1));
		Assert.True(Game.Shows("+5 Points!"));
		// With every other player at 100, the hitter is lowest, so nobody receives the bonus.
		score[1] = score[2] = score[3] = score[4] = score[5] = 100;
		MatchTests.Round();
		Assert.Equal(new[] { 100, 100, 100, 100, 100 }, score.Skip(1));
		Assert.False(Game.Shows("+5 Points!"));
		Game.Press("PauseMenu.PauseButton");
		Game.Press("PauseMenu.MainMenuButton");
		Game.Wait(7);
		Game.Press("MainMenu.BackToMainMenu");
		MatchTests.StartLocal("Select2Button");   // a smaller match after a bigger one: a wrong tap resets the buttons
		Game.Press("Score.StopTutorial");
		Game.Wait(0.5f);
		Game.Run("tap 1");
		Game.Wait(1);
		// The wrong tap in the smaller match must not log an exception.
		Assert.DoesNotContain("Exception", Game.Log);
	}

	[Fact]
	public void StatsAverageTheReflexesAndCountAccuracyOverTheTrueRounds()
	{
		// Seed 1 fixes the round sequence that the expected stats below depend on.
		UnityEngine.Random.InitState(1);
		Game.Start();
		MatchTests.StartLocal("Select2Button");
		MatchTests.Round();
		MatchTests.Round();
		Game.Wait(1.5f);
		Game.Run("tap 2");   // player 2 taps while false, then nobody taps the third true round
		Game.Wait(3);
		Game.Press("PauseMenu.PauseButton");
		Game.Press("PauseMenu.MainMenuButton");
		Score s = Score.ss;
		// Player 1 averages 1.65 s, and player 2, with no true tap, is recorded at 500, so player
		// 1 has the lowest reflex; player 1 hit two of three true rounds, 200/3 percent, with one
		// missed.
		Assert.Equal(1.65f, s.theReflex, 3);
		Assert.Equal(50f, s.theAccuracy);
		Assert.Equal(new[] { s.theReflex, 500f }, s.reflexes);
		Assert.Equal((s.theReflex, 0), (s.lowestReflex, s.lowestReflexPlayer));
		Assert.Equal(1f, s.truesMissed);
		Assert.Equal(200f / 3, s.precentTruesLocal[0], 3);
		Assert.Equal(0f, s.precentTruesLocal[1]);
		Assert.Equal(0, s.highestPrecentPlayer);
	}

	[Theory]
	[InlineData(0.5, 2, 2)]
	[InlineData(1.5, 2, 3)]
	[InlineData(10, 1, 5)]
	public void HeartsRefillOneForEachHourSinceTheStoredTime(double hoursAgo, int hearts, int expected)
	{
		Game.Start();
		// Worked case: 2 hearts stored 1.5 hours ago gain one, giving 3, and CompareTime moves
		// forward exactly one hour, keeping the half hour toward the next heart; 1 heart from 10
		// hours ago stops at the cap of 5.
		long stored = DateTime.Now.AddHours(-hoursAgo).Ticks;
		PlayerPrefs.SetInt("Hearts", hearts);
		ObscuredPrefs.SetLong("CompareTime", stored);
		Game.Restart();
		Game.Wait(0.1f);
		Assert.True(Game.Shows("Hearts: " + expected + " / 5"));
		Assert.Equal(expected, PlayerPrefs.GetInt("Hearts"));
		// CompareTime moves forward one hour for each heart added, not to the current time.
		Assert.Equal(stored + (expected - hearts) * TimeSpan.TicksPerHour, ObscuredPrefs.GetLong("CompareTime"));
	}

	[Fact]
	public void LevelUpRewardAddsUpEveryLevelPassed()
	{
		// Level 2 with 560 experience passes two levels, reaching 4; the +960 reward and the
		// 10-coin bonus give 970 coins.
		LevelUpTests.StartAt(2, 560);
		MatchTests.QuitAfterOneGame();
		Assert.True(Game.Shows("LevelUp.currentLevelText: 4"));
		Assert.True(Game.Shows("LevelUp.coinRewardText: +960"));
		Assert.Equal(970, PlayerPrefs.GetInt("Coins"));
	}

	/// <summary>
	/// A stored 1 puts the game in the selected pool at full colour; 0 and -1 leave it out and dim
	/// it to 0.5, and only -1 adds a child to its button.
	/// </summary>
	[Theory]
	[InlineData("Astroids", 1)]
	[InlineData("ArrowBullseye", 0)]
	[InlineData("Capitals", -1)]
	public void GameSelectionStatesComeFromThePrefs(string game, int stored)
	{
		Game.Start();
		PlayerPrefs.SetInt(game, stored);
		Game.Restart();
		Game.Wait(0.1f);
		// A game's index in SceneBuilder.Games is also its index into games, pooledGames and
		// buttons.
		int i = Array.IndexOf(SceneBuilder.Games, game);
		Assert.Equal(stored, GameSelectionMenu.gsms.games[i]);
		Assert.Equal(stored == 1, MainMenu.mms.pooledSelectedGames.Contains(MainMenu.mms.pooledGames[i]));
		Assert.Equal(stored == -1 ? 1 : 0, GameSelectionMenu.gsms.buttons[i].transform.childCount);
		Assert.Equal(stored == 1 ? 1f : 0.5f, GameSelectionMenu.gsms.buttons[i].GetComponent<Image>().color.r);
	}
}
