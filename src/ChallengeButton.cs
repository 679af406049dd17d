/*
 * One row in a list of challenges against an opponent: it holds the opponent's details and both
 * players' results, sorts by opponent name, loads the opponent's profile picture and lets the
 * player delete, play or replay the challenge. Picture loading shares two static dictionaries with
 * other rows: a sprite cache keyed by opponent id, and lists of rows waiting on an id whose
 * download has started. The first row for an id sends the request, and the finished download fills
 * every waiting row. Deleting calls a Parse cloud function whose continuation may run off Unity's
 * main thread, so its UI work is queued through Loom.QueueOnMainThread. Playing and replaying
 * remove the row from Activity's ready list, hide it, re-lay the list and copy opponent data into
 * MainMenu before the match or replay starts.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using Parse;
using UniRateMiniJSON;
using Facebook.Unity;
using CodeStage.AntiCheat.ObscuredTypes;

public class ChallengeButton : MonoBehaviour, IComparable<ChallengeButton> {
	public RectTransform rectTransform;
	public Text challengeText;
	public Image profilePicture;
	public Sprite profileSprite;
	public Image profileStroke;
	public Button acceptButton;
	public Image acceptButtonImage;
	public Button xButton;
	public Image xButtonImage;
	public Image seperator;
	public Image completeButtonImage;
	public Button completeButton;
	public int challengeStatus;
	public int challengeIndex;
	public string opponentId;
	public string opponentName;
	public string opponentLevel;
	public string opponentGamesWon;
	public string opponentEmoji;
	public string challengeSeed;
	public string challengeId;
	public string player1Score;
	public string player2Score;
	public string player1Accuracy;
	public string player2Accuracy;
	public string player1Reflex;
	public string player2Reflex;
	public string player2ObjectId;
	static int completeNames;
	static int pendingNames;
	static int readyNames;
	/// <summary>
	/// Sprites keyed by opponent or friend id; FriendButton also reads and writes this cache, so a
	/// picture fetched by either kind of row is reused by both.
	/// </summary>
	public static Dictionary<string, Sprite> profilePictureDict = new Dictionary<string, Sprite> { };
	/// <summary>
	/// Rows waiting for a picture whose Graph request has started, keyed by opponent id; an id
	/// present here means a request is already out, so later rows join its list instead of sending
	/// another.
	/// </summary>
	public static Dictionary<string, List<ChallengeButton>> holdPictureDict = new Dictionary<string, List<ChallengeButton>> { };
	public Dictionary<string, object> challengeDict = new Dictionary<string, object>();
	/// <summary>
	/// Alphabetical by opponent name, with nameless rows after named ones; for example "Bob", null,
	/// "Ann" sorts to "Ann", "Bob", null.
	/// </summary>
	public int CompareTo(ChallengeButton other){

		if (opponentName == null && other.opponentName == null) {
			return 0;
		} else if (opponentName == null){
			return 1;
		} else if (other.opponentName == null){
			return -1;
		} else{
			return opponentName.CompareTo (other.opponentName);

		}
	}

	public void GetPicture(){
		Sprite returnedSprite;
		// A cached sprite is applied at once; profileSprite is set even when no Image is assigned.
		if (profilePictureDict.TryGetValue (opponentId, out returnedSprite)) {
			if (profilePicture != null) {
				profilePicture.sprite = returnedSprite;
			}
			profileSprite = returnedSprite;
		} else if (holdPictureDict.ContainsKey (opponentId)) {
			holdPictureDict [opponentId].Add (this);
		} else {
			holdPictureDict[opponentId] = new List<ChallengeButton> { };
			holdPictureDict[opponentId].Add (this);

			// With redirect=false the Graph API answers with JSON holding data.url instead of the
			// image itself, and the callback reads that URL before downloading.
			FB.API ("/" + opponentId + "/picture?redirect=false&width=256&height=256", HttpMethod.GET, delegate (IGraphResult pictureResult) {

				Dictionary<string, object> deserializedObj = Json.Deserialize (pictureResult.RawResult) as Dictionary<string,object>;
				object nextNode = null;
				if (deserializedObj != null) {
					if (deserializedObj.TryGetValue ("data", out nextNode)) {
						Dictionary<string, object> dataObject = (Dictionary<string, object>)nextNode;
						object urlVal = null;
						if (dataObject.TryGetValue ("url", out urlVal)) {
							StartCoroutine (QueryPicture (urlVal.ToString ()));
						}
					}
				}

			});
		}
	}

	IEnumerator QueryPicture(string url){
		WWW www = new WWW (url);
		yield return www;
		// On a download error nothing is cached and the waiting rows keep their current sprite.
		if (www.error != null) {
			yield break;
		}
		Texture2D texture = www.texture;
		Sprite returnedSprite = Sprite.Create (texture, new Rect (0, 0, texture.width, texture.height), new Vector2 (0.5f, 0.5f));
		profilePictureDict [opponentId] = returnedSprite;

		// This list includes the row running the coroutine, since GetPicture added it before
		// sending the request.
		List<ChallengeButton> waitingButtons = holdPictureDict [opponentId];
		for (int i = 0; i < waitingButtons.Count; i++) {
			if (waitingButtons[i].profilePicture != null) {
				waitingButtons[i].profilePicture.sprite = returnedSprite;
			}

			waitingButtons[i].profileSprite = returnedSprite;
		}
	}



	public void DeleteChallenge(){
		// Ignored while Activity blocks presses; the row is removed only after the server replies
		// with Success.
		if (!Activity.activityScript.stopActivityPresses) {

			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters ["ChallengeId"] = challengeId;
			ParseCloud.CallFunctionAsync<string> ("DeleteChallenge", parameters).ContinueWith ((Task<string> t) => {
				if (t.IsFaulted || t.IsCanceled) {
					Loom.QueueOnMainThread (delegate() {
						Notifications.ns.ShowNotification ("Could not connect to the server.", false, true, false, 5);
					});
				} else if (t.IsCompleted) {
					Dictionary<string, object> deserializedObject = Json.Deserialize(t.Result) as Dictionary<string,object>;
					object nextNode = null;
					if (deserializedObject != null) {
						// A reply with an Error key shows its Message, or empty text if Message is
						// missing; a reply with neither Error nor Success changes nothing.
						if (deserializedObject.TryGetValue("Error", out nextNode)) {
							int errorNum = int.Parse(nextNode.ToString());
							int errorCode = -1;
							string errorMessage = string.Empty;
							if (deserializedObject.TryGetValue("Message", out nextNode)) {
								errorMessage = nextNode.ToString();
							}

							if (errorNum == 0) {
								if (deserializedObject.TryGetValue("Code", out nextNode)) {
									errorCode = int.Parse(nextNode.ToString());
								}
							}
							Loom.QueueOnMainThread (delegate() {
								Notifications.ns.ShowNotification (errorMessage, false, true, false, 5);
							});
						} else if (deserializedObject.TryGetValue("Success", out nextNode)) {
							Loom.QueueOnMainThread (delegate() {
								// The same three steps run in the same order in PlayChallenge and
								// ViewReplay.
								Activity.activityScript.challengeReady.Remove(this);
								Activity.activityScript.ChallengeButtonOff (challengeIndex);
								Activity.activityScript.PlaceChallengeButtons ();
							});
						} 
					}
				}
			});
		}
	}

	/// <summary>
	/// Hides every part of the row; the challenge text's first child is expected to carry a second
	/// Text, and the complete button is made non-interactable rather than disabled.
	/// </summary>
	public void ChallengeOff(){
		challengeText.enabled = false;
		challengeText.transform.GetChild (0).GetComponent<Text> ().enabled = false;
		profilePicture.enabled = false;
		acceptButton.enabled = false;
		acceptButtonImage.enabled = false;
		xButton.enabled = false;
		xButtonImage.enabled = false;
		seperator.enabled = false;
		completeButtonImage.enabled = false;
		completeButton.interactable = false;
	}

	public void PlayChallenge(){

		// Needs enough hearts as well as unblocked presses; the heart is spent by UseHeart only
		// after the match has been started.
		if (!Activity.activityScript.stopActivityPresses && Currency.cs.EnoughHearts()) {
			Activity.activityScript.challengeReady.Remove(this);
			Activity.activityScript.ChallengeButtonOff (challengeIndex);
			Activity.activityScript.PlaceChallengeButtons ();
			MainMenu.mms.opponentId = opponentId;
			MainMenu.mms.challengeId = challengeId;
			MainMenu.mms.opponentName = opponentName;
			MainMenu.mms.challengeSeed = challengeSeed;
			MainMenu.mms.opponentLevel = opponentLevel;
			MainMenu.mms.opponentGamesWon = opponentGamesWon;
			MainMenu.mms.opponentEmoji = opponentEmoji;
			// Passes false here, where FriendButton.PlayFriend passes true.
			MainMenu.mms.OnlinePlay (false);
			// ShowWinner keeps this row as the current challenge, as ViewReplay also does.
			ShowWinner.sws.currentChallenge = this;
			Currency.cs.UseHeart ();
		}
	}

	/// <summary>
	/// Unlike PlayChallenge it needs no heart and spends none, and it does not copy challengeId or
	/// challengeSeed into MainMenu.
	/// </summary>
	public void ViewReplay(){
		if (!Activity.activityScript.stopActivityPresses) {

			Activity.activityScript.challengeReady.Remove (this);
			Activity.activityScript.ChallengeButtonOff (challengeIndex);
			Activity.activityScript.PlaceChallengeButtons ();
			ShowWinner.sws.currentChallenge = this;
			MainMenu.mms.opponentId = opponentId;
			MainMenu.mms.opponentName = opponentName;
			MainMenu.mms.opponentLevel = opponentLevel;
			MainMenu.mms.opponentGamesWon = opponentGamesWon;
			MainMenu.mms.opponentEmoji = opponentEmoji;
			InterfaceController.ics.InterfaceOff();
			ShowWinner.sws.MultiplayerReplay();
		}
	}
}
