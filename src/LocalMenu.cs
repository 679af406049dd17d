/*
 * Lets the player pick how many games and how many points a local match uses, and stores each
 * choice in ObscuredPrefs under "GameAmount" and "PointAmount". Each option button writes a fixed
 * value and then calls ClearButtons, which reads both keys back and works out which button in each
 * list to highlight. Awake fills in any missing keys. OnEnable schedules a refresh two frames
 * later, and that refresh runs only while the local interface is current.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LocalMenu : MonoBehaviour
{
	private void Awake()
	{
		// Makes this instance available to other scripts as the static lms, and any later instance
		// overwrites it.
		LocalMenu.lms = this;
		if (!ObscuredPrefs.HasKey("GameAmount"))
		{
			ObscuredPrefs.SetInt("GameAmount", 10);
		}
		// Stored game counts are multiples of five, so dividing by five and subtracting one gives
		// the button index: 5→0, 10→1, up to 30→5. On a first run the key holds 10, so index 1 is
		// selected.
		this.whichSelected = ObscuredPrefs.GetInt("GameAmount") / 5 - 1;
		if (!ObscuredPrefs.HasKey("PointAmount"))
		{
			ObscuredPrefs.SetInt("PointAmount", 0);
		}
		// Integer division runs before FloorToInt, so the stored points map to button indices
		// as 0→0, 300→1, 500→2, 750→3, 1000→4 and so on up to 2000→8. 2500 gives 10, which is
		// pulled back to 9 so it lands on the last of the ten point buttons.
		this.pointsSelected = Mathf.FloorToInt(ObscuredPrefs.GetInt("PointAmount") / 250);
		if (this.pointsSelected == 10)
		{
			this.pointsSelected--;
		}
	}

	private void Start()
	{
		GameSelectionMenu.gsms.CheckGames();
	}

	private void OnEnable()
	{
		// Group 16 is switched on here and off again in OnDisable, so these two calls must stay
		// paired.
		GroupController.gcs.GroupOn(16);
		ChartboostAds.cas.CheckExp();
		base.StartCoroutine(this.HoldTheButtons());
	}

	/// <summary>
	/// Waits two frames, then refreshes the highlights only if the local interface is still
	/// current. If the menu was left in the meantime, nothing is changed.
	/// </summary>
	private IEnumerator HoldTheButtons()
	{
		yield return null;
		yield return null;
		if (InterfaceController.ics.currentInterface == InterfaceController.Interfaces.local)
		{
			ChartboostAds.cas.CheckExp();
			this.ClearButtons();
		}
		yield break;
	}

	public void OnDisable()
	{
		GroupController.gcs.GroupOff(16);
	}

	public void GameSelectionButton()
	{
		AudioControler.aCS.ButtonHitFX();
		InterfaceController.ics.ChangeInterface(InterfaceController.Interfaces.localGameSelection);
	}

	/// <summary>
	/// Advances the first-play tutorial only while its component is enabled, then starts local play
	/// and moves to the lock-in interface.
	/// </summary>
	public void PlayButton()
	{
		AudioControler.aCS.ButtonHitFX();
		if (FirstPlayTutorial.fPTS.enabled)
		{
			FirstPlayTutorial.fPTS.GoToNextStep();
		}
		MainMenu.mms.LocalPlayOn();
		InterfaceController.ics.ChangeInterface(InterfaceController.Interfaces.localLockIn);
	}

	/// <summary>
	/// Every game and point button stores one fixed value and leaves the highlight to ClearButtons.
	/// Each button's position in its list must therefore match the index that ClearButtons derives
	/// from its value.
	/// </summary>
	public void FiveGamesButton()
	{
		AudioControler.aCS.ButtonHitFX();
		ObscuredPrefs.SetInt("GameAmount", 5);
		this.ClearButtons();
	}

	public void TenGamesButton()
	{
		AudioControler.aCS.ButtonHitFX();
		ObscuredPrefs.SetInt("GameAmount", 10);
		this.ClearButtons();
	}

	public void FifteenGamesButton()
	{
		AudioControler.aCS.ButtonHitFX();
		ObscuredPrefs.SetInt("GameAmount", 15);
		this.ClearButtons();
	}

	public void TwentyGamesButton()
	{
		AudioControler.aCS.ButtonHitFX();
		ObscuredPrefs.SetInt("GameAmount", 20);
		this.ClearButtons();
	}

	public void TwentyFiveGamesButton()
	{
		AudioControler.aCS.ButtonHitFX();
		ObscuredPrefs.SetInt("GameAmount", 25);
		this.ClearButtons();
	}

	public void ThirtyGamesButton()
	{
		AudioControler.aCS.ButtonHitFX();
		ObscuredPrefs.SetInt("GameAmount", 30);
		this.ClearButtons();
	}

	public void NonePointsButton()
	{
		AudioControler.aCS.ButtonHitFX();
		ObscuredPrefs.SetInt("PointAmount", 0);
		this.ClearButtons();
	}

	public void FirstPointsButton()
	{
		AudioControler.aCS.ButtonHitFX();
		ObscuredPrefs.SetInt("PointAmount", 300);
		this.ClearButtons();
	}

	public void SecondPointsButton()
	{
		AudioControler.aCS.ButtonHitFX();
		ObscuredPrefs.SetInt("PointAmount", 500);
		this.ClearButtons();
	}

	public void ThirdPointsButton()
	{
		AudioControler.aCS.ButtonHitFX();
		ObscuredPrefs.SetInt("PointAmount", 750);
		this.ClearButtons();
	}

	public void ForthPointsButton()
	{
		AudioControler.aCS.ButtonHitFX();
		ObscuredPrefs.SetInt("PointAmount", 1000);
		this.ClearButtons();
	}

	public void FifthPointsButton()
	{
		AudioControler.aCS.ButtonHitFX();
		ObscuredPrefs.SetInt("PointAmount", 1250);
		this.ClearButtons();
	}

	public void SixthPointsButton()
	{
		AudioControler.aCS.ButtonHitFX();
		ObscuredPrefs.SetInt("PointAmount", 1500);
		this.ClearButtons();
	}

	public void SeventhPointsButton()
	{
		AudioControler.aCS.ButtonHitFX();
		ObscuredPrefs.SetInt("PointAmount", 1750);
		this.ClearButtons();
	}

	public void EighthPointsButton()
	{
		AudioControler.aCS.ButtonHitFX();
		ObscuredPrefs.SetInt("PointAmount", 2000);
		this.ClearButtons();
	}

	public void NinthPointsButton()
	{
		AudioControler.aCS.ButtonHitFX();
		ObscuredPrefs.SetInt("PointAmount", 2500);
		this.ClearButtons();
	}

	/// <summary>
	/// Resets every button to the unselected look, then highlights the buttons that match the
	/// stored values. Each button needs an Image as child 0 and a Text as child 1. The index
	/// derived from each stored value must fall inside its list.
	/// </summary>
	private void ClearButtons()
	{
		for (int i = 0; i < this.gameAmountButtons.Count; i++)
		{
			this.gameAmountButtons[i].transform.GetChild(0).GetComponent<Image>().enabled = false;
			// Only the RGB of defaultOrange is applied, and the label keeps its current alpha.
			this.gameAmountButtons[i].transform.GetChild(1).GetComponent<Text>().color = new Color(this.defaultOrange.r, this.defaultOrange.g, this.defaultOrange.b, this.gameAmountButtons[i].transform.GetChild(1).GetComponent<Text>().color.a);
		}
		this.whichSelected = ObscuredPrefs.GetInt("GameAmount") / 5 - 1;
		this.gameAmountButtons[this.whichSelected].transform.GetChild(0).GetComponent<Image>().enabled = true;
		this.gameAmountButtons[this.whichSelected].transform.GetChild(1).GetComponent<Text>().color = Color.white;
		for (int j = 0; j < this.pointButtons.Count; j++)
		{
			this.pointButtons[j].transform.GetChild(0).GetComponent<Image>().enabled = false;
			this.pointButtons[j].transform.GetChild(1).GetComponent<Text>().color = new Color(this.defaultOrange.r, this.defaultOrange.g, this.defaultOrange.b, this.pointButtons[j].transform.GetChild(1).GetComponent<Text>().color.a);
		}
		// Uses the same mapping and clamp as Awake, recomputed so the highlight follows the value
		// just stored.
		this.pointsSelected = Mathf.FloorToInt(ObscuredPrefs.GetInt("PointAmount") / 250);
		if (this.pointsSelected == 10)
		{
			this.pointsSelected--;
		}
		this.pointButtons[this.pointsSelected].transform.GetChild(0).GetComponent<Image>().enabled = true;
		this.pointButtons[this.pointsSelected].transform.GetChild(1).GetComponent<Text>().color = Color.white;
	}

	public static LocalMenu lms;

	private int whichSelected;

	/// <summary>
	/// Index i must be the button for 5*(i+1) games.
	/// </summary>
	public List<Button> gameAmountButtons;

	private int pointsSelected;

	/// <summary>
	/// Ordered to match the points-to-index mapping, with index 9 standing for 2500.
	/// </summary>
	public List<Button> pointButtons;

	/// <summary>
	/// Label color for unselected buttons, and its alpha is not used.
	/// </summary>
	public Color defaultOrange;
}
