/*
 * Drives the round trip from menu to match and back, as a singleton reached through mms. For local
 * play, seats are toggled on the menu, and StartButton then builds the whichGames queue from the
 * chosen games. SetPlayers links each seat to score texts, buttons and borders in Score.ss, and
 * one random game component is enabled. For online play, OnlinePlay fills the two name panels, and
 * StartMatch draws three games from a generator seeded with randomSeed or the received
 * challengeSeed, so one seed gives the same draw. ShowMenu closes a match: it posts the result or
 * shows the online winner, or it runs LocalWinner, which ends in LocalStats. BackToMainMenu and
 * Rematch clear the results screen.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

using Parse;

using CodeStage.AntiCheat.ObscuredTypes;


public class MainMenu : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake; other code, and StartButton itself, reach this menu through it.
	/// </summary>
	public static MainMenu mms;

	/// <summary>
	/// The match queue. The game that StartButton or StartMatch enables is removed from it, so it
	/// holds the games not yet started.
	/// </summary>
	public List <MonoBehaviour> whichGames;
	/// <summary>
	/// Working copy that the draws take from without replacement. It is refilled from
	/// pooledSelectedGames or pooledGames before each use.
	/// </summary>
	public List <MonoBehaviour> selectedGames;
	/// <summary>
	/// Games switched on for local play. StartButton adds pooledGames[0] to it when it is empty, so
	/// a local match has at least one game.
	/// </summary>
	public List <MonoBehaviour> pooledSelectedGames;
	/// <summary>
	/// Full game list, indexed in step with GameSelectionMenu.gsms.games; the tutorial path uses
	/// entry 27.
	/// </summary>
	public List <MonoBehaviour> pooledGames;

	public Image playButton;

	/// <summary>
	/// The value given to Random.seed. It is sent with an online score and replaced by the parsed
	/// challengeSeed when answering a challenge.
	/// </summary>
	public int randomSeed;
	public int gamesPlayed;

	/// <summary>
	/// Games in the current match: the GameAmount pref locally, 3 online, 1 in the tutorial.
	/// LocalStats reads -1 as a special case.
	/// </summary>
	public int gamesToPlay;
	/// <summary>
	/// True when more games are asked for than are selected, so the queue repeats the selected list
	/// instead of drawing distinct games.
	/// </summary>
	public bool allowSameGame;
	private int randomGame;

	public List <Image> playerSelect;
	public List <Image> playerSelectBorder;
	public Sprite dashBorderSprite;
	public Sprite wholeBorderSprite;
	/// <summary>
	/// Seat flags. StartButton counts indices 0–3 as bottom players and 4–7 as top players.
	/// </summary>
	public List <bool> selectedPlayers;
	private int whichSelected;

	public int bottomPlayers;
	public int topPlayers;
	public int totalPlayers;

	/// <summary>
	/// GroupController group holding the bottom seats' UI. SetPlayers makes it equal to
	/// bottomPlayers, so 0 means no bottom players.
	/// </summary>
	public int whichBotGroup;
	/// <summary>
	/// Set to topPlayers + 4 by SetPlayers, so 4 means no top players; ShowGameButtons and
	/// HideGameButtons test for that value.
	/// </summary>
	public int whichTopGroup;

	public Text explanationText;
	public Text explanationTextTop;
	public Image correctImage;

	/// <summary>
	/// Copied from OnlinePlay's newMatch. True means this player opens the match: StartMatch draws
	/// a fresh seed, and ShowMenu uploads the score instead of showing a winner.
	/// </summary>
	public bool startMatch;
	/// <summary>
	/// In ShowMenu it selects RandomQueueCreate over CreateChallenge; it is cleared after each
	/// match.
	/// </summary>
	public bool randomMatch;
	public string opponentId;
	public string opponentName;
	/// <summary>
	/// The opponent strings are shown by OnlinePlay. An empty string blanks the label, or picks
	/// emoji 0 in the case of opponentEmoji.
	/// </summary>
	public string opponentLevel;
	public string opponentGamesWon;
	public string opponentEmoji;

	public string challengeId;
	/// <summary>
	/// Parsed with int.Parse in StartMatch when this player answers a challenge.
	/// </summary>
	public string challengeSeed;

	public SpriteRenderer gameBoard;

	public Text correctText;

	public Text gameName;
	public Text gameNameTop;

	public Image curvedBar;

	public SpriteRenderer whiteBackground;

	public Image[] localScoreBars;
	public Text[] localScoreTexts;
	public Image[] localPlayerBarImage;

	public Text playerWinsText;
	public Text mostPointsText;
	public Text bestAccuracyText;
	public Text bestReflexText;

	public Image mostPointsPlayerImage;
	public Image bestReflexPlayerImage;
	public Image bestAccuracyPlayerImage;

	public Image topWinnerImage;

	public Text tutorialText;
	public Text tapText;
	public float tutorialY;
	public float tapY;
	public Color tapColor;

	public RectTransform theCanvas;

	public Text winnerTextTop;
	public Text winnerTextBot;
	/// <summary>
	/// Start sets these: each start position is 2048 canvas units beyond its end position, so the
	/// winner texts slide in and out along y.
	/// </summary>
	private Vector3 winnerTextTopEnd;
	private Vector3 winnerTextBotEnd;
	private Vector3 winnerTextTopStart;
	private Vector3 winnerTextBotStart;

	public Sprite[] buttonEmojis;

	public bool skipWinner;

	private float backgroundHeight = 200f;

	public List <MonoBehaviour> lastGames;
	public int gamePosition;

	public Image experienceLerpImage;
	public Image experienceLevelEnd;
	public Image experienceEndStroke;
	public Text experienceLevelText;
	public Text experienceText;
	public Image experienceLerpStroke;
	public Image experienceEndOther;
	public Image experienceEndOtherStroke;
	public Text levelProgressionText;

	public Text coinBonus;

	public int totalGames;
	/// <summary>
	/// When set, LocalStats counts games through PauseMenu's gamesToPlayQuit; it is cleared after
	/// each LocalStats call.
	/// </summary>
	public bool wonByScore;

	void Awake () 
	{
		mms = this;

		// Field of view comes from the aspect ratio. Mathf.Lerp clamps t, so aspects at or below
		// 0.5624395 get 70, those at or above about 0.6624 get 60, and an aspect of 0.6124 gives t
		// ≈ 0.5 and 65.
		float curAspect = Camera.main.aspect;
		float lerpAspect = (curAspect - 0.5624395f) / 0.100000024f;
		Camera.main.fieldOfView = Mathf.Lerp(70f, 60f, lerpAspect);

		// The seed is drawn and then applied, so the stored randomSeed matches the generator state
		// used by later draws.
		randomSeed = Random.Range (-9999999, 9999999);
		Random.seed = randomSeed;
		whichGames = new List <MonoBehaviour> ();
		selectedGames = new List <MonoBehaviour> ();
		lastGames = new List <MonoBehaviour> ();
	}

	void Start () 
	{
		playButton.enabled = true;

		// Starts in the same state ShowFalse sets.
		correctText.color = Color.red;
		curvedBar.color = Color.red;

		correctText.text = "This Is Wrong";

		tapColor = tapText.color;

		// Projects world y -3.0894 to the screen, takes it as a fraction of screen height, then
		// scales it to canvas units and by 1.22. For example, 20% of the height on a 2048-tall
		// canvas gives 0.2 × 2048 × 1.22 ≈ 500. The bottom text sits at that y, the top text at
		// its negative, both centred on x.
		Vector3 bot = Camera.main.WorldToScreenPoint (new Vector3 (0f, -3.0894f, 0f));
		float normalized = bot.y / Screen.height;
		Vector2 canvasSize = Activity.activityScript.mainCanvas.GetComponent < RectTransform >().sizeDelta;
		normalized *= canvasSize.y;
		normalized *= 1.22f;
		winnerTextBot.rectTransform.anchoredPosition = new Vector3 (canvasSize.x / 2, normalized);
		winnerTextTop.rectTransform.anchoredPosition = new Vector3 (canvasSize.x / 2, -normalized);

		// The end positions are captured only after the placement above, so the slide animations
		// finish where the texts were just laid out.
		winnerTextTopEnd = winnerTextTop.rectTransform.anchoredPosition3D;
		winnerTextBotEnd = winnerTextBot.rectTransform.anchoredPosition3D;

		winnerTextTopStart = new Vector3 (winnerTextTopEnd.x, winnerTextTopEnd.y + 2048, winnerTextTopEnd.z); 
		winnerTextBotStart = new Vector3 (winnerTextBotEnd.x, winnerTextBotEnd.y - 2048, winnerTextBotEnd.z); 

		// The tutorial text's original height is saved before both texts are parked at y 10000.
		tutorialY = tutorialText.transform.localPosition.y;
		// Lies one canvas height, less 1.55 tap-text heights, below the anchor.
		tapY = -(canvasSize.y - tapText.rectTransform.sizeDelta.y * 1.55f);
		tutorialText.transform.localPosition = new Vector2 (tutorialText.transform.localPosition.x, 10000);
		tapText.transform.localPosition = new Vector2 (tapText.transform.localPosition.x, 10000);
	}

	public void UpdateGameList ()
	{

	}

	/// <summary>
	/// Credits coins and experience for the finished local match, then fills, sizes and lays out
	/// one score bar per player around x 0. LocalWinner calls it after its winner animation.
	/// </summary>
	public void LocalStats ()
	{
		int mostPoints = 0;
		int winningPlayer = 0;
		// The bar arrays are indexed by this count, so they must be at least as long as
		// Score.ss.totalScore.
		int playersPlaying = Score.ss.totalScore.Count;

		int gameAmount = ObscuredPrefs.GetInt ("GameAmount");

		// Games actually played: gameAmount minus gamesToPlay, which counts down to 0 when
		// the match ends normally.
		int gamesPlayed = gameAmount - gamesToPlay;


		// A quit match (gamesToPlay -1) or one won by score counts games through PauseMenu. For
		// example, GameAmount 5 and gamesToPlayQuit 2 give 3 games played.
		if (gamesToPlay == -1)
		{
			gamesPlayed = gameAmount - PauseMenu.pms.gamesToPlayQuit;
		}
		else
		{
			if (wonByScore)
			{
				gamesPlayed = gameAmount - PauseMenu.pms.gamesToPlayQuit;
			}
		} 

		wonByScore = false;

		// 10 coins per game, so 3 games show "+ 30".
		int coinsEarned = (gamesPlayed * 10);
		Currency.cs.AddCoins (coinsEarned);
		coinBonus.text = "+ " + coinsEarned;

		// 20 experience per game, clamped to 0–400: 25 games give 500, which becomes 400, and a
		// negative count gives 0.
		float totalExp = Mathf.Clamp (gamesPlayed * 20, 0, 400);

		// The progression widgets are switched on before ShowExperience starts animating them.
		LevelProgressionOn ();
		StartCoroutine (SocialTab.sts.ShowExperience (totalExp, experienceLerpImage, experienceLevelEnd, experienceLevelText, experienceText));

		for (int i = 0; i < playersPlaying; i++)
		{
			localScoreBars [i].enabled = true;
			localPlayerBarImage [i].enabled = true;
			localScoreTexts [i].enabled = true;
		
			localScoreTexts [i].text = Score.ss.totalScore [i].ToString ();

			// The strict > sends ties to the lowest index. When every score is 0, mostPoints stays
			// 0.
			if (Score.ss.totalScore [i] > mostPoints)
			{
				winningPlayer = i;
				mostPoints = Score.ss.totalScore [i];
			}
		}

		mostPointsText.text = mostPoints.ToString () + " points";

		float widthValue = 128f;

		// Bar width by player count: 200 up to four players, 150 for five, 128 for more.
		if (playersPlaying <= 4)
		{
			widthValue = 200f;
		}
		else if (playersPlaying == 5) 
		{
			widthValue = 150f;
		} 
		else
		{
			widthValue = 128f;
		}

		for (int i = 0; i < playersPlaying; i++)
		{
			// With mostPoints 0, the share is 0/0 = NaN and the bar takes the minimum height of
			// 56. Otherwise the height follows the share of the top score: 30 of 60 gives 56 + 0.5
			// × 456 = 284.
			if (!float.IsNaN (Score.ss.totalScore [i] / (float)mostPoints))
			{
				localScoreBars [i].rectTransform.sizeDelta = new Vector2 (widthValue, Mathf.Lerp (56f, 512f, (float)Score.ss.totalScore [i] / mostPoints));
			}
			else
			{
				localScoreBars [i].rectTransform.sizeDelta = new Vector2 (widthValue, 56f);
			}
		}

		// Integer division happens before the float conversion: 5 players give 307, not 307.2, and
		// 3 players give 512.
		float slotWidth = 1536 / playersPlaying;

		// An even count puts the two middle bars half a slot on either side of 0. With 4 players
		// (slot 384), bars 2 and 3 go to 192 and 576, and bars 1 and 0 go to -192 and -576.
		if (playersPlaying % 2 == 0) 
		{
			// playersPlaying / 2 is already integer division, so the rounding has nothing to
			// change.
			int whichItem = Mathf.RoundToInt (playersPlaying / 2);
			float barX = slotWidth / 2f;

			localScoreBars [whichItem].rectTransform.anchoredPosition = new Vector2 (barX, localScoreBars [whichItem].rectTransform.anchoredPosition.y);

			barX += slotWidth;

			// With exactly 2 players, only the two middle bars are placed.
			if (playersPlaying > 2) 
			{
				for (int i = whichItem + 1; i < playersPlaying; i++)
				{
					localScoreBars [i].rectTransform.anchoredPosition = new Vector2 (barX, localScoreBars [i].rectTransform.anchoredPosition.y);
					barX += slotWidth;
				}
			}

			barX = -1f * (slotWidth / 2f);
			whichItem = Mathf.RoundToInt (playersPlaying / 2) - 1;

			localScoreBars [whichItem].rectTransform.anchoredPosition = new Vector2 (barX, localScoreBars [whichItem].rectTransform.anchoredPosition.y);

			barX -= slotWidth;

			if (playersPlaying > 2) 
			{
				for (int i = whichItem - 1; i >= 0; i--)
				{
					localScoreBars [i].rectTransform.anchoredPosition = new Vector2 (barX, localScoreBars [i].rectTransform.anchoredPosition.y);
					barX -= slotWidth;
				}
			}
		}
		else
		{
			// With an odd count the middle bar sits at 0. The left loop starts on the middle bar
			// again, which is why barX begins at 0. For 3 players the x positions are -512, 0
			// and 512.
			int whichItem = Mathf.FloorToInt (playersPlaying / 2);

			localScoreBars [whichItem].rectTransform.anchoredPosition = new Vector2 (0f, localScoreBars [whichItem].rectTransform.anchoredPosition.y);

			// A single player stops here, with one bar at x 0.
			if (playersPlaying > 1)
			{

				float barX = 0f;

				{
					for (int i = whichItem; i >= 0; i--)
					{
						localScoreBars [i].rectTransform.anchoredPosition = new Vector2 (barX, localScoreBars [i].rectTransform.anchoredPosition.y);
						barX -= slotWidth;
					}
				}

				barX = slotWidth;

				{
					for (int i = whichItem + 1; i < playersPlaying; i++)
					{
						localScoreBars [i].rectTransform.anchoredPosition = new Vector2 (barX, localScoreBars [i].rectTransform.anchoredPosition.y);
						barX += slotWidth;
					}
				}
			}
		}
	}

	/// <summary>
	/// Closes a match. Online, it posts the result or shows the winner, hides the player groups and
	/// clears onlineMatch. Locally, it starts LocalWinner. Either way it then reseeds the generator
	/// for the next match.
	/// </summary>
	public void ShowMenu ()
	{
		Score.ss.GetStats ();

		whichGames.Clear ();
		allowSameGame = false;

		Score.ss.GetLocalStats ();

		if (!Score.ss.onlineMatch)
		{
			// Group 19 is shown for local matches only, as in ShowGameButtons.
			GroupController.gcs.GroupOff (19);
		}

		if (Score.ss.onlineMatch == true) 
		{
			if (startMatch == true)
			{
				// Post Challenge
				if (randomMatch == true)
				{
					// The seed sent is the one StartMatch applied for this match, so the opponent
					// can draw the same games by answering with it.
					StartCoroutine(LoadOnline.los.UploadChallenge (Score.ss.totalScore [0].ToString(), Score.ss.theAccuracy.ToString("#.##"), Score.ss.theReflex.ToString("#.##")));
					ParseCode.pcs.RandomQueueCreate (Score.ss.totalScore [0], randomSeed, Score.ss.theAccuracy, Score.ss.theReflex);
				}
				else
				{
					StartCoroutine(LoadOnline.los.UploadChallenge (Score.ss.totalScore [0].ToString(), Score.ss.theAccuracy.ToString("#.##"), Score.ss.theReflex.ToString("#.##")));
					ParseCode.pcs.CreateChallenge (opponentId, Score.ss.totalScore [0], randomSeed, Score.ss.theAccuracy, Score.ss.theReflex);
				}
			} 
			else
			{
				ShowWinner.sws.MultiplayerWinner (randomMatch);
			}

			// These are the group indices set by SetPlayers for this match.
			if (whichBotGroup != 0)
			{
				GroupController.gcs.GroupOff (whichBotGroup);
			}

			if (whichTopGroup != 0)
			{
				GroupController.gcs.GroupOff (whichTopGroup);
			}

			// Cleared here so that later calls treat the next match as local until OnlinePlay sets
			// it again.
			Score.ss.onlineMatch = false;

			gameBoard.enabled = false;

			whiteBackground.enabled = true;

			GameCenter.gcs.OnlineMatchesPlayed ();
		}
		else
		{
			StartCoroutine (LocalWinner());
		}

		skipWinner = false;

		// A fresh seed after every match keeps the next local draw from repeating this one.
		randomSeed = Random.Range (-9999999, 9999999);
		randomMatch = false;
		Random.seed = randomSeed;
	}

	/// <summary>
	/// Winner sequence for a local match. It locks the player buttons, finds the top scorer and
	/// fills the award texts and images, then tints the winner's button green and waits 0.5 s. The
	/// button and its border slide to the middle while the Winner texts slide in, hold for 3 s,
	/// then slide back. Finally it shows group 11, runs LocalStats and fades the white background
	/// in.
	/// </summary>
	public IEnumerator LocalWinner ()
	{
		gameName.enabled = false;
		gameNameTop.enabled = false;

		int topScore = 0;
		int topPlayerIndex = 0;

		for (int i = 0; i < Score.ss.totalScore.Count; i++)
		{
			Score.ss.playerButtons [i].interactable = false;
			// The avatar is the Image on each button's child at index 2; the award images below
			// read it the same way.
			localPlayerBarImage[i].sprite = Score.ss.playerButtons [i].transform.GetChild (2).GetComponent < Image >().sprite;

			// Ties go to the lowest index. When every score is 0, player 0 is chosen.
			if (Score.ss.totalScore [i] > topScore)
			{
				topPlayerIndex = i;
				topScore = Score.ss.totalScore [i];
			}
		}

		// These zero cases are needed because the "#.##" format turns zero into an empty string.
		if (Score.ss.highestPrecent == 0)
		{
			bestAccuracyText.text =  "0.00% correct";
		}
		else
		{
			bestAccuracyText.text =  Score.ss.highestPrecent.ToString("#.##") + "% correct";
		}

		if (Score.ss.lowestReflex == 0f)
		{
			bestReflexText.text = "0.00 seconds";
		}
		else if (Score.ss.lowestReflex == 500f)
		{
			bestReflexText.text = "None";
		}
		else
		{
			bestReflexText.text = Score.ss.lowestReflex.ToString ("#.##") + " seconds";
		}

		winnerTextBot.text = "Winner!"; 
		winnerTextTop.text = "Winner!";

		Sprite winnerSprite = Score.ss.playerButtons [topPlayerIndex].transform.GetChild (2).GetComponent < Image >().sprite;
		// lowestReflexPlayer and highestPrecentPlayer are used as indices into
		// Score.ss.playerButtons.
		Sprite reflexSprite = Score.ss.playerButtons [Score.ss.lowestReflexPlayer].transform.GetChild (2).GetComponent < Image >().sprite;
		Sprite accuracySprite = Score.ss.playerButtons [Score.ss.highestPrecentPlayer].transform.GetChild (2).GetComponent < Image >().sprite;

		mostPointsPlayerImage.sprite = winnerSprite;
		bestReflexPlayerImage.sprite = reflexSprite;
		bestAccuracyPlayerImage.sprite = accuracySprite;
		topWinnerImage.sprite = winnerSprite;

		yield return null;

		RectTransform winnerRect = Score.ss.playerButtons [topPlayerIndex].GetComponent < RectTransform >();
		RectTransform winnerBorder = Score.ss.playerBorders [topPlayerIndex].GetComponent < RectTransform > ();
		Image winnerImage = Score.ss.playerButtons [topPlayerIndex].GetComponent < Image >();
		Color originalColor = winnerImage.color;
		winnerImage.color = Color.green;
			
		yield return new WaitForSeconds (0.5f);

		float buttonLerp = 0f;

		Vector3 startPosition = winnerRect.anchoredPosition3D;
		Vector3 endPosition = Vector3.zero;

		// A button anchored to the canvas bottom (anchorMax.y 0) moves up by half the canvas
		// height; otherwise it moves down by the same amount.
		if (winnerRect.anchorMax.y == 0f)
		{
			endPosition = new Vector3 (0f, theCanvas.sizeDelta.y / 2f, 0f);
		}
		else
		{
			endPosition = new Vector3 (0f, -theCanvas.sizeDelta.y / 2f, 0f);
		}


		winnerTextBot.enabled = true;
		winnerTextTop.enabled = true;

		while (buttonLerp < 1)
		{
			// Adding 2 × deltaTime reaches 1 in about 0.5 s. Vector3.Lerp clamps, so an overshoot
			// on the last frame still lands exactly on the end.
			buttonLerp += Time.deltaTime * 2f;
			winnerRect.anchoredPosition3D = Vector3.Lerp (startPosition, endPosition, buttonLerp);
			winnerBorder.anchoredPosition3D = Vector3.Lerp (startPosition, endPosition, buttonLerp);

			winnerTextBot.rectTransform.anchoredPosition3D = Vector3.Lerp (winnerTextBotStart, winnerTextBotEnd, buttonLerp);
			winnerTextTop.rectTransform.anchoredPosition3D = Vector3.Lerp (winnerTextTopStart, winnerTextTopEnd, buttonLerp);
			yield return null;
		}

		yield return new WaitForSeconds (3f);

		buttonLerp = 0f;

		while (buttonLerp < 1)
		{
			// The same 0.5 s timing, played in reverse.
			buttonLerp += Time.deltaTime * 2f;
			winnerRect.anchoredPosition3D = Vector3.Lerp (endPosition, startPosition, buttonLerp);
			winnerBorder.anchoredPosition3D = Vector3.Lerp (endPosition, startPosition, buttonLerp);

			winnerTextBot.rectTransform.anchoredPosition3D = Vector3.Lerp (winnerTextBotEnd, winnerTextBotStart, buttonLerp);
			winnerTextTop.rectTransform.anchoredPosition3D = Vector3.Lerp (winnerTextTopEnd, winnerTextTopStart, buttonLerp);
			yield return null;
		}

		if (whichBotGroup != 0)
		{
			GroupController.gcs.GroupOff (whichBotGroup);
		}

		if (whichTopGroup != 0)
		{
			GroupController.gcs.GroupOff (whichTopGroup);
		}

		GroupController.gcs.GroupOn (11);

		float whiteLerp = 0f;
		// Alpha is set to 0 before the background is enabled, so the fade below starts from
		// transparent.
		whiteBackground.color = new Color (1f, 1f, 1f, 0f);

		whiteBackground.enabled = true;

		winnerTextBot.enabled = false;
		winnerTextTop.enabled = false;

		winnerImage.color = originalColor;
		whiteBackground.enabled = true;
		gameBoard.enabled = false;

		// The bars are laid out before the fade, so they are in place while the background fades
		// in.
		LocalStats ();

		while (whiteLerp < 1)
		{
			// With 4 × deltaTime the fade takes about 0.25 s.
			whiteLerp += Time.deltaTime * 4f;
			whiteBackground.color = new Color (1f, 1f, 1f, Mathf.Lerp (0f, 1f, whiteLerp));
			yield return null;
		}
	}

	/// <summary>
	/// Shows the experience widgets that LocalStats passes to ShowExperience. LevelProgressionOff
	/// hides them when leaving for the main menu.
	/// </summary>
	void LevelProgressionOn ()
	{
		experienceLerpImage.enabled = true;
		experienceEndStroke.enabled = true;
		experienceLevelText.enabled = true;
		experienceText.enabled = true;
		experienceLerpStroke.enabled = true;
		experienceEndOther.enabled = true;
		experienceEndOtherStroke.enabled = true;

		levelProgressionText.enabled = true;

	}

	void LevelProgressionOff ()
	{
		experienceLerpImage.enabled = false;
		experienceLevelEnd.enabled = false;
		experienceEndStroke.enabled = false;
		experienceLevelText.enabled = false;
		experienceText.enabled = false;
		experienceLerpStroke.enabled = false;
		experienceEndOther.enabled = false;
		experienceEndOtherStroke.enabled = false;

		levelProgressionText.enabled = false;

	}

	/// <summary>
	/// Tears down the results screen. With skipInterface true, the InterfaceController state is
	/// left as it is. selectedGames is refilled from pooledSelectedGames.
	/// </summary>
	public void BackToMainMenu (bool skipInterface = false)
	{
		AudioControler.aCS.BackToMenuMusic();
		AudioControler.aCS.ButtonHitFX ();

		if (!skipInterface)
		{
			InterfaceController.ics.InterfaceOn ();
		}

		LevelProgressionOff ();

		ShowWinner.sws.InterfaceOff ();

		playButton.enabled = true;

		selectedGames.Clear ();
		lastGames.Clear ();
		gamePosition = 0;
	
		GroupController.gcs.GroupOff (11);

		// The count still comes from the finished match, because nothing here resets Score's
		// lists.
		for (int i = 0; i < Score.ss.totalScore.Count; i++)
		{
			localScoreBars [i].enabled = false;
			localPlayerBarImage [i].enabled = false;
			localScoreTexts [i].enabled = false;
		}

		for (int i = 0; i < pooledSelectedGames.Count; i++)
		{
			selectedGames.Add (pooledSelectedGames[i]);
		}
	}


	/// <summary>
	/// Clears the results screen and refills selectedGames from the full pool, then opens a new
	/// online match as its starter.
	/// </summary>
	public void Rematch ()
	{
		AudioControler.aCS.ButtonHitFX ();
		ShowWinner.sws.InterfaceOff ();

		selectedGames.Clear ();

		GroupController.gcs.GroupOff (11);

		for (int i = 0; i < Score.ss.totalScore.Count; i++)
		{
			localScoreBars [i].enabled = false;
			localPlayerBarImage [i].enabled = false;
			localScoreTexts [i].enabled = false;
		}

		for (int i = 0; i < pooledGames.Count; i++)
		{
			selectedGames.Add (pooledGames[i]);
		}

		OnlinePlay (true);
	}

	/// <summary>
	/// Resets the seat picker. Seat 0 is shown joined; every other non-null seat is shown open at
	/// 0.7 alpha with its flag cleared. It then shows the menu group and the board at its squashed
	/// scale.
	/// </summary>
	public void LocalPlayOn ()
	{
		playerSelect [0].color = new Color (playerSelect [0].color.r, playerSelect [0].color.g, playerSelect [0].color.b, 1f);
		playerSelectBorder [0].sprite = wholeBorderSprite;
		for (int i = 1; i < playerSelect.Count; i++)
		{
			if (playerSelect [i] != null)
			{
				playerSelect [i].color = new Color (playerSelect [i].color.r, playerSelect [i].color.g, playerSelect [i].color.b, 0.7f);
				playerSelectBorder [i].sprite = dashBorderSprite;
				playerSelect [i].GetComponentInChildren<Text>().text = "Tap to Join";
				selectedPlayers [i] = false;
			}
		}

		GroupController.gcs.GroupOn (0);
		playButton.enabled = false;
		gameBoard.enabled = true;
		whiteBackground.enabled = false;

		PlaceLocalButtons ();
	}

	public void PlaceLocalButtons ()
	{
		// A y scale of 0.3 matches the start of LerpGameBoard, which grows the board to 1.14.
		gameBoard.transform.localScale = new Vector3 (1f, 0.3f, 1f);
	}

	public void StartButton ()
	{
		AudioControler.aCS.ButtonHitFX ();
		AudioControler.aCS.StartFastGamePlayMusicFromMenu ();

		// While the first-play tutorial is enabled, the match is a single game, pooledGames[27],
		// instead of the player's selection.
		if (FirstPlayTutorial.fPTS.enabled)
		{
			FirstPlayTutorial.fPTS.GoToNextStep ();

			LoadOnline.los.playerButtonEmoji.sprite = EmojiSelection.ess.GetEmojiSprite (0);

			HideMenu ();
			StartCoroutine (LerpGameBoard ());

			selectedGames.Clear ();
			lastGames.Clear ();
			gamePosition = 0;
			gamesToPlay = 1;

			// With one entry and gamesToPlay 1, Random.Range(0, 1) below can only pick index 0.
			whichGames.Add (pooledGames [27]);

			bottomPlayers = 0;

			for (int i = 0; i < 4; i++)
			{
				if (selectedPlayers [i])
				{
					bottomPlayers++;
				}
			}

			topPlayers = 0;

			for (int i = 7; i > 3; i--)
			{
				if (selectedPlayers [i])
				{
					topPlayers++;
				}
			}

			totalPlayers = bottomPlayers + topPlayers;

			SetPlayers ();

			randomGame = Random.Range (0, gamesToPlay);
			Score.ss.currentGame = whichGames [randomGame];

			gameBoard.enabled = true;
			whiteBackground.enabled = false;

			InterfaceController.ics.InterfaceOff ();
			whichGames [randomGame].enabled = true;

			whichGames.RemoveAt (randomGame);
		}
		else
		{
			// With no game selected, game 0 is switched on in the selection menu, the prefs and
			// the pool, so the draws below have something to take from.
			if (pooledSelectedGames.Count == 0)
			{
				GameSelectionMenu.gsms.games [0] = 1;
				GameSelectionMenu.gsms.buttons [0].GetComponent < Image >().color = Color.white;
				ObscuredPrefs.SetInt (mms.pooledGames [0].GetType().ToString(), 1);
				mms.pooledSelectedGames.Add (mms.pooledGames [0]);
			}

			List <string> unlockedGames = new List<string>();

			// Collects the names of pool games whose flag is 0. The loop stops at the 11th name,
			// and the list is only reported when it holds 10 or fewer, so 12 such games send
			// nothing.
			for (int i = 0; i < pooledGames.Count; i++)
			{
				if (GameSelectionMenu.gsms.games [i] == 0)
				{
					unlockedGames.Add (pooledGames [i].GetType().ToString());

					if (unlockedGames.Count > 10)
					{
						break;
					}
				}
			}

			if (unlockedGames.Count <= 10)
			{
				AnalyticsIntegration.uas.CurrentGameStats (unlockedGames);
			}


			LoadOnline.los.playerButtonEmoji.sprite = EmojiSelection.ess.GetEmojiSprite (0);

			HideMenu ();
			StartCoroutine (LerpGameBoard ());

			selectedGames.Clear ();
			lastGames.Clear ();
			gamePosition = 0;

			for (int i = 0; i < pooledSelectedGames.Count; i++)
			{
				selectedGames.Add (pooledSelectedGames [i]);
			}

			gamesToPlay = ObscuredPrefs.GetInt("GameAmount");
			totalGames = ObscuredPrefs.GetInt("GameAmount");

			// For example, GameAmount 5 with 3 selected games turns repeats on. The loop below
			// then adds the whole list twice, giving 6 entries in selection order.
			if (gamesToPlay > selectedGames.Count)
			{
				allowSameGame = true;
			}
			else
			{
				allowSameGame = false;
			}

			if (allowSameGame)
			{
				int gamesQueued = 0;

				// selectedGames is non-empty here because of the fallback above, so each pass adds
				// at least one entry and the loop ends.
				while (gamesQueued < gamesToPlay)
				{
					for (int i = 0; i < selectedGames.Count; i++)
					{
						whichGames.Add (selectedGames [i]);
						gamesQueued++;
					}
				}
			}
			else
			{
				// Draws without replacement; here gamesToPlay ≤ selectedGames.Count, so every draw
				// has a game to take.
				for (int i = 0; i < gamesToPlay; i++)
				{
					randomGame = Random.Range (0, selectedGames.Count);
					whichGames.Add (selectedGames [randomGame]);
					selectedGames.RemoveAt (randomGame);
				}
			}

			bottomPlayers = 0;

			for (int i = 0; i < 4; i++)
			{
				if (selectedPlayers [i])
				{
					bottomPlayers++;
				}
			}

			topPlayers = 0;

			for (int i = 7; i > 3; i--)
			{
				if (selectedPlayers [i])
				{
					topPlayers++;
				}
			}

			totalPlayers = bottomPlayers + topPlayers;

			AnalyticsIntegration.uas.CurrentGameStats (totalGames, ObscuredPrefs.GetInt ("PointAmount"), totalPlayers);

			SetPlayers ();

			// The first game comes from the first gamesToPlay entries only; with 6 repeated
			// entries and 5 games, the index is 0–4.
			randomGame = Random.Range (0, gamesToPlay);
			Score.ss.currentGame = whichGames [randomGame];

			gameBoard.enabled = true;
			whiteBackground.enabled = false;

			InterfaceController.ics.InterfaceOff ();
			whichGames [randomGame].enabled = true;

			// Removing the started game leaves whichGames holding the rest of the queue.
			whichGames.RemoveAt (randomGame);
		}
	}

	/// <summary>
	/// Grows the board's y scale from 0.3 to 1.14 over about 0.5 s; Mathf.Lerp clamps the last
	/// step.
	/// </summary>
	private IEnumerator LerpGameBoard ()
	{
		float lerpTimer = 0f;

		while (lerpTimer < 1f)
		{
			lerpTimer += Time.deltaTime * 2f;
			gameBoard.transform.localScale = new Vector3 (1f, Mathf.Lerp (0.3f, 1.14f, lerpTimer), 1f);
			yield return null;
		}
	}

	/// <summary>
	/// Rebuilds Score's per-player lists after ResetGame: bottom players first, then top players,
	/// so index i refers to the same player in totalScore, playerScores, playerButtons and
	/// playerBorders.
	/// </summary>
	private void SetPlayers ()
	{
		Score.ss.ResetGame ();

		whichBotGroup = 0;

		// The bottom group index ends up equal to the bottom player count: 3 bottom players use
		// group 3 and its first three texts and buttons.
		for (int i = 0; i < bottomPlayers; i++)
		{
			whichBotGroup++;
			Score.ss.totalScore.Add (0);
		}

		int bordersStart = 0;

		for (int i = 0; i < bottomPlayers; i++)
		{
			Score.ss.playerScores.Add (GroupController.gcs.allGroups [whichBotGroup].texts [i]);
			// A player's border sits a third of the way into the group's images. With 9 images,
			// player i's border is image 3 + i.
			bordersStart = GroupController.gcs.allGroups [whichBotGroup].images.Length / 3;
			Score.ss.playerImages.Add (GroupController.gcs.allGroups [whichBotGroup].images [i]);
			Score.ss.playerButtons.Add (GroupController.gcs.allGroups [whichBotGroup].buttons [i]);
			Score.ss.playerBorders.Add (GroupController.gcs.allGroups [whichBotGroup].images [bordersStart + i]);
			Score.ss.reflexTimes.Add (new List <float>());
			Score.ss.truesHitLocal.Add (new List<int>());
		}

		whichTopGroup = 0;

		for (int i = 0; i < topPlayers; i++)
		{
			whichTopGroup++;
			Score.ss.totalScore.Add (0);
		}
			
		bordersStart = 0;
		// Top groups are numbered from 4, so 2 top players use group 6 and no top players leaves
		// 4.
		whichTopGroup = whichTopGroup + 4;

		for (int i = 0; i < topPlayers; i++)
		{
			Score.ss.playerScores.Add (GroupController.gcs.allGroups [whichTopGroup].texts [i]);
			bordersStart = GroupController.gcs.allGroups [whichTopGroup].images.Length / 3;

			Score.ss.playerImages.Add (GroupController.gcs.allGroups [whichTopGroup].images [i]);
			Score.ss.playerButtons.Add (GroupController.gcs.allGroups [whichTopGroup].buttons [i]);
			Score.ss.playerBorders.Add (GroupController.gcs.allGroups [whichTopGroup].images [bordersStart + i]);
			Score.ss.reflexTimes.Add (new List <float>());
			Score.ss.truesHitLocal.Add (new List<int>());
		}

		// Every registered player starts with the label "SCORE 0".
		for (int i = 0; i < totalPlayers; i++)
		{
			Score.ss.playerScores [i].text = "SCORE 0";
		}
	}

	public void StopTutorial ()
	{
		explanationText.enabled = false;
		correctText.enabled = false;
		curvedBar.enabled = false;
		tutorialText.enabled = false;
		tapText.enabled = false;

		GroupController.gcs.GroupOff (9);
		GroupController.gcs.GroupOff (10);
	}

	/// <summary>
	/// Shows the player groups chosen in SetPlayers, plus group 19 in a local match.
	/// HideGameButtons undoes the same set.
	/// </summary>
	public void ShowGameButtons ()
	{
		if (whichBotGroup != 0)
		{
			GroupController.gcs.GroupOn (whichBotGroup);
		}

		if (whichTopGroup != 4)
		{
			GroupController.gcs.GroupOn (whichTopGroup);
		}

		if (Score.ss.onlineMatch == false)
		{
			GroupController.gcs.GroupOn (19);
		}
	}

	public void TutorialStarted ()
	{
		tapText.enabled = true;
		tutorialText.enabled = true;
	}

	public void HideGameButtons ()
	{
		if (whichBotGroup != 0)
		{
			GroupController.gcs.GroupOff (whichBotGroup);
		}

		if (whichTopGroup != 4)
		{
			GroupController.gcs.GroupOff (whichTopGroup);
		}

		if (Score.ss.onlineMatch == false)
		{
			GroupController.gcs.GroupOff (19);
		}
	}

	/// <summary>
	/// Shows the explanation with the tutorial overlay (groups 9 and 10) and hides the player
	/// groups while it is up.
	/// </summary>
	public void ShowTutorial (string explanantion)
	{
		explanationText.text = explanantion;
		explanationText.enabled = true;
		correctText.enabled = true;
		curvedBar.enabled = true;
		tapText.enabled = true;
		tutorialText.enabled = true;

		if (whichBotGroup != 0)
		{
			GroupController.gcs.GroupOff (whichBotGroup);
		}

		if (whichTopGroup != 0)
		{
			GroupController.gcs.GroupOff (whichTopGroup);
		}

		GroupController.gcs.GroupOn (9);
		GroupController.gcs.GroupOn (10);
	}

	/// <summary>
	/// ShowTrue and ShowFalse swap the tutorial banner between its green "Correct" state and its
	/// red "Wrong" state.
	/// </summary>
	public void ShowTrue ()
	{
		correctText.color = Color.green;
		curvedBar.color = Color.green;
		correctText.text = "This Is Correct";
	}

	public void ShowFalse ()
	{
		correctText.color = Color.red;
		curvedBar.color = Color.red;
		correctText.text = "This Is Wrong";
	}

	public void ShowIntro ()
	{
		gameName.enabled = true;
		gameNameTop.enabled = true;
	}

	public void EndIntro ()
	{
		gameName.enabled = false;
		gameNameTop.enabled = false;
	}

	/// <summary>
	/// Hides group 0, the seat picker that LocalPlayOn shows.
	/// </summary>
	public void HideMenu ()
	{
		GroupController.gcs.GroupOff (0);
	}

	/// <summary>
	/// Marks the match as online and fills both player panels: the bottom one from the opponent
	/// fields, the top one from the local profile. It then hands off to LoadOnline.IntroducePlayers
	/// with newMatch.
	/// </summary>
	public void OnlinePlay (bool newMatch)
	{
		allowSameGame = false;

		Score.ss.onlineMatch = true;

		InterfaceController.ics.InterfaceOff ();

		gameBoard.enabled = true;
		whiteBackground.enabled = false;
		playButton.enabled = false;

		startMatch = newMatch;

		LoadOnline.los.botNameText.text = opponentName;

		if (opponentLevel != string.Empty)
		{
			LoadOnline.los.botLevelText.text = "Level " + opponentLevel;
		}
		else
		{
			LoadOnline.los.botLevelText.text = string.Empty;
		}

		if (opponentGamesWon != string.Empty)
		{
			LoadOnline.los.botWinsText.text = "Wins " + opponentGamesWon ;
		}
		else
		{
			LoadOnline.los.botWinsText.text = string.Empty;
		}

		if (opponentEmoji != string.Empty)
		{
			// opponentEmoji goes through int.Parse, so a non-empty, non-numeric value throws
			// FormatException.
			LoadOnline.los.botEmojiImage.sprite = EmojiSelection.ess.GetEmojiSprite (int.Parse (opponentEmoji));
		}
		else
		{
			LoadOnline.los.botEmojiImage.sprite = EmojiSelection.ess.GetEmojiSprite (0);
		}

		LoadOnline.los.topNameText.text = SocialTab.sts.profileName;
		LoadOnline.los.topLevelText.text = "Level " + SocialTab.sts.GetLevel ();
		LoadOnline.los.topWinsText.text = "Wins " + SocialTab.sts.GetGamesWon ();
		LoadOnline.los.topEmojiImage.sprite = EmojiSelection.ess.GetEmojiSprite (EmojiSelection.ess.GetSelectedEmoji ());

		StartCoroutine (LoadOnline.los.IntroducePlayers (newMatch));
	}

	/// <summary>
	/// Seeds the generator before any draw: a new seed when starting, the parsed challengeSeed when
	/// answering. Given the same pool order, both players then get the same three games and the
	/// same first game.
	/// </summary>
	public void StartMatch (bool newMatch)
	{
		allowSameGame = false;

		if (startMatch)
		{
			randomSeed = Random.Range (-9999999, 9999999);
			Random.seed = randomSeed;
		}
		else
		{
			randomSeed = int.Parse (challengeSeed);
			Random.seed = randomSeed;
		}

		selectedGames.Clear ();

		for (int i = 0; i < pooledGames.Count; i++)
		{
			selectedGames.Add (pooledGames [i]);
		}

		gamesToPlay = 3;

		for (int i = 0; i < gamesToPlay; i++)
		{
			// Each draw shrinks the range: with a pool of 30, the draws range over 0–29, 0–28 and
			// 0–27.
			randomGame = Random.Range (0, selectedGames.Count);
			whichGames.Add (selectedGames [randomGame]);
			selectedGames.RemoveAt (randomGame);
		}

		// Online play uses a single bottom seat, so SetPlayers leaves whichTopGroup at 4.
		bottomPlayers = 1;
		topPlayers = 0;

		totalPlayers = bottomPlayers + topPlayers;

		HideMenu ();
		StartCoroutine (LerpGameBoard ());

		SetPlayers ();

		randomGame = Random.Range (0, gamesToPlay);
		Score.ss.currentGame = whichGames [randomGame];

		whichGames [randomGame].enabled = true;

		whichGames.RemoveAt (randomGame);
	}

	/// <summary>
	/// Toggles seat 1 between joined (alpha 1, solid border, "Selected") and the open state
	/// LocalPlayOn sets. The buttons below do the same for seats 2, 4, 5 and 6.
	/// </summary>
	public void Select2Button ()
	{
		whichSelected = 1;

		if (selectedPlayers [whichSelected] == false)
		{
			playerSelect [whichSelected].color = new Color (playerSelect [whichSelected].color.r, playerSelect [whichSelected].color.g, playerSelect [whichSelected].color.b, 1f);
			playerSelectBorder [whichSelected].sprite = wholeBorderSprite;
			playerSelect [whichSelected].GetComponentInChildren<Text>().text = "Selected";
			selectedPlayers [whichSelected] = true;
		}
		else
		{
			playerSelect [whichSelected].color = new Color (playerSelect [whichSelected].color.r, playerSelect [whichSelected].color.g, playerSelect [whichSelected].color.b, 0.7f);
			playerSelectBorder [whichSelected].sprite = dashBorderSprite;
			playerSelect [whichSelected].GetComponentInChildren<Text>().text = "Tap to Join";
			selectedPlayers [whichSelected] = false;
		}
	}

	public void Select3Button ()
	{
		whichSelected = 2;

		if (selectedPlayers [whichSelected] == false)
		{
			playerSelect [whichSelected].color = new Color (playerSelect [whichSelected].color.r, playerSelect [whichSelected].color.g, playerSelect [whichSelected].color.b, 1f);
			playerSelectBorder [whichSelected].sprite = wholeBorderSprite;
			playerSelect [whichSelected].GetComponentInChildren<Text>().text = "Selected";
			selectedPlayers [whichSelected] = true;
		}
		else
		{
			playerSelect [whichSelected].color = new Color (playerSelect [whichSelected].color.r, playerSelect [whichSelected].color.g, playerSelect [whichSelected].color.b, 0.7f);
			playerSelectBorder [whichSelected].sprite = dashBorderSprite;
			playerSelect [whichSelected].GetComponentInChildren<Text>().text = "Tap to Join";
			selectedPlayers [whichSelected] = false;
		}
	}
		
	public void Select5Button ()
	{
		whichSelected = 4;

		if (selectedPlayers [whichSelected] == false)
		{
			playerSelect [whichSelected].color = new Color (playerSelect [whichSelected].color.r, playerSelect [whichSelected].color.g, playerSelect [whichSelected].color.b, 1f);
			playerSelectBorder [whichSelected].sprite = wholeBorderSprite;
			playerSelect [whichSelected].GetComponentInChildren<Text>().text = "Selected";
			selectedPlayers [whichSelected] = true;
		}
		else
		{
			playerSelect [whichSelected].color = new Color (playerSelect [whichSelected].color.r, playerSelect [whichSelected].color.g, playerSelect [whichSelected].color.b, 0.7f);
			playerSelectBorder [whichSelected].sprite = dashBorderSprite;
			playerSelect [whichSelected].GetComponentInChildren<Text>().text = "Tap to Join";
			selectedPlayers [whichSelected] = false;
		}
	}

	public void Select6Button ()
	{
		whichSelected = 5;

		if (selectedPlayers [whichSelected] == false)
		{
			playerSelect [whichSelected].color = new Color (playerSelect [whichSelected].color.r, playerSelect [whichSelected].color.g, playerSelect [whichSelected].color.b, 1f);
			playerSelectBorder [whichSelected].sprite = wholeBorderSprite;
			playerSelect [whichSelected].GetComponentInChildren<Text>().text = "Selected";
			selectedPlayers [whichSelected] = true;
		}
		else
		{
			playerSelect [whichSelected].color = new Color (playerSelect [whichSelected].color.r, playerSelect [whichSelected].color.g, playerSelect [whichSelected].color.b, 0.7f);
			playerSelectBorder [whichSelected].sprite = dashBorderSprite;
			playerSelect [whichSelected].GetComponentInChildren<Text>().text = "Tap to Join";
			selectedPlayers [whichSelected] = false;
		}
	}

	public void Select7Button ()
	{
		whichSelected = 6;

		if (selectedPlayers [whichSelected] == false)
		{
			playerSelect [whichSelected].color = new Color (playerSelect [whichSelected].color.r, playerSelect [whichSelected].color.g, playerSelect [whichSelected].color.b, 1f);
			playerSelectBorder [whichSelected].sprite = wholeBorderSprite;
			playerSelect [whichSelected].GetComponentInChildren<Text>().text = "Selected";
			selectedPlayers [whichSelected] = true;
		}
		else
		{
			playerSelect [whichSelected].color = new Color (playerSelect [whichSelected].color.r, playerSelect [whichSelected].color.g, playerSelect [whichSelected].color.b, 0.7f);
			playerSelectBorder [whichSelected].sprite = dashBorderSprite;
			playerSelect [whichSelected].GetComponentInChildren<Text>().text = "Tap to Join";
			selectedPlayers [whichSelected] = false;
		}
	}

	/// <summary>
	/// Enables the SettingsMenu component, shows group 12 and hides the main interface.
	/// </summary>
	public void SettingsButton ()
	{
		SettingsMenu.sms.enabled = true;
		GroupController.gcs.GroupOn (12);
		InterfaceController.ics.InterfaceOff ();
	}
}
