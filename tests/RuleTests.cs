using System;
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
		Game.Wait(0.8f);
		Game.Run("tap 1");
		Assert.Equal(after, Score.ss.totalScore[0]);
		Assert.True(Game.Shows("-10 Points!"));
	}

	[Fact]
	public void AHitGivesFivePointsToTheLowestOtherPlayer()
	{
		Game.Start();
		MatchTests.StartLocal("Select2Button", "Select3Button");
		Game.Press("Score.StopTutorial");
		Score.ss.totalScore[1] = 30;
		Score.ss.totalScore[2] = 10;
		Game.Wait(3.1f);
		Game.Run("tap 1");
		Assert.InRange(Score.ss.totalScore[0], 1, 20);
		Assert.Equal(new[] { 30, 15 }, new[] { Score.ss.totalScore[1], Score.ss.totalScore[2] });
	}

	[Fact]
	public void StatsAverageTheReflexesAndCountAccuracyOverTheTrueRounds()
	{
		Game.Start();
		MatchTests.StartLocal("Select2Button");
		Score s = Score.ss;
		s.UpdateScore(0.5f, 5f, 1f);
		s.UpdateScore(1.5f, 5f, 1f);
		s.whichPlayer = 1;
		s.NotTrue("");
		s.accuracyCounter += 3;
		s.GetStats();
		Assert.Equal(1f, s.theReflex);
		Assert.Equal(50f, s.theAccuracy);
		s.GetLocalStats();
		Assert.Equal(new[] { 1f, 500f }, s.reflexes);
		Assert.Equal((1f, 0), (s.lowestReflex, s.lowestReflexPlayer));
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
		long stored = DateTime.Now.AddHours(-hoursAgo).Ticks;
		PlayerPrefs.SetInt("Hearts", hearts);
		ObscuredPrefs.SetLong("CompareTime", stored);
		Game.Restart();
		Game.Wait(0.1f);
		Assert.True(Game.Shows("Hearts: " + expected + " / 5"));
		Assert.Equal(expected, PlayerPrefs.GetInt("Hearts"));
		Assert.Equal(stored + (expected - hearts) * 36000000000L, ObscuredPrefs.GetLong("CompareTime"));
	}

	[Fact]
	public void LevelUpRewardAddsUpEveryLevelPassed()
	{
		LevelUpTests.StartAt(2, 560);
		MatchTests.QuitAfterOneGame();
		Assert.True(Game.Shows("LevelUp.currentLevelText: 4"));
		Assert.True(Game.Shows("LevelUp.coinRewardText: +960"));
		Assert.Equal(970, PlayerPrefs.GetInt("Coins"));
	}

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
		int i = Array.IndexOf(SceneBuilder.Games, game);
		Assert.Equal(stored, GameSelectionMenu.gsms.games[i]);
		Assert.Equal(stored == 1, MainMenu.mms.pooledSelectedGames.Contains(MainMenu.mms.pooledGames[i]));
		Assert.Equal(stored == -1 ? 1 : 0, GameSelectionMenu.gsms.buttons[i].transform.childCount);
		Assert.Equal(stored == 1 ? 1f : 0.5f, GameSelectionMenu.gsms.buttons[i].GetComponent<Image>().color.r);
	}
}
