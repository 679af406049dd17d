/*
 * Drives the game through Game to check hearts and coins: an online match started from the social
 * tab costs a heart, an empty heart count blocks the match and opens a screen with a running
 * timer, hearts refill hourly from a stored time, and spending more coins than held is refused.
 * Each test starts a fresh install and checks both the screen text and the stored prefs.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class CurrencyTests
{
	[Fact]
	public void AnOnlineMatchSpendsAHeartAndWithNoneTheNoHeartsScreenCountsDown()
	{
		Game.Start(fbUser: "1:Ann");
		Game.Wait(1);
		Game.Press("InterfaceController.SocialTabPressed");
		Game.Wait(2);
		Game.Press("ParseCode.PlayRandom");
		Game.Wait(1);
		Assert.True(Score.ss.onlineMatch);
		// One online match leaves four of five hearts, so a fresh install starts at the full five.
		Assert.Equal(4, PlayerPrefs.GetInt("Hearts"));
		Assert.Equal("4 / 5", Currency.cs.heartText.text);
		// The zero stored here reaches the heart display only through the Restart that follows.
		PlayerPrefs.SetInt("Hearts", 0);
		Game.Restart();
		Game.Wait(1);
		Assert.True(Game.Shows("Hearts: 0 / 5"));
		Game.Press("ParseCode.PlayRandom");
		Game.Wait(2);
		Assert.False(Score.ss.onlineMatch);
		Assert.True(NoHearts.nhs.enabled);
		string timer = NoHearts.nhs.heartTimer.text;
		// The timer reads minutes and seconds from 40:00 to 59:59, and the check two seconds later
		// shows that it is counting.
		Assert.Matches(@"^[45]\d:\d\d$", timer);
		Assert.True(Game.Shows("NoHearts.heartTimer: " + timer));
		Game.Wait(2);
		Assert.NotEqual(timer, NoHearts.nhs.heartTimer.text);
		Game.Press("NoHearts.DonePressed");
		Assert.False(NoHearts.nhs.enabled);
	}

	[Fact]
	public void HeartsRefillOneAnHourWhilePlaying()
	{
		Game.Start();
		PlayerPrefs.SetInt("Hearts", 4);
		// The stored time is 59 minutes 50 seconds back, so the next hourly heart is ten seconds
		// away, and the Wait(10) below reaches it.
		ObscuredPrefs.SetLong("CompareTime", DateTime.Now.AddMinutes(-59).AddSeconds(-50).Ticks);
		Game.Restart();
		Game.Wait(1);
		Assert.True(Game.Shows("Hearts: 4 / 5"));
		Game.Wait(10);
		Assert.True(Game.Shows("Hearts: 5 / 5"));
		Assert.Equal(5, PlayerPrefs.GetInt("Hearts"));
	}

	[Fact]
	public void CoinsAreAddedAndSpendingMoreThanHeldIsRefused()
	{
		Game.Start();
		Game.Wait(1);
		// A fresh install holds no coins, so the first spend of 100 is refused; after adding 150,
		// spending 100 leaves 150 − 100 = 50.
		Game.Press("Currency.UseCoins", "100");
		Assert.True(Game.Shows("You don't have enough coins!"));
		Game.Press("Currency.AddCoins", "150");
		Game.Press("Currency.UseCoins", "100");
		Assert.True(Game.Shows("Coins: 50"));
		Assert.Equal(50, PlayerPrefs.GetInt("Coins"));
	}
}
