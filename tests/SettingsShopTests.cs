/*
 * Walks the settings, credits and shop menus through their buttons and the Escape key, checking
 * which menus are enabled, the stored sound switches, and the shop's dimmed locked games and sale
 * badge.
 */
using UnityEngine;
using Xunit;

public class SettingsShopTests
{
	[Fact]
	public void SettingsSwitchesAndCreditsCloseByButtonAndBackKey()
	{
		Game.Start();
		Game.Wait(2);
		Game.Press("MainMenu.SettingsButton");
		// Opening settings enables its switches and disables the local menu.
		Assert.True(SettingsMenu.sms.enabled && SettingsMenu.sms.musicSwitch.enabled);
		Assert.False(LocalMenu.lms.enabled);
		Game.Press("SettingsMenu.MusicButton");
		Assert.Equal(0, PlayerPrefs.GetInt("MusicOn"));
		Assert.False(AudioControler.aCS.musicAudio.enabled);
		Assert.Same(SettingsMenu.sms.switchOffSprite, SettingsMenu.sms.musicSwitch.sprite);
		Game.Press("SettingsMenu.EffectsButton");
		Assert.Equal(0, PlayerPrefs.GetInt("SoundEffectsOn"));
		Assert.Same(SettingsMenu.sms.switchOffSprite, SettingsMenu.sms.effectsSwitch.sprite);
		Game.Press("SettingsMenu.CreditsButton");
		Assert.True(CreditsMenu.cms.enabled && !SettingsMenu.sms.enabled);
		Game.Press("CreditsMenu.BackButton");
		Assert.True(SettingsMenu.sms.enabled && !CreditsMenu.cms.enabled);
		Game.Press("SettingsMenu.CreditsButton");
		// Escape closes one level at a time: credits back to settings, then, after half a second,
		// settings back to the local menu.
		Game.Run("key Escape");
		Assert.True(SettingsMenu.sms.enabled && !CreditsMenu.cms.enabled);
		Game.Wait(0.5f);
		Game.Run("key Escape");
		Assert.False(SettingsMenu.sms.enabled);
		Assert.True(LocalMenu.lms.enabled);
		Game.Press("MainMenu.SettingsButton");
		Game.Press("SettingsMenu.BackButton");
		Game.Wait(1);
		// Back also disables the music switch, and the coin display still reads 0.
		Assert.False(SettingsMenu.sms.enabled || SettingsMenu.sms.musicSwitch.enabled);
		Assert.True(Game.Shows("Coins: 0"));
	}

	[Fact]
	public void ShopOpensFromALockedGameAndShowsTheLocks()
	{
		Game.Start();
		Game.Wait(1);
		Game.Press("LocalMenu.GameSelectionButton");
		Game.Press("GameSelectionMenu.AstroidsButton");
		Game.Press("GameSelectionMenu.GoToShop");
		Assert.True(ShopMenu.sms.enabled && !GameSelectionMenu.gsms.enabled);
		// Icon 1 is dimmed to 0.5, matching games[1] being locked on a fresh install, while icon 0
		// is at full colour.
		Assert.Equal(0.5f, ShopMenu.sms.gameIcons[1].color.r);
		Assert.Equal(1f, ShopMenu.sms.gameIcons[0].color.r);
		// Opened from game selection, the shop hides the sale badge; from the level-up screen it
		// shows it.
		Assert.False(ShopMenu.sms.saleImage.enabled);
		Game.Press("ShopMenu.BackButton");
		Assert.False(ShopMenu.sms.enabled);
		Assert.True(GameSelectionMenu.gsms.enabled);
	}

	[Fact]
	public void ShopOpensFromTheLevelUpScreenWithTheSaleBadge()
	{
		LevelUpTests.StartAt(3, 290);
		MatchTests.QuitAfterOneGame();
		// The first shop press shows a sale popup instead of the shop; after Continue, the second
		// press opens the shop with the badge.
		Game.Press("LevelUp.ShopButtonHit");
		Assert.True(Game.Shows("5 games for only 1 dollar!"));
		Game.Press("CustomPopUp.ContinueButton");
		Game.Press("LevelUp.ShopButtonHit");
		Assert.True(ShopMenu.sms.enabled && ShopMenu.sms.saleImage.enabled);
		Game.Wait(1);
		Assert.False(LevelUp.lus.enabled || Game.Shows("5 games for only 1 dollar!"));
		Game.Press("ShopMenu.BackButton");
		// 550 coins shows that the level-up reward and the match bonus are kept through the shop
		// visit.
		Assert.True(Game.Shows("Coins: 550"));
	}
}
