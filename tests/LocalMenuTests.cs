/*
 * Checks the local menu before a match: the game-count and point-cap buttons that light one choice
 * and store it, information popups that close on the next tap or Escape, and the game selection
 * screen with its toggles, locked games and shop prompt.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LocalMenuTests
{
	/// <summary>
	/// A button counts as lit when the image on its first child is enabled.
	/// </summary>
	static bool Lit(Button b) => b.transform.GetChild(0).GetComponent<Image>().enabled;
	/// <summary>
	/// Joins the positions of the left and bottom black boxes into one string, so the whole
	/// arrangement can be compared for equality later.
	/// </summary>
	static string Bars() => Game.Get<Vector3>("InformationButtons.blackBoxLeft.localPosition") + " " + Game.Get<Vector3>("InformationButtons.blackBoxBottom.localPosition");

	[Fact]
	public void ChoiceButtonsHighlightAndStoreTheChoice()
	{
		Game.Start();
		Game.Wait(1);
		// On a fresh install, the second game-count button and the first point button are lit.
		Assert.True(Lit(LocalMenu.lms.gameAmountButtons[1]) && Lit(LocalMenu.lms.pointButtons[0]));
		Game.Press("LocalMenu.FifteenGamesButton");
		Game.Press("LocalMenu.NinthPointsButton");
		Assert.Equal(15, PlayerPrefs.GetInt("GameAmount"));
		Assert.Equal(2500, PlayerPrefs.GetInt("PointAmount"));
		// Exactly one of the six game-count buttons is lit, index 2 for fifteen games; likewise
		// index 9 of the ten point buttons for 2500.
		Assert.Equal(new[] { 2 }, Enumerable.Range(0, 6).Where(i => Lit(LocalMenu.lms.gameAmountButtons[i])));
		Assert.Equal(new[] { 9 }, Enumerable.Range(0, 10).Where(i => Lit(LocalMenu.lms.pointButtons[i])));
		Assert.Equal(Color.white, LocalMenu.lms.pointButtons[9].transform.GetChild(1).GetComponent<Text>().color);
	}

	[Theory]
	[InlineData("pointsInfoButtonPressed", "how many points", "touch 500 500")]
	[InlineData("gamesInfoButtonPressed", "how many mini-games", "key Escape")]
	[InlineData("adIntoButtonPressed", "double experience", "touch 500 500")]
	public void InfoButtonsExplainAndCloseOnTheNextKeyOrTap(string button, string text, string close)
	{
		Game.Start();
		Game.Wait(1);
		Game.Press("InformationButtons." + button);
		// This tap comes right after the popup opens and does not close it, since the text is
		// still shown 1.6 s later.
		Game.Run("touch 500 500");
		Game.Wait(1.6f);
		Assert.True(Game.Shows(text));
		string sides = Bars();
		Game.Run(close);
		Game.Wait(1.5f);
		Assert.False(Game.Shows(text));
		Assert.Equal(sides, Bars());   // the side bars stay where the slide-in put them
	}

	[Fact]
	public void GameSelectionTogglesGamesAndOffersTheShopForLockedOnes()
	{
		Game.Start();
		Game.Wait(1);
		Game.Press("LocalMenu.GameSelectionButton");
		Assert.True(GameSelectionMenu.gsms.enabled);
		Game.Press("GameSelectionMenu.ArrowBullseyeButton");
		// Toggling ArrowBullseye off stores 0 and drops game 0 from the selected pool.
		Assert.Equal(0, PlayerPrefs.GetInt("ArrowBullseye"));
		Assert.DoesNotContain(MainMenu.mms.pooledGames[0], MainMenu.mms.pooledSelectedGames);
		// AllGames toggles: the first press empties the selection, the second restores all 13,
		// while game 1 stays locked at -1.
		Game.Press("GameSelectionMenu.AllGamesButton");
		Assert.Empty(MainMenu.mms.pooledSelectedGames);
		Game.Press("GameSelectionMenu.AllGamesButton");
		Assert.Equal(13, MainMenu.mms.pooledSelectedGames.Count);
		Assert.Equal(-1, GameSelectionMenu.gsms.games[1]);
		Game.Press("Currency.UseCoins", "100");   // a notice that hides itself in 5 s, replaced by the next
		// Pressing a locked game asks about the shop instead of toggling it, moves the earlier
		// notice up to y 80, and leaves the stored -1 unchanged.
		Game.Press("GameSelectionMenu.AstroidsButton");
		Assert.True(Game.Shows("Yes: Yes") && Game.Shows("No: No") && Game.Shows("Do you want to go to the shop?"));
		Assert.Equal(80f, Game.Get<Vector3>("Notifications.notificationText.rectTransform.anchoredPosition3D").y);
		Assert.Equal(-1, PlayerPrefs.GetInt("Astroids"));
		// Six seconds outlast the earlier notice's five, yet the shop question is still shown, so
		// it does not hide itself on a timer.
		Game.Wait(6);
		Assert.True(Game.Shows("Do you want to go to the shop?"));
		Game.Press("GameSelectionMenu.StayOnGameSelection");
		Game.Wait(1);
		Assert.False(Game.Shows("Yes: Yes") || Game.Shows("Do you want to go to the shop?"));
		Assert.Equal(0f, Game.Get<Vector3>("Notifications.notificationText.rectTransform.anchoredPosition3D").y);
		// A drag from y 500 to 1500 scrolls the selection panel up; five seconds later the first
		// game button is interactable.
		Game.Run("touch 540 500 540 1500");
		Assert.True(GameSelectionMenu.gsms.GetComponent<RectTransform>().anchoredPosition.y > 500);
		Game.Wait(5);
		Assert.True(GameSelectionMenu.gsms.buttons[0].interactable);
		Game.Press("GameSelectionMenu.BackButton");
		Assert.False(GameSelectionMenu.gsms.enabled);
		// Back returns to the local menu with coins still at 0, because the 100-coin spend was
		// refused.
		Assert.True(LocalMenu.lms.enabled && Game.Shows("Coins: 0"));
	}
}
