/*
 * Drives a social panel: it keeps the player's level, experience, wins and games played in
 * ObscuredPrefs, lays out a scrollable list of the player's Facebook friends, and shows the
 * profile name and picture. Update turns single-finger vertical drags into scrolling of
 * socialFolder, with rubber-band overscroll and a decaying fling, and CheckVisible hides rows
 * outside the canvas as the folder moves. FriendsListCallback reuses or instantiates FriendButton
 * rows, places them 256 units apart and sets botBoundary and screenBoundary, which bound the
 * scroll. SocialTabOn and SocialTabOff show or hide the panel's elements and enable or disable the
 * component, which also stops Update and makes the friends callback return early. Awake reads
 * level and experience from local or PreviousId keys, while PopulatePersistant, AddExperience and
 * GamePlayed use keys prefixed with the access token's user id.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using UniRateMiniJSON;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using System.Collections.Generic;

public class SocialTab : MonoBehaviour
{
	/// <summary>
	/// Set to the latest instance in Awake, so other scripts reach this component through it.
	/// </summary>
	public static SocialTab sts;

	public Image socialTabImage;

	public GameObject FriendContainerPrefab;
	public List<FriendButton> friendButtons = new List<FriendButton>();
	public List<string> playerID = new List<string>();
	public List<string> playerNames = new List<string>();
	public Canvas mainCanvas;

	public Sprite profilePicture;
	public string profileName;
	public RectTransform socialFolder;
	public Image profileImage;
	public Text profileNameText;
	public List<Image> profileImages;
	public List<Text> profileTexts;
	public Text gamesPlayedText;
	public Text gamesWonText;
	public Image emojiImage;
	public Image emojiButtonImage;

	/// <summary>
	/// Tints applied to socialTabImage when the tab is opened or closed.
	/// </summary>
	Color onColor = new Color(1, 1, 1, 1);
	Color offColor = new Color(0, 0, 0, 0.33f);

	/// <summary>
	/// Lowest row's y minus one row height, set in FriendsListCallback; scrolling stops once the
	/// folder's y plus this value passes screenBoundary.
	/// </summary>
	public float botBoundary;
	/// <summary>
	/// Starts at 256 above the canvas bottom and is raised to botBoundary when the list is short,
	/// which makes the scroll limit 0.
	/// </summary>
	float screenBoundary;
	/// <summary>
	/// How far the current drag has been pulled back past a limit; used on release to damp the
	/// fling.
	/// </summary>
	float rubberBandOffset;
	/// <summary>
	/// Counts consecutive move frames of at most 10 units; after more than 3 the fling velocity is
	/// cleared, so a drag that pauses before release does not fling.
	/// </summary>
	int framesStill;
	bool velocitySwipe;
	float velocityTimer;
	/// <summary>
	/// Converts screen pixels to canvas units, e.g. a canvas 2048 tall on a 1024 pixel screen gives
	/// 2.
	/// </summary>
	float canvasModifier;
	float canvasSizeY;
	float startPosition;
	float startTouchPosition;
	float previousPosition;
	float currentPosition;
	float releaseVelocity;

	int currentLevel;
	float currentExperience;
	float targetExperience;
	public Text profileLevelText;
	int currentEmoji;
	int gamesWon;
	int gamesPlayed;

	public bool stopSocialPresses;

	void Awake()
	{
		sts = this;

		currentLevel = 1;
		currentExperience = 0;
		// A stored level of 0 under the PreviousId key is read as level 1. Each level needs level
		// times 100 experience, e.g. level 3 needs 300.
		if (ObscuredPrefs.HasKey("LocalLevel"))
		{
			currentLevel = ObscuredPrefs.GetInt("LocalLevel");
		}
		else if (ObscuredPrefs.HasKey("PreviousId"))
		{
			currentLevel = ObscuredPrefs.GetInt(ObscuredPrefs.GetString("PreviousId") + "CurrentLevel");
			if (currentLevel == 0)
			{
				currentLevel = 1;
			}
		}
		profileLevelText.text = "Level " + currentLevel;

		if (ObscuredPrefs.HasKey("LocalExperience"))
		{
			currentExperience = ObscuredPrefs.GetFloat("LocalExperience");

			targetExperience = (float)currentLevel * 100;
		}
		else if (ObscuredPrefs.HasKey("PreviousId"))
		{
			currentExperience = ObscuredPrefs.GetFloat(ObscuredPrefs.GetString("PreviousId") + "CurrentExperience");

			targetExperience = (float)currentLevel * 100;
		}
		else
		{
			targetExperience = 100;
		}
	}

	/// <summary>
	/// Needs a current access token. Each stat is read from the user id plus a fixed name, and a
	/// missing key is written with its default (level 1, 0 experience, 0 wins, 0 played) so later
	/// reads find it.
	/// </summary>
	public void PopulatePersistant()
	{
		string userID = AccessToken.CurrentAccessToken.UserId;

		if (ObscuredPrefs.HasKey(userID + "CurrentLevel"))
		{
			currentLevel = ObscuredPrefs.GetInt(userID + "CurrentLevel");
			targetExperience = (float)currentLevel * 100;
		}
		else
		{
			currentLevel = 1;
			targetExperience = (float)currentLevel * 100;
			ObscuredPrefs.SetInt(userID + "CurrentLevel", currentLevel);
		}
		profileLevelText.text = "Level " + currentLevel;

		if (ObscuredPrefs.HasKey(userID + "CurrentExperience"))
		{
			currentExperience = ObscuredPrefs.GetFloat(userID + "CurrentExperience", currentExperience);
		}
		else
		{
			currentExperience = 0;
			ObscuredPrefs.SetFloat(userID + "CurrentExperience", currentExperience);
		}

		if (ObscuredPrefs.HasKey(userID + "GamesWon"))
		{
			gamesWon = ObscuredPrefs.GetInt(userID + "GamesWon");
		}
		else
		{
			gamesWon = 0;
			ObscuredPrefs.SetInt(userID + "GamesWon", gamesWon);
		}
		gamesWonText.text = gamesWon.ToString();

		if (ObscuredPrefs.HasKey(userID + "GamesPlayed"))
		{
			gamesPlayed = ObscuredPrefs.GetInt(userID + "GamesPlayed");
		}
		else
		{
			gamesPlayed = 0;
			ObscuredPrefs.SetInt(userID + "GamesPlayed", gamesPlayed);
		}
		gamesPlayedText.text = gamesPlayed.ToString();
	}

	// Use this for initialization
	void Start()
	{
		canvasSizeY = mainCanvas.GetComponent<RectTransform>().sizeDelta.y;

		canvasModifier = canvasSizeY / Screen.height;

		// Equals 256 minus the canvas height, e.g. -1792 for a 2048 canvas.
		screenBoundary = -Screen.height * canvasModifier + 256;
	}

	// Update is called once per frame
	void Update()
	{
		// Only single-finger touches scroll, and not while the touch is inside the emoji rect or
		// the tutorial is enabled.
		if (Input.touchCount == 1 && !EmojiSelection.ess.insideEmojiRect && !FirstPlayTutorial.fPTS.enabled)
		{
			Touch touch = Input.GetTouch(0);

			if (touch.phase == TouchPhase.Began)
			{
				// Each move places the folder at this start position plus the finger's travel
				// since the touch began.
				startPosition = socialFolder.anchoredPosition.y;
				startTouchPosition = touch.position.y * canvasModifier;
				currentPosition = touch.position.y * canvasModifier;
				previousPosition = currentPosition;

				velocitySwipe = false;
				releaseVelocity = 0;
				rubberBandOffset = 0;
			}
			else if (touch.phase == TouchPhase.Moved)
			{
				previousPosition = currentPosition;
				currentPosition = touch.position.y * canvasModifier;

				float calcPos = startPosition - ((startTouchPosition) - (touch.position.y * canvasModifier));

				rubberBandOffset = 0;

				// Pulled past the top: t is calcPos over minus the canvas height, e.g. canvas 2048
				// and calcPos -512 give t 0.25, offset 256, and the folder drawn at -256. Lerp
				// clamps t at 1, so the offset never exceeds half the canvas.
				if (calcPos < 0)
				{
					rubberBandOffset = Mathf.Lerp(0, canvasSizeY / 2, calcPos / (-Screen.height * canvasModifier));
					calcPos += rubberBandOffset;
				}
				else if (calcPos + botBoundary > screenBoundary)
				{
					// Past the bottom limit: the same resistance, measured over the canvas height
					// plus 256 and subtracted instead of added.
					float newModBoundary = (screenBoundary) - (calcPos + botBoundary);
					float newModDistance = Screen.height * canvasModifier + 256;
					rubberBandOffset = Mathf.Lerp(0, canvasSizeY / 2, Mathf.Abs(newModBoundary) / newModDistance);
					calcPos -= rubberBandOffset;
				}

				socialFolder.anchoredPosition = new Vector2(socialFolder.anchoredPosition.x, calcPos);

				CheckVisible();

				// A move over 10 units in one frame counts as a swipe: it sets stopSocialPresses
				// and keeps that frame's delta, clamped to plus or minus the canvas height, as
				// fling velocity.
				if (Mathf.Abs(currentPosition - previousPosition) > 10)
				{
					stopSocialPresses = true;
					releaseVelocity = currentPosition - previousPosition;

					releaseVelocity = Mathf.Clamp(releaseVelocity, -Screen.height * canvasModifier, Screen.height * canvasModifier);
					framesStill = 0;
				}
				else
				{
					framesStill++;
					if (framesStill > 3)
					{
						releaseVelocity = 0;
					}
				}
			}
			else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				// The fling is damped by how far the drag was stretched: offset 256 on a 2048
				// canvas gives t 0.25 and a factor of 0.875, and a full stretch halves it.
				releaseVelocity *= Mathf.Lerp(1, 0.5f, rubberBandOffset / (canvasSizeY / 2));
				velocitySwipe = true;
				velocityTimer = 0;
			}
		}

		if (velocitySwipe)
		{
			// The fling loses a deltaTime fraction of its speed each frame, about 1.7% at 60 fps.
			releaseVelocity -= releaseVelocity * Time.deltaTime;

			float newPosition = socialFolder.anchoredPosition.y + releaseVelocity;

			// Past the top, velocity is halved every frame until it is at most 5, then zeroed.
			// After that velocityTimer rises at double rate and the position eases toward 0,
			// ending when the timer reaches 0.6, about 0.3 seconds, which also clears
			// stopSocialPresses.
			if (socialFolder.anchoredPosition.y < 0)
			{
				if (releaseVelocity != 0)
				{
					releaseVelocity *= 0.5f;
					if (Mathf.Abs(releaseVelocity) <= 5)
					{
						releaseVelocity = 0;
					}
				}
				else
				{
					velocityTimer += Time.deltaTime * 2;
					newPosition = Mathf.Lerp(newPosition, 0, velocityTimer);

					if (velocityTimer >= 0.6f)
					{
						releaseVelocity = 0;
						velocitySwipe = false;
						stopSocialPresses = false;
					}
				}
			}
			else if (socialFolder.anchoredPosition.y + botBoundary > screenBoundary)
			{
				// Same handling past the bottom, easing toward screenBoundary minus botBoundary,
				// the highest allowed folder y.
				if (releaseVelocity != 0)
				{
					releaseVelocity *= 0.5f;
					if (Mathf.Abs(releaseVelocity) <= 5)
					{
						releaseVelocity = 0;
					}
				}
				else
				{
					velocityTimer += Time.deltaTime * 2;
					newPosition = Mathf.Lerp(newPosition, screenBoundary - botBoundary, velocityTimer);

					if (velocityTimer >= 0.6f)
					{
						releaseVelocity = 0;
						velocitySwipe = false;
						stopSocialPresses = false;
					}
				}
			}
			else if (Mathf.Abs(releaseVelocity) < 5)
			{
				// Inside the bounds the fling ends once slower than 5 units per frame; the
				// position computed this frame is still applied below.
				releaseVelocity = 0;
				velocitySwipe = false;
				stopSocialPresses = false;
			}

			socialFolder.anchoredPosition = new Vector2(socialFolder.anchoredPosition.x, newPosition);

			CheckVisible();

		}
	}

	/// <summary>
	/// Hides rows that are fully above the top edge or below the canvas bottom, using each row's
	/// 128 offset. Visible friend rows are shown again. The play button's enabled state marks
	/// whether a row is currently shown, so each row is toggled only when that state changes.
	/// </summary>
	void CheckVisible()
	{
		// Rows whose friendName was cleared when the friend list shrank stay hidden here, since
		// the show branch needs a name.
		for (int i = 0; i < friendButtons.Count; i++)
		{
			if (friendButtons[i].rectTransform.anchoredPosition3D.y - 128 + socialFolder.anchoredPosition3D.y > 0)
			{
				if (friendButtons[i].playButton.enabled)
				{
					FriendButtonOff(i);
				}
			}
			else if (friendButtons[i].rectTransform.anchoredPosition3D.y - 128 + socialFolder.anchoredPosition3D.y < -canvasSizeY)
			{
				if (friendButtons[i].playButton.enabled)
				{
					FriendButtonOff(i);
				}
			}
			else
			{
				if (!friendButtons[i].playButton.enabled && friendButtons[i].friendName != null)
				{
					FriendButtonOn(i);
				}
			}
		}
	}

	public void GetProfile()
	{
		// The name is cached in profileName after the first successful /me reply, so later calls
		// just show it. A reply without a name leaves the text unchanged.
		if (profileName.Length == 0)
		{
			FB.API("/me", HttpMethod.GET, delegate (IGraphResult profileResult)
			{
				Dictionary<string, object> dict = Json.Deserialize(profileResult.RawResult) as Dictionary<string, object>;
				object gotValue;
				if (dict != null && dict.TryGetValue("name", out gotValue))
				{
					profileName = gotValue.ToString();
					profileNameText.text = profileName;
				}
			});
		}
		else
		{
			profileNameText.text = profileName;
		}
	}

	public void GetFriends()
	{
		FB.API("/me/friends", HttpMethod.GET, FriendsListCallback);
	}

	private void FriendsListCallback(IGraphResult result)
	{
		// On error the bounds are reset as for an empty list: with a 2048 canvas screenBoundary
		// -1792 is below -996, so it becomes -996 and the scroll limit is 0.
		if (!string.IsNullOrEmpty(result.Error))
		{
			Notifications.ns.ShowNotification("Error contacting facebook", false, true, false, 5);

			screenBoundary = -Screen.height * canvasModifier + 256;
			botBoundary = -996;

			if (botBoundary > screenBoundary)
			{
				screenBoundary = botBoundary;
			}
			return;
		}

		// The component is disabled while the tab is off or the invite dialog is open; a reply
		// then is ignored and the rows are left as they were.
		if (!this.enabled)
		{
			return;
		}

		Dictionary<string, object> dict = Json.Deserialize(result.RawResult) as Dictionary<string, object>;
		object gotValue;
		List<object> friendGroup = new List<object>();

		// Both lists are rebuilt on every reply, in the order of the data array.
		playerID.Clear();
		playerNames.Clear();

		if (dict.TryGetValue("data", out gotValue))
		{
			friendGroup = (List<object>)gotValue;

			for (int i = 0; i < friendGroup.Count; i++)
			{
				Dictionary<string, object> singleFriend = (Dictionary<string, object>)friendGroup[i];
				playerID.Add(singleFriend["id"].ToString());
				playerNames.Add(singleFriend["name"].ToString());
			}
		}

		int friendsNum = playerID.Count;

		if (friendsNum > 0)
		{
			// Existing rows are reused: missing ones are instantiated under socialFolder, and
			// surplus ones, counted from the end, are hidden and have their name cleared rather
			// than destroyed. E.g. 5 rows and 3 friends give numDiff -2, so rows 3 and 4 are
			// cleared.
			int numDiff = friendsNum - friendButtons.Count;

			if (numDiff > 0)
			{
				for (int i = 0; i < numDiff; i++)
				{
					GameObject newButton = Instantiate(FriendContainerPrefab);
					newButton.transform.SetParent(socialFolder.transform, false);

					friendButtons.Add(newButton.GetComponent<FriendButton>());
				}
			}
			else if (numDiff < 0)
			{
				for (int i = numDiff; i < 0; i++)
				{
					int buttonIndex = friendButtons.Count + i;
					FriendButtonOff(buttonIndex);

					friendButtons[buttonIndex].friendName = null;
				}
			}

			List<string> friendIds = new List<string>();

			// The first friendsNum rows get name, text and id, load their picture, and are shown.
			for (int i = 0; i < friendsNum; i++)
			{
				friendButtons[i].friendName = playerNames[i];
				friendButtons[i].friendNameText.text = playerNames[i];
				friendButtons[i].friendId = playerID[i];
				friendIds.Add(playerID[i]);
				friendButtons[i].GetPicture();
				FriendButtonOn(i);
			}

			// Sorts the rows with FriendButton's own comparison; positions are assigned afterward,
			// so the on-screen order follows the sort.
			friendButtons.Sort();

			float rowY = -996;

			for (int j = 0; j < friendsNum; j++)
			{
				// Rows step down 256 units from -996, e.g. j 3 gives -1764. With 4 friends
				// botBoundary is -2020, and on a 2048 canvas the folder can rise to 228.
				rowY = -996 - (j * 256);

				friendButtons[j].rectTransform.anchoredPosition = new Vector2(friendButtons[j].rectTransform.anchoredPosition.x, rowY);
			}

			screenBoundary = -Screen.height * canvasModifier + 256;
			// The scroll limit is one row below the last friend's row. The screen bound is used if
			// that is lower, so short lists don't scroll.
			botBoundary = friendButtons[friendsNum - 1].rectTransform.anchoredPosition.y - 256;

			if (botBoundary > screenBoundary)
			{
				screenBoundary = botBoundary;
			}

			// Stats are requested only when ParseCode.pcs holds fewer entries than there are
			// friends.
			if (ParseCode.pcs.friendStats.Count < friendsNum)
			{
				ParseCode.pcs.FriendsRefresh(friendIds);
			}
		}
		else
		{
			screenBoundary = -Screen.height * canvasModifier + 256;
			botBoundary = -996;

			if (botBoundary > screenBoundary)
			{
				screenBoundary = botBoundary;
			}
		}
	}

	public void InviteFriends()
	{
		AudioControler.aCS.ButtonHitFX();

		// Disabled during the dialog so scrolling stops and friends replies are ignored; the
		// callback re-enables it whatever the outcome.
		this.enabled = false;

		string title = "Come play with me!";
		// The app_non_users filter offers only friends who do not use the app.
		List<object> filter = new List<object>() { "app_non_users" };

		FB.AppRequest(title, null, filter, null, null, null, null, delegate (IAppRequestResult inviteResult)
		{
			Dictionary<string, object> dict = Json.Deserialize(inviteResult.RawResult) as Dictionary<string, object>;
			object result = null;

			if (dict != null)
			{
				dict.TryGetValue("did_complete", out result);
			}

			// Only an explicit did_complete of true counts; a missing key or an unparsable reply
			// skips InviteAFriend.
			if (result != null && (bool)result)
			{
				GameCenter.gcs.InviteAFriend();
			}

			this.enabled = true;
		});
	}

	public void FriendButtonOff(int index)
	{
		friendButtons[index].profilePictureImage.enabled = false;
		friendButtons[index].profileStrokeImage.enabled = false;
		friendButtons[index].friendNameText.enabled = false;
		// A disabled playButton is what CheckVisible reads as the row being hidden.
		friendButtons[index].playButton.enabled = false;
		friendButtons[index].playButtonImage.enabled = false;
		friendButtons[index].buttonSeperator.enabled = false;
	}

	public void FriendButtonOn(int index)
	{
		friendButtons[index].profilePictureImage.enabled = true;
		friendButtons[index].profileStrokeImage.enabled = true;
		friendButtons[index].friendNameText.enabled = true;
		friendButtons[index].playButton.enabled = true;
		friendButtons[index].playButtonImage.enabled = true;
		friendButtons[index].buttonSeperator.enabled = true;
	}

	public void SocialTabOff()
	{
		StartCoroutine(EmojiSelection.ess.SelectionOff());

		for (int i = 0; i < friendButtons.Count; i++)
		{
			FriendButtonOff(i);
		}

		profileImage.enabled = false;
		profileNameText.enabled = false;
		for (int i = 0; i < profileImages.Count; i++)
		{
			profileImages[i].enabled = false;
		}
		for (int i = 0; i < profileTexts.Count; i++)
		{
			profileTexts[i].enabled = false;
		}
		gamesPlayedText.enabled = false;
		gamesWonText.enabled = false;
		socialTabImage.color = offColor;
		emojiImage.enabled = false;
		emojiButtonImage.enabled = false;
		emojiButtonImage.GetComponent<Button>().interactable = false;

		// Disabled last, which stops Update, so any drag or fling halts.
		this.enabled = false;
	}

	public void SocialTabOn()
	{
		// Enabled first, so the friends reply requested by GetFriends below is not ignored. Each
		// opening re-requests the friend list; picture and name come from their caches after the
		// first success.
		this.enabled = true;
		EmojiSelection.ess.PlaceSavedEmoji();

		profileLevelText.text = "Level " + currentLevel;

		profileImage.enabled = true;
		profileNameText.enabled = true;
		for (int i = 0; i < profileImages.Count; i++)
		{
			profileImages[i].enabled = true;
		}
		for (int i = 0; i < profileTexts.Count; i++)
		{
			profileTexts[i].enabled = true;
		}
		gamesPlayedText.enabled = true;
		gamesWonText.enabled = true;
		GetPicture();
		GetFriends();
		GetProfile();
		socialTabImage.color = onColor;
		emojiImage.enabled = true;
		emojiButtonImage.enabled = true;
		emojiButtonImage.GetComponent<Button>().interactable = true;
	}

	public void GetPicture()
	{
		if (profilePicture != null)
		{
			profileImage.sprite = profilePicture;
		}
		else
		{
			// redirect=false makes the Graph API return JSON with data.url instead of the image
			// itself; QueryPicture then downloads that url.
			FB.API("/me/picture?redirect=false&width=340&height=340", HttpMethod.GET, delegate (IGraphResult pictureResult)
			{
				Dictionary<string, object> dict = Json.Deserialize(pictureResult.RawResult) as Dictionary<string, object>;
				object pictureObject = null;

				if (dict != null && dict.TryGetValue("data", out pictureObject))
				{
					Dictionary<string, object> pictureData = (Dictionary<string, object>)pictureObject;
					object urlObject = null;

					if (pictureData.TryGetValue("url", out urlObject))
					{
						StartCoroutine(QueryPicture(urlObject.ToString()));
					}
				}
			});
		}
	}

	IEnumerator QueryPicture(string url)
	{
		WWW www = new WWW(url);
		yield return www;

		// On a download error profilePicture stays null, so the next GetPicture call requests it
		// again.
		if (www.error != null)
		{
			yield break;
		}

		Texture2D texture = www.texture;
		// Caching the sprite here lets later GetPicture calls skip the network.
		profilePicture = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		profileImage.sprite = profilePicture;
	}

	public void AddExperience(float experience)
	{
		ChartboostAds.cas.CheckExp();
		ShopMenu.sms.CheckExp();

		// Scaled by the product of the two stored multipliers, e.g. 1 and 2 double it.
		currentExperience += experience * (ObscuredPrefs.GetInt("ExpMultiplierVid") * ObscuredPrefs.GetInt("ExpMultiplierShop"));

		// At most one level is gained per call: at level 2 (target 200), 190 plus 150 gives 340,
		// so level 3 with 140 toward 300.
		if (currentExperience >= targetExperience)
		{
			currentLevel++;
			currentExperience = currentExperience - targetExperience;
			targetExperience = (float)currentLevel * 100;
			ObscuredPrefs.SetInt(AccessToken.CurrentAccessToken.UserId + "CurrentLevel", currentLevel);

			profileLevelText.text = "Level " + currentLevel;
		}

		GameCenter.gcs.CheckLevel();

		ObscuredPrefs.SetFloat(AccessToken.CurrentAccessToken.UserId + "CurrentExperience", currentExperience);
	}

	/// <summary>
	/// Coroutine the caller must start. It adds experience times deltaTime each frame, so the fill
	/// takes about one second whatever the amount, and it can cross several levels.
	/// </summary>
	public IEnumerator ShowExperience(float experience, Image lerpImage, Image endImage, Text levelText, Text experienceText)
	{
		levelText.text = "Level " + currentLevel;

		ChartboostAds.cas.CheckExp();
		ShopMenu.sms.CheckExp();

		endImage.enabled = false;

		float normalizedLevel = currentExperience / targetExperience;
		// The bar width maps the fraction to 64 to 1024, e.g. 50 of 100 gives 544.
		lerpImage.rectTransform.sizeDelta = new Vector2(Mathf.Lerp(64, 1024, normalizedLevel), lerpImage.rectTransform.sizeDelta.y);

		float addedExperience = 0;
		int textFrame = 0;
		experienceText.text = (int)currentExperience + "/" + targetExperience.ToString("#");

		experience *= (ObscuredPrefs.GetInt("ExpMultiplierVid") * ObscuredPrefs.GetInt("ExpMultiplierShop"));

		int previousLevel = currentLevel;

		while (addedExperience < experience)
		{
			yield return null;

			textFrame++;
			currentExperience += experience * Time.deltaTime;
			addedExperience += experience * Time.deltaTime;

			normalizedLevel = currentExperience / targetExperience;
			lerpImage.rectTransform.sizeDelta = new Vector2(Mathf.Lerp(64, 1024, normalizedLevel), lerpImage.rectTransform.sizeDelta.y);

			// The counter text is refreshed only every fifth frame.
			if (textFrame >= 5)
			{
				textFrame = 0;
				experienceText.text = (int)currentExperience + "/" + targetExperience.ToString("#");
			}

			// On a level-up the bar shows full with endImage on for 0.1 seconds before the
			// remainder is drawn on the new level's bar. The level is saved under the PreviousId
			// key when one exists, else LocalLevel, the keys Awake reads.
			if (currentExperience >= targetExperience)
			{
				endImage.enabled = true;
				currentLevel++;
				levelText.text = "Level " + currentLevel;
				profileLevelText.text = "Level " + currentLevel;

				experienceText.text = targetExperience.ToString("#") + "/" + targetExperience.ToString("#");

				currentExperience = currentExperience - targetExperience;
				targetExperience = (float)currentLevel * 100;

				if (ObscuredPrefs.HasKey("PreviousId"))
				{
					ObscuredPrefs.SetInt(ObscuredPrefs.GetString("PreviousId") + "CurrentLevel", currentLevel);
				}
				else
				{
					ObscuredPrefs.SetInt("LocalLevel", currentLevel);
				}

				yield return new WaitForSeconds(0.1f);

				experienceText.text = (int)currentExperience + "/" + targetExperience.ToString("#");
				normalizedLevel = currentExperience / targetExperience;
				lerpImage.rectTransform.sizeDelta = new Vector2(Mathf.Lerp(64, 1024, normalizedLevel), lerpImage.rectTransform.sizeDelta.y);

				endImage.enabled = false;
			}
		}

		// LevelUp gets the old and new level once, after all level-ups have played.
		if (previousLevel != currentLevel)
		{
			LevelUp.lus.EnableLevelUp(previousLevel, currentLevel);
		}

		// These three buttons become interactable only after the animation ends.
		ShowWinner.sws.chatButton.GetComponent<Button>().interactable = true;
		ShowWinner.sws.continueButton.GetComponent<Button>().interactable = true;
		ShowWinner.sws.shareButton.GetComponent<Button>().interactable = true;

		GameCenter.gcs.CheckLevel();

		// Experience is saved to the same keys Awake reads it from.
		if (ObscuredPrefs.HasKey("PreviousId"))
		{
			ObscuredPrefs.SetFloat(ObscuredPrefs.GetString("PreviousId") + "CurrentExperience", currentExperience);
		}
		else
		{
			ObscuredPrefs.SetFloat("LocalExperience", currentExperience);
		}
	}

	public void GamePlayed(bool wonGame)
	{
		// Both counters are saved under user-id keys that PopulatePersistant reads; wins are
		// reported before being saved.
		gamesPlayed++;

		if (wonGame)
		{
			gamesWon++;
			GameCenter.gcs.ReportWins(gamesWon);

			ObscuredPrefs.SetInt(AccessToken.CurrentAccessToken.UserId + "GamesWon", gamesWon);
			gamesWonText.text = gamesWon.ToString();
		}

		ObscuredPrefs.SetInt(AccessToken.CurrentAccessToken.UserId + "GamesPlayed", gamesPlayed);
		gamesPlayedText.text = gamesPlayed.ToString();
	}

	public int GetLevel()
	{
		return currentLevel;
	}

	public int GetEmoji()
	{
		return EmojiSelection.ess.GetSelectedEmoji();
	}

	public int GetGamesWon()
	{
		return gamesWon;
	}
}
