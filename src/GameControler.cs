using UnityEngine;

/// <summary>
/// The match flow shared by every mini-game. A game is a run of reaction rounds: after a random
/// wait its state turns true, the first tap while true scores, a tap while false costs points.
/// MainMenu enables the drawn game; Score and PauseMenu reach it through SendMessage.
/// </summary>
public class GameControler : MonoBehaviour
{
	// Set by each game in Awake: its name, its one-line rules, and the state texts
	protected string title;
	protected string rules;
	protected string falseText;
	protected string trueText;

	protected int rounds = 5;
	protected float roundLength = 5f;
	protected float maxPointTimer = 1f;
	protected float timeSinceTrue;

	enum Step { Off, Rules, Wait, True, Turn }
	Step step;
	int round;
	float timer;
	float waitTime;
	float wrongLock;
	// Someone tapped since the last reset, so Score.whichPlayer is a player of this match
	bool tapped;

	protected void OnEnable ()
	{
		MainMenu mm = MainMenu.mms;

		// MainMenu starts the first game of a match unrecorded; EndGame records the others
		if (mm.lastGames.Count == 0)
		{
			mm.lastGames.Add (this);
			mm.gamePosition = 0;
		}

		tapped = false;
		step = Step.Rules;
		timer = 0f;
		round = 0;

		SetText (title);
		mm.ShowIntro ();
		mm.explanationTextTop.text = rules;
		mm.ShowTutorial (rules);
		mm.tutorialText.transform.localPosition = new Vector2 (mm.tutorialText.transform.localPosition.x, mm.tutorialY);
		mm.tapText.transform.localPosition = new Vector2 (mm.tapText.transform.localPosition.x, mm.tapY);
		Score.ss.stopTutorialButton.enabled = true;
	}

	protected void Update ()
	{
		timer += Time.deltaTime;

		if (step == Step.Rules)
		{
			// The title first, then an example of a wrong and a right state in turn
			if (timer > 1.5f)
			{
				if (Mathf.FloorToInt ((timer - 1.5f) / 1.5f) % 2 == 0)
				{
					SetText (falseText);
					MainMenu.mms.ShowFalse ();
				}
				else
				{
					SetText (trueText);
					MainMenu.mms.ShowTrue ();
				}
			}
			return;
		}

		// A wrong tap keeps the buttons locked for half a second
		if (wrongLock > 0f)
		{
			wrongLock -= Time.deltaTime;

			if (wrongLock <= 0f)
			{
				ResetButtons ();
			}
		}

		if (step == Step.Wait && timer >= waitTime)
		{
			step = Step.True;
			timeSinceTrue = 0f;
			SetText (trueText);
			Score.ss.accuracyCounter++;
			OnTrue ();
		}
		else if (step == Step.True)
		{
			timeSinceTrue += Time.deltaTime;
			LerpBar.lbs.LerpTheBars (timeSinceTrue, roundLength);

			if (timeSinceTrue >= roundLength)
			{
				TurnRound ();
			}
		}
		else if (step == Step.Turn && timer >= 1f)
		{
			round++;

			if (round < rounds)
			{
				StartRound ();
			}
			else
			{
				EndGame ();
			}
		}
	}

	void StartRound ()
	{
		wrongLock = 0f;
		ResetButtons ();
		step = Step.Wait;
		timer = 0f;
		waitTime = Random.Range (1f, 3f);
		SetText (falseText);
		LerpBar.lbs.LerpTheBars (0f, roundLength);
		OnFalse ();
	}

	void TurnRound ()
	{
		step = Step.Turn;
		timer = 0f;
		AudioControler.aCS.EndRoundSoundFX ();
	}

	void ResetButtons ()
	{
		if (tapped)
		{
			Score.ss.ButtonReset ();
		}
		else
		{
			Score.ss.FirstPlayTutorialButtonReset ();
		}

		tapped = false;
	}

	void SetText (string text)
	{
		MainMenu.mms.gameName.text = text;
		MainMenu.mms.gameNameTop.text = text;
	}

	// Per-game sounds and scoring
	protected virtual void OnFalse () {}
	protected virtual void OnTrue () {}

	protected virtual void Hit ()
	{
		Score.ss.UpdateScore (timeSinceTrue, roundLength, maxPointTimer);
	}

	protected virtual void Wrong ()
	{
		Score.ss.NotTrue (falseText);
	}

	// Sent by Score.ButtonPressed with Score.ss.whichPlayer set
	public void ButtonHit ()
	{
		tapped = true;

		if (step == Step.True)
		{
			TurnRound ();
			Hit ();

			// The hit may have reached the point cap and ended the match
			if (enabled)
			{
				Score.ss.SendMessage ("LowestPlayer");
			}
		}
		else if (step == Step.Wait)
		{
			Wrong ();
			wrongLock = 0.5f;
		}
	}

	// Sent by Score.StopTutorial when the rules are tapped away
	public void EndTutorial ()
	{
		if (step != Step.Rules)
			return;

		MainMenu.mms.StopTutorial ();
		MainMenu.mms.ShowGameButtons ();
		LerpBar.lbs.ShowLerpBars ();
		StartRound ();
	}

	// Sent by Score when a player reaches the point cap
	public void EndByScore ()
	{
		StopGame ();
		EndMatch ();
	}

	// Sent by PauseMenu.MainMenuButton; during the first-play guide PauseMenu goes back to the menu itself
	public void EndByPause ()
	{
		StopGame ();

		if (FirstPlayTutorial.fPTS.enabled)
		{
			MainMenu.mms.HideGameButtons ();
		}
		else
		{
			MainMenu.mms.gamesToPlay = -1;
			MainMenu.mms.ShowMenu ();
		}
	}

	public void NextGameButton ()
	{
		EndGame ();
	}

	// The game before this one plays again and this one goes back into the draw
	public void LastGameButton ()
	{
		MainMenu mm = MainMenu.mms;

		StopGame ();
		mm.HideGameButtons ();

		if (mm.gamePosition > 0)
		{
			mm.whichGames.Add (this);
			mm.lastGames.RemoveAt (mm.gamePosition);
			mm.gamePosition--;
			Play (mm.lastGames [mm.gamePosition]);
		}
		else
		{
			enabled = true;
		}
	}

	void EndGame ()
	{
		MainMenu mm = MainMenu.mms;

		GameCenter.gcs.MiniGamesPlayed ();
		StopGame ();
		mm.gamesToPlay--;

		if (FirstPlayTutorial.fPTS.enabled)
		{
			FirstPlayTutorial.fPTS.GoToNextStep ();
		}

		if (mm.gamesToPlay > 0)
		{
			mm.HideGameButtons ();

			int next = Random.Range (0, mm.whichGames.Count);
			MonoBehaviour game = mm.whichGames [next];
			mm.whichGames.RemoveAt (next);
			mm.lastGames.Add (game);
			mm.gamePosition = mm.lastGames.Count - 1;
			Play (game);
		}
		else
		{
			EndMatch ();
		}
	}

	void Play (MonoBehaviour game)
	{
		Score.ss.currentGame = game;
		game.enabled = true;
	}

	// The player buttons stay up at the end of a match: the winner slides out of them
	void EndMatch ()
	{
		if (!Score.ss.onlineMatch)
		{
			ChartboostAds.cas.CheckAd ();
		}

		MainMenu.mms.ShowMenu ();
	}

	void StopGame ()
	{
		ResetButtons ();
		step = Step.Off;
		wrongLock = 0f;
		Score.ss.stopTutorialButton.enabled = false;
		MainMenu.mms.StopTutorial ();
		MainMenu.mms.EndIntro ();
		LerpBar.lbs.NoLerpBars ();
		enabled = false;
	}
}
