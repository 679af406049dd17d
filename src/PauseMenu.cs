/*
 * Runs the in-game pause overlay. Pausing sets Time.timeScale to 0, raises the background and
 * turns on group 18. Resuming runs a real-time countdown before unfreezing. The quit, next and
 * last buttons each send a message to Score.ss.currentGame and undo the overlay at once, with no
 * countdown. Sound choices are stored in PlayerPrefs and seeded to on in Awake.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

public class PauseMenu : MonoBehaviour {

	public static PauseMenu pms;
	public SpriteRenderer gameBackground;
	public Image pauseBlocker;
	public Image pauseButtonImage;
	public Text countDownText;
	public Sprite musicOnSprite;
	public Sprite effectsOnSprite;
	public Sprite soundOffSprite;
	public Image soundImage;
	/// <summary>
	/// Start of the resume countdown in real time, because scaled time is frozen while paused.
	/// </summary>
	private float realTime;
	public Canvas mainCanvas;
	private Vector2 canvasSize;
	public int gamesToPlayQuit;

	void Awake () {
		pms = this;
		// Only missing keys get the default, so saved choices survive and PauseButton's reads
		// always find a value.
		if (!PlayerPrefs.HasKey ("MusicOn")) {
			PlayerPrefs.SetInt ("MusicOn", 1);
		}
		if (!PlayerPrefs.HasKey ("SoundEffectsOn")) {
			PlayerPrefs.SetInt ("SoundEffectsOn", 1);
		}
	}

	void Start () {
		canvasSize = mainCanvas.GetComponent<RectTransform> ().sizeDelta;
		pauseBlocker.rectTransform.sizeDelta = new Vector2 (canvasSize.x, canvasSize.y);
		// Blocker covers the whole canvas. The pause button's hit area is 45% of canvas height,
		// e.g. 460.8 on a 1024-high canvas.
		pauseButtonImage.rectTransform.sizeDelta = new Vector2 (canvasSize.x, canvasSize.y * 0.45f);
	}

	public void MainMenuButton ()
	{
		AudioControler.aCS.ButtonHitFX ();

		// Outside the tutorial this only ends the game and clears the overlay. In the tutorial it
		// also resets MainMenu's match settings and goes back to the main menu.
		if (!FirstPlayTutorial.fPTS.enabled) {
			Time.timeScale = 1f;

			Score.ss.currentGame.SendMessage ("EndByPause");
			
			gameBackground.sortingOrder = -3;
			countDownText.enabled = false;
			pauseButtonImage.enabled = false;
			GroupController.gcs.GroupOff (18);
		} else {
			FirstPlayTutorial.fPTS.TutorialMenuButtonHit ();

			Time.timeScale = 1f;

			Score.ss.currentGame.SendMessage ("EndByPause");

			gameBackground.sortingOrder = -3;
			countDownText.enabled = false;
			pauseButtonImage.enabled = false;
			GroupController.gcs.GroupOff (18);

			MainMenu.mms.skipWinner = false;
			// New seed from -9999999 up to 9999998, since the int upper bound is exclusive. It is
			// stored and applied so that later Random calls follow it.
			MainMenu.mms.randomSeed = Random.Range (-9999999, 9999999);
			MainMenu.mms.randomMatch = false;
			Random.seed = MainMenu.mms.randomSeed;
			MainMenu.mms.gamesToPlay = MainMenu.mms.pooledGames.Count;
			MainMenu.mms.BackToMainMenu (false);
		}
	}

	public void NextGameButton ()
	{
		AnalyticsIntegration.uas.SkipLevel (Score.ss.currentGame);

		AudioControler.aCS.ButtonHitFX ();

		Time.timeScale = 1f;

		Score.ss.currentGame.SendMessage ("NextGameButton");
		
		gameBackground.sortingOrder = -3;
		countDownText.enabled = false;
		pauseButtonImage.enabled = false;
		GroupController.gcs.GroupOff (18);
	}

	public void LastGameButton ()
	{
		AudioControler.aCS.ButtonHitFX ();

		Time.timeScale = 1f;

		Score.ss.currentGame.SendMessage ("LastGameButton");

		gameBackground.sortingOrder = -3;
		countDownText.enabled = false;
		pauseButtonImage.enabled = false;
		GroupController.gcs.GroupOff (18);
	}

	public void PauseButton ()
	{
		if (FirstPlayTutorial.fPTS.enabled) {
			// While pauseLock is set, presses neither pause nor resume.
			if (!FirstPlayTutorial.fPTS.pauseLock) {
				if (Time.timeScale == 1) {
					AudioControler.aCS.ButtonHitFX ();
					
					gameBackground.sortingOrder = 10;
					pauseButtonImage.enabled = false;
					GroupController.gcs.GroupOn (18);
					
					Time.timeScale = 0f;
					
					FirstPlayTutorial.fPTS.FirstPauseGame ();
				}
				else {
					AudioControler.aCS.ButtonHitFX ();
					// Only the first press records the start time, so extra presses during the
					// countdown don't restart it.
					if (!countDownText.enabled) {
						realTime = Time.realtimeSinceStartup;
					}
					countDownText.enabled = true;
					StartCoroutine ("CountDown");
				}
			}
		} else {
			AudioControler.aCS.ButtonHitFX ();

			// A timeScale of 1 means running, so this press pauses. Any other value starts the
			// resume.
			if (Time.timeScale == 1) {
				// Icon priority: music on shows the music sprite whatever the effects flag is.
				// Effects alone show the effects sprite. Neither shows the off sprite.
				if (PlayerPrefs.GetInt ("MusicOn") == 1) {
					soundImage.sprite = musicOnSprite;
				}
				else if (PlayerPrefs.GetInt ("SoundEffectsOn") == 1) {
					soundImage.sprite = effectsOnSprite;
				}
				else {
					soundImage.sprite = soundOffSprite;
				}
				gamesToPlayQuit = MainMenu.mms.gamesToPlay;

				gameBackground.sortingOrder = 10;
				pauseButtonImage.enabled = false;
				GroupController.gcs.GroupOn (18);
				
				Time.timeScale = 0f;
			}
			else {
				if (!countDownText.enabled) {
					realTime = Time.realtimeSinceStartup;
				}
				countDownText.enabled = true;
				StartCoroutine ("CountDown");
			}
		}
	}

	public void SoundButton ()
	{
		AudioControler.aCS.ButtonHitFX ();

		// The toggle reads the icon. From off, both flags turn on. From music or effects-only,
		// both turn off.
		if (soundImage.sprite == soundOffSprite) {
			PlayerPrefs.SetInt ("MusicOn", 1);
			PlayerPrefs.SetInt ("SoundEffectsOn", 1);
			soundImage.sprite = musicOnSprite;
			AudioControler.aCS.MusicOn ();
			AudioControler.aCS.FXOn ();
		}
		else {
			PlayerPrefs.SetInt ("MusicOn", 0);
			PlayerPrefs.SetInt ("SoundEffectsOn", 0);
			soundImage.sprite = soundOffSprite;
			AudioControler.aCS.MusicOff ();
			AudioControler.aCS.FXOff ();
		}
	}

	/// <summary>
	/// Polls realtimeSinceStartup each frame. Example: 1.2 s after the press the text is ceil(1.8)
	/// = "2!". From 3 s to 4 s it shows "Go!", then play resumes.
	/// </summary>
	IEnumerator CountDown () {
		while (realTime + 3f > Time.realtimeSinceStartup)
		{
			countDownText.text = Mathf.CeilToInt (realTime + 3f - Time.realtimeSinceStartup).ToString() + "!";

			yield return null;
		}
		while (realTime + 4f > Time.realtimeSinceStartup) {

			countDownText.text = "Go!";

			yield return null;
		}
		countDownText.enabled = false;
		pauseButtonImage.enabled = true;
		gameBackground.sortingOrder = -3;
		GroupController.gcs.GroupOff (18);

		Time.timeScale = 1f;
	}
}
