/*
 * A swipeable emoji picker: the children of emojiFolder are grouped six to a page, and a drag that
 * starts inside selectionImage slides the folder sideways, with page p resting at x = -512 * p.
 * Update follows the first touch and switches pages when the folder passes 300 units beyond the
 * current rest point. After release it either flings toward a page or eases back to the current
 * one, and stopButtonPress blocks emoji presses during a fling so a swipe does not also pick one.
 * CheckVisible disables the page two away and enables the neighbour ahead, while SelectionOrb
 * lights the matching page dot. SelectionOn and SelectionOff open and close the panel and set the
 * component's enabled flag, which also starts and stops Update; closing saves the chosen emoji in
 * ObscuredPrefs under the Facebook user id.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Facebook.Unity;

public class EmojiSelection : MonoBehaviour {

	/// <summary>
	/// Set to this instance in Awake.
	/// </summary>
	public static EmojiSelection ess;
	public Image selectedEmojiImage;
	public Image selectionImage;
	public Image emojiFolder;
	/// <summary>
	/// Index of the page being shown; its rest position is x = -512 * currentPage.
	/// </summary>
	int currentPage;
	bool lerpingSelection;
	int selectedEmoji;
	Vector2 touchPosition;
	public bool insideEmojiRect;
	/// <summary>
	/// Canvas units per screen pixel, so touch positions can be compared with anchored positions; a
	/// 1080-unit canvas on a 2160-pixel screen gives 0.5.
	/// </summary>
	float canvasModifier;
	float startPosition;
	float startTouchPosition;
	float endPosition;
	float previousPosition;
	float currentPosition;
	/// <summary>
	/// Horizontal finger movement in the last fast moved frame, in canvas units, used to fling the
	/// folder after release.
	/// </summary>
	float releaseVelocity;
	/// <summary>
	/// Count of moved frames in a row with 10 units or less of motion; more than 3 clear the fling
	/// speed.
	/// </summary>
	int framesStill;
	bool velocitySwipe;
	float velocityTimer;
	public List<List<Image>> emojiPages = new List<List<Image>>{};
	public List<Image> selectionOrbs;
	public Color onColor;
	public Color offColor;
	/// <summary>
	/// Set while the finger moves fast and cleared when the folder settles, so ChangeEmojiPressed
	/// ignores taps that end a swipe.
	/// </summary>
	bool stopButtonPress;

	void Awake(){
		ess = this;
		StartCoroutine (InitializeEmojis());
	}

	/// <summary>
	/// Waits for the frame's end before reading the folder's children; child i goes to page i / 6,
	/// slot i % 6, so 14 children form pages of 6, 6 and 2, and the child index is the emoji number
	/// used by the other methods.
	/// </summary>
	IEnumerator InitializeEmojis(){
		yield return new WaitForEndOfFrame ();
		int whichPage = -1;
		for (int i = 0; i < emojiFolder.transform.childCount; i++) {

			if (i % 6 == 0) {
				emojiPages.Add(new List<Image>{});
				whichPage++;
			}

			emojiPages [whichPage].Add (emojiFolder.transform.GetChild (i).GetComponent<Image> ());

			// A stored value of -1 marks the emoji as locked, the same test ChangeEmojiPressed
			// uses, and the locked emoji is tinted black.
			if (ObscuredPrefs.GetInt ("Emoji" + i) == -1) {
				emojiPages [whichPage] [emojiPages [whichPage].Count - 1].color = new Color (0, 0, 0, 1);
			} 
		}
	}

	void Start(){
		canvasModifier = MainMenu.mms.theCanvas.sizeDelta.x / Screen.width;
	}

	void Update(){
		
		// Only the first touch is read.
		if (Input.touchCount > 0) {

			Touch touch = Input.GetTouch (0);
			touchPosition = touch.position;

			if (touch.phase == TouchPhase.Began) {
				// A null camera is what RectangleContainsScreenPoint takes for an overlay canvas;
				// touches that start outside the panel are not tracked.
				if (RectTransformUtility.RectangleContainsScreenPoint (selectionImage.rectTransform, touchPosition, null)) {
					insideEmojiRect = true;
					startPosition = emojiFolder.rectTransform.anchoredPosition3D.x;
					startTouchPosition = touchPosition.x * canvasModifier;
					currentPosition = touch.position.x * canvasModifier;
					previousPosition = currentPosition;
					releaseVelocity = 0;
					velocitySwipe = false;
				}
			} 

			if (insideEmojiRect) {
				if (touch.phase == TouchPhase.Moved) {

					previousPosition = currentPosition;
					currentPosition = touch.position.x * canvasModifier;
					// The folder follows the finger from where it started: starting at -512 with
					// the touch moving from 600 to 450 canvas units gives -662.
					float newPosition = startPosition - (startTouchPosition - touch.position.x * canvasModifier);
					emojiFolder.rectTransform.anchoredPosition = new Vector2 (newPosition, emojiFolder.rectTransform.anchoredPosition.y);


					// Pages switch 300 units past the rest point: on page 1 (rest -512), passing
					// -812 moves to page 2 and passing -212 moves to page 0, within the page
					// count.
					if (emojiFolder.rectTransform.anchoredPosition.x <= (currentPage * -512) - 300) {
						if (currentPage < emojiPages.Count - 1) {
							currentPage++;
							CheckVisible (true);
						}
					} else if (emojiFolder.rectTransform.anchoredPosition.x >= (currentPage * -512) + 300) {
						if (currentPage > 0) {
							currentPage--;
							CheckVisible (false);
						}
					}


					// More than 10 units in a frame counts as a fling, capped at the canvas width;
					// more than 3 slow frames zero it, so a drag that pauses before release eases
					// back instead of flinging.
					if (Mathf.Abs (currentPosition - previousPosition) > 10) {
						releaseVelocity = (currentPosition - previousPosition);
						releaseVelocity = Mathf.Clamp (releaseVelocity, -Screen.width * canvasModifier, Screen.width * canvasModifier);
						framesStill = 0;
						stopButtonPress = true;
					} else {
						framesStill++;
						if (framesStill > 3) {
							releaseVelocity = 0;
						}
					}
				} else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
					// On release, a positive speed means the finger moved right; endPosition is
					// the starting point for the ease-back lerp.
					insideEmojiRect = false;
					velocitySwipe = true;
					velocityTimer = 0;
					endPosition = emojiFolder.rectTransform.anchoredPosition.x;
					Debug.Log ("ENDING RELEASE VELOCITY: " + releaseVelocity);

					// A rightward fling goes back a page only if the folder sits right of the
					// current rest point, and its speed is pushed into the range 50 to 100, so 30
					// becomes 50 and 150 becomes 100; otherwise the speed is zeroed and the folder
					// eases back.
					if (releaseVelocity > 20 && currentPage > 0) {
						if (emojiFolder.rectTransform.anchoredPosition.x > (currentPage * -512)) {
							currentPage--;
							CheckVisible (false);

							if (releaseVelocity < 50) {
								releaseVelocity = 50;
							} else {
								releaseVelocity = Mathf.Clamp(releaseVelocity, 50, 100);
							}

							Debug.Log ("CurrentPage--");
						} else {
							releaseVelocity = 0;
						}
					} else if (releaseVelocity < -20 && currentPage < emojiPages.Count - 1) {
						// Mirrors the case above for leftward flings, with the speed held in -100
						// to -50.
						if (emojiFolder.rectTransform.anchoredPosition.x < (currentPage * -512)) {
							currentPage++;
							CheckVisible (true);

							if (releaseVelocity > -50) {
								releaseVelocity = -50;
							} else {
								releaseVelocity = Mathf.Clamp(releaseVelocity, -100, -50);
							}

							Debug.Log ("CurrentPage++");
						} else {
							releaseVelocity = 0;
						}
					} else {
						releaseVelocity = 0;
					}
				}
			}
		}

		if (velocitySwipe) {
			// Moves by the fling speed each frame and snaps to the rest point once it is reached
			// or passed: on page 1, starting from -400 at -60 per frame gives -460, then -520,
			// which snaps to -512.
			if (releaseVelocity < -20) {
				if (emojiFolder.rectTransform.anchoredPosition.x <= (currentPage * -512)) {
					emojiFolder.rectTransform.anchoredPosition = new Vector2 ((currentPage * -512), emojiFolder.rectTransform.anchoredPosition.y);
					velocitySwipe = false;
					stopButtonPress = false;
					releaseVelocity = 0;
				} else {
					emojiFolder.rectTransform.anchoredPosition = new Vector2 (emojiFolder.rectTransform.anchoredPosition.x + releaseVelocity, emojiFolder.rectTransform.anchoredPosition.y);
				
					if (emojiFolder.rectTransform.anchoredPosition.x <= (currentPage * -512)) {
						emojiFolder.rectTransform.anchoredPosition = new Vector2 ((currentPage * -512), emojiFolder.rectTransform.anchoredPosition.y);
						velocitySwipe = false;
						stopButtonPress = false;
						releaseVelocity = 0;
					}
					Debug.Log ("< -20: " + releaseVelocity + " currentPage: " + currentPage);
				}

			} else if (releaseVelocity > 20) {
				// Same settling for rightward motion toward the rest point.
				if (emojiFolder.rectTransform.anchoredPosition.x >= (currentPage * -512)) {
					emojiFolder.rectTransform.anchoredPosition = new Vector2 ((currentPage * -512), emojiFolder.rectTransform.anchoredPosition.y);
					velocitySwipe = false;
					stopButtonPress = false;
					releaseVelocity = 0;
				} else {
					emojiFolder.rectTransform.anchoredPosition = new Vector2 (emojiFolder.rectTransform.anchoredPosition.x + releaseVelocity, emojiFolder.rectTransform.anchoredPosition.y);
				
					if (emojiFolder.rectTransform.anchoredPosition.x >= (currentPage * -512)) {
						emojiFolder.rectTransform.anchoredPosition = new Vector2 ((currentPage * -512), emojiFolder.rectTransform.anchoredPosition.y);
						velocitySwipe = false;
						stopButtonPress = false;
						releaseVelocity = 0;
					}

					Debug.Log ("> 20: " + releaseVelocity + " currentPage: " + currentPage);
				}
			} else {
				// Eases from the release position to the rest point in about 0.2 seconds, since
				// the timer grows five times faster than real time.
				velocityTimer += (Time.deltaTime * 5);
				Debug.Log ("Back to current: " + currentPage);
				emojiFolder.rectTransform.anchoredPosition = new Vector2 (Mathf.Lerp (endPosition, (currentPage * -512), velocityTimer), emojiFolder.rectTransform.anchoredPosition.y);
			
				if (velocityTimer >= 1) {
					velocitySwipe = false;
					stopButtonPress = false;
					releaseVelocity = 0;
					velocityTimer = 0;
				}
			}
		}
	}

	/// <summary>
	/// addPage is true after moving forward: the page two behind is disabled and the one ahead
	/// enabled, so moving to page 3 disables page 1 and enables page 4; moving back mirrors this.
	/// </summary>
	void CheckVisible(bool addPage){

		SelectionOrb ();
		if (addPage) {
			if (currentPage - 2 >= 0) {
				for (int i = 0; i < emojiPages [currentPage - 2].Count; i++) {
					emojiPages [currentPage - 2] [i].enabled = false;
				}
			}
			if (currentPage + 1 < emojiPages.Count) {
				for (int i = 0; i < emojiPages[currentPage + 1].Count; i++) {
					emojiPages [currentPage + 1] [i].enabled = true;
				}
			}
		} else {
			if (currentPage + 2 < emojiPages.Count) {
				for (int i = 0; i < emojiPages [currentPage + 2].Count; i++) {
					emojiPages [currentPage + 2] [i].enabled = false;
				}
			}
			if (currentPage - 1 >= 0) {
				for (int i = 0; i < emojiPages [currentPage - 1].Count; i++) {
					emojiPages [currentPage - 1] [i].enabled = true;
				}
			}
		}
	}

	/// <summary>
	/// Orb i stands for page i; only the orb for currentPage gets onColor.
	/// </summary>
	void SelectionOrb(){
		for (int i = 0; i < selectionOrbs.Count; i++) {
			if (i == currentPage) {
				selectionOrbs [i].color = onColor;
			} else {
				selectionOrbs [i].color = offColor;
			}
		}
	}

	public int GetSelectedEmoji(){
		return selectedEmoji;
	}

	/// <summary>
	/// Plays the tap sound even when the press is ignored; reselecting the current emoji or tapping
	/// during a fling does nothing.
	/// </summary>
	public void ChangeEmojiPressed(int emojiPressed){
		AudioControler.aCS.ButtonHitFX ();
		if (selectedEmoji != emojiPressed && !stopButtonPress) {
			int emojiCheck = ObscuredPrefs.GetInt ("Emoji" + emojiPressed);
			if (emojiCheck != -1) {
				selectedEmojiImage.sprite = GetEmojiSprite (emojiPressed);
				selectedEmoji = emojiPressed;
			} else {
				Notifications.ns.ShowNotification ("This emoji is locked!", true, true, false, 3);
			}
		}
	}

	/// <summary>
	/// Maps an emoji number to a page and slot, so 13 is page 2, slot 1; InitializeEmojis must have
	/// run first.
	/// </summary>
	public Sprite GetEmojiSprite(int emojiNum){
		int whichPage = (emojiNum / 6);
		int whichEmoji = emojiNum % 6;
		return emojiPages [whichPage] [whichEmoji].sprite;
	}

	public Image GetEmojiImage(int emojiNum){
		int whichPage = (emojiNum / 6);
		int whichEmoji = emojiNum % 6;
		return emojiPages [whichPage] [whichEmoji];
	}


	/// <summary>
	/// Toggles the panel by whether selectionImage is showing; presses made while it animates are
	/// ignored.
	/// </summary>
	public void EmojiButtonPressed(){
		AudioControler.aCS.ButtonHitFX ();
		if (selectionImage.enabled) {
			if (!lerpingSelection) {
				StartCoroutine (SelectionOff ());
			}
		} else {
			if (!lerpingSelection) {
				StartCoroutine (SelectionOn ());
			}
		}
	}

	/// <summary>
	/// Reads the saved choice for the current Facebook user and stores 0 the first time, so it
	/// needs a current access token and loaded pages.
	/// </summary>
	public void PlaceSavedEmoji(){
		if (ObscuredPrefs.HasKey (AccessToken.CurrentAccessToken.UserId + "SelectedEmoji")) {
			selectedEmoji = ObscuredPrefs.GetInt (AccessToken.CurrentAccessToken.UserId + "SelectedEmoji");
		} else {
			selectedEmoji = 0;
			ObscuredPrefs.SetInt (AccessToken.CurrentAccessToken.UserId + "SelectedEmoji", 0);
		}
		selectedEmojiImage.sprite = GetEmojiSprite (selectedEmoji);
	}

	/// <summary>
	/// Enables the current page and its neighbours, then grows the panel from height 0 to 400 in
	/// about 1/6 second; Mathf.Lerp clamps the timer's overshoot on the last step to 400.
	/// </summary>
	public IEnumerator SelectionOn(){
		
		lerpingSelection = true;

		for (int i = 0; i < emojiPages [currentPage].Count; i++) {
			emojiPages [currentPage] [i].enabled = true;
		}

		if (currentPage - 1 >= 0) {
			for (int i = 0; i < emojiPages [currentPage - 1].Count; i++) {
				emojiPages [currentPage - 1] [i].enabled = true;
			}
		}
		if (currentPage + 1 < emojiPages.Count) {
			for (int i = 0; i < emojiPages [currentPage + 1].Count; i++) {
				emojiPages [currentPage + 1] [i].enabled = true;
			}
		}
		selectionImage.enabled = true;

		float lerpTimer = 0;
		while (lerpTimer < 1) {
			lerpTimer += Time.deltaTime * 6;
			selectionImage.rectTransform.sizeDelta = new Vector2 (selectionImage.rectTransform.sizeDelta.x, Mathf.Lerp (0, 400, lerpTimer));
			yield return null;
		}

		SelectionOrb ();
		for (int i = 0; i < selectionOrbs.Count; i++) {
			selectionOrbs [i].enabled = true;
		}

		lerpingSelection = false;
		// Re-enabling the component lets Update handle swipes again.
		this.enabled = true;
	}

	/// <summary>
	/// Saves the choice first, hides the neighbour pages and shrinks the panel, then hides the
	/// current page and the orbs and disables the component so Update stops.
	/// </summary>
	public IEnumerator SelectionOff(){

		lerpingSelection = true;

		ObscuredPrefs.SetInt (AccessToken.CurrentAccessToken.UserId + "SelectedEmoji", selectedEmoji);

		if (currentPage - 1 >= 0) {
			for (int i = 0; i < emojiPages [currentPage - 1].Count; i++) {
				emojiPages [currentPage - 1] [i].enabled = false;
			}
		}
		if (currentPage + 1 < emojiPages.Count) {
			for (int i = 0; i < emojiPages [currentPage + 1].Count; i++) {
				emojiPages [currentPage + 1] [i].enabled = false;
			}
		}

		float lerpTimer = 0;
		while (lerpTimer < 1) {
			lerpTimer += Time.deltaTime * 6;
			selectionImage.rectTransform.sizeDelta = new Vector2 (selectionImage.rectTransform.sizeDelta.x, Mathf.Lerp (400, 0, lerpTimer));
			yield return null;
		}
		selectionImage.enabled = false;

		for (int i = 0; i < emojiPages [currentPage].Count; i++) {
			emojiPages [currentPage] [i].enabled = false;
		}
		for (int i = 0; i < selectionOrbs.Count; i++) {
			selectionOrbs [i].enabled = false;
		}

		lerpingSelection = false;
		this.enabled = false;
	}
}
