/*
 * One row in the friend list, sortable by friend name, that shows the friend's picture and starts
 * a match against them. GetPicture reuses ChallengeButton's static sprite cache keyed by id. On a
 * miss it asks the Graph API for the picture URL, downloads it in a coroutine, stores the sprite
 * in that cache and shows it on this row alone, without ChallengeButton's waiting-row lists.
 * PlayFriend copies the friend's stored level, wins and emoji into MainMenu, or defaults, then
 * starts an online match, reports the friend-match achievement and spends a heart.
 */
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Parse;
using Facebook.Unity;
using UniRateMiniJSON;
using UnityEngine;

public class FriendButton : MonoBehaviour, IComparable<FriendButton> { 

	public RectTransform rectTransform;
	public Image profilePictureImage;
	public Image profileStrokeImage;
	public Image profileLevelImage;
	public Image levelCrownImage;
	public Text friendNameText;
	public string friendName;
	public string friendId;
	public Button playButton;
	public Image playButtonImage;
	public Button chatButton;
	public Image chatButtonImage;
	public Image buttonSeperator;

	public int CompareTo(FriendButton other){
		
		// Sorts by friend name; null names go last.
		if (friendName == null && other.friendName == null) {
			return 0;
		} else if (friendName == null){
			return 1;
		} else if (other.friendName == null){
			return -1;
		}
		return friendName.CompareTo(other.friendName);

	}

	public void GetPicture(){
		Sprite returnedSprite;
		if (ChallengeButton.profilePictureDict.TryGetValue (friendId, out returnedSprite)) {
			profilePictureImage.sprite = returnedSprite;
		} else {
			FB.API ("/" + friendId + "/picture?redirect=false&width=256&height=256", HttpMethod.GET, delegate (IGraphResult pictureResult) {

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
		// On a download error the row keeps its current sprite and nothing is cached.
		if (www.error != null) {
			yield break;
		}
		Texture2D texture = www.texture;
		Sprite returnedSprite = Sprite.Create (texture, new Rect (0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		ChallengeButton.profilePictureDict [friendId] = returnedSprite;
		profilePictureImage.sprite = returnedSprite;
	}

	public void PlayFriend(){
		// Needs unblocked social presses and enough hearts; the heart is spent only after the
		// match starts.
		if (!SocialTab.sts.stopSocialPresses && Currency.cs.EnoughHearts ()) {

			// The list is read as level, games won and emoji, in that order; with no stored data
			// the friend is shown as level 1 with 0 wins and emoji 0.
			List<string> persistentData = ParseCode.pcs.GetFriendPersistent (friendId);
			if (persistentData != null) {
				MainMenu.mms.opponentLevel = persistentData[0];
				MainMenu.mms.opponentGamesWon = persistentData[1];
				MainMenu.mms.opponentEmoji = persistentData[2];
			} else {
				MainMenu.mms.opponentLevel = "1";
				MainMenu.mms.opponentGamesWon = "0";
				MainMenu.mms.opponentEmoji = "0";
			}


			MainMenu.mms.opponentId = friendId;
			MainMenu.mms.opponentName = friendName;
			// Passes true here, where ChallengeButton.PlayChallenge passes false.
			MainMenu.mms.OnlinePlay (true);
			GameCenter.gcs.AchievementFriendMatch ();
			Currency.cs.UseHeart ();
		}
	}
}
