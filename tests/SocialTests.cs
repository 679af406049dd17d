/*
 * Tests the social features through the Game and Online helpers. Signing in with a Facebook user
 * fills the Social tab with the profile and a friend list. A cancelled sign-in leaves the game
 * local, and the emoji picker pages, locks and remembers a choice for each user. Each test starts
 * the game with its own user and friend strings, signs in, then presses named handlers and waits
 * in game time before it reads fields or shown text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class SocialTests
{
	[Fact]
	public void SigningInShowsTheProfileAndFriendsSortedWithTheirStats()
	{
		// Both starts get the same data, so what Bob's sign-in writes is there when Ann's friends
		// are looked up.
		string data = Online.NewData();
		Game.Start(fbUser: "2:Bob", parseData: data);
		Online.SignIn();
		// Friends are given as id:name pairs with Cid first, yet the rows are expected as Bob then
		// Cid, so the list is sorted rather than kept in input order.
		Game.Start(fbUser: "1:Ann", friends: "3:Cid,2:Bob", parseData: data);
		Game.Wait(2);
		Game.Press("InterfaceController.ActivityPressed");   // before the social tutorial Activity opens the Social tab
		Game.Wait(2);
		Assert.True(Game.Shows("SocialTab.profileNameText: Ann") && Game.Shows("SocialTab.profileLevelText: Level 1"));
		Assert.True(Game.Shows("SocialTab.gamesPlayedText: 0") && Game.Shows("SocialTab.gamesWonText: 0"));
		Assert.True(Game.Shows("Tap Play next to a friend to challenge them!"));
		Assert.NotNull(Game.Get<Sprite>("SocialTab.profilePicture"));
		List<FriendButton> rows = Game.Get<List<FriendButton>>("SocialTab.friendButtons");
		Assert.Equal(new[] { "Bob", "Cid" }, rows.Select(r => r.friendNameText.text));
		// The rows sit 256 units apart on y, so the layout follows the sorted order.
		Assert.Equal(new[] { -996f, -1252f }, rows.Select(r => r.rectTransform.anchoredPosition.y));
		// The stats are keyed by friend id, and "2" is Bob.
		Assert.Equal(new[] { "1", "0", "0" }, Game.Get<Dictionary<string, List<string>>>("ParseCode.friendStats")["2"]);
		Game.Run("touch 540 500 540 1500");   // the short list, pulled up, springs back to its top and not past it
		float top = 1;
		// Samples the folder's y every frame for one second (60 × 1/60 s) and keeps the lowest
		// value, so any overshoot below zero during the spring-back would fail the range check.
		for (int i = 0; i < 60; i++, Game.Wait(1 / 60f)) top = Math.Min(top, SocialTab.sts.socialFolder.anchoredPosition.y);
		Assert.InRange(top, 0f, 1f);
		Environment.SetEnvironmentVariable("FB_FRIENDS", "2:Bob");   // Cid's row is left without a name and sorts last
		// Leaving for the Local tab and coming back makes the Social tab reload with the narrowed
		// friend list.
		Game.Press("InterfaceController.LocalPressed");
		Game.Wait(1);
		Game.Press("InterfaceController.SocialTabPressed");
		Game.Wait(2);
		Assert.Equal(("Bob", -996f), (rows[0].friendName, rows[0].rectTransform.anchoredPosition.y));
		Assert.False(Game.Shows("Cid"));
	}

	[Fact]
	public void ACancelledSignInShowsANoticeAndStaysLocal()
	{
		// An empty Facebook user makes the sign-in end as cancelled.
		Game.Start(fbUser: "");
		Online.SignIn();
		Assert.True(Game.Shows("Facebook login cancelled."));
		Assert.False(Game.Shows("SocialTab.profileNameText"));
		// The notice is gone after five seconds, so it is shown only for a limited time.
		Game.Wait(5);
		Assert.False(Game.Shows("Facebook login cancelled."));
	}

	[Fact]
	public void TheEmojiPickerSwipesChoosesAndKeepsTheChoicePerUser()
	{
		Game.Start(fbUser: "1:Ann");
		Online.SignIn();
		Game.Press("EmojiSelection.EmojiButtonPressed");
		Game.Wait(1);
		Assert.True(Game.Get<bool>("EmojiSelection.selectionImage.enabled"));
		// A swipe from x 900 to 500 at the same height moves right to left and turns to page 1.
		Game.Run("touch 900 960 500 960");
		Game.Wait(1);
		Assert.Equal(1, Game.Get<int>("EmojiSelection.currentPage"));
		// With Emoji8 stored as -1, pressing emoji 8 gives the locked notice.
		ObscuredPrefs.SetInt("Emoji8", -1);
		Game.Press("EmojiSelection.ChangeEmojiPressed", "8");
		Color before = Game.Get<Color>("Notifications.notificationText.color");
		Game.Wait(0.5f);
		Assert.True(Game.Shows("Notifications.notificationText: This emoji is locked!"));
		// The text colour is expected to change within half a second, so the notice is animated.
		Assert.NotEqual(before, Game.Get<Color>("Notifications.notificationText.color"));
		Game.Press("EmojiSelection.ChangeEmojiPressed", "7");
		Game.Press("EmojiSelection.EmojiButtonPressed");
		Game.Wait(1);
		Assert.False(Game.Get<bool>("EmojiSelection.selectionImage.enabled"));
		// Once the picker is closed, no emoji image on any page stays enabled.
		Assert.DoesNotContain(EmojiSelection.ess.emojiPages.SelectMany(p => p), e => e.enabled);
		Game.Wait(2);
		Assert.False(Game.Shows("This emoji is locked!"));
		Game.Press("EmojiSelection.EmojiButtonPressed");
		Game.Wait(1);
		// The reverse swipe returns to page 0, whose images are all shown again.
		Game.Run("touch 500 960 900 960");
		Game.Wait(1);
		Assert.True(EmojiSelection.ess.emojiPages[0].All(e => e.enabled));
		// Bob gets the default 0 while Ann keeps 7, so the choice is stored per user.
		Game.Restart("2:Bob");
		Online.SignIn();
		Assert.Equal(0, Game.Get<int>("EmojiSelection.selectedEmoji"));
		Game.Restart("1:Ann");
		Online.SignIn();
		Assert.Equal(7, Game.Get<int>("EmojiSelection.selectedEmoji"));
	}
}
