/*
 * Drives the full-screen loading overlay and the screens that show two players' covers, pictures
 * and stats before a match or while a challenge uploads. Enabling the component fades the overlay
 * in and spins and pulses the loading image until the component is disabled, which fades it out.
 * Covers and profile pictures come from Graph API calls whose JSON holds an image URL, which a
 * coroutine downloads into a sprite. "Unknown" ids or missing data get default sprites instead.
 * Initialize must run before any cover fallback, since fallbacks are sized to targetSize, which it
 * computes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UniRateMiniJSON;
using Facebook.Unity;

public class LoadOnline:MonoBehaviour {
	
	/// <summary>
	/// Set in Awake so other scripts can reach the live instance.
	/// </summary>
	public static LoadOnline los;
	public RectTransform theCanvas;
	public Image loadingImage;
	public Image messageScreen;
	/// <summary>
	/// Rotation, size and pulse state of the spinning loading image; none of it is reset, so a
	/// re-shown spinner resumes where the last one stopped.
	/// </summary>
	float loadingRotation = 0;
	float loadingSize = 200;
	float normalizedSize = 0;
	bool increaseSize = true;
	public Sprite defaultCover;
	public Sprite defaultPicture;
	public Image topCoverImage;
	public Image botCoverImage;
	public Image middleOverlap;
	public Image profilePictureTop;
	public Image profilePictureBot;
	public Text topNameText;
	public Text topLevelText;
	public Text topWinsText;
	public Image topEmojiImage;
	public Text botNameText;
	public Text botLevelText;
	public Text botWinsText;
	public Image botEmojiImage;
	public Text sendingChallengeText;
	public bool uploadFinished;
	public Image playerButtonEmoji;
	/// <summary>
	/// Size given to default or fallback images, set by Initialize; it stays zero until Initialize
	/// runs.
	/// </summary>
	Vector2 targetSize;
	public RectTransform botMask;
	public RectTransform topMask;

	void Awake() {

		los = this;	
	}

	public void Initialize() {

		messageScreen.rectTransform.sizeDelta = theCanvas.sizeDelta;

		// Each mask fills half the canvas height less half the middle overlap, e.g. a 1080x1920
		// canvas with a 200-high overlap gives 960 - 100 = 860.
		float maskSizeY = (theCanvas.sizeDelta.y / 2) - (middleOverlap.GetComponent<RectTransform>().sizeDelta.y / 2);

		botMask.sizeDelta = new Vector2(theCanvas.sizeDelta.x, maskSizeY);
		topMask.sizeDelta = new Vector2(theCanvas.sizeDelta.x, maskSizeY);

		float theRatio = 1.5f;

		// Covers keep a 3:2 shape: 860 high gives 1290 wide, which already exceeds 1080, so it
		// stays; on a 1440-wide canvas the width is raised to 1440 and the height becomes 960 so
		// no side gap shows.
		targetSize = new Vector2(maskSizeY * theRatio, maskSizeY);

		if (targetSize.x < theCanvas.sizeDelta.x) {

			targetSize = new Vector2(theCanvas.sizeDelta.x, theCanvas.sizeDelta.x / theRatio);
		}
	}

	void Start () {
	
	}
	
	/// <summary>
	/// Turning the component on or off is how the overlay is shown and hidden; IntroducePlayers
	/// does this through its enabled flag.
	/// </summary>
	void OnEnable () {
	
		StartCoroutine(LoadingScreenOn());
	}

	void OnDisable() {

		StartCoroutine(LoadingScreenOff());
	}

	/// <summary>
	/// Fades the spinner and the black backdrop in over about one second, then animates the spinner
	/// each frame until enabled turns false.
	/// </summary>
	IEnumerator LoadingScreenOn() {

		float lerpTimer = 0;

		loadingImage.enabled = true;
		messageScreen.enabled = true;

		while (lerpTimer < 1) {

			lerpTimer += Time.deltaTime;

			loadingImage.color = new Color(1,1,1,Mathf.Lerp(0,1,lerpTimer));
			messageScreen.color = new Color(0,0,0,Mathf.Lerp(0,1,lerpTimer));
			yield return null;
		}
		while (enabled) {

			yield return null;

			// The spinner turns 120 degrees per second while the pulse parameter climbs 0.25 per
			// second.
			loadingRotation -= Time.deltaTime * 120;
			normalizedSize += Time.deltaTime * 0.25f;

			if (increaseSize) {

				// Each frame lerps from the current size toward 301, which eases rather than ramps
				// linearly; the target sits one past the 300 limit so the check below is crossed.
				loadingSize = Mathf.Lerp(loadingImage.rectTransform.sizeDelta.x, 301, normalizedSize);

				if (loadingSize >= 300) {

					// Mathf.Lerp clamps t to 0..1, so starting t at -0.15 holds the size still for
					// 0.15 / 0.25 = 0.6 seconds before the pulse reverses.
					normalizedSize = -0.15f;
					increaseSize = false;
				}
			}

			else {

				// Mirror of the growing step: eases toward 199 so the 200 floor is reached, then
				// pauses again.
				loadingSize = Mathf.Lerp(loadingImage.rectTransform.sizeDelta.x, 199, normalizedSize);

				if (loadingSize <= 200) {

					normalizedSize = -0.15f;
					increaseSize = true;
				}
			}

			loadingImage.rectTransform.eulerAngles = new Vector3(0,0,loadingRotation);
			loadingImage.rectTransform.sizeDelta = new Vector2(loadingSize,loadingSize);
		}
	}

	/// <summary>
	/// Runs from OnDisable: over about one second the spinner fades from white to black, shrinks to
	/// 180 and unwinds to zero rotation while the middle overlap fades from black to white; only
	/// then is the backdrop hidden.
	/// </summary>
	IEnumerator LoadingScreenOff() {

		float lerpTimer = 0;
		// Start values are captured once so the lerps run from wherever the pulse animation left
		// the spinner.
		float startSize = loadingImage.rectTransform.sizeDelta.x;
		float startEuler = loadingImage.rectTransform.eulerAngles.z;
		middleOverlap.enabled = true;

		while (lerpTimer < 1) {

			lerpTimer += Time.deltaTime;

			loadingImage.color = Color.Lerp(Color.white, Color.black, lerpTimer);
			middleOverlap.color = Color.Lerp(Color.black, Color.white, lerpTimer);

			float currentSize = Mathf.Lerp(startSize, 180, lerpTimer);

			loadingImage.rectTransform.sizeDelta = new Vector2(currentSize, currentSize);
			loadingImage.rectTransform.eulerAngles = new Vector3(0,0,Mathf.Lerp(startEuler, 0, lerpTimer));

			yield return null;
		}

		messageScreen.enabled = false;
	}

	/// <summary>
	/// Fetches a user's cover photo URL from the Graph API and hands it to QueryCover; "Unknown"
	/// ids, replies that aren't JSON objects and replies with no cover field get defaultCover at
	/// targetSize instead.
	/// </summary>
	public void GetCover(string facebookId, Image targetImage) {

		if (facebookId == "Unknown") {

			targetImage.sprite = defaultCover;		
			targetImage.GetComponent<RectTransform>().sizeDelta = targetSize;

			return;
		}

		FB.API("/" + facebookId + "/?fields=cover&?redirect=false", HttpMethod.GET, delegate(IGraphResult pictureResult) {

			Dictionary<string, object> coverJson = Json.Deserialize(pictureResult.RawResult) as Dictionary<string, object>;
			object coverObject = null;

			if (coverJson != null) {

				if (coverJson.TryGetValue("cover", out coverObject)) {

					Dictionary<string, object> coverData = (Dictionary<string,object>)coverObject;
					object sourceObject = null;

					if (coverData.TryGetValue("source", out sourceObject)) {

						// The download continues in a coroutine on this component, so the image is
						// filled in later, after this callback returns.
						StartCoroutine(QueryCover(sourceObject.ToString(), targetImage));
					}
				}

				else {

					targetImage.sprite = defaultCover;
					targetImage.GetComponent<RectTransform>().sizeDelta = targetSize;
				}
			}

			else {

				targetImage.sprite = defaultCover;
				targetImage.GetComponent<RectTransform>().sizeDelta = targetSize;
			}
		});
	}

	/// <summary>
	/// Downloads the cover, makes a sprite of the whole texture, and sizes it to cover half the
	/// canvas while keeping the photo's aspect ratio.
	/// </summary>
	IEnumerator QueryCover(string url, Image targetImage) {

		var www = new WWW(url);

		yield return www;

		if (www.error != null) {

			targetImage.sprite = defaultCover;
			targetImage.GetComponent<RectTransform>().sizeDelta = targetSize;
			yield break;
		}

		Texture2D texture = www.texture;

		Sprite returnedSprite = Sprite.Create(texture, new Rect(0,0,texture.width, texture.height), new Vector2(0.5f,0.5f));

		// Fits to half the canvas height unless that leaves it narrower than the canvas: on a
		// 1080x1920 canvas an 800x400 photo (ratio 2) gets 1920x960, while a 400x800 photo (ratio
		// 0.5) would be 480 wide, so it is widened to 1080x2160.
		float ratio = (float)texture.width / texture.height;

		targetImage.GetComponent<Image>().sprite = returnedSprite;

		float halfCanvasHeight = MainMenu.mms.theCanvas.sizeDelta.y / 2;
		float canvasWidth = MainMenu.mms.theCanvas.sizeDelta.x;

		float pictureWidth = halfCanvasHeight * ratio;

		if (pictureWidth < canvasWidth) {

			targetImage.GetComponent<RectTransform>().sizeDelta = new Vector2(canvasWidth, canvasWidth / ratio);

		} else {
			
			targetImage.GetComponent<RectTransform>().sizeDelta = new Vector2(halfCanvasHeight * ratio, halfCanvasHeight);
		}
	}

	/// <summary>
	/// Same Graph API pattern as GetCover, reading data.url from the 256x256 picture endpoint;
	/// failures get defaultPicture.
	/// </summary>
	public void GetPicture(string facebookId, Image targetImage) {

		if (facebookId == "Unknown") {

			targetImage.sprite = defaultPicture;
			targetImage.GetComponent<RectTransform>().sizeDelta = targetSize;
			return;
		}

		FB.API("/" + facebookId + "/picture?redirect=false&width=256&height=256",HttpMethod.GET, delegate(IGraphResult pictureResult) {

			Dictionary<string, object> pictureJson = Json.Deserialize(pictureResult.RawResult) as Dictionary<string, object>;
			object pictureObject = null;

			if (pictureJson != null) { 

				if (pictureJson.TryGetValue("data", out pictureObject)) {

					Dictionary<string, object> pictureData = (Dictionary<string,object>)pictureObject;
					object urlObject = null;

					if (pictureData.TryGetValue("url", out urlObject)) {

						StartCoroutine(QueryPicture(urlObject.ToString(),targetImage));
					}
				}

				else {

					targetImage.sprite = defaultPicture;
					targetImage.GetComponent<RectTransform>().sizeDelta = targetSize;
				}
			}
			else {

				targetImage.sprite = defaultPicture;
				targetImage.GetComponent<RectTransform>().sizeDelta = targetSize;
			}
		});
	}

	/// <summary>
	/// Unlike QueryCover this leaves the image size alone; IntroducePlayers sets pictures to
	/// 200x200 after its wait.
	/// </summary>
	IEnumerator QueryPicture(string url, Image targetImage) {

		var www = new WWW(url);

		yield return www;

		if (www.error != null) {

			targetImage.sprite = defaultPicture;
			targetImage.GetComponent<RectTransform>().sizeDelta = targetSize;
			yield break;
		}

		Texture2D texture = www.texture;

		targetImage.sprite = Sprite.Create(texture, new Rect(0,0,texture.width, texture.height), new Vector2(0.5f,0.5f));
	}

	/// <summary>
	/// Shows the matchup before a match: starts the loading overlay, requests any missing images,
	/// waits, reveals both players, then waits for a touch and starts the match with newMatch.
	/// </summary>
	public IEnumerator IntroducePlayers(bool newMatch) {

		playerButtonEmoji.sprite = EmojiSelection.ess.GetEmojiSprite(EmojiSelection.ess.GetSelectedEmoji());
		// Opponent images are cleared so the wait below can tell when the new opponent's cover and
		// picture have arrived.
		botCoverImage.sprite = null;
		profilePictureBot.sprite = null;

		if (!enabled)
			enabled = true;

		// The player's own picture is reused from the social tab when present, and fetched with
		// the "me" id only if neither source has one yet.
		if (SocialTab.sts.profileImage.sprite != null) {

			profilePictureTop.sprite = SocialTab.sts.profileImage.sprite;
		}

		else if (profilePictureTop.sprite == null) {

			GetPicture("me", profilePictureTop);
		}

		Sprite outSprite;

		// Opponent pictures already cached by challenge buttons skip the network request.
		if (ChallengeButton.profilePictureDict.TryGetValue(MainMenu.mms.opponentId, out outSprite)) {

			profilePictureBot.sprite = outSprite;
		}

		else {

			GetPicture(MainMenu.mms.opponentId, profilePictureBot);
		}

		if (topCoverImage.sprite == null) {

			GetCover("me", topCoverImage);
		}

		GetCover(MainMenu.mms.opponentId, botCoverImage);

		// The overlay stays up for at least two seconds, even if every image is already in place.
		yield return new WaitForSeconds(2);

		float lerpTimer = 0;

		// Waits at most 4 more seconds after the first 2. The wait ends early once both covers
		// and both profile pictures have arrived.
		while (lerpTimer < 4 && (botCoverImage.sprite == null || topCoverImage.sprite == null || profilePictureTop.sprite == null || profilePictureBot.sprite == null)) {

			yield return null;
			lerpTimer += Time.deltaTime;
		}

		// Set after the wait, so this overrides the targetSize a GetPicture fallback may have
		// given.
		profilePictureBot.rectTransform.sizeDelta = new Vector2(200,200);
		profilePictureTop.rectTransform.sizeDelta = new Vector2(200,200);

		// Covers still missing after the timeout fall back to the default so no blank cover is
		// shown.
		if (topCoverImage.sprite == null) {

			topCoverImage.sprite = defaultCover;
			topCoverImage.GetComponent<RectTransform>().sizeDelta = targetSize;
		}

		if (botCoverImage.sprite == null) {

			botCoverImage.sprite = defaultCover;
			botCoverImage.GetComponent<RectTransform>().sizeDelta = targetSize;
		}

		// Disabling triggers OnDisable, which fades the overlay out while the two player groups
		// are switched on.
		enabled = false;

		GroupController.gcs.GroupOn(15);
		GroupController.gcs.GroupOn(14);
			
		if (MainMenu.mms.opponentId == "Unknown") {

			botEmojiImage.enabled = false;
		}

		yield return new WaitForSeconds(2);

		lerpTimer = 0;

		// The matchup stays up until the screen is touched or 10 seconds pass, whichever comes
		// first.
		while (Input.touchCount == 0 && lerpTimer < 10) {

			yield return null;
			lerpTimer += Time.deltaTime;
		}

		loadingImage.enabled = false;
		middleOverlap.enabled = false;

		GroupController.gcs.GroupOff(15);
		GroupController.gcs.GroupOff(14);

		MainMenu.mms.StartMatch(newMatch);
	}

	/// <summary>
	/// Shows the player's result while a challenge uploads, waiting for uploadFinished, which this
	/// class only ever sets false. Empty values get defaults: score "120" reads "Score: 120
	/// points", an empty reflex reads "Reflex: None".
	/// </summary>
	public IEnumerator UploadChallenge(string score, string accuracy, string reflex) {
		
		// Cleared first so a true left by an earlier upload cannot end the wait below early.
		uploadFinished = false;

		if (string.IsNullOrEmpty(score)) {

			score = "0 points";
		}

		else {

			score += " points";
		}

		if (string.IsNullOrEmpty(accuracy)) {

			accuracy = "0%";
		}

		else {

			accuracy += "%";
		}

		if (string.IsNullOrEmpty(reflex)) {

			reflex = "None";
		}

		else {

			reflex += " sec";
		}

		topNameText.text = "Score: " + score;
		topLevelText.text = "Accuracy: " + accuracy;
		topWinsText.text = "Reflex: " + reflex;

		GroupController.gcs.GroupOn(15);
		GroupController.gcs.GroupOn(14);
			
		if (MainMenu.mms.opponentId == "Unknown") {
			
			botEmojiImage.enabled = false;
		} 

		middleOverlap.enabled = true;

		float overlapTimer = 0;

		while (overlapTimer < 1) {

			middleOverlap.color = new Color(1,1,1,Mathf.Lerp(0,1,overlapTimer));

			overlapTimer += Time.deltaTime;


			yield return null;
		}
			
		float lerpTimer = 0;

		sendingChallengeText.enabled = true;
		sendingChallengeText.color = new Color(1,1,1,0);

		sendingChallengeText.text = "Sending Challenge!";

		while (lerpTimer < 1) {

			yield return null;

			lerpTimer += Time.deltaTime;

			sendingChallengeText.color = new Color(1,1,1,Mathf.Lerp(0,1,lerpTimer));
		}

		// The glow runs until the text is disabled near the end and keeps the alpha set by the
		// fades.
		StartCoroutine(GlowText(sendingChallengeText));

		// Four seconds are always spent on the sending message before the upload flag is even
		// checked.
		yield return new WaitForSeconds(4);

		float errorTimer = 0;

		// Waits up to 15 more seconds; on timeout an error notice hides itself after 5 seconds,
		// and the screen still moves on to the tap prompt.
		while (!uploadFinished && errorTimer < 15) {

			yield return null;
			errorTimer += Time.deltaTime;
		}

		if (errorTimer >= 15) {

			Notifications.ns.ShowNotification("There was a problem sending the challenge.",false,true,false,5);
		}

		sendingChallengeText.text = "Tap to continue!";
		

		lerpTimer = 0;

		while (lerpTimer < 10 && Input.touchCount <= 0){

			yield return null;
			lerpTimer += Time.deltaTime;
		}

		GroupController.gcs.GroupOff(15);
		GroupController.gcs.GroupOff(14);

		overlapTimer = 0;

		// Fades the overlap back out, mirroring the fade-in, before the text fades and the main
		// menu returns.
		while (overlapTimer < 1) {

			middleOverlap.color = new Color(1,1,1,Mathf.Lerp(1,0,overlapTimer));

			overlapTimer += Time.deltaTime;


			yield return null;
		}

		middleOverlap.enabled = false;

		lerpTimer = 0;

		while (lerpTimer < 1) {

			yield return null;

			lerpTimer += Time.deltaTime;

			sendingChallengeText.color = new Color(1,1,1,Mathf.Lerp(1,0,lerpTimer));
		}

		sendingChallengeText.enabled = false;
		middleOverlap.enabled = false;

		MainMenu.mms.BackToMainMenu(false);
	}

	/// <summary>
	/// Pulses the text's brightness from white to black and back, one second each way, while the
	/// text stays enabled; alpha is read back each frame so a fade running alongside is kept.
	/// </summary>
	public IEnumerator GlowText(Text glowText) {

		float lerpTimer = 0;
		float colorValue = 0;
		bool lerpWhite = true;

		while (glowText.enabled) {

			yield return null;

			if (lerpWhite) {

				lerpTimer += Time.deltaTime;

				colorValue = Mathf.Lerp(1,0,lerpTimer);

				glowText.color = new Color(colorValue, colorValue, colorValue, glowText.color.a);

				if (lerpTimer >= 1) {

					lerpWhite = false;
					lerpTimer = 0;
				}

			} else {

				lerpTimer += Time.deltaTime;

				colorValue = Mathf.Lerp(0,1,lerpTimer);

				glowText.color = new Color(colorValue, colorValue, colorValue, glowText.color.a);

				if (lerpTimer >= 1) {

					lerpWhite = true;
					lerpTimer = 0;
				}
			}
		}
	}
}
