using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Shop screen. There is no billing here, so nothing can be bought: it shows which games are
/// locked and the sale badge, keeps the shop experience multiplier at 1, and unlocks a game for a
/// completed reward share.
/// </summary>
public class ShopMenu : MonoBehaviour
{
	public static ShopMenu sms;

	public GroupLayout shopGroup;
	/// <summary>
	/// One icon per game, index-aligned with MainMenu.mms.pooledGames.
	/// </summary>
	public List<Image> gameIcons;
	public Image saleImage;
	public Text displayTime;
	public Image displayBackground;

	void Awake ()
	{
		sms = this;
	}

	void Start ()
	{
		shopGroup.Initialize ();
	}

	public void ShopMenuOn ()
	{
		enabled = true;
		InterfaceController.ics.InterfaceOff ();
		shopGroup.GroupOn ();
		CheckGames ();
		CheckSale ();
		CheckExp ();
	}

	public void BackButton ()
	{
		AudioControler.aCS.ButtonHitFX ();
		shopGroup.GroupOff ();
		enabled = false;
		InterfaceController.ics.InterfaceOn ();
	}

	/// <summary>
	/// Locked games (-1) are dimmed with the game selection's off colour.
	/// </summary>
	public void CheckGames ()
	{
		for (int i = 0; i < gameIcons.Count; i++)
		{
			if (GameSelectionMenu.gsms.games [i] == -1)
			{
				gameIcons [i].color = GameSelectionMenu.gsms.offColor;
			}
			else
			{
				gameIcons [i].color = Color.white;
			}
		}
	}

	public void CheckSale ()
	{
		saleImage.enabled = ObscuredPrefs.HasKey ("5GameSale");
	}

	/// <summary>
	/// No double-experience purchase exists, so the multiplier stays 1 and no countdown shows.
	/// </summary>
	public void CheckExp ()
	{
		ObscuredPrefs.SetInt ("ExpMultiplierShop", 1);
		displayTime.enabled = false;
		displayBackground.enabled = false;
	}

	/// <summary>
	/// Unlocks one locked game at random and selects it, as if its button had been turned on.
	/// </summary>
	public void RewardShareComplete ()
	{
		List<int> locked = new List<int> ();
		for (int i = 0; i < GameSelectionMenu.gsms.games.Count; i++)
		{
			if (GameSelectionMenu.gsms.games [i] == -1)
			{
				locked.Add (i);
			}
		}

		if (locked.Count == 0)
		{
			Notifications.ns.ShowNotification ("All games are already unlocked!", false, true, false, 3);
			return;
		}

		int which = locked [Random.Range (0, locked.Count)];
		MonoBehaviour game = MainMenu.mms.pooledGames [which];
		ObscuredPrefs.SetInt (game.GetType ().ToString (), 1);
		MainMenu.mms.pooledSelectedGames.Add (game);
		GameSelectionMenu.gsms.games [which] = 1;

		// The lock icon is child 0 of the button; removed so the game menu no longer shows it.
		Button button = GameSelectionMenu.gsms.buttons [which];
		button.GetComponent<Image> ().color = Color.white;
		Destroy (button.transform.GetChild (0).gameObject);

		CheckGames ();
		GameCenter.gcs.GamesUnlocked ();
		Notifications.ns.ShowNotification ("You unlocked " + game.GetType ().ToString () + "!", false, true, false, 3);
	}
}
