/*
 * Shows one of two offers in a pop-up, driven by enabling and disabling this component. Enabling
 * saves a prefs flag for the offer, turns the group on and stretches a background to the canvas
 * size. It then fills the text and icons according to Share.ss.rewardShare. Disabling it, as
 * ContinueButton does, hides the group and the background.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class CustomPopUp : MonoBehaviour
{
	public static CustomPopUp cpus;

	public GroupLayout customPopUpGroup;
	public Canvas mainCanvas;
	public Vector2 canvasSize;
	public Image fullBackground;

	public Text dealText;
	public Image shareImage;
	public Image dealImage;
	public List<Image> gameIcons;

	public Sprite chestSprite;
	public Sprite astroidsSprite;
	
	void Awake ()
	{
		cpus = this;
	}

	void Start ()
	{
		// Initializes the group before CustomPopUpOn or CustomPopUpOff can act on it.
		customPopUpGroup.Initialize ();
	}

	public void CustomPopUpOn ()
	{
		customPopUpGroup.GroupOn ();
	}

	public void CustomPopUpOff ()
	{
		customPopUpGroup.GroupOff ();
	}

	void OnEnable ()
	{
		// Records which offer was shown, under "5GameSale" or "RewardShare".
		if (!Share.ss.rewardShare) {
			ObscuredPrefs.SetBool ("5GameSale", true);
		} else {
			ObscuredPrefs.SetBool ("RewardShare", true);
		}
			

		customPopUpGroup.GroupOn ();
		canvasSize = mainCanvas.GetComponent<RectTransform> ().sizeDelta;
		fullBackground.rectTransform.sizeDelta = new Vector2 (canvasSize.x, canvasSize.y);
		fullBackground.enabled = true;
		if (Share.ss.rewardShare) {
			dealText.text = "Share and unlock 1 game";
			dealImage.enabled = false;
			shareImage.enabled = true;
			// All icons are hidden, and only index 2 is shown, as a 300x300 chest; the list needs
			// at least three entries.
			for (int i = 0; i < gameIcons.Count; i++) {
				gameIcons [i].enabled = false;
			}
			gameIcons [2].enabled = true;
			gameIcons [2].sprite = chestSprite;
			gameIcons [2].rectTransform.sizeDelta = new Vector2 (300f, 300f);
		} else {
			dealText.text = "5 games for only 1 dollar!";
			dealImage.enabled = true;
			shareImage.enabled = false;

			// Every icon is re-enabled, and index 2 gets its own sprite and size back, because the
			// share branch changes them.
			for (int i = 0; i < gameIcons.Count; i++) {
				gameIcons [i].enabled = true;
			}
			gameIcons [2].sprite = astroidsSprite;
			gameIcons [2].rectTransform.sizeDelta = new Vector2 (173.6f, 173.6f);
		}
	}

	void OnDisable ()
	{
		customPopUpGroup.GroupOff ();
		fullBackground.enabled = false;
	}

	public void ContinueButton ()
	{
		enabled = false;
	}
}
