/*
 * Fetches two server settings with WWW requests started in Awake, retrying after errors. The ads
 * reply's leading characters choose how many games pass between popups, and the value goes to
 * ChartboostAds.cas.dvNum. Any force-upgrade reply not starting with "*" sets forceAnUpgrade and
 * moves the user from the activity or social interface to the local one.
 */
using UnityEngine;
using System.Collections;

public class DVHustle : MonoBehaviour
{
	public static DVHustle dVHS;

	private string tempString;
	/// <summary>
	/// Public, so it keeps its earlier value when a reply matches no case below.
	/// </summary>
	public int howManyGamesTillPopup;
	private int deathCounter;

	public bool forceAnUpgrade;
	/// <summary>
	/// Set to true only by a successful force-upgrade request; the ads request does not touch it.
	/// </summary>
	public bool serverConnectionSuccess;
	private int upgradeTries;
	private int adTries;

	void Awake ()
	{
		dVHS = this;
		upgradeTries = 0;
		adTries = 0;
		forceAnUpgrade = false;
		serverConnectionSuccess = false;
		CheckServerAds ();
		CheckServerForceUpgrade ();
	}

	void Start ()
	{
	}

	void CheckServerAds ()
	{
		// Cancels a pending retry, so a direct call does not run alongside a scheduled one.
		CancelInvoke ("CheckServerAds");
		string temp_url = "http://game-server.example/SysFunk/STRads.php";
		WWW www = new WWW (temp_url);
		StartCoroutine (WaitForRequestAds (www));
	}

	IEnumerator WaitForRequestAds (WWW www)
	{
		// Yield execution of this coroutine until the WWW request completes
		yield return www;
		if (www.error == null) {
			tempString = www.text.ToString ();
			// "*" gives 3, and "2" to "9" give that number. "1" followed by a digit gives 10 to
			// 19, so "14" gives 14. "$" gives 999, and any other leading character leaves the
			// value as it was.
			if (tempString [0].ToString () != "*") {
                if (tempString[0].ToString() == "1")
                {
                    if (tempString[1].ToString() == "0") {
                        howManyGamesTillPopup = 10;
                    } else if (tempString[1].ToString() == "1") {
                        howManyGamesTillPopup = 11;
                    } else if (tempString[1].ToString() == "2") {
                        howManyGamesTillPopup = 12;
                    } else if (tempString[1].ToString() == "3") {
                        howManyGamesTillPopup = 13;
                    } else if (tempString[1].ToString() == "4") {
                        howManyGamesTillPopup = 14;
                    } else if (tempString[1].ToString() == "5") {
                        howManyGamesTillPopup = 15;
                    } else if (tempString[1].ToString() == "6") {
                        howManyGamesTillPopup = 16;
                    } else if (tempString[1].ToString() == "7") {
                        howManyGamesTillPopup = 17;
                    } else if (tempString[1].ToString() == "8") {
                        howManyGamesTillPopup = 18;
                    } else if (tempString[1].ToString() == "9") {
                        howManyGamesTillPopup = 19;
                    }
                }
                else if (tempString[0].ToString() == "2") {
					howManyGamesTillPopup = 2;
				} else if (tempString[0].ToString() == "3") {
					howManyGamesTillPopup = 3;
				} else if (tempString[0].ToString() == "4") {
					howManyGamesTillPopup = 4;
				} else if (tempString[0].ToString() == "5") {
					howManyGamesTillPopup = 5;
				} else if (tempString[0].ToString() == "6") {
					howManyGamesTillPopup = 6;
				} else if (tempString[0].ToString() == "7") {
					howManyGamesTillPopup = 7;
				} else if (tempString[0].ToString() == "8") {
					howManyGamesTillPopup = 8;
				} else if (tempString[0].ToString() == "9") {
					howManyGamesTillPopup = 9;
				} else if (tempString[0].ToString() == "$") {
					howManyGamesTillPopup = 999;
				}
			} else {
				howManyGamesTillPopup = 3;
			}
			ChartboostAds.cas.dvNum = howManyGamesTillPopup;
			adTries = 0;
		} else {
			// A retry is scheduled 4 seconds later while failures number five or fewer, which
			// allows at most six attempts; a success resets the count.
			adTries++;
			if (adTries <= 5) {
				Invoke ("CheckServerAds", 4f);
			}
		}
	}

	public void CheckServerForceUpgrade ()
	{
		CancelInvoke ("CheckServerForceUpgrade");
		string temp_url = "http://game-server.example/SysFunk/STRforceupgrade.php";
		WWW www = new WWW (temp_url);
		StartCoroutine (WaitForRequestForceUpgrade (www));
	}

	IEnumerator WaitForRequestForceUpgrade (WWW www)
	{
		// Yield execution of this coroutine until the WWW request completes
		yield return www;
		if (www.error == null) {
			serverConnectionSuccess = true;
			tempString = www.text.ToString ();
			// Only a leading "*" means no upgrade; any other first character forces one.
			if (tempString [0].ToString () != "*") {
				forceAnUpgrade = true;
				if (InterfaceController.ics.currentInterface == InterfaceController.Interfaces.activity
					|| InterfaceController.ics.currentInterface == InterfaceController.Interfaces.social) {
					InterfaceController.ics.ChangeInterface (InterfaceController.Interfaces.local);
				}
			} 
			upgradeTries = 0;
		} else {
			serverConnectionSuccess = false;
			upgradeTries++;
			// Up to four retries 7 seconds apart, which allows at most five attempts; a success
			// resets the count.
			if (upgradeTries <= 4) {
				Invoke ("CheckServerForceUpgrade", 7f);
			}
		}
	}
}
