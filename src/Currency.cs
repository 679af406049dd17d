/*
 * Keeps the player's coin balance and a regenerating heart count in ObscuredPrefs, and mirrors
 * both to two UI texts. While hearts are below capacity, one heart refills per hour measured from
 * the saved UnbiasedTime tick stamp "CompareTime". Update counts down a per-frame timer, while the
 * ConstantCheckHearts coroutine calls CheckHearts every 10 seconds to credit whole elapsed hours
 * and resync that timer. When the unlimited flag is set, the heart text shows an infinity sign
 * instead of the count.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

public class Currency : MonoBehaviour
{
	public static Currency cs;
	private int coins;

	private int hearts = 5;
	private int heartContainers = 5;
	/// <summary>
	/// Seconds left until the next heart, reset to one hour (3600) after each refill.
	/// </summary>
	private float heartTimer = (60f * 60f);

	/// <summary>
	/// Tick stamp of the last credited refill hour; the elapsed time for refills is measured from
	/// here.
	/// </summary>
	private long previousTicks;
	public string displayTime;

	private bool unlimitedHearts;

	void Awake ()
	{
		cs = this;
		if (!ObscuredPrefs.HasKey ("Coins")) {
			coins = 0;
			ObscuredPrefs.SetInt ("Coins", coins);
		} else {
			coins = ObscuredPrefs.GetInt ("Coins");
		}
		coinText.text = coins.ToString ();

		if (!ObscuredPrefs.HasKey ("Hearts")) {
			hearts = 5;
			ObscuredPrefs.SetInt ("Hearts", hearts);
		} else {
			hearts = ObscuredPrefs.GetInt ("Hearts");
		}
		if (!ObscuredPrefs.HasKey ("HeartContainers")) {
			heartContainers = 5;
			ObscuredPrefs.SetInt ("HeartContainers", heartContainers);
		} else {
			heartContainers = ObscuredPrefs.GetInt ("HeartContainers");
		}
		// The flag saved by UnlimitedHearts is restored here, so unlimited mode survives a
		// restart.
		if (ObscuredPrefs.HasKey ("UnlimitedHearts") && ObscuredPrefs.GetInt ("UnlimitedHearts") == 1) {
			unlimitedHearts = true;
		}
		if (unlimitedHearts) {
			heartText.text = "∞";
			heartText.fontSize = 70;
		} else {
			heartText.text = hearts.ToString () + " / " + heartContainers.ToString ();
		}
		if (!ObscuredPrefs.HasKey ("CompareTime")) {
			previousTicks = UnbiasedTime.Instance.Now ().Ticks;
			ObscuredPrefs.SetLong ("CompareTime", previousTicks);
		} else {
			previousTicks = ObscuredPrefs.GetLong ("CompareTime");
		}
		StartCoroutine (ConstantCheckHearts ());
	}

	public Text coinText;
	public Text heartText;

	/// <summary>
	/// Guards ConstantCheckHearts, which is started from Awake, Start, OnEnable, focus and
	/// UseHeart, so that only one polling loop runs at a time.
	/// </summary>
	bool constantCheck = false;

	void Start ()
	{
		
		StartCoroutine (ConstantCheckHearts ());
	}

	void OnEnable ()
	{
		
		StartCoroutine (ConstantCheckHearts ());
	}

	/// <summary>
	/// Last whole second shown, so the display string is rebuilt only once per second.
	/// </summary>
	int newSecond;

	// Update is called once per frame
	void Update ()
	{
		if (hearts < heartContainers) {
			heartTimer -= Time.deltaTime;
			if ((int)heartTimer != newSecond) {
				newSecond = (int)heartTimer;
				// For example, heartTimer 125.4 gives minutes 2 and seconds 5.4, shown as "02:05".
				int minutes = (int)(heartTimer / 60f);
				float seconds = heartTimer % 60f;
				// A whole-second value of 59 is shown as the next minute with 00: for example,
				// 179.5 becomes "03:00" instead of "02:59".
				if ((int)seconds == 59) {
					seconds = 0;
					minutes += 1;
				}
				displayTime = (minutes.ToString ("00") + ":" + seconds.ToString ("00"));
			}
			if (heartTimer <= 0f) {
				heartTimer = 60f * 60f;
				hearts += 1;
				if (unlimitedHearts) {
					heartText.text = "∞";
					heartText.fontSize = 70;
				} else {
					heartText.text = hearts.ToString () + " / " + heartContainers.ToString ();
				}
				ObscuredPrefs.SetInt ("Hearts", hearts);
				// The saved clock moves forward by exactly the refilled hour.
				previousTicks += TimeSpan.TicksPerHour;
				ObscuredPrefs.SetLong ("CompareTime", previousTicks);
				ObscuredPrefs.SetInt ("Hearts", hearts);
			}
		}
	}

	public string GetTimer ()
	{
		return displayTime;
	}

	public void AddCoins (int coinsToAdd)
	{
		coins += coinsToAdd;
		ObscuredPrefs.SetInt ("Coins", coins);
		coinText.text = coins.ToString ();
	}

	/// <summary>
	/// Returns false and shows a notification when the balance is short; in that case the balance
	/// is left unchanged.
	/// </summary>
	public bool UseCoins (int coinsToSub)
	{
		if (coins >= coinsToSub) {
			coins -= coinsToSub;
			ObscuredPrefs.SetInt ("Coins", coins);
			coinText.text = coins.ToString ();
			return true;
		} else {
			Notifications.ns.ShowNotification ("You don't have enough coins!", true, true, false, 5f);
			return false;
		}
	}

	public void UseHeart ()
	{
		if (!unlimitedHearts) {
			// Spending from a full stock starts the refill clock now. The polling loop is
			// restarted too, because it exits once hearts reach capacity.
			if (hearts >= heartContainers) {
				previousTicks = UnbiasedTime.Instance.Now ().Ticks;
				ObscuredPrefs.SetLong ("CompareTime", previousTicks);
				heartTimer = 60f * 60f;
				StartCoroutine (ConstantCheckHearts ());
			}
			hearts -= 1;
			ObscuredPrefs.SetInt ("Hearts", hearts);
			if (unlimitedHearts) {
				heartText.text = "∞";
				heartText.fontSize = 70;
			} else {
				heartText.text = hearts.ToString () + " / " + heartContainers.ToString ();
			}
		} else {
			heartText.text = "∞";
			heartText.fontSize = 70;
		}
	}

	public bool EnoughHearts ()
	{
		if (hearts > 0 || unlimitedHearts) {
			return true;
		} else {
			// With no hearts and no unlimited mode, the NoHearts screen is enabled and the caller
			// gets false.
			NoHearts.nhs.enabled = true;
			return false;
		}
	}

	IEnumerator ConstantCheckHearts ()
	{
		if (!constantCheck) {
			constantCheck = true;
			yield return null;
			// Polls every 10 seconds only while below capacity; the flag is cleared once the loop
			// ends.
			while (hearts < heartContainers) {
				CheckHearts ();
				yield return new WaitForSeconds (10f);
			}
			constantCheck = false;
		}
	}

	public void CheckHearts ()
	{
		long currentTicks = UnbiasedTime.Instance.Now ().Ticks;
		long difference = currentTicks - previousTicks;
		TimeSpan result = new TimeSpan (difference);

		// Whole elapsed hours are credited one at a time, moving the stamp forward one hour per
		// heart and stopping at capacity. For example, 2.5 hours at 3 of 5 hearts gives 5 hearts
		// and moves the stamp 2 hours.
		if ((int)result.TotalHours > 0) {
			for (int i = 0; i < (int)result.TotalHours; i++) {
				if (hearts < heartContainers) {
					hearts += 1;
					if (unlimitedHearts) {
						heartText.text = "∞";
						heartText.fontSize = 70;
					} else {
						heartText.text = hearts.ToString () + " / " + heartContainers.ToString ();
					}
					previousTicks += TimeSpan.TicksPerHour;

				} else {
					break;
				}


			}
			ObscuredPrefs.SetLong ("CompareTime", previousTicks);
			ObscuredPrefs.SetInt ("Hearts", hearts);
		}
		// The countdown is set from the minutes and seconds left over within the current hour: for
		// example, 30 minutes gives 1800.
		heartTimer = 60f * 60f - (result.Seconds + (result.Minutes * 60f));
		// Syncing newSecond stops Update from rebuilding the same string on its next frame.
		newSecond = (int)heartTimer;
		int minutes = (int)(heartTimer / 60f);
		float seconds = heartTimer % 60f;
		if ((int)seconds == 59) {
			seconds = 0;
			minutes += 1;
		}
		displayTime = (minutes.ToString ("00") + ":" + seconds.ToString ("00"));
	}

	void OnApplicationFocus (bool focusStatus)
	{
		if (focusStatus) {
			StartCoroutine (ConstantCheckHearts ());
		}
	}

	public void RefillHearts ()
	{
		hearts = heartContainers;
		if (unlimitedHearts) {
			heartText.text = "∞";
			heartText.fontSize = 70;
		} else {
			heartText.text = hearts.ToString () + " / " + heartContainers.ToString ();
		}
		ObscuredPrefs.SetInt ("Hearts", hearts);
	}

	public void AddFiveHearts ()
	{
		// Capacity is set to exactly 10, not increased by five, and then filled.
		heartContainers = 10;
		ObscuredPrefs.SetInt ("HeartContainers", heartContainers);
		RefillHearts ();
	}

	public void UnlimitedHearts ()
	{
		hearts = heartContainers;
		heartText.text = "∞";
		heartText.fontSize = 70;
		ObscuredPrefs.SetInt ("UnlimitedHearts", 1);
		unlimitedHearts = true;
	}
}
