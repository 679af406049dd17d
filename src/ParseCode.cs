/*
 * Signs the player into Facebook, trades that token for a Parse user, and then uses Parse cloud
 * functions for stats and challenges. Every backend call goes through CallCloud, which brings the
 * reply back to the main thread and passes the callback only the reply's Success value, or null.
 * FBLogin leads to OnLoggedIn, which opens the target interface, fetches the player's name for
 * SaveStats, and updates the challenge badge. FinishChallenge, RandomQueueFound and
 * DeleteChallenge all end in MatchCounted, which records the game, animates the experience bar and
 * then saves the stats again.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using Parse;
using Facebook.Unity;
using UniRateMiniJSON;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Glue to Facebook and the Parse backend: sign-in, the player's and friends' stats, and the online
/// challenges (friend and random). Backend replies arrive off the main thread and come back through
/// Loom.
/// </summary>
public class ParseCode : MonoBehaviour {
	public static ParseCode pcs;
	/// <summary>
	/// Interface that OnLoggedIn switches to once the backend accepts the sign-in; when it is
	/// social and FirstSocialTutorial is not yet set, the social tutorial also starts.
	/// </summary>
	public InterfaceController.Interfaces targetInterface;

	/// <summary>
	/// Facebook id to [level, games won, emoji].
	/// </summary>
	public Dictionary<string, List<string>> friendStats = new Dictionary<string, List<string>> ();

	// One entry a challenge in each list, read together by Activity.ShowRefresh.
	public List<object> challengeIdList = new List<object> ();
	public List<object> challengeNameList = new List<object> ();
	public List<object> challengeSeedList = new List<object> ();
	public List<object> challengeList = new List<object> ();
	public List<object> persistentStats = new List<object> ();
	public List<object> player1IdList = new List<object> ();
	public List<object> player2IdList = new List<object> ();
	/// <summary>
	/// Statuses as ints; RefreshChallenges counts the rows with status 1 for the badge.
	/// </summary>
	public List<int> challengeStatus = new List<int> ();

	/// <summary>
	/// Stays empty until /me answers with a name, so any SaveStats before that sends an empty name.
	/// </summary>
	string playerName = string.Empty;
	/// <summary>
	/// Added to this object the first time a random match is found, then reused, so each found
	/// match overwrites its fields.
	/// </summary>
	ChallengeButton randomChallenge;

	void Awake () {
		pcs = this;
		FB.Init ();
	}

	public void FBLogin () {
		// Success is judged by FB.IsLoggedIn and not by the result; Cancelled only picks which
		// failure message is shown.
		FB.LogInWithReadPermissions (new List<string> () { "public_profile", "user_friends" }, delegate (ILoginResult result) {
			if (FB.IsLoggedIn) {
				OnLoggedIn ();
			} else {
				if (result.Cancelled) {
					Notifications.ns.ShowNotification ("Facebook login cancelled.", false, true, false, 5);
				} else {
					Notifications.ns.ShowNotification ("Facebook login failed.", false, true, false, 5);
				}
			}
		});
	}

	public void OnLoggedIn () {
		AccessToken token = AccessToken.CurrentAccessToken;
		ParseFacebookUtils.LogInAsync (token.UserId, token.TokenString, token.ExpirationTime).ContinueWith ((Task<ParseUser> t) => {
			// The task continues off the main thread, and Unity objects may only be touched on the
			// main thread, so all of the work below is queued through Loom.
			Loom.QueueOnMainThread (delegate() {
				// On failure the method stops here: no id is stored, the interface stays as it was
				// and no stats or challenges are requested.
				if (t.IsFaulted || t.IsCanceled) {
					Notifications.ns.ShowNotification ("Could not connect to the server.", false, true, false, 5);
					return;
				}
				ObscuredPrefs.SetString ("PreviousId", token.UserId);
				AnalyticsIntegration.uas.FacebookLoginSuccess ();
				SocialTab.sts.PopulatePersistant ();
				Notifications.ns.HideNotification ();
				InterfaceController.ics.ChangeInterface (targetInterface);
				MainMenu.mms.whiteBackground.enabled = true;
				if (targetInterface == InterfaceController.Interfaces.social && !ObscuredPrefs.HasKey ("FirstSocialTutorial")) {
					FirstPlayTutorial.fPTS.StartSocialTutorial ();
				}
				// The name goes to the backend with the stats, so friends' challenge lists can show it.
				FB.API ("/me", HttpMethod.GET, delegate (IGraphResult result) {
					// If the reply does not parse to an object or has no name, playerName keeps
					// its old value, and SaveStats still runs.
					Dictionary<string, object> me = Json.Deserialize (result.RawResult) as Dictionary<string, object>;
					if (me != null && me.ContainsKey ("name")) {
						playerName = me ["name"].ToString ();
					}
					SaveStats ();
				});
				// Runs at once without waiting for /me, and only updates the badge, since the
				// lists are refilled when Activity asks.
				RefreshChallenges (true);
			});
		});
	}

	/// <summary>
	/// There is no callback, so a failed save is only logged by CallCloud.
	/// </summary>
	void SaveStats () {
		CallCloud ("SaveStats", new Dictionary<string, object> { { "Name", playerName }, { "Level", SocialTab.sts.GetLevel () },
			{ "GamesWon", SocialTab.sts.GetGamesWon () }, { "Emoji", SocialTab.sts.GetEmoji () } }, null);
	}

	/// <summary>
	/// Replies are merged into friendStats: ids missing from the reply keep their older stats, and
	/// a failed call (null) changes nothing.
	/// </summary>
	public void FriendsRefresh (List<string> ids) {
		CallCloud ("GetStats", new Dictionary<string, object> { { "Ids", ids } }, delegate (object result) {
			Dictionary<string, object> stats = result as Dictionary<string, object>;
			if (stats != null) {
				foreach (KeyValuePair<string, object> friend in stats) {
					List<string> friendStat = new List<string> ();
					foreach (object stat in (List<object>)friend.Value) {
						friendStat.Add (stat.ToString ());
					}
					// The indexer replaces an existing entry where Add would throw, so a repeated
					// refresh simply overwrites it.
					friendStats [friend.Key] = friendStat;
				}
			}
		});
	}

	/// <summary>
	/// Gives null for an id that no FriendsRefresh reply has filled yet, so callers must handle
	/// null.
	/// </summary>
	public List<string> GetFriendPersistent (string id) {
		List<string> stats;
		if (friendStats.TryGetValue (id, out stats)) {
			return stats;
		} else {
			return null;
		}
	}

	public void CreateChallenge (string opponentId, int score, int seed, float accuracy, float reflex) {
		// The opponent's name comes from MainMenu.mms and not from a parameter, so it must be set
		// before this call.
		CallCloud ("CreateChallenge", new Dictionary<string, object> { { "OpponentId", opponentId }, { "OpponentName", MainMenu.mms.opponentName },
			{ "Seed", seed }, { "Score", score }, { "Accuracy", accuracy }, { "Reflex", reflex } }, UploadDone);
	}

	public void RandomQueueCreate (int score, int seed, float accuracy, float reflex) {
		CallCloud ("RandomQueueCreate", new Dictionary<string, object> { { "Seed", seed }, { "Score", score }, { "Accuracy", accuracy }, { "Reflex", reflex } }, UploadDone);
	}

	void UploadDone (object result) {
		// True only when the reply had a non-null Success value; a failed call or an Error reply
		// gives false.
		LoadOnline.los.uploadFinished = result != null;
	}

	/// <summary>
	/// badgeOnly leaves the lists alone and only counts the challenges waiting for the player, for the
	/// Activity badge while that tab is closed.
	/// </summary>
	public void RefreshChallenges (bool badgeOnly) {
		CallCloud ("GetChallenges", new Dictionary<string, object> (), delegate (object result) {
			List<object> rows = result as List<object>;
			// A failed call (null) leaves both the lists and the badge as they were.
			if (rows == null) {
				return;
			}
			Activity activity = Activity.activityScript;
			if (!badgeOnly) {
				// All eight lists are cleared together and filled one row at a time, so index i
				// means the same challenge in every list.
				challengeIdList.Clear ();
				challengeNameList.Clear ();
				challengeSeedList.Clear ();
				challengeList.Clear ();
				persistentStats.Clear ();
				player1IdList.Clear ();
				player2IdList.Clear ();
				challengeStatus.Clear ();
				// Each row must be a dictionary holding all eight keys, or the cast or the lookup
				// throws.
				foreach (Dictionary<string, object> row in rows) {
					challengeIdList.Add (row ["Id"]);
					challengeNameList.Add (row ["Name"]);
					challengeSeedList.Add (row ["Seed"]);
					challengeList.Add (row ["Challenge"]);
					persistentStats.Add (row ["Stats"]);
					player1IdList.Add (row ["Player1"]);
					player2IdList.Add (row ["Player2"]);
					// MiniJSON gives numbers as long or double, hence the conversion to int.
					challengeStatus.Add (Convert.ToInt32 (row ["Status"]));
				}
				activity.ShowRefresh ();
			}
			// Recounted only while the Activity tab is closed. For example, statuses [1, 0, 1]
			// give a count of 2 and a badge reading "2"; a count of 0 clears the text and hides
			// the background.
			if (!activity.enabled) {
				activity.activityNotifications = 0;
				foreach (Dictionary<string, object> row in rows) {
					if (Convert.ToInt32 (row ["Status"]) == 1) {
						activity.activityNotifications++;
					}
				}
				if (activity.activityNotifications > 0) {
					activity.activityNotificationsText.text = activity.activityNotifications.ToString ();
				} else {
					activity.activityNotificationsText.text = string.Empty;
				}
				// The background also needs the text to be enabled, so a hidden text keeps the
				// background hidden too.
				activity.activityNotificationsBackground.enabled = activity.activityNotifications > 0 && activity.activityNotificationsText.enabled;
			}
		});
	}

	public void FinishChallenge (int score, float accuracy, float reflex, string challengeId, bool won, float experience) {
		CallCloud ("FinishChallenge", new Dictionary<string, object> { { "ChallengeId", challengeId }, { "Score", score }, { "Accuracy", accuracy }, { "Reflex", reflex } },
			delegate (object result) {
				// The result is ignored, so the match is counted even when the call failed.
				MatchCounted (won, experience);
			});
	}

	/// <summary>
	/// A found random match was handed to this player by RandomQueueFind, so it is finished like a
	/// friend's challenge.
	/// </summary>
	public void RandomQueueFound (int score, float accuracy, float reflex, string challengeId, bool won, float experience) {
		FinishChallenge (score, accuracy, reflex, challengeId, won, experience);
	}

	public void DeleteChallenge (string challengeId, bool won, float experience) {
		CallCloud ("DeleteChallenge", new Dictionary<string, object> { { "ChallengeId", challengeId } }, delegate (object result) {
			// As in FinishChallenge, the match is counted whatever the reply was.
			MatchCounted (won, experience);
		});
	}

	void MatchCounted (bool won, float experience) {
		SocialTab.sts.GamePlayed (won);
		StartCoroutine (ShowExperience (experience));
	}

	/// <summary>
	/// Runs SocialTab's experience bar on the results screen, then saves the stats with the new level.
	/// </summary>
	IEnumerator ShowExperience (float experience) {
		// SocialTab's enumerator is stepped by hand and each of its yields is passed on, so its
		// waits still work; SaveStats runs only after the bar ends, so the new level is the one
		// saved.
		IEnumerator bar = SocialTab.sts.ShowExperience (experience, ShowWinner.sws.levelProgression, ShowWinner.sws.levelEnd, ShowWinner.sws.levelText, ShowWinner.sws.levelXPText);
		while (bar.MoveNext ()) {
			yield return bar.Current;
		}
		SaveStats ();
	}

	/// <summary>
	/// The random match button: plays someone else's queued random match with its seed, or, when none
	/// is queued, a new match that is queued for someone else.
	/// </summary>
	public void PlayRandom () {
		// Without enough hearts nothing happens and no message is shown.
		if (Currency.cs.EnoughHearts ()) {
			CallCloud ("RandomQueueFind", new Dictionary<string, object> (), delegate (object result) {
				Dictionary<string, object> found = result as Dictionary<string, object>;
				MainMenu.mms.randomMatch = true;
				// A failed find call also gives null, so it starts a new queued match just as when
				// no match is waiting.
				if (found != null) {
					// Stats is expected in the same order as friendStats, [level, games won,
					// emoji], with at least three entries.
					List<object> stats = (List<object>)found ["Stats"];
					Dictionary<string, object> results = (Dictionary<string, object>)found ["Challenge"];
					if (randomChallenge == null) {
						randomChallenge = gameObject.AddComponent<ChallengeButton> ();
					}
					// The opponent is Player1, the player who queued the match.
					MainMenu.mms.opponentId = found ["Player1"].ToString ();
					MainMenu.mms.opponentName = found ["Name"].ToString ();
					MainMenu.mms.opponentLevel = stats [0].ToString ();
					MainMenu.mms.opponentGamesWon = stats [1].ToString ();
					MainMenu.mms.opponentEmoji = stats [2].ToString ();
					MainMenu.mms.challengeId = found ["Id"].ToString ();
					MainMenu.mms.challengeSeed = found ["Seed"].ToString ();
					randomChallenge.opponentId = MainMenu.mms.opponentId;
					randomChallenge.opponentName = MainMenu.mms.opponentName;
					randomChallenge.challengeId = MainMenu.mms.challengeId;
					// Formatted as Activity formats a listed challenge's results.
					randomChallenge.player1Score = results ["Player1Score"].ToString ();
					randomChallenge.player1Accuracy = Format (results ["Player1Accuracy"], "0");
					randomChallenge.player1Reflex = Format (results ["Player1Reflex"], "0.00");
					randomChallenge.profileSprite = null;
					randomChallenge.GetPicture ();
					ShowWinner.sws.currentChallenge = randomChallenge;
					// False here when playing a queued match, and true below when starting a new
					// one.
					MainMenu.mms.OnlinePlay (false);
				} else {
					MainMenu.mms.opponentId = "Unknown";
					MainMenu.mms.opponentName = "Random Opponent";
					MainMenu.mms.opponentLevel = string.Empty;
					MainMenu.mms.opponentGamesWon = string.Empty;
					MainMenu.mms.opponentEmoji = string.Empty;
					MainMenu.mms.OnlinePlay (true);
				}
				// Both run in either case, after the reply arrives, so the heart is spent even
				// when no match was found.
				GameCenter.gcs.AchievementRandomMatch ();
				Currency.cs.UseHeart ();
			});
		}
	}

	/// <summary>
	/// Nonzero values use "#.##", which gives at most two decimals and no leading zero: 12.5 gives
	/// "12.5" and 0.456 gives ".46". Zero returns the given text instead, because "#.##" turns 0
	/// into an empty string.
	/// </summary>
	string Format (object value, string zero) {
		float number = float.Parse (value.ToString ());
		if (number != 0) {
			return number.ToString ("#.##");
		} else {
			return zero;
		}
	}

	/// <summary>
	/// Calls a cloud function; done gets the reply's Success value on the main thread, or null when
	/// the call failed or answered an Error.
	/// </summary>
	void CallCloud (string function, Dictionary<string, object> parameters, Action<object> done) {
		// The cloud function's return value is a JSON string, which is parsed below.
		ParseCloud.CallFunctionAsync<string> (function, parameters).ContinueWith ((Task<string> t) => {
			object success = null;
			string problem = null;
			if (t.IsFaulted || t.IsCanceled) {
				if (t.Exception != null) {
					// The base exception's message is the innermost error, not the task's wrapper
					// around it.
					problem = t.Exception.GetBaseException ().Message;
				} else {
					problem = "cancelled";
				}
			} else {
				Dictionary<string, object> reply = Json.Deserialize (t.Result) as Dictionary<string, object>;
				if (reply == null || !reply.TryGetValue ("Success", out success)) {
					// Without a Success key, as in an Error reply, the whole raw reply is logged
					// and success stays null.
					problem = t.Result;
				}
			}
			// done is called on failure as well, with null, so every callback must treat null as
			// failure.
			Loom.QueueOnMainThread (delegate() {
				if (problem != null) {
					Debug.Log (function + ": " + problem);
				}
				if (done != null) {
					done (success);
				}
			});
		});
	}
}
