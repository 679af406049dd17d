using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// First-play guide. Enabled only until the guide is done (the FirstPlayTutorial key); other
/// scripts check enabled to take the guided path. Steps: 0 tap Play, 1 tap Start, 2 the tutorial
/// game's rules, 3 the match, 4 the results, 5 tap Shop on the level-up screen.
/// </summary>
public class FirstPlayTutorial : MonoBehaviour
{
	public static FirstPlayTutorial fPTS;

	public Image hintImage;
	public Text hintText;

	/// <summary>
	/// True while the tutorial game's rules are up; PauseMenu ignores the pause button then.
	/// </summary>
	public bool pauseLock;
	public int step;

	string[] hints = {
		"Tap Play to start your first game!",
		"Tap Start to begin!",
		"Read the rules, then tap to play!",
		"",
		"",
		"Tap Shop to see the games you can unlock!"
	};

	void Awake ()
	{
		fPTS = this;
	}

	void Start ()
	{
		if (ObscuredPrefs.HasKey ("FirstPlayTutorial"))
		{
			enabled = false;
		}
		else
		{
			SetStep (0);
		}
	}

	void OnDisable ()
	{
		ShowHint ("");
	}

	void SetStep (int newStep)
	{
		step = newStep;
		pauseLock = step == 2;
		ShowHint (hints [step]);
	}

	void ShowHint (string text)
	{
		hintText.text = text;
		hintText.enabled = text != "";
		hintImage.enabled = text != "";
	}

	/// <summary>
	/// Called by Play (from the local menu), Start (from player select), the end of the tutorial
	/// game and the level-up Shop button. The open interface tells Play and Start apart, so going
	/// back and pressing Play again does not skip a step.
	/// </summary>
	public void GoToNextStep ()
	{
		if (step == 5)
		{
			ObscuredPrefs.SetInt ("FirstPlayTutorial", 1);
			AnalyticsIntegration.uas.FirstPlayTutorialComplete ();
			AnalyticsIntegration.uas.LevelUpTutorialComplete ();
			enabled = false;
		}
		else if (step == 3)
		{
			SetStep (4);
		}
		else if (step < 2)
		{
			if (InterfaceController.ics.currentInterface == InterfaceController.Interfaces.localLockIn)
			{
				SetStep (2);
			}
			else
			{
				SetStep (1);
			}
		}
	}

	public void GoToNextStepFromEndTutorial ()
	{
		if (step == 2)
		{
			SetStep (3);
		}
	}

	public void StartShopTutorial ()
	{
		if (step == 3 || step == 4)
		{
			SetStep (5);
		}
	}

	public void FirstPauseGame ()
	{
		StartCoroutine (PauseHint ());
	}

	IEnumerator PauseHint ()
	{
		ShowHint ("Paused. Tap pause again to play on, or Main Menu to start over.");
		while (Time.timeScale == 0f)
		{
			yield return null;
		}
		ShowHint (hints [step]);
	}

	/// <summary>
	/// Quitting the tutorial game from the pause menu: back to the local menu and the first step.
	/// PauseMenu then ends the game and returns to the menu.
	/// </summary>
	public void TutorialMenuButtonHit ()
	{
		InterfaceController.ics.ChangeInterface (InterfaceController.Interfaces.local);
		SetStep (0);
	}

	/// <summary>
	/// First visit of the Social tab: one notice, then the key that opens the Activity tab.
	/// </summary>
	public void StartSocialTutorial ()
	{
		ObscuredPrefs.SetInt ("FirstSocialTutorial", 1);
		AnalyticsIntegration.uas.SocialTutorialComplete ();
		Notifications.ns.ShowNotification ("Tap Play next to a friend to challenge them!", false, true, false, 5);
	}
}
