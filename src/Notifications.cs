/*
 * Shows a single notification panel with text, optional yes and no buttons, a timed auto-hide and
 * a pulsing text color. Hiding resets the button layout and, when fromChartboost is set, plays a
 * rewarded video or reports that none is available.
 */
using UnityEngine;
using System.Collections;
using ChartboostSDK;
using UnityEngine.UI;

public class Notifications : MonoBehaviour {

	public static Notifications ns;
	public GroupLayout notificationGroup;
	public Image notificationFade;
	public Image notificationBox;
	public Text notificationText;
	bool lerpingText;
	public bool fromChartboost;
	public Image noButton;
	public Image yesButton;

	void Awake() {

		ns = this;
	}

	void Start () {
		
	}

	/// <summary>
	/// errorMessage hides the notice after failTime seconds; offsetText shows the yes and no
	/// buttons and lifts the text 80 units above them.
	/// </summary>
	public void ShowNotification(string text, bool colorLerp = false, bool errorMessage = false, bool offsetText = false, float failTime = 5) {

		notificationText.text = text;
		notificationGroup.GroupOn();

		// A delayed hide left by an earlier notice would close this one.
		CancelInvoke("HideNotification");

		// lerpingText keeps a second color pulse from starting while one is already running.
		if (colorLerp && !lerpingText) {

			StartCoroutine(LerpColors());
		}

		if (errorMessage) {

			Invoke("HideNotification", failTime);			
		}

		if (offsetText) {

			noButton.enabled = true;
			noButton.GetComponent<Button>().interactable = true;
			noButton.transform.GetChild(0).GetComponent<Text>().enabled = true;

			yesButton.enabled = true;
			yesButton.GetComponent<Button>().interactable = true;
			yesButton.transform.GetChild(0).GetComponent<Text>().enabled = true;

			notificationText.rectTransform.anchoredPosition3D = new Vector3(0,80,0);
		}
	}

	public void HideNotification() {

		notificationGroup.GroupOff();

		// A non-zero text height marks that the buttons were shown, so only then are they hidden
		// and the text recentred.
		if (notificationText.rectTransform.anchoredPosition3D.y != 0) {

			notificationText.rectTransform.anchoredPosition3D = Vector3.zero;

			noButton.enabled = false;
			noButton.GetComponent<Button>().interactable = false;
			noButton.transform.GetChild(0).GetComponent<Text>().enabled = false;

			yesButton.enabled = false;
			yesButton.GetComponent<Button>().interactable = false;
			yesButton.transform.GetChild(0).GetComponent<Text>().enabled = false;
		}

		if (fromChartboost) {

			if (Chartboost.hasRewardedVideo(CBLocation.GameScreen)) {

				Chartboost.showRewardedVideo(CBLocation.GameScreen);
			}

			else {

				// This fallback notice hides itself after 2 seconds; fromChartboost is cleared
				// below, so that hide does not try the video again.
				ShowNotification("No video available at this time.", false, true, false, 2);
			}

			fromChartboost = false;
		}
	}

	IEnumerator LerpColors() {

		float lerpTimer = 0;
		bool lerpWhite = true;
		float colorLerp = 0;

		lerpingText = true;

		while (notificationText.enabled && lerpingText) {

			lerpTimer += Time.deltaTime;

			if (lerpWhite) {

				colorLerp = Mathf.Lerp(0,1,lerpTimer);

				if (lerpTimer >= 1) {

					lerpWhite = false;
					lerpTimer = 0;
				}
			}

			else {

				colorLerp = Mathf.Lerp(1,0,lerpTimer);

				// Mathf.Lerp clamps at 1, so this half reaches black after one second and holds it
				// for another second before brightening again.
				if (lerpTimer >= 2) {

					lerpWhite = true;
					lerpTimer = 0;
				}
			}

			notificationText.color	= new Color(colorLerp, colorLerp, colorLerp, notificationText.color.a);

			yield return null;
		}

		// Left black once the pulse stops, whether the text was disabled or the flag was cleared.
		notificationText.color = Color.black;
		lerpingText = false;
	}
}
