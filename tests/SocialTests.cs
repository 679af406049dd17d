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
		string data = Online.NewData();
		Game.Start(fbUser: "2:Bob", parseData: data);
		Online.SignIn();
		Game.Start(fbUser: "1:Ann", friends: "3:Cid,2:Bob", parseData: data);
		Online.SignIn();
		Assert.True(Game.Shows("SocialTab.profileNameText: Ann") && Game.Shows("SocialTab.profileLevelText: Level 1"));
		Assert.True(Game.Shows("SocialTab.gamesPlayedText: 0") && Game.Shows("SocialTab.gamesWonText: 0"));
		Assert.True(Game.Shows("Tap Play next to a friend to challenge them!"));
		Assert.NotNull(Game.Get<Sprite>("SocialTab.profilePicture"));
		List<FriendButton> rows = Game.Get<List<FriendButton>>("SocialTab.friendButtons");
		Assert.Equal(new[] { "Bob", "Cid" }, rows.Select(r => r.friendNameText.text));
		Assert.Equal(new[] { -996f, -1252f }, rows.Select(r => r.rectTransform.anchoredPosition.y));
		Assert.Equal(new[] { "1", "0", "0" }, Game.Get<Dictionary<string, List<string>>>("ParseCode.friendStats")["2"]);
	}

	[Fact]
	public void ACancelledSignInShowsANoticeAndStaysLocal()
	{
		Game.Start(fbUser: "");
		Online.SignIn();
		Assert.True(Game.Shows("Facebook login cancelled."));
		Assert.False(Game.Shows("SocialTab.profileNameText"));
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
		Game.Run("touch 900 960 500 960");
		Game.Wait(1);
		Assert.Equal(1, Game.Get<int>("EmojiSelection.currentPage"));
		ObscuredPrefs.SetInt("Emoji8", -1);
		Game.Press("EmojiSelection.ChangeEmojiPressed", "8");
		Assert.True(Game.Shows("This emoji is locked!"));
		Game.Press("EmojiSelection.ChangeEmojiPressed", "7");
		Game.Press("EmojiSelection.EmojiButtonPressed");
		Game.Wait(1);
		Assert.False(Game.Get<bool>("EmojiSelection.selectionImage.enabled"));
		Game.Restart("2:Bob");
		Online.SignIn();
		Assert.Equal(0, Game.Get<int>("EmojiSelection.selectedEmoji"));
		Game.Restart("1:Ann");
		Online.SignIn();
		Assert.Equal(7, Game.Get<int>("EmojiSelection.selectedEmoji"));
	}
}
