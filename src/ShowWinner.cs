/*
 * Fills in and reveals the end-of-match panel for a multiplayer challenge, comparing the local
 * player's score, accuracy and reflex time with the opponent's. Awake stores the instance in the
 * static field, records the continue button's starting position and hides the whole panel through
 * InterfaceOff. MultiplayerWinner takes the local results from Score.ss and the opponent's from
 * the player1 fields of currentChallenge, then reports the result through ParseCode.
 * MultiplayerReplay reads both sides from the challenge's stored strings and then deletes the
 * challenge through ParseCode. Both award coins, update the win streak, record the challenge id in
 * Activity and size paired bars from each pair's ratio.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class ShowWinner : MonoBehaviour {
	//This script displays the match results and player performances

	public static ShowWinner sws;
	/// <summary>
	/// Must be assigned before either display method runs, because both read its string fields and
	/// MultiplayerWinner also writes player2Score on it.
	/// </summary>
	public ChallengeButton currentChallenge;

	public Image[] multiplayerImages;
	public Text[] multiplayerTexts;

	public Image localPlayerPicture;
	public Image opponentPlayerPicture;
	public Image levelProgression;

	public Image scoreResultBoxLocal;
	public Image scoreResultBoxOpponent;
	public Image accuracyResultBoxLocal;
	public Image accuracyResultBoxOpponent;
	public Image reflexResultBoxLocal;
	public Image reflexResultBoxOpponent;

	public Text scoreResultLocalText;
	public Text scoreResultOpponentText;
	public Text accuracyResultLocalText;
	public Text accuracyResultOpponentText;
	public Text reflexResultLocalText;
	public Text reflexResultOpponentText;

	public Text levelText;
	public Text levelXPText;
	public Image levelEnd;

	public Text coinsCountText;

	public Image shareButton;
	public Image chatButton;
	public Image continueButton;
	/// <summary>
	/// Captured once in Awake and written back by both display methods and by InterfaceOff, so any
	/// later move of the continue button is undone whenever the panel is shown or hidden.
	/// </summary>
	Vector3 continueButtonLoc;


	public Text localPlayerNameText;
	public Text opponentPlayerNameText;
	public Text localPlayerStatusText;
	public Text opponentPlayerStatusText;

	public Image localScoreBar;
	public Image opponentScoreBar;
	public Image localAccuracyBar;
	public Image opponentAccuracyBar;
	public Image localReflexBar;
	public Image opponentReflexBar;


	void Awake() {
		sws = this;
		// The position has to be captured before InterfaceOff runs, because InterfaceOff restores
		// the button to this field; in the other order it would move the button to the zero
		// vector.
		continueButtonLoc = continueButton.GetComponent <RectTransform> ().anchoredPosition3D;
		InterfaceOff ();
	}

	void Start () {
	}
	

	/// <summary>
	/// randomMatch only decides which ParseCode call receives the result at the end; the display
	/// and the rewards are the same either way.
	/// </summary>
	public void MultiplayerWinner(bool randomMatch) {
		for (int i = 0; i < multiplayerImages.Length; i++) {
			multiplayerImages [i].enabled = true;
		}

		for (int i = 0; i < multiplayerTexts.Length; i++) {
			multiplayerTexts [i].enabled = true;
		}

		opponentPlayerNameText.text = currentChallenge.opponentName;
		opponentPlayerNameText.enabled = true;

		localPlayerNameText.text = SocialTab.sts.profileName;
		localPlayerNameText.enabled = true;

		int opponentScore;
		//If file doesnt contain opponent score, set opponent score to 0
		if (!int.TryParse (currentChallenge.player1Score, out opponentScore))
			opponentScore = 0;
		// The local side comes from the live Score singleton, while the opponent side comes from
		// the challenge's stored strings.
		int localScore = Score.ss.totalScore[0];
		// Writes the local score onto the challenge as text, so later reads of player2Score see
		// this match's score.
		currentChallenge.player2Score = localScore.ToString ();
		// The id is added on every call, whatever the outcome.
		Activity.activityScript.finishedMatches.Add(currentChallenge.challengeId);

		bool localPlayerWon = false;
		// A win pays 100 coins and advances the win streak, a loss pays 50 and resets the streak
		// to 0, and a tie pays 75 and leaves the streak unchanged. localPlayerWon is true only on
		// a win.
		if (localScore > opponentScore) {
			GameCenter.gcs.WinsInARow ();
			localPlayerStatusText.text = "Victory";
			opponentPlayerStatusText.text = "Defeat";
			localPlayerWon = true;

			coinsCountText.text = "+ " + 100;
			Currency.cs.AddCoins (100);
		} else if (localScore < opponentScore) {
			ObscuredPrefs.SetInt ("WinsInARow", 0);
			localPlayerStatusText.text = "Defeat";
			opponentPlayerStatusText.text = "Victory";
			localPlayerWon = false;

			coinsCountText.text = "+ " + 50;
			Currency.cs.AddCoins (50);
		} else if (localScore == opponentScore) {
			// With integer scores this branch runs exactly when the scores are equal, so one of
			// the three branches always sets the status texts and pays coins.
			localPlayerStatusText.text = "Tie";
			opponentPlayerStatusText.text = "Tie";
			localPlayerWon = false;

			coinsCountText.text = "+ " + 75;
			Currency.cs.AddCoins (75);
		}

		localPlayerStatusText.enabled = true;
		opponentPlayerStatusText.enabled = true;			


		// The local picture reuses the sprite currently on the social tab's profile image, and the
		// opponent's comes from the challenge.
		localPlayerPicture.sprite = SocialTab.sts.profileImage.sprite;
		opponentPlayerPicture.sprite = currentChallenge.profileSprite;
		localPlayerPicture.enabled = true;
		opponentPlayerPicture.enabled = true;
		levelProgression.enabled = true;

		levelText.enabled = true;
		levelXPText.enabled = true;
		coinsCountText.enabled = true;

		scoreResultLocalText.text = localScore + " points";
		scoreResultOpponentText.text = opponentScore + " points";
		scoreResultLocalText.enabled = true;
		scoreResultOpponentText.enabled = true;

		// The "#.##" format turns 0 into an empty string, so zero is written out explicitly; for
		// example, 87.456 becomes "87.46% correct".
		if (Score.ss.theAccuracy != 0) {
			accuracyResultLocalText.text = Score.ss.theAccuracy.ToString ("#.##") + "% correct";
		} else {
			accuracyResultLocalText.text = "0% correct";
		}
		float opponentAccuracyFloat;
		if (!float.TryParse (currentChallenge.player1Accuracy, out opponentAccuracyFloat)) {
			opponentAccuracyFloat = 0;
		}
		// The opponent's accuracy uses default float formatting with no rounding, and a space
		// before the percent sign.
		accuracyResultOpponentText.text = opponentAccuracyFloat + " % correct";
		accuracyResultLocalText.enabled = true;
		accuracyResultOpponentText.enabled = true;

		// "#.##" drops the leading zero below 1, so 0.5 formats as ".5" and the prefix turns it
		// into "0.5 seconds". Exactly 0 would format as empty, so it gets its own text.
		if (Score.ss.theReflex < 1) {
			if (Score.ss.theReflex != 0) {
				reflexResultLocalText.text = "0" + Score.ss.theReflex.ToString ("#.##") + " seconds";
			} else {
				reflexResultLocalText.text = "0.00 seconds";
			}
		} else {
			reflexResultLocalText.text = Score.ss.theReflex.ToString ("#.##") + " seconds";
		}
		float opponentReflexFloat;
		//If file doesnt contain opponent reflex time, set opponent reflex to 500 (blanks)
		if (!float.TryParse (currentChallenge.player1Reflex, out opponentReflexFloat)) {
			// 500 marks a missing time. It also feeds the reflex bar below: with a local time of
			// 0.4, the ratio 0.4 / 500.4 is about 0.0008 and inverts to about 0.9992. Scaled, that
			// is about 1235, so the local box clamps to 981.
			opponentReflexFloat = 500;
			reflexResultOpponentText.text = "none";
		} else if (opponentReflexFloat < 1) {
			if (opponentReflexFloat != 0) {
				// This prefixes the stored text as it stands rather than a reformatted value.
				reflexResultOpponentText.text = "0" + currentChallenge.player1Reflex + " seconds";
			} else {
				reflexResultOpponentText.text = "0.00 seconds";
			}
		} else if (opponentReflexFloat >= 500) {
			reflexResultOpponentText.text = "none";
		} else {
			reflexResultOpponentText.text = currentChallenge.player1Reflex + " seconds";
		}
		reflexResultLocalText.enabled = true;
		reflexResultOpponentText.enabled = true;

		// The cast avoids integer division. For 300 against 100 the local share is 0.75 and the
		// opponent's is 0.25. If both scores are 0 the division is 0/0, which gives NaN, and the
		// check below splits the width evenly.
		float scoreWidthLocal = (float)localScore / (localScore+opponentScore);
		// For a share between 0 and 1 this is 1 minus the share, so the two shares add up to 1.
		float scoreWidthOpponent = Mathf.Abs (scoreWidthLocal - 1);
		//Error prevention
		if (float.IsNaN (scoreWidthLocal)) {
			scoreWidthLocal = 0.5f;
			scoreWidthOpponent = 0.5f;
		}

		// The shares are scaled to a total of 1236 units. The example above becomes 927 and 309,
		// and a NaN case becomes 618 each.
		scoreWidthLocal *= 1236;
		scoreWidthOpponent *= 1236;
		// Each box is kept between 256 and 981 wide. When the local width hits a limit, the
		// opponent's box takes the other limit instead of its own computed width; for example,
		// 1000 points against 0 gives 1236, which clamps to 981 and 256.
		if (scoreWidthLocal >= 981f) {
			scoreResultBoxLocal.GetComponent<RectTransform> ().sizeDelta = new Vector2 (981, 100);
			scoreResultBoxOpponent.GetComponent<RectTransform> ().sizeDelta = new Vector2 (256, 100);
		} else if (scoreWidthLocal <= 256f) {
			scoreResultBoxLocal.GetComponent<RectTransform> ().sizeDelta = new Vector2 (256, 100);
			scoreResultBoxOpponent.GetComponent<RectTransform> ().sizeDelta = new Vector2 (981, 100);
		} else {
			scoreResultBoxLocal.GetComponent<RectTransform> ().sizeDelta = new Vector2 (scoreWidthLocal, 100);
			scoreResultBoxOpponent.GetComponent<RectTransform> ().sizeDelta = new Vector2 (scoreWidthOpponent, 100);
		}

		// The same sizing is applied to accuracy; if both accuracies are 0, the NaN case splits
		// the width evenly.
		scoreWidthLocal = Score.ss.theAccuracy / (Score.ss.theAccuracy + opponentAccuracyFloat);
		scoreWidthOpponent = Mathf.Abs (scoreWidthLocal - 1);
		//Error prevention
		if (float.IsNaN (scoreWidthLocal)) {
			scoreWidthLocal = 0.5f;
			scoreWidthOpponent = 0.5f;
		}
		scoreWidthLocal *= 1236;
		scoreWidthOpponent *= 1236;
		if (scoreWidthLocal >= 981f) {
			accuracyResultBoxLocal.GetComponent<RectTransform> ().sizeDelta = new Vector2(981, 100);
			accuracyResultBoxOpponent.GetComponent<RectTransform> ().sizeDelta = new Vector2(256, 100);
		} else if(scoreWidthLocal <= 256f) {
			accuracyResultBoxLocal.GetComponent<RectTransform> ().sizeDelta = new Vector2(256, 100);
			accuracyResultBoxOpponent.GetComponent<RectTransform>().sizeDelta = new Vector2(981, 100);
		} else {
			accuracyResultBoxLocal.GetComponent<RectTransform>().sizeDelta = new Vector2(scoreWidthLocal, 100);
			accuracyResultBoxOpponent.GetComponent<RectTransform>().sizeDelta = new Vector2(scoreWidthOpponent, 100);
		}

		// A lower reflex time is better, so the local share is inverted. A local 0.6 against an
		// opponent 1.8 gives 0.25, which becomes 0.75, or 927 units.
		scoreWidthLocal = Score.ss.theReflex / (Score.ss.theReflex + opponentReflexFloat);
		scoreWidthLocal = Mathf.Abs (scoreWidthLocal - 1);
		// Subtracting the inverted share from 1 gives the opponent local / (local + opponent), so
		// the two still add up to 1. A NaN from 0/0 stays NaN through Mathf.Abs and is caught
		// below.
		scoreWidthOpponent = Mathf.Abs (scoreWidthLocal - 1);
		//Error prevention
		if (float.IsNaN (scoreWidthLocal)) {
			scoreWidthLocal = 0.5f;
			scoreWidthOpponent = 0.5f;
		}
		scoreWidthLocal *= 1236;
		scoreWidthOpponent *= 1236;
		if (scoreWidthLocal >= 981f) {
			reflexResultBoxLocal.GetComponent<RectTransform> ().sizeDelta = new Vector2(981, 100);
			reflexResultBoxOpponent.GetComponent<RectTransform> ().sizeDelta = new Vector2(256, 100);
		} else if (scoreWidthLocal <= 256f) {
			reflexResultBoxLocal.GetComponent<RectTransform> ().sizeDelta = new Vector2(256, 100);
			reflexResultBoxOpponent.GetComponent<RectTransform>().sizeDelta = new Vector2(981, 100);
		} else {
			reflexResultBoxLocal.GetComponent<RectTransform>().sizeDelta = new Vector2(scoreWidthLocal, 100);
			reflexResultBoxOpponent.GetComponent<RectTransform>().sizeDelta = new Vector2(scoreWidthOpponent, 100);
		}

		localScoreBar.enabled = true;
		opponentScoreBar.enabled = true;
		localAccuracyBar.enabled = true;
		opponentAccuracyBar.enabled = true;
		localReflexBar.enabled = true;
		opponentReflexBar.enabled = true;

		shareButton.enabled = true;
		chatButton.enabled = true;
		continueButton.enabled = true;
		// Restores the position captured in Awake in case the button was moved since.
		continueButton.GetComponent<RectTransform> ().anchoredPosition3D = continueButtonLoc;


		// Both calls get the same arguments: the live score values, MainMenu's challenge id, the
		// win flag and 100.
		if (randomMatch) {
			ParseCode.pcs.RandomQueueFound (Score.ss.totalScore [0], Score.ss.theAccuracy, Score.ss.theReflex, MainMenu.mms.challengeId, localPlayerWon, 100);
		} else {
			ParseCode.pcs.FinishChallenge (Score.ss.totalScore [0], Score.ss.theAccuracy, Score.ss.theReflex, MainMenu.mms.challengeId, localPlayerWon, 100);
		}
	}

	/// <summary>
	/// This shows a stored challenge result. In this method the player1 fields fill the local side
	/// of the screen and the player2 fields the opponent side. Win and loss are decided with that
	/// same mapping.
	/// </summary>
	public void MultiplayerReplay() {
		for (int i = 0; i < multiplayerImages.Length; i++) {
			multiplayerImages [i].enabled = true;
		}

		for (int i = 0; i < multiplayerTexts.Length; i++) {
			multiplayerTexts [i].enabled = true;
		}

		opponentPlayerNameText.text = currentChallenge.opponentName;
		opponentPlayerNameText.enabled = true;

		localPlayerNameText.text = SocialTab.sts.profileName;
		localPlayerNameText.enabled = true;

		// Here the local values are the challenge's player1 fields, not Score.ss; any field that
		// fails to parse counts as 0.
		int localScore;
		//If file doesnt contain local score, set local score to 0
		if (!int.TryParse (currentChallenge.player1Score, out localScore))
			localScore = 0;
		int opponentScore;
		//If file doesnt contain opponent score, set opponent score to 0
		if (!int.TryParse (currentChallenge.player2Score, out opponentScore))
			opponentScore = 0;

		// The player1 score is written back onto player1Score before the outcome is compared. The
		// comparison uses the values that were already parsed.
		currentChallenge.player1Score = localScore.ToString ();
		// As in MultiplayerWinner, the id is added whatever the outcome, before the rewards below.
		Activity.activityScript.finishedMatches.Add(currentChallenge.challengeId);

		bool localPlayerWon = false;
		// Same payouts and streak handling as MultiplayerWinner, decided from the two parsed
		// stored scores.
		if (localScore > opponentScore) {
			GameCenter.gcs.WinsInARow ();
			localPlayerStatusText.text = "Victory";
			opponentPlayerStatusText.text = "Defeat";
			localPlayerWon = true;

			coinsCountText.text = "+ " + 100;
			Currency.cs.AddCoins (100);
		} else if (localScore < opponentScore) {
			ObscuredPrefs.SetInt ("WinsInARow", 0);
			localPlayerStatusText.text = "Defeat";
			opponentPlayerStatusText.text = "Victory";
			localPlayerWon = false;

			coinsCountText.text = "+ " + 50;
			Currency.cs.AddCoins (50);
		} else if (localScore == opponentScore) {
			localPlayerStatusText.text = "Tie";
			opponentPlayerStatusText.text = "Tie";
			localPlayerWon = false;

			coinsCountText.text = "+ " + 75;
			Currency.cs.AddCoins (75);
		}

		localPlayerStatusText.enabled = true;
		opponentPlayerStatusText.enabled = true;			

		localPlayerPicture.sprite = SocialTab.sts.profileImage.sprite;
		opponentPlayerPicture.sprite = currentChallenge.profileSprite;
		localPlayerPicture.enabled = true;
		opponentPlayerPicture.enabled = true;
		levelProgression.enabled = true;
		levelText.enabled = true;
		levelXPText.enabled = true;
		coinsCountText.enabled = true;

		scoreResultLocalText.text = localScore + " points";
		scoreResultOpponentText.text = opponentScore + " points";
		scoreResultLocalText.enabled = true;
		scoreResultOpponentText.enabled = true;
		// Unlike MultiplayerWinner, both accuracies are parsed from text and both use the "#.##"
		// format with an explicit zero case.
		float localAccuracyFloat;
		if (!float.TryParse (currentChallenge.player1Accuracy, out localAccuracyFloat)) {
			localAccuracyFloat = 0;
		}
		float opponentAccuracyFloat;
		if (!float.TryParse (currentChallenge.player2Accuracy, out opponentAccuracyFloat)) {
			opponentAccuracyFloat = 0;
		}
		if (localAccuracyFloat != 0) {
			accuracyResultLocalText.text = localAccuracyFloat.ToString ("#.##") + "% correct";
		} else {
			accuracyResultLocalText.text = "0% correct";
		}
		if (opponentAccuracyFloat != 0) {
			accuracyResultOpponentText.text = opponentAccuracyFloat.ToString ("#.##") + "% correct";
		} else {
			accuracyResultOpponentText.text = "0% correct";
		}
		accuracyResultLocalText.enabled = true;
		accuracyResultOpponentText.enabled = true;


		// A missing reflex time falls back to 0 here, not to the 500 marker, so it shows as "0.00
		// seconds" rather than "none".
		float reflexFloatLocal;
		if (!float.TryParse (currentChallenge.player1Reflex, out reflexFloatLocal)) {
			reflexFloatLocal = 0;
		}
		float reflexFloatOpponent;
		if (!float.TryParse (currentChallenge.player2Reflex, out reflexFloatOpponent)) {
			reflexFloatOpponent = 0;
		}
		if (reflexFloatLocal < 1) {
			if (reflexFloatLocal != 0) {
				reflexResultLocalText.text = "0" + reflexFloatLocal.ToString ("#.##") + " seconds";
			} else {
				reflexResultLocalText.text = "0.00 seconds";
			}
		} else {
			reflexResultLocalText.text = reflexFloatLocal.ToString ("#.##") + " seconds";
		}
		if (reflexFloatOpponent < 1) {
			if (reflexFloatOpponent != 0) {
				reflexResultOpponentText.text = "0" + reflexFloatOpponent.ToString ("#.##") + " seconds";
			} else {
				reflexResultOpponentText.text = "0.00 seconds";
			}
		} else {
			reflexResultOpponentText.text = reflexFloatOpponent.ToString ("#.##") + " seconds";
		}
		reflexResultLocalText.enabled = true;
		reflexResultOpponentText.enabled = true;

		// The score bars are sized the same way as in MultiplayerWinner, using the parsed stored
		// values.
		float scoreWidthLocal = (float)localScore / (localScore+opponentScore);
		float scoreWidthOpponent = Mathf.Abs (scoreWidthLocal - 1);
		//Error prevention
		if (float.IsNaN (scoreWidthLocal)) {
			scoreWidthLocal = 0.5f;
			scoreWidthOpponent = 0.5f;
		}

		scoreWidthLocal *= 1236;
		scoreWidthOpponent *= 1236;
		if (scoreWidthLocal >= 981f) {
			scoreResultBoxLocal.GetComponent<RectTransform> ().sizeDelta = new Vector2 (981, 100);
			scoreResultBoxOpponent.GetComponent<RectTransform> ().sizeDelta = new Vector2 (256, 100);
		} else if (scoreWidthLocal <= 256f) {
			scoreResultBoxLocal.GetComponent<RectTransform> ().sizeDelta = new Vector2 (256, 100);
			scoreResultBoxOpponent.GetComponent<RectTransform> ().sizeDelta = new Vector2 (981, 100);
		} else {
			scoreResultBoxLocal.GetComponent<RectTransform> ().sizeDelta = new Vector2 (scoreWidthLocal, 100);
			scoreResultBoxOpponent.GetComponent<RectTransform> ().sizeDelta = new Vector2 (scoreWidthOpponent, 100);
		}

		scoreWidthLocal = localAccuracyFloat / (localAccuracyFloat + opponentAccuracyFloat);
		scoreWidthOpponent = Mathf.Abs (scoreWidthLocal - 1);
		//Error prevention
		if (float.IsNaN (scoreWidthLocal)) {
			scoreWidthLocal = 0.5f;
			scoreWidthOpponent = 0.5f;
		}
		scoreWidthLocal *= 1236;
		scoreWidthOpponent *= 1236;
		if (scoreWidthLocal >= 981f) {
			accuracyResultBoxLocal.GetComponent<RectTransform> ().sizeDelta = new Vector2(981, 100);
			accuracyResultBoxOpponent.GetComponent<RectTransform> ().sizeDelta = new Vector2(256, 100);
		} else if(scoreWidthLocal <= 256f) {
			accuracyResultBoxLocal.GetComponent<RectTransform> ().sizeDelta = new Vector2(256, 100);
			accuracyResultBoxOpponent.GetComponent<RectTransform>().sizeDelta = new Vector2(981, 100);
		} else {
			accuracyResultBoxLocal.GetComponent<RectTransform>().sizeDelta = new Vector2(scoreWidthLocal, 100);
			accuracyResultBoxOpponent.GetComponent<RectTransform>().sizeDelta = new Vector2(scoreWidthOpponent, 100);
		}

		// The reflex share is inverted, as in MultiplayerWinner. A local 1.2 against a missing
		// opponent time of 0 gives 1, which inverts to 0, so the local box gets the 256 minimum
		// and the opponent's box gets 981.
		scoreWidthLocal = reflexFloatLocal / (reflexFloatLocal + reflexFloatOpponent);
		scoreWidthLocal = Mathf.Abs (scoreWidthLocal - 1);
		scoreWidthOpponent = Mathf.Abs (scoreWidthLocal - 1);
		//Error prevention
		if (float.IsNaN (scoreWidthLocal)) {
			scoreWidthLocal = 0.5f;
			scoreWidthOpponent = 0.5f;
		}
		scoreWidthLocal *= 1236;
		scoreWidthOpponent *= 1236;
		if (scoreWidthLocal >= 981f) {
			reflexResultBoxLocal.GetComponent<RectTransform> ().sizeDelta = new Vector2(981, 100);
			reflexResultBoxOpponent.GetComponent<RectTransform> ().sizeDelta = new Vector2(256, 100);
		} else if (scoreWidthLocal <= 256f) {
			reflexResultBoxLocal.GetComponent<RectTransform> ().sizeDelta = new Vector2(256, 100);
			reflexResultBoxOpponent.GetComponent<RectTransform>().sizeDelta = new Vector2(981, 100);
		} else {
			reflexResultBoxLocal.GetComponent<RectTransform>().sizeDelta = new Vector2(scoreWidthLocal, 100);
			reflexResultBoxOpponent.GetComponent<RectTransform>().sizeDelta = new Vector2(scoreWidthOpponent, 100);
		}

		localScoreBar.enabled = true;
		opponentScoreBar.enabled = true;
		localAccuracyBar.enabled = true;
		opponentAccuracyBar.enabled = true;
		localReflexBar.enabled = true;
		opponentReflexBar.enabled = true;

		shareButton.enabled = true;
		chatButton.enabled = true;
		continueButton.enabled = true;
		continueButton.GetComponent<RectTransform> ().anchoredPosition3D = continueButtonLoc;

		// The stored challenge is deleted with the outcome and 100; no score is reported, unlike
		// MultiplayerWinner.
		ParseCode.pcs.DeleteChallenge (currentChallenge.challengeId, localPlayerWon, 100);

	}

	/// <summary>
	/// Hides every element that the display methods reveal, plus levelEnd, which neither display
	/// method shows.
	/// </summary>
	public void InterfaceOff() {
		for (int i = 0; i < multiplayerImages.Length; i++) {
			multiplayerImages [i].enabled = false;
		}

		for (int i = 0; i < multiplayerTexts.Length; i++) {
			multiplayerTexts [i].enabled = false;
		}

		// levelEnd is only ever hidden in this class.
		levelEnd.enabled = false;

		opponentPlayerNameText.enabled = false;
		localPlayerNameText.enabled = false;
		localPlayerPicture.enabled = false;
		opponentPlayerPicture.enabled = false;
		localPlayerStatusText.enabled = false;
		opponentPlayerStatusText.enabled = false;

		levelProgression.enabled = false;
		levelText.enabled = false;
		levelXPText.enabled = false;
		coinsCountText.enabled = false;

		scoreResultLocalText.enabled = false;
		scoreResultOpponentText.enabled = false;
		accuracyResultLocalText.enabled = false;
		accuracyResultOpponentText.enabled = false;
		reflexResultLocalText.enabled = false;
		reflexResultOpponentText.enabled = false;

		shareButton.enabled = false;
		chatButton.enabled = false;
		continueButton.enabled = false;
		// Each of these objects needs a Button component. Clicks on all three are turned off here,
		// and the display methods only re-enable the images, not interactable.
		continueButton.GetComponent<Button> ().interactable = false;
		chatButton.GetComponent<Button> ().interactable = false;
		shareButton.GetComponent<Button> ().interactable = false;
		// Keeps the continue button at its Awake position while hidden, so showing the panel
		// starts from that place.
		continueButton.GetComponent<RectTransform> ().anchoredPosition3D = continueButtonLoc;

		localScoreBar.enabled = false;
		opponentScoreBar.enabled = false;
		localAccuracyBar.enabled = false;
		opponentAccuracyBar.enabled = false;
		localReflexBar.enabled = false;
		opponentReflexBar.enabled = false;
	}
}
