/*
 * Wraps Chartboost interstitial and rewarded-video ads, along with a two-hour experience boost
 * earned by watching a video. Awake caches a GameOver interstitial and stores default
 * ObscuredPrefs values, and OnEnable subscribes the SDK callbacks. CheckAd counts calls and shows
 * an interstitial once the count reaches dvNum. Completing a video stores a timestamp; CheckExp
 * compares it with the current time to set the multiplier, and Update counts down the remaining
 * time on screen.
 */
using UnityEngine;
using System;
using ChartboostSDK;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;

public class ChartboostAds : MonoBehaviour {
	public static ChartboostAds cas;
	
	/// <summary>
	/// Number of CheckAd calls that triggers an interstitial.
	/// </summary>
	public int dvNum = 3;
	private int adNum;
	
	public bool useVideoAds;
	public bool paused;
	
	public float adTimer;
	private int newSecond;
	
	public Image displayBackground;
	
	public Text displayTime;
	
	/// <summary>
	/// Ticks of the last completed video; 0 means no video has been recorded.
	/// </summary>
	public long previousTicks;
	
	private bool boostBool;
	
	public Image videoRewardImage;
	public Color defaultColor;


	void Awake () {
		cas = this;
		
		if (!Chartboost.hasInterstitial (CBLocation.GameOver)) {
			Chartboost.cacheInterstitial(CBLocation.GameOver);
		}

		if (!ObscuredPrefs.HasKey("ExpMultiplierVid")) {
			ObscuredPrefs.SetInt("ExpMultiplierVid", 1);
		}

		
		if (ObscuredPrefs.HasKey ("PreviousExpTime")) {
			previousTicks = ObscuredPrefs.GetLong("PreviousExpTime");
		}
		
		
		if (!ObscuredPrefs.HasKey("BoughtSomething")) {
			ObscuredPrefs.SetInt ("BoughtSomething", 0);
		}
    }
	
	void Start () {

		// A video is prefetched at start only on a local-area connection.
		if (Application.internetReachability==NetworkReachability.ReachableViaLocalAreaNetwork) {
			GetVideoAd();
		}

	}

	
	void OnEnable () {
		Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
		Chartboost.didDismissInterstitial += didDismissInterstitial;
		Chartboost.didCloseInterstitial += didCloseInterstitial;
		Chartboost.didClickInterstitial += didClickInterstitial;
		Chartboost.didCacheInterstitial += didCacheInterstitial;
		Chartboost.shouldDisplayInterstitial += shouldDisplayInterstitial;
		Chartboost.didDisplayInterstitial += didDisplayInterstitial;

		// Video callbacks are subscribed only if useVideoAds is set before OnEnable runs.
		if (useVideoAds) {
			Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
			Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
			Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
			Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
			Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
			Chartboost.shouldDisplayRewardedVideo += shouldDisplayRewardedVideo;
		}
	}


	
	//Interstitials
	void didFailToLoadInterstitial(CBLocation location, CBImpressionError error)
	{

	}
	
	void didDismissInterstitial(CBLocation location)
	{
		// Each interstitial outcome resets the counter and caches the next ad.
		adNum = 0;
		Chartboost.cacheInterstitial(CBLocation.GameOver);
		
	}
	
	void didCloseInterstitial(CBLocation location)
	{
		adNum = 0;
		Chartboost.cacheInterstitial(CBLocation.GameOver);
	}
	
	void didClickInterstitial(CBLocation location)
	{
		adNum = 0;
		Chartboost.cacheInterstitial(CBLocation.GameOver);
	}
	
	void didCacheInterstitial(CBLocation location)
	{

	}
	
	bool shouldDisplayInterstitial(CBLocation location)
	{
		return true;
	}
	
	void didDisplayInterstitial(CBLocation location)
	{
		adNum = 0;
		Chartboost.cacheInterstitial(CBLocation.GameOver);
	}
	
	public void ShowAd()
	{
		if (Chartboost.hasInterstitial (CBLocation.GameOver)) {
			Chartboost.showInterstitial (CBLocation.GameOver);
		} else {
			
			Chartboost.cacheInterstitial (CBLocation.GameOver);
			Chartboost.showInterstitial (CBLocation.GameOver);
		}

	}
	
	
	//Rewarded videos
	void didDismissRewardedVideo(CBLocation location)
	{
	}
	
	void didCloseRewardedVideo(CBLocation location)
	{
	}
	
	void didCacheRewardedVideo(CBLocation location)
	{

	}
	
	void didCompleteRewardedVideo(CBLocation location, int reward)
	{
		// Saving the completion time in ObscuredPrefs keeps the boost across restarts; CheckExp
		// then turns the boost on.
		previousTicks = UnbiasedTime.Instance.Now().Ticks;			
		ObscuredPrefs.SetLong ("PreviousExpTime", previousTicks);
		
		CheckExp ();
		
		GameCenter.gcs.VideosWatched();
	}
	
	bool shouldDisplayRewardedVideo(CBLocation location)
	{
		return true;
	}
	
	void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error)
	{
		Notifications.ns.ShowNotification ("No video available at this time.", false, true, false, 2);
	}
	
	public void GetVideoAd () {
		if (Chartboost.hasRewardedVideo(CBLocation.GameScreen)) {
		} else {
			Chartboost.cacheRewardedVideo(CBLocation.GameScreen);
		}
	}
	
	public void ShowVideoAd()
	{
		AudioControler.aCS.ButtonHitFX();

		if (Chartboost.hasRewardedVideo(CBLocation.GameScreen)) {
			Chartboost.showRewardedVideo(CBLocation.GameScreen);
		} else { 
			Chartboost.cacheRewardedVideo(CBLocation.GameScreen);
			Notifications.ns.ShowNotification("Trying to find a video.", false, true, false, 5);
			Notifications.ns.fromChartboost = true;
		}
	}
	
	//Experience Video Methods
	
	public void CheckExp () {
		// With no recorded video, the boost is cleared and its display hidden.
		if (previousTicks == 0) {
			ObscuredPrefs.SetInt ("ExpMultiplierVid", 1);
			
			boostBool = false;
			
			displayTime.enabled = false;
			displayBackground.enabled = false;
			
			videoRewardImage.color = defaultColor;

			return;
		}

		long now = UnbiasedTime.Instance.Now().Ticks;
		long span = now-previousTicks;
		
		TimeSpan newSpan = new TimeSpan (span);
		
		// Example: a video completed 30 minutes ago gives adTimer = 7200 - 1800 = 5400 seconds
		// left and a multiplier of 2.
		if (newSpan.TotalHours >= 2) {
			ObscuredPrefs.SetInt ("ExpMultiplierVid", 1);
			
			boostBool = false;
			
			displayTime.enabled = false;
			displayBackground.enabled = false;
			
			videoRewardImage.color = defaultColor;
			
			adTimer = 0;
			
		} else {
			ObscuredPrefs.SetInt ("ExpMultiplierVid", 2);
			
			boostBool = true;
			
			displayTime.enabled = true;
			displayBackground.enabled = true;
			
			videoRewardImage.color = Color.white;
			
			// The span here is under two hours, so its Days part is 0 and these three components
			// add up to the total elapsed seconds.
			adTimer = (7200) - (newSpan.Seconds + (newSpan.Minutes * 60) + (newSpan.Hours * 3600));
		}
	}
	
	public void CheckAd () {
		// Once the player has bought something, no interstitial is shown and the counter stays at
		// 0.
		if (ObscuredPrefs.GetInt ("BoughtSomething")==1) {
			adNum = 0;
			
		} else {
			adNum += 1;
			
			// With dvNum at 3, the third call shows an ad. adNum is reset only by the interstitial
			// callbacks, so each later call tries again until one of them fires.
			if (adNum >= dvNum) {
				ShowAd ();
			}
		}
	}

	void Update () {
		if (boostBool==true) {
			adTimer -= Time.deltaTime;

			// The label is rebuilt only when the whole-second value changes.
			if ((int)adTimer!=newSecond) {
				newSecond = (int)adTimer;
				
				int hours = (int)(adTimer / 3600.0f); 
				int minutes = (int)(adTimer - 3600*hours) / 60; 
				float seconds = (adTimer % 60);
				
				// Example: adTimer 3599.5 gives 0 hours, 59 minutes and 59.5 seconds, which this
				// rounding turns into 60 minutes and then 1:00:00.
				if ((int)seconds == 59) {
					seconds = 0;
					minutes += 1;
				}
				
				if (minutes == 60) {
					minutes = 0;
					hours += 1;
				}
				
				displayTime.text = "" + hours + ":" + minutes.ToString("00") + ":" + seconds.ToString ("00");
			}

			// At zero, CheckExp re-evaluates the boost against the stored timestamp.
			if (adTimer <= 0) {
				CheckExp ();
			}
		}
	}

	
	void OnApplicationFocus (bool focusStatus) {
		// Each focus change recomputes the boost from the stored timestamp, bringing adTimer back
		// in line with the real elapsed time.
		CheckExp ();
		
		paused = !focusStatus;
	}
}
