/*
 * Tracks player progress counters and one-time achievement flags in ObscuredPrefs and reports them
 * to the platform's social service: Game Center through GameCenterManager on iOS, Google Play
 * Games on Android, or Social alone when onAmazon is set. Awake seeds every key, and Start begins
 * sign-in. Other code then calls the counter methods such as MiniGamesPlayed or WinsInARow, which
 * add one to a stored count and call each achievement method whose threshold has been reached.
 * Each achievement method checks its stored flag, reports on the current platform and sets the
 * flag to 1 once reported, so later calls do nothing. ReportWins and ReportLevels post leaderboard
 * scores, and GameCenterButtonHit opens the leaderboard or retries sign-in.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameCenter : MonoBehaviour {

	/// <summary>
	/// Static handle set in Awake so other scripts can reach this component; if more than one
	/// instance wakes, the last Awake to run wins.
	/// </summary>
	public static GameCenter gcs;
	/// <summary>
	/// Sign-in state written by OnAuthFinished on iOS and by the Authenticate callback in Start on
	/// Android. The iOS branches test it, while the Android branches of the reporting methods check
	/// Social.localUser.authenticated instead.
	/// </summary>
	bool loggedIn;
	/// <summary>
	/// Public field, so it is set from outside this class. When true on a non-iOS device,
	/// achievements and scores go through Social with names built from gameCenterID, and Start
	/// skips activating Google Play Games.
	/// </summary>
	public bool onAmazon;
	/// <summary>
	/// Added to achievement and leaderboard names on iOS, for example "LevelTwenty" + gameCenterID.
	/// On the onAmazon path, achievements also append it, while the two leaderboard reports put it
	/// in front. The Android branches do not use it.
	/// </summary>
	public string gameCenterID;

	// PlayerPrefs 
	string miniGamesPlayed = "MiniGamesPlayed";
	/// <summary>
	/// Key names for the running counters, shared by Awake and the counter methods. Renaming one
	/// makes the existing saved count unreachable, and Awake then starts the new key at 0.
	/// </summary>
	string onlineMatchesPlayed = "OnlineMatchesPlayed";
	string winsInARow = "WinsInARow";
	string gameUnlocks = "GameUnlocks";
	string emojiUnlocks = "EmojiUnlocks";

	/// <summary>
	/// Runs before Start, so every key exists before any counter or achievement method reads it.
	/// </summary>
	void Awake(){
		gcs = this;
		// Cleared on wake; only the sign-in callbacks set it to true.
		loggedIn = false;
		
		//Setup Achievement PlayerPrefs
		if(!ObscuredPrefs.HasKey("UnlockTenGames")){
			// Each achievement flag is seeded to 0 only when absent, so a 1 saved in an earlier
			// session survives restarts. The achievement methods treat any value other than 1 as
			// not yet reported.
			ObscuredPrefs.SetInt("UnlockTenGames", 0);
		}
		if(!ObscuredPrefs.HasKey("UnlockAllGames")){
			ObscuredPrefs.SetInt("UnlockAllGames", 0);
		}
		if(!ObscuredPrefs.HasKey("UnlockTenEmojis")){
			ObscuredPrefs.SetInt("UnlockTenEmojis", 0);
		}
		if(!ObscuredPrefs.HasKey("UnlockAllEmojis")){
			ObscuredPrefs.SetInt("UnlockAllEmojis", 0);
		}
		if(!ObscuredPrefs.HasKey("LevelTwenty")){
			ObscuredPrefs.SetInt("LevelTwenty", 0);
		}
		if(!ObscuredPrefs.HasKey("LevelFifty")){
			ObscuredPrefs.SetInt("LevelFifty", 0);
		}
		if(!ObscuredPrefs.HasKey("LevelOneHundred")){
			ObscuredPrefs.SetInt("LevelOneHundred", 0);
		}
		if(!ObscuredPrefs.HasKey("FiftyMiniGames")){
			ObscuredPrefs.SetInt("FiftyMiniGames", 0);
		}
		if(!ObscuredPrefs.HasKey("TwoHundredFiftyMiniGames")){
			ObscuredPrefs.SetInt("TwoHundredFiftyMiniGames", 0);
		}
		if(!ObscuredPrefs.HasKey("FiveHundredMiniGames")){
			ObscuredPrefs.SetInt("FiveHundredMiniGames", 0);
		}
		if(!ObscuredPrefs.HasKey("InviteAFriend")){
			ObscuredPrefs.SetInt("InviteAFriend", 0);
		}
		if(!ObscuredPrefs.HasKey("AchievementRandomMatch")){
			ObscuredPrefs.SetInt("AchievementRandomMatch", 0);
		}
		if(!ObscuredPrefs.HasKey("AchievementFriendMatch")){
			ObscuredPrefs.SetInt("AchievementFriendMatch", 0);
		}
		if(!ObscuredPrefs.HasKey("TenOnline")){
			ObscuredPrefs.SetInt("TenOnline", 0);
		}
		if(!ObscuredPrefs.HasKey("OneHundredOnline")){
			ObscuredPrefs.SetInt("OneHundredOnline", 0);
		}
		if(!ObscuredPrefs.HasKey("TwoHundredFiftyOnline")){
			ObscuredPrefs.SetInt("TwoHundredFiftyOnline", 0);
		}
		if(!ObscuredPrefs.HasKey("ThreeRowOnline")){
			ObscuredPrefs.SetInt("ThreeRowOnline", 0);
		}
		if(!ObscuredPrefs.HasKey("FiveRowOnline")){
			ObscuredPrefs.SetInt("FiveRowOnline", 0);
		}
		if(!ObscuredPrefs.HasKey("TenRowOnline")){
			ObscuredPrefs.SetInt("TenRowOnline", 0);
		}
		if(!ObscuredPrefs.HasKey("XPBoostTen")){
			ObscuredPrefs.SetInt("XPBoostTen", 0);
		}

		// Set Player Preferences for saving PlayerPrefs data
		if(!ObscuredPrefs.HasKey(miniGamesPlayed)){
			// Counters start at 0 on first launch, and each counter method then adds one per call.
			ObscuredPrefs.SetInt(miniGamesPlayed, 0);
		}
		// This counter uses a literal key instead of a field, so the string must match the one
		// used in the VideosWatched method.
		if(!ObscuredPrefs.HasKey("VideosWatched")){
			ObscuredPrefs.SetInt("VideosWatched", 0);
		}
		if(!ObscuredPrefs.HasKey(onlineMatchesPlayed)){
			ObscuredPrefs.SetInt(onlineMatchesPlayed, 0);
		}
		if(!ObscuredPrefs.HasKey(winsInARow)){
			ObscuredPrefs.SetInt(winsInARow, 0);
		}
		if(!ObscuredPrefs.HasKey(gameUnlocks)){
			ObscuredPrefs.SetInt(gameUnlocks, 0);
		}
		if(!ObscuredPrefs.HasKey(emojiUnlocks)){
			ObscuredPrefs.SetInt(emojiUnlocks, 0);
		}
	}

	// Use this for initialization
	void Start () {

		//If Google Play then activate
		if (Application.platform == RuntimePlatform.Android){
			//Login
			if (!onAmazon) { 
				// Google Play Games is activated only when onAmazon is false; with onAmazon set,
				// the Authenticate call below still runs, but without this activation.
				GooglePlayGames.PlayGamesPlatform.Activate();
			}
			// Sign-in is asynchronous, so loggedIn stays false until this callback runs. A failure
			// leaves it false, and GameCenterButtonHit can retry later.
			Social.localUser.Authenticate ((bool success) => {
				if(success){
					loggedIn = true;
				}else{
					loggedIn = false;
				}
			});
		}

		//If iOS then sign in to Game Center
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			// The handlers are attached before init so the auth and score results raised by
			// GameCenterManager have a listener when they arrive.
			GameCenterManager.OnAuthFinished += OnAuthFinished;
			// OnScoreSubmited removes itself on its first call, so only the first score-submit
			// result of the session reaches it.
			GameCenterManager.OnScoreSubmitted += OnScoreSubmited;
			// Starts Game Center sign-in; the outcome arrives in OnAuthFinished.
			GameCenterManager.init();
		}
	}

	//Authenticatin Finished
	void OnAuthFinished(ISN_Result res) {
		// Also reached after the init call in GameCenterButtonHit, because the subscription made
		// in Start stays in place.
		if(res.IsSucceeded) {
			loggedIn = true;
		} else {
			
			loggedIn = false;
			// Only the iOS path shows a message on failed sign-in. Until a later sign-in succeeds,
			// the iOS achievement and score branches do nothing.
			IOSNativePopUpManager.showMessage("Game Center ", "Login failed");
		}
	}

	//Score Submit
	void OnScoreSubmited(ISN_Result result) {
		// Unsubscribes on the first result, so this handler runs at most once per subscription;
		// the result itself is not read.
		GameCenterManager.OnScoreSubmitted -= OnScoreSubmited;
	}

	// Games Played
	public void MiniGamesPlayed(){
		// Adds one and stores the count, then walks the thresholds from highest to lowest and
		// calls every achievement at or below the tier reached. For example, the 250th call gives
		// 250, so TwoHundredFiftyMiniGames and FiftyMiniGames both run. FiftyMiniGames does
		// nothing if its flag is already 1 and otherwise tries again. Counts under 50 call
		// nothing.
		ObscuredPrefs.SetInt(miniGamesPlayed, (ObscuredPrefs.GetInt(miniGamesPlayed) + 1));
		if(ObscuredPrefs.GetInt(miniGamesPlayed) >= 500){
			// Calling the lower tiers as well picks up any lower achievement that was skipped
			// earlier, for example while the player was not signed in.
			FiveHundredMiniGames ();
			TwoHundredFiftyMiniGames ();
			FiftyMiniGames ();
		}else if(ObscuredPrefs.GetInt(miniGamesPlayed) >= 250){
			TwoHundredFiftyMiniGames ();
			FiftyMiniGames ();
		}else if(ObscuredPrefs.GetInt(miniGamesPlayed) >= 50){
			FiftyMiniGames ();
		}
	}

	// Online Matches Played
	public void OnlineMatchesPlayed(){
		// Same scheme as MiniGamesPlayed with tiers at 10, 100 and 250; for example, the 100th
		// call reports OneHundredOnline and TenOnline.
		ObscuredPrefs.SetInt(onlineMatchesPlayed, (ObscuredPrefs.GetInt(onlineMatchesPlayed) + 1));
		if(ObscuredPrefs.GetInt(onlineMatchesPlayed) >= 250){
			TwoHundredFiftyOnline ();
			OneHundredOnline ();
			TenOnline ();
		}else if(ObscuredPrefs.GetInt(onlineMatchesPlayed) >= 100){
			OneHundredOnline ();
			TenOnline ();
		}else if(ObscuredPrefs.GetInt(onlineMatchesPlayed) >= 10){
			TenOnline ();
		}
	}

	// Videos Watched
	public void VideosWatched(){
		// Once the count reaches 10, every later call reaches XPBoostTen again, which does nothing
		// after its flag is 1.
		ObscuredPrefs.SetInt("VideosWatched", (ObscuredPrefs.GetInt("VideosWatched") + 1));
		if(ObscuredPrefs.GetInt("VideosWatched") >= 10){
			XPBoostTen ();
		}
	}

	// Check Players Level
	public void CheckLevel(){
		// The level is read from SocialTab.sts rather than stored here, so this method only reads
		// and can be called as often as needed. For example, level 60 fails the first test and
		// then reports LevelFifty and LevelTwenty.
		if(SocialTab.sts.GetLevel() >= 100){
			LevelOneHundred ();
			LevelFifty ();
			LevelTwenty ();
		}else if(SocialTab.sts.GetLevel() >= 50){
			LevelFifty ();
			LevelTwenty ();
		}else if(SocialTab.sts.GetLevel() >= 20){
			LevelTwenty ();
		}
		// Separate from the achievement chain: at level 8 or more, LevelRate is created with the
		// value 1 if it does not exist yet. An existing LevelRate key keeps its value.
		if(SocialTab.sts.GetLevel() >= 8){
			if(!ObscuredPrefs.HasKey("LevelRate")){
				ObscuredPrefs.SetInt("LevelRate", 1);
			}
		}
	}

	// Wins in a Row
	public void WinsInARow(){
		// Same scheme with tiers at 3, 5 and 10. This method only counts upward; for example, the
		// fifth call reports FiveRowOnline and ThreeRowOnline.
		ObscuredPrefs.SetInt(winsInARow, (ObscuredPrefs.GetInt(winsInARow) + 1));
		if(ObscuredPrefs.GetInt(winsInARow) >= 10){
			TenRowOnline ();
			FiveRowOnline ();
			ThreeRowOnline ();
		}else if(ObscuredPrefs.GetInt(winsInARow) >= 5){
			FiveRowOnline ();
			ThreeRowOnline ();
		}else if(ObscuredPrefs.GetInt(winsInARow) >= 3){
			ThreeRowOnline ();
		}
	}

	// Games Unlocked
	public void GamesUnlocked(){
		// Tiers are at 10 and 17; for example, the 17th unlock reports UnlockAllGames and
		// UnlockTenGames.
		ObscuredPrefs.SetInt(gameUnlocks, (ObscuredPrefs.GetInt(gameUnlocks) + 1));
		if(ObscuredPrefs.GetInt(gameUnlocks) >= 17){
			UnlockAllGames ();
			UnlockTenGames ();
		}else if(ObscuredPrefs.GetInt(gameUnlocks) >= 10){
			UnlockTenGames ();
		}
		// Independent check: at 6 or more unlocks, GamesRate is created with the value 1 if
		// absent. An existing GamesRate value is never overwritten here.
		if(ObscuredPrefs.GetInt(gameUnlocks) >= 6){
			if(!ObscuredPrefs.HasKey("GamesRate")){
				ObscuredPrefs.SetInt("GamesRate", 1);
			}
		}
	}

	// Emojis Unlocked
	public void EmojisUnlocked(){
		// Tiers are at 10 and 22, following GamesUnlocked but without a rate key.
		ObscuredPrefs.SetInt(emojiUnlocks, (ObscuredPrefs.GetInt(emojiUnlocks) + 1));
		if(ObscuredPrefs.GetInt(emojiUnlocks) >= 22){
			UnlockAllEmojis ();
			UnlockTenEmojis ();
		}else if(ObscuredPrefs.GetInt(emojiUnlocks) >= 10){
			UnlockTenEmojis ();
		}
	}

	// Achievements
	// Unlock Ten Games
	public void UnlockTenGames(){
		// Every achievement method follows this pattern. It returns when the flag is 1. On iOS it
		// submits at 100 percent and sets the flag at once without waiting for a result, but only
		// when loggedIn. On the onAmazon path it reports through Social and sets the flag only in
		// a successful callback. On Android it does the same, but only when
		// Social.localUser.authenticated. If nothing was reported, the flag stays 0 and the next
		// call tries again.
		if(ObscuredPrefs.GetInt("UnlockTenGames") != 1){
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				if (loggedIn) {
					// The id is the flag key plus gameCenterID, so renaming the key also changes
					// the achievement id sent to Game Center.
					GameCenterManager.SubmitAchievement (100, "UnlockTenGames" + gameCenterID, true);
					ObscuredPrefs.SetInt("UnlockTenGames", 1);
				}
			}else if (onAmazon) { 
				// This branch is tested after the iOS branch, so an iPhone takes the iOS path even
				// when onAmazon is true. Here the report is sent without a sign-in check, and the
				// callback's result decides whether the flag is set.
				UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
				// The flag is written inside the callback, so it changes only after Social reports
				// success; a failed report leaves 0 for a later retry.
				Social.ReportProgress(("UnlockTenGames" + gameCenterID), 100.0f, (bool result) => {
					if (result){
						ObscuredPrefs.SetInt("UnlockTenGames", 1);
					}
				});
			}else if (Application.platform == RuntimePlatform.Android){
				// Android reports only when signed in; otherwise the call returns quietly and the
				// flag stays 0.
				if (Social.localUser.authenticated){
					UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
					Social.ReportProgress("YOUR_ACHIEVEMENT_ID_UNLOCK_TEN_GAMES", 100.0f, (bool result) => {
						if (result){
						ObscuredPrefs.SetInt("UnlockTenGames", 1);
						}
					});
				}
			}
		}
	}

	// Unlock All Games
	public void UnlockAllGames(){
		// Same pattern as UnlockTenGames with its own key; GamesUnlocked reaches it from 17
		// unlocks upward.
		if(ObscuredPrefs.GetInt("UnlockAllGames") != 1){
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				if (loggedIn) {
					GameCenterManager.SubmitAchievement (100, "UnlockAllGames" + gameCenterID, true);
					ObscuredPrefs.SetInt("UnlockAllGames", 1);
				}
			}else if (onAmazon) { 
				UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
				Social.ReportProgress(("UnlockAllGames" + gameCenterID), 100.0f, (bool result) => {
					if (result){
						ObscuredPrefs.SetInt("UnlockAllGames", 1);
					}
				});
			}else if (Application.platform == RuntimePlatform.Android){
				if (Social.localUser.authenticated){
					UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
					Social.ReportProgress("YOUR_ACHIEVEMENT_ID_UNLOCK_ALL_GAMES", 100.0f, (bool result) => {
						if (result){
						ObscuredPrefs.SetInt("UnlockAllGames", 1);
						}
					});
				}
			}
		}
	}

	// Unlock Ten Emojis
	public void UnlockTenEmojis(){
		// Same pattern; EmojisUnlocked reaches it from 10 unlocks upward, including the 22-and-up
		// branch.
		if(ObscuredPrefs.GetInt("UnlockTenEmojis") != 1){
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				if (loggedIn) {
					GameCenterManager.SubmitAchievement (100, "UnlockTenEmojis" + gameCenterID, true);
					ObscuredPrefs.SetInt("UnlockTenEmojis", 1);
				}
			}else if (onAmazon) { 
				UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
				Social.ReportProgress(("UnlockTenEmojis" + gameCenterID), 100.0f, (bool result) => {
					if (result){
						ObscuredPrefs.SetInt("UnlockTenEmojis", 1);
					}
				});
			}else if (Application.platform == RuntimePlatform.Android){
				if (Social.localUser.authenticated){
					UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
					Social.ReportProgress("YOUR_ACHIEVEMENT_ID_UNLOCK_TEN_EMOJIS", 100.0f, (bool result) => {
						if (result){
						ObscuredPrefs.SetInt("UnlockTenEmojis", 1);
						}
					});
				}
			}
		}
	}

	// Unlock All Emojis
	public void UnlockAllEmojis(){
		// Same pattern; EmojisUnlocked reaches it only from 22 unlocks upward.
		if(ObscuredPrefs.GetInt("UnlockAllEmojis") != 1){
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				if (loggedIn) {
					GameCenterManager.SubmitAchievement (100, "UnlockAllEmojis" + gameCenterID, true);
					ObscuredPrefs.SetInt("UnlockAllEmojis", 1);
				}
			}else if (onAmazon) { 
				UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
				Social.ReportProgress(("UnlockAllEmojis" + gameCenterID), 100.0f, (bool result) => {
					if (result){
						ObscuredPrefs.SetInt("UnlockAllEmojis", 1);
					}
				});
			}else if (Application.platform == RuntimePlatform.Android){
				if (Social.localUser.authenticated){
					UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
					Social.ReportProgress("YOUR_ACHIEVEMENT_ID_UNLOCK_ALL_EMOJIS", 100.0f, (bool result) => {
						if (result){
						ObscuredPrefs.SetInt("UnlockAllEmojis", 1);
						}
					});
				}
			}
		}
	}
	
	// Level 20
	public void LevelTwenty(){
		// Same pattern; CheckLevel calls it at any level of 20 or more.
		if(ObscuredPrefs.GetInt("LevelTwenty") != 1){
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				if (loggedIn) {
					GameCenterManager.SubmitAchievement (100, "LevelTwenty" + gameCenterID, true);
					ObscuredPrefs.SetInt("LevelTwenty", 1);
				}
			}else if (onAmazon) { 
				UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
				Social.ReportProgress(("LevelTwenty" + gameCenterID), 100.0f, (bool result) => {
					if (result){
						ObscuredPrefs.SetInt("LevelTwenty", 1);
					}
				});
			}else if (Application.platform == RuntimePlatform.Android){
				if (Social.localUser.authenticated){
					UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
					Social.ReportProgress("YOUR_ACHIEVEMENT_ID_LEVEL_TWENTY", 100.0f, (bool result) => {
						if (result){
						ObscuredPrefs.SetInt("LevelTwenty", 1);
						}
					});
				}
			}
		}
	}

	// Level 50
	public void LevelFifty(){
		// Same pattern; CheckLevel calls it at level 50 or more.
		if(ObscuredPrefs.GetInt("LevelFifty") != 1){
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				if (loggedIn) {
					GameCenterManager.SubmitAchievement (100, "LevelFifty" + gameCenterID, true);
					ObscuredPrefs.SetInt("LevelFifty", 1);
				}
			}else if (onAmazon) { 
				UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
				Social.ReportProgress(("LevelFifty" + gameCenterID), 100.0f, (bool result) => {
					if (result){
						ObscuredPrefs.SetInt("LevelFifty", 1);
					}
				});
			}else if (Application.platform == RuntimePlatform.Android){
				if (Social.localUser.authenticated){
					UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
					Social.ReportProgress("YOUR_ACHIEVEMENT_ID_LEVEL_FIFTY", 100.0f, (bool result) => {
						if (result){
						ObscuredPrefs.SetInt("LevelFifty", 1);
						}
					});
				}
			}
		}
	}

	// Level 100
	public void LevelOneHundred(){
		// Same pattern; CheckLevel calls it only at level 100 or more.
		if(ObscuredPrefs.GetInt("LevelOneHundred") != 1){
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				if (loggedIn) {
					GameCenterManager.SubmitAchievement (100, "LevelOneHundred" + gameCenterID, true);
					ObscuredPrefs.SetInt("LevelOneHundred", 1);
				}
			}else if (onAmazon) { 
				UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
				Social.ReportProgress(("LevelOneHundred" + gameCenterID), 100.0f, (bool result) => {
					if (result){
						ObscuredPrefs.SetInt("LevelOneHundred", 1);
					}
				});
			}else if (Application.platform == RuntimePlatform.Android){
				if (Social.localUser.authenticated){
					UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
					Social.ReportProgress("YOUR_ACHIEVEMENT_ID_LEVEL_ONE_HUNDRED", 100.0f, (bool result) => {
						if (result){
						ObscuredPrefs.SetInt("LevelOneHundred", 1);
						}
					});
				}
			}
		}
	}

	// Fifty Mini Games Played
	public void FiftyMiniGames(){
		// Same pattern; MiniGamesPlayed calls it on every call once the count is 50 or more.
		if(ObscuredPrefs.GetInt("FiftyMiniGames") != 1){
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				if (loggedIn) {
					GameCenterManager.SubmitAchievement (100, "FiftyMiniGames" + gameCenterID, true);
					ObscuredPrefs.SetInt("FiftyMiniGames", 1);
				}
			}else if (onAmazon) { 
				UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
				Social.ReportProgress(("FiftyMiniGames" + gameCenterID), 100.0f, (bool result) => {
					if (result){
						ObscuredPrefs.SetInt("FiftyMiniGames", 1);
					}
				});
			}else if (Application.platform == RuntimePlatform.Android){
				if (Social.localUser.authenticated){
					UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
					Social.ReportProgress("YOUR_ACHIEVEMENT_ID_FIFTY_MINI_GAMES", 100.0f, (bool result) => {
						if (result){
						ObscuredPrefs.SetInt("FiftyMiniGames", 1);
						}
					});
				}
			}
		}
	}

	// Two Hundred and Fifty MiniGames Played
	public void TwoHundredFiftyMiniGames(){
		// Same pattern; MiniGamesPlayed calls it from 250 played upward.
		if(ObscuredPrefs.GetInt("TwoHundredFiftyMiniGames") != 1){
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				if (loggedIn) {
					GameCenterManager.SubmitAchievement (100, "TwoHundredFiftyMiniGames" + gameCenterID, true);
					ObscuredPrefs.SetInt("TwoHundredFiftyMiniGames", 1);
				}
			}else if (onAmazon) { 
				UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
				Social.ReportProgress(("TwoHundredFiftyMiniGames" + gameCenterID), 100.0f, (bool result) => {
					if (result){
						ObscuredPrefs.SetInt("TwoHundredFiftyMiniGames", 1);
					}
				});
			}else if (Application.platform == RuntimePlatform.Android){
				if (Social.localUser.authenticated){
					UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
					Social.ReportProgress("YOUR_ACHIEVEMENT_ID_TWO_HUNDRED_FIFTY_MINI_GAMES", 100.0f, (bool result) => {
						if (result){
						ObscuredPrefs.SetInt("TwoHundredFiftyMiniGames", 1);
						}
					});
				}
			}
		}
	}

	// Five Hundred MiniGames Played
	public void FiveHundredMiniGames(){
		// Same pattern; MiniGamesPlayed calls it from 500 played upward.
		if(ObscuredPrefs.GetInt("FiveHundredMiniGames") != 1){
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				if (loggedIn) {
					GameCenterManager.SubmitAchievement (100, "FiveHundredMiniGames" + gameCenterID, true);
					ObscuredPrefs.SetInt("FiveHundredMiniGames", 1);
				}
			}else if (onAmazon) {
				UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
				Social.ReportProgress(("FiveHundredMiniGames" + gameCenterID), 100.0f, (bool result) => {
					if (result){
						ObscuredPrefs.SetInt("FiveHundredMiniGames", 1);
					}
				});
			}else if (Application.platform == RuntimePlatform.Android){
				if (Social.localUser.authenticated){
					UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
					Social.ReportProgress("YOUR_ACHIEVEMENT_ID_FIVE_HUNDRED_MINI_GAMES", 100.0f, (bool result) => {
						if (result){
						ObscuredPrefs.SetInt("FiveHundredMiniGames", 1);
						}
					});
				}
			}
		}
	}

	// Invite A Friend
	public void InviteAFriend(){
		// Same pattern, but no method in this class calls it, so its callers decide when it fires;
		// a repeat call after a successful report does nothing.
		if(ObscuredPrefs.GetInt("InviteAFriend") != 1){
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				if (loggedIn) {
					GameCenterManager.SubmitAchievement (100, "InviteAFriend" + gameCenterID, true);
					ObscuredPrefs.SetInt("InviteAFriend", 1);
				}
			}else if (onAmazon) { 
				UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
				Social.ReportProgress(("InviteAFriend" + gameCenterID), 100.0f, (bool result) => {
					if (result){
						ObscuredPrefs.SetInt("InviteAFriend", 1);
					}
				});
			}else if (Application.platform == RuntimePlatform.Android){
				if (Social.localUser.authenticated){
					UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
					Social.ReportProgress("YOUR_ACHIEVEMENT_ID_INVITE_A_FRIEND", 100.0f, (bool result) => {
						if (result){
						ObscuredPrefs.SetInt("InviteAFriend", 1);
						}
					});
				}
			}
		}
	}

	// Random Match
	public void AchievementRandomMatch(){
		// Same pattern; no counter in this class calls it, so one successful call reports it and
		// later calls do nothing once the flag is 1.
		if(ObscuredPrefs.GetInt("AchievementRandomMatch") != 1){
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				if (loggedIn) {
					GameCenterManager.SubmitAchievement (100, "AchievementRandomMatch" + gameCenterID, true);
					ObscuredPrefs.SetInt("AchievementRandomMatch", 1);
				}
			}else if (onAmazon) { 
				UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
				Social.ReportProgress(("AchievementRandomMatch" + gameCenterID), 100.0f, (bool result) => {
					if (result){
						ObscuredPrefs.SetInt("AchievementRandomMatch", 1);
					}
				});
			}else if (Application.platform == RuntimePlatform.Android){
				if (Social.localUser.authenticated){
					UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
					Social.ReportProgress("YOUR_ACHIEVEMENT_ID_RANDOM_MATCH", 100.0f, (bool result) => {
						if (result){
						ObscuredPrefs.SetInt("AchievementRandomMatch", 1);
						}
					});
				}
			}
		}
	}

	// Friend Match
	public void AchievementFriendMatch(){
		// Same pattern for the friend-match flag; only callers outside this class trigger it.
		if(ObscuredPrefs.GetInt("AchievementFriendMatch") != 1){
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				if (loggedIn) {
					GameCenterManager.SubmitAchievement (100, "AchievementFriendMatch" + gameCenterID, true);
					ObscuredPrefs.SetInt("AchievementFriendMatch", 1);
				}
			}else if (onAmazon) {
				UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
				Social.ReportProgress(("AchievementFriendMatch" + gameCenterID), 100.0f, (bool result) => {
					if (result){
						ObscuredPrefs.SetInt("AchievementFriendMatch", 1);
					}
				});
			}else if (Application.platform == RuntimePlatform.Android){
				if (Social.localUser.authenticated){
					UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
					Social.ReportProgress("YOUR_ACHIEVEMENT_ID_FRIEND_MATCH", 100.0f, (bool result) => {
						if (result){
						ObscuredPrefs.SetInt("AchievementFriendMatch", 1);
						}
					});
				}
			}
		}
	}

	// 10 Online
	public void TenOnline(){
		// Same pattern; OnlineMatchesPlayed calls it from 10 matches upward.
		if(ObscuredPrefs.GetInt("TenOnline") != 1){
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				if (loggedIn) {
					GameCenterManager.SubmitAchievement (100, "TenOnline" + gameCenterID, true);
					ObscuredPrefs.SetInt("TenOnline", 1);
				}
			}else if (onAmazon) { 
				UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
				Social.ReportProgress(("TenOnline" + gameCenterID), 100.0f, (bool result) => {
					if (result){
						ObscuredPrefs.SetInt("TenOnline", 1);
					}
				});
			}else if (Application.platform == RuntimePlatform.Android){
				if (Social.localUser.authenticated){
					UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
					Social.ReportProgress("YOUR_ACHIEVEMENT_ID_TEN_ONLINE", 100.0f, (bool result) => {
						if (result){
						ObscuredPrefs.SetInt("TenOnline", 1);
						}
					});
				}
			}
		}
	}
	
	// 100 Online
	public void OneHundredOnline(){
		// Same pattern; OnlineMatchesPlayed calls it from 100 matches upward.
		if(ObscuredPrefs.GetInt("OneHundredOnline") != 1){
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				if (loggedIn) {
					GameCenterManager.SubmitAchievement (100, "OneHundredOnline" + gameCenterID, true);
					ObscuredPrefs.SetInt("OneHundredOnline", 1);
				}
			}else if (onAmazon) { 
				UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
				Social.ReportProgress(("OneHundredOnline" + gameCenterID), 100.0f, (bool result) => {
					if (result){
						ObscuredPrefs.SetInt("OneHundredOnline", 1);
					}
				});
			}else if (Application.platform == RuntimePlatform.Android){
				if (Social.localUser.authenticated){
					UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
					Social.ReportProgress("YOUR_ACHIEVEMENT_ID_ONE_HUNDRED_ONLINE", 100.0f, (bool result) => {
						if (result){
						ObscuredPrefs.SetInt("OneHundredOnline", 1);
						}
					});
				}
			}
		}
	}

	// 250 Online
	public void TwoHundredFiftyOnline(){
		// Same pattern; OnlineMatchesPlayed calls it from 250 matches upward.
		if(ObscuredPrefs.GetInt("TwoHundredFiftyOnline") != 1){
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				if (loggedIn) {
					GameCenterManager.SubmitAchievement (100, "TwoHundredFiftyOnline" + gameCenterID, true);
					ObscuredPrefs.SetInt("TwoHundredFiftyOnline", 1);
				}
			}else if (onAmazon) { 
				UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
				Social.ReportProgress(("TwoHundredFiftyOnline" + gameCenterID), 100.0f, (bool result) => {
					if (result){
						ObscuredPrefs.SetInt("TwoHundredFiftyOnline", 1);
					}
				});
			}else if (Application.platform == RuntimePlatform.Android){
				if (Social.localUser.authenticated){
					UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
					Social.ReportProgress("YOUR_ACHIEVEMENT_ID_TWO_HUNDRED_FIFTY_ONLINE", 100.0f, (bool result) => {
						if (result){
						ObscuredPrefs.SetInt("TwoHundredFiftyOnline", 1);
						}
					});
				}
			}
		}
	}

	// 3 In A Row
	public void ThreeRowOnline(){
		// Same pattern; WinsInARow calls it once its counter reaches 3.
		if(ObscuredPrefs.GetInt("ThreeRowOnline") != 1){
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				if (loggedIn) {
					GameCenterManager.SubmitAchievement (100, "ThreeRowOnline" + gameCenterID, true);
					ObscuredPrefs.SetInt("ThreeRowOnline", 1);
				}
			}else if (onAmazon) { 
				UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
				Social.ReportProgress(("ThreeRowOnline" + gameCenterID), 100.0f, (bool result) => {
					if (result){
						ObscuredPrefs.SetInt("ThreeRowOnline", 1);
					}
				});
			}else if (Application.platform == RuntimePlatform.Android){
				if (Social.localUser.authenticated){
					UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
					Social.ReportProgress("YOUR_ACHIEVEMENT_ID_THREE_ROW_ONLINE", 100.0f, (bool result) => {
						if (result){
						ObscuredPrefs.SetInt("ThreeRowOnline", 1);
						}
					});
				}
			}
		}
	}

	// 5 In A Row
	public void FiveRowOnline(){
		// Same pattern; WinsInARow calls it from 5 upward.
		if(ObscuredPrefs.GetInt("FiveRowOnline") != 1){
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				if (loggedIn) {
					GameCenterManager.SubmitAchievement (100, "FiveRowOnline" + gameCenterID, true);
					ObscuredPrefs.SetInt("FiveRowOnline", 1);
				}
			}else if (onAmazon) { 
				UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
				Social.ReportProgress(("FiveRowOnline" + gameCenterID), 100.0f, (bool result) => {
					if (result){
						ObscuredPrefs.SetInt("FiveRowOnline", 1);
					}
				});
			}else if (Application.platform == RuntimePlatform.Android){
				if (Social.localUser.authenticated){
					UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
					Social.ReportProgress("YOUR_ACHIEVEMENT_ID_FIVE_ROW_ONLINE", 100.0f, (bool result) => {
						if (result){
						ObscuredPrefs.SetInt("FiveRowOnline", 1);
						}
					});
				}
			}
		}
	}

	// 10 In A Row
	public void TenRowOnline(){
		// Same pattern; WinsInARow calls it from 10 upward.
		if(ObscuredPrefs.GetInt("TenRowOnline") != 1){
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				if (loggedIn) {
					GameCenterManager.SubmitAchievement (100, "TenRowOnline" + gameCenterID, true);
					ObscuredPrefs.SetInt("TenRowOnline", 1);
				}
			}else if (onAmazon) { 
				UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
				Social.ReportProgress(("TenRowOnline" + gameCenterID), 100.0f, (bool result) => {
					if (result){
						ObscuredPrefs.SetInt("TenRowOnline", 1);
					}
				});
			}else if (Application.platform == RuntimePlatform.Android){
				if (Social.localUser.authenticated){
					UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
					Social.ReportProgress("YOUR_ACHIEVEMENT_ID_TEN_ROW_ONLINE", 100.0f, (bool result) => {
						if (result){
						ObscuredPrefs.SetInt("TenRowOnline", 1);
						}
					});
				}
			}
		}
	}

	// XP Boost Ten Videos Watched
	public void XPBoostTen(){
		// Same pattern; VideosWatched calls it once 10 videos are counted.
		if(ObscuredPrefs.GetInt("XPBoostTen") != 1){
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				if (loggedIn) {
					GameCenterManager.SubmitAchievement (100, "XPBoostTen" + gameCenterID, true);
					ObscuredPrefs.SetInt("XPBoostTen", 1);
				}
			}else if (onAmazon) { 
				UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
				Social.ReportProgress(("XPBoostTen" + gameCenterID), 100.0f, (bool result) => {
					if (result){
						ObscuredPrefs.SetInt("XPBoostTen", 1);
					}
				});
			}else if (Application.platform == RuntimePlatform.Android){
				if (Social.localUser.authenticated){
					UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
					Social.ReportProgress("YOUR_ACHIEVEMENT_ID_XP_BOOST_TEN", 100.0f, (bool result) => {
						if (result){
						ObscuredPrefs.SetInt("XPBoostTen", 1);
						}
					});
				}
			}
		}
	}

	// Report Wins
	public void ReportWins(int wins){
		// No stored flag guards scores, so each call sends the value again, and the callbacks
		// below ignore the outcome.
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			if (loggedIn) {
				// On iOS the board id is "MultiPlayerWins" followed by gameCenterID, and a value
				// of zero is still sent.
				GameCenterManager.ReportScore(wins, "MultiPlayerWins" + gameCenterID);
			}
		}else if (onAmazon){
			// This path sends only when signed in and wins is above 0. It names the board with
			// gameCenterID in front.
			if(Social.localUser.authenticated && wins > 0){
				Social.ReportScore(wins, (gameCenterID + "MultiPlayerWins"), (bool success) => {
				});
			}
		}else if (Application.platform == RuntimePlatform.Android){
			if (Social.localUser.authenticated){
				Social.ReportScore(wins, "YOUR_LEADERBOARD_ID_MULTIPLAYER_WINS", (bool success) => {
				});
			}
		}
	}

	// Report Levels
	public void ReportLevels(int level){
		// Mirrors ReportWins for the player-level board, with the same per-platform sign-in checks
		// and the above-zero check on the onAmazon path.
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			if (loggedIn) {
				GameCenterManager.ReportScore(level, "PlayerLevel" + gameCenterID);
			}
		}else if (onAmazon){
			if(Social.localUser.authenticated && level > 0){
				Social.ReportScore(level, (gameCenterID + "PlayerLevel"), (bool success) => {
				});
			}
		}else if (Application.platform == RuntimePlatform.Android){
			if (Social.localUser.authenticated){
				Social.ReportScore(level, "YOUR_LEADERBOARD_ID_PLAYER_LEVEL", (bool success) => {
				});
			}
		}
	}

	// GameCenter Button Hit
	public void GameCenterButtonHit(){

		// The click sound plays before any platform check, so it plays on every platform,
		// including those with no branch below.
		AudioControler.aCS.ButtonHitFX ();

		// There is no onAmazon branch here, so an Android device with onAmazon set takes the
		// Android branch.
		if (Application.platform == RuntimePlatform.IPhonePlayer) {

			//If logged in then show leaderboard else login
			if (loggedIn){
				// Opens the wins board only; the level board is not shown from this button.
				GameCenterManager.ShowLeaderboard(("MultiPlayerWins" + gameCenterID));
			}else{
				// When not signed in, init restarts sign-in, and OnAuthFinished, still subscribed
				// from Start, updates loggedIn. A successful retry does not open the board; the
				// player has to tap again.
				GameCenterManager.init();
			}

		}else if (Application.platform == RuntimePlatform.Android){
			if (Social.localUser.authenticated){
				Social.ShowLeaderboardUI();
			}else{
				//If not connected to the leaderboard then it will try to connect.
				Social.localUser.Authenticate((bool success) => {
					// After a successful sign-in, the leaderboard opens at once; on failure
					// nothing is shown.
					if(success){
						Social.ShowLeaderboardUI();
					}
				});
			}
		}
	}

}
