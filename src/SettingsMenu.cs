/*
 * Toggles music and sound effects by flipping the MusicOn and SoundEffectsOn prefs between 1 and
 * 0, telling AudioControler, and then redrawing both switches through Initialize. Enabling the
 * component redraws the switches. Escape or Back hides group 12 and brings the interface back,
 * while Credits swaps group 12 for group 13 and passes control to CreditsMenu.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Settings screen (group 12). Enabled means the screen is up; the switches mirror the MusicOn and
/// SoundEffectsOn prefs, which AudioControler and PauseMenu also read.
/// </summary>
public class SettingsMenu : MonoBehaviour
{
	public static SettingsMenu sms;

	public Image musicSwitch;
	public Image effectsSwitch;
	public Sprite switchOnSprite;
	public Sprite switchOffSprite;

	void Awake ()
	{
		sms = this;
	}

	void OnEnable ()
	{
		Initialize ();
	}

	/// <summary>
	/// Update only runs while the component is enabled, so Escape closes the screen only when it is
	/// up.
	/// </summary>
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			CloseSettings ();
		}
	}

	public void Initialize ()
	{
		// Any value other than 1 shows the off sprite, including a missing key, which GetInt reads
		// as 0.
		if (PlayerPrefs.GetInt ("MusicOn") == 1)
		{
			musicSwitch.sprite = switchOnSprite;
		}
		else
		{
			musicSwitch.sprite = switchOffSprite;
		}
		if (PlayerPrefs.GetInt ("SoundEffectsOn") == 1)
		{
			effectsSwitch.sprite = switchOnSprite;
		}
		else
		{
			effectsSwitch.sprite = switchOffSprite;
		}
	}

	public void MusicButton ()
	{
		AudioControler.aCS.ButtonHitFX ();
		// A missing key reads as 0, so the first press on a fresh install turns music on.
		if (PlayerPrefs.GetInt ("MusicOn") == 1)
		{
			PlayerPrefs.SetInt ("MusicOn", 0);
			AudioControler.aCS.MusicOff ();
		}
		else
		{
			PlayerPrefs.SetInt ("MusicOn", 1);
			AudioControler.aCS.MusicOn ();
		}
		Initialize ();
	}

	public void EffectsButton ()
	{
		AudioControler.aCS.ButtonHitFX ();
		if (PlayerPrefs.GetInt ("SoundEffectsOn") == 1)
		{
			PlayerPrefs.SetInt ("SoundEffectsOn", 0);
			AudioControler.aCS.FXOff ();
		}
		else
		{
			PlayerPrefs.SetInt ("SoundEffectsOn", 1);
			AudioControler.aCS.FXOn ();
		}
		Initialize ();
	}

	public void CreditsButton ()
	{
		AudioControler.aCS.ButtonHitFX ();
		GroupController.gcs.GroupOff (12);
		GroupController.gcs.GroupOn (13);
		CreditsMenu.cms.enabled = true;
		enabled = false;
	}

	public void BackButton ()
	{
		AudioControler.aCS.ButtonHitFX ();
		CloseSettings ();
	}

	void CloseSettings ()
	{
		GroupController.gcs.GroupOff (12);
		InterfaceController.ics.InterfaceOn ();
		enabled = false;
	}
}
