/*
 * Tracks which main-menu tab is active and switches tabs by tearing down the current tab's pieces
 * before setting up the new one. Awake publishes the instance through the static field, and Start
 * shows the stored tab with its shared panels. The Local, Activity and Social button handlers go
 * through a half-second input lock. The two online tabs first check for a forced upgrade and a
 * Facebook-linked Parse user, and start a login otherwise. InterfaceOff and InterfaceOn hide or
 * restore the current tab and the shared panels without changing which tab is current.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class InterfaceController : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake, so other components can reach the instance through it from Start onward.
	/// </summary>
	public static InterfaceController ics;
	/// <summary>
	/// The challenge branches are empty everywhere, so switching to challenge only tears down the
	/// previous tab and records the new value.
	/// </summary>
	public enum Interfaces {local, challenge, social, activity, localLockIn, localGameSelection};

	/// <summary>
	/// The starting tab comes from the serialized value, which Start shows; ChangeInterface reads
	/// this value to decide what to tear down.
	/// </summary>
	public Interfaces currentInterface;

	/// <summary>
	/// Leaving localGameSelection re-enables indices 10, 11 and 12 directly, so that path needs at
	/// least 13 entries.
	/// </summary>
	public List<Image> interfaceElements;
	public List<Text> interfaceElementsText;
	public Image localTabImage;

	/// <summary>
	/// Held true for half a second by LockButtons; while it is set, tab presses are ignored, so a
	/// double tap counts once.
	/// </summary>
	bool lockButtons = false;
	/// <summary>
	/// Full white marks the local tab image while a local-family tab is active; offColor is black
	/// at one-third opacity.
	/// </summary>
	Color onColor = new Color(1f, 1f, 1f, 1);
	Color offColor = new Color(0, 0, 0, 0.33f);

	// Use this for initialization
	void Awake () {
		ics = this;
	}

	void Start () {
		InterfaceOn();
	}

	public void LocalPressed () {
		if(!lockButtons) {
			// The lock starts before any work, so a second press within half a second is dropped
			// even if the tab change fails.
			StartCoroutine(LockButtons());
			AudioControler.aCS.ButtonHitFX();
			ChangeInterface(Interfaces.local);
		}
	}

	public void ActivityPressed () {
		// Until the social tutorial key exists, Activity opens the Social tab so the tutorial
		// runs first.
		if(!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("FirstSocialTutorial")) {
			// This path skips the lock check here because SocialTabPressed checks and starts the
			// lock itself.
			SocialTabPressed();
		}
		else if(!lockButtons) {
			StartCoroutine(LockButtons());

			AudioControler.aCS.ButtonHitFX();

			// A forced upgrade blocks every online path and falls through to the update notice.
			if(!DVHustle.dVHS.forceAnUpgrade) {
			if(!DVHustle.dVHS.serverConnectionSuccess) {
				// forceAnUpgrade was already read above, so this check cannot block the current
				// press.
				DVHustle.dVHS.CheckServerForceUpgrade();
			}
			// Set before any branch below, so it is recorded whether the tab opens or a login
			// starts.
			ParseCode.pcs.targetInterface = Interfaces.activity;
			if(Facebook.Unity.FB.IsLoggedIn) {
				// The tab opens only with both a Facebook session and a Parse user linked to it;
				// otherwise OnLoggedIn runs and the tab stays unchanged.
				if(Parse.ParseUser.CurrentUser != null && Parse.ParseFacebookUtils.IsLinked(Parse.ParseUser.CurrentUser)) {
					SocialTab.sts.PopulatePersistant();
					ChangeInterface(Interfaces.activity);
					MainMenu.mms.whiteBackground.enabled = true;
				}
				else {
					Notifications.ns.ShowNotification("Logging in.", true, false, false, 5);
					ParseCode.pcs.OnLoggedIn();
				}
			}
			else {
				Notifications.ns.ShowNotification("Logging in.", true, false, false, 5);
				// Without a Facebook session, only the notice and the Facebook login start here;
				// no tab change happens in this press.
				ParseCode.pcs.FBLogin();
			}
			}
			else {
				Notifications.ns.ShowNotification("An update is required to play online.", false, true, false, 5);
			}
		}
	}

	/// <summary>
	/// Follows the same checks as ActivityPressed, but can additionally start the social tutorial
	/// once the tab has opened.
	/// </summary>
	public void SocialTabPressed () {
		if(!lockButtons) {
			StartCoroutine(LockButtons());

			AudioControler.aCS.ButtonHitFX();

			if(!DVHustle.dVHS.forceAnUpgrade) {

			ParseCode.pcs.targetInterface = Interfaces.social;

			if(!DVHustle.dVHS.serverConnectionSuccess) {
				DVHustle.dVHS.CheckServerForceUpgrade();
			}

			if(Facebook.Unity.FB.IsLoggedIn) {
				if(Parse.ParseUser.CurrentUser != null && Parse.ParseFacebookUtils.IsLinked(Parse.ParseUser.CurrentUser)) {
					SocialTab.sts.PopulatePersistant();
					ChangeInterface(Interfaces.social);
					MainMenu.mms.whiteBackground.enabled = true;
						// The tutorial starts only after the tab actually opens, and only until
						// the FirstSocialTutorial key exists.
						if(!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("FirstSocialTutorial")) {
							FirstPlayTutorial.fPTS.StartSocialTutorial();
						}
				}
				else {
					Notifications.ns.ShowNotification("Logging in.", true, false, false, 5);
					ParseCode.pcs.OnLoggedIn();
				}
			}
			else {
				Notifications.ns.ShowNotification("Logging in.", true, false, false, 5);
				ParseCode.pcs.FBLogin();
			}
			}
			else {
				Notifications.ns.ShowNotification("An update is required to play online.", false, true, false, 5);
			}
		}
	}

	/// <summary>
	/// WaitForSeconds runs on scaled time, so with Time.timeScale at zero the lock stays on until
	/// time resumes.
	/// </summary>
	IEnumerator LockButtons () {
		lockButtons = true;
		yield return new WaitForSeconds(.5f);
		lockButtons = false;
	}

	/// <summary>
	/// Selecting the current tab does nothing. Example: going from local to social disables
	/// LocalMenu, dims the local tab image, calls SocialTabOn, and then records social.
	/// </summary>
	public void ChangeInterface (Interfaces futureInterface) {
		if(currentInterface != futureInterface) {
			//Turn back interface elements
			if(currentInterface == Interfaces.local) {
				if(LocalMenu.lms.enabled) {
					LocalMenu.lms.enabled = false;
				}
				localTabImage.color = offColor;
			}
			else if(currentInterface == Interfaces.challenge) {

			}
			else if(currentInterface == Interfaces.social) {
				SocialTab.sts.SocialTabOff();
			}
			else if(currentInterface == Interfaces.activity) {
				Activity.activityScript.ActivityTabOff();
			}
			else if(currentInterface == Interfaces.localLockIn) {
				MainMenu.mms.HideMenu();
				localTabImage.color = offColor;
			}
			else if(currentInterface == Interfaces.localGameSelection) {
				// Leaving game selection re-enables every text and images 10 through 12 before the
				// new tab is set up.
				for(int i = 0; i < interfaceElementsText.Count; i++) {
					interfaceElementsText[i].enabled = true;
				}

				interfaceElements[10].enabled = true;
				interfaceElements[11].enabled = true;
				interfaceElements[12].enabled = true;

				GameSelectionMenu.gsms.enabled = false;
				localTabImage.color = offColor;
			}



			//Change to new interface elements
			if(futureInterface == Interfaces.local) {
				LocalMenu.lms.enabled = true;
				localTabImage.color = onColor;
			}
			else if(futureInterface == Interfaces.challenge) {

			}
			else if(futureInterface == Interfaces.social) {
				SocialTab.sts.SocialTabOn();
			}
			else if(futureInterface == Interfaces.activity) {
				Activity.activityScript.ActivityTabOn();
			}
			else if(futureInterface == Interfaces.localLockIn) {
				MainMenu.mms.LocalPlayOn();
				localTabImage.color = onColor;
			}
			else if(futureInterface == Interfaces.localGameSelection) {
				// The local tab image stays lit because game selection counts as part of the local
				// tab.
				GameSelectionMenu.gsms.enabled = true;
				localTabImage.color = onColor;
			}

			// Recorded last so the teardown branches above read the outgoing tab.
			currentInterface = futureInterface;
		}
	}

	/// <summary>
	/// Uses the same teardown as ChangeInterface, minus the text and image restore for game
	/// selection, then hides the shared panels. currentInterface is kept, so InterfaceOn brings
	/// back the same tab.
	/// </summary>
	public void InterfaceOff () {
		if(currentInterface == Interfaces.local) {
			if(LocalMenu.lms.enabled) {
				LocalMenu.lms.enabled = false;
			}
			localTabImage.color = offColor;
		}
		else if(currentInterface == Interfaces.challenge) {

		}
		else if(currentInterface == Interfaces.social) {
			SocialTab.sts.SocialTabOff();
		}
		else if(currentInterface == Interfaces.activity) {
			Activity.activityScript.ActivityTabOff();
		}
		else if(currentInterface == Interfaces.localLockIn) {
			MainMenu.mms.HideMenu();
			localTabImage.color = offColor;
		}
		else if(currentInterface == Interfaces.localGameSelection) {
			GameSelectionMenu.gsms.enabled = false;
			localTabImage.color = offColor;
		}
		PanelsOff();
	}

	/// <summary>
	/// Mirrors InterfaceOff by setting up the current tab and then showing the shared panels.
	/// </summary>
	public void InterfaceOn () {
		if(currentInterface == Interfaces.local) {
			if(!LocalMenu.lms.enabled) {
				LocalMenu.lms.enabled = true;
			}
			localTabImage.color = onColor;
		}
		else if(currentInterface == Interfaces.challenge) {

		}
		else if(currentInterface == Interfaces.social) {
			SocialTab.sts.SocialTabOn();
		}
		else if(currentInterface == Interfaces.activity) {
			Activity.activityScript.ActivityTabOn();
		}
		else if(currentInterface == Interfaces.localLockIn) {
			MainMenu.mms.LocalPlayOn();
			localTabImage.color = onColor;
		}
		else if(currentInterface == Interfaces.localGameSelection) {
			GameSelectionMenu.gsms.enabled = true;
			localTabImage.color = onColor;
		}
		PanelsOn();
	}

	/// <summary>
	/// Also hides the activity badge and the shop sale display, which sit outside the two lists.
	/// </summary>
	public void PanelsOff () {
		for(int i = 0; i < interfaceElements.Count; i++) {
			interfaceElements[i].enabled = false;
		}

		for(int i = 0; i < interfaceElementsText.Count; i++) {
			interfaceElementsText[i].enabled = false;
		}

		Activity.activityScript.activityNotificationsText.enabled = false;
		Activity.activityScript.activityNotificationsBackground.enabled = false;

		ShopMenu.sms.displayTime.enabled = false;
		ShopMenu.sms.displayBackground.enabled = false;
		ShopMenu.sms.saleImage.enabled = false;
	}

	public void PanelsOn () {
		for(int i = 0; i < interfaceElements.Count; i++) {
			interfaceElements[i].enabled = true;
		}

		for(int i = 0; i < interfaceElementsText.Count; i++) {
			interfaceElementsText[i].enabled = true;
		}

		// Game selection hides its own currency displays, so they are switched back off after the
		// blanket enable above.
		if(GameSelectionMenu.gsms.enabled) {
			for(int i = 0; i < GameSelectionMenu.gsms.currencyImages.Count; i++) {
				GameSelectionMenu.gsms.currencyImages[i].enabled = false;
			}

			for(int i = 0; i < GameSelectionMenu.gsms.currencyText.Count; i++) {
				GameSelectionMenu.gsms.currencyText[i].enabled = false;
			}
		}

		// The sale display is hidden unconditionally in PanelsOff; CheckSale decides whether it
		// comes back.
		ShopMenu.sms.CheckSale();

		Activity.activityScript.activityNotificationsText.enabled = true;
		// The badge text is always re-enabled, but its background appears only when there is text
		// to show.
		if(Activity.activityScript.activityNotificationsText.text != string.Empty) {
			Activity.activityScript.activityNotificationsBackground.enabled = true;
		}
	}
}
