using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms.GameCenter;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Central scorekeeper reached through the static ss. Every per-player list (totalScore,
/// playerScores, playerImages, playerButtons, reflexTimes, truesHitLocal) is indexed by the same
/// player number, so they must be filled in the same order and to the same length before any press
/// is scored.
/// </summary>
public class Score : MonoBehaviour
{
		// For quick accessability of the score script
		public static Score ss;
	
		// How much score I am adding (usually)
		private float addScore;

		// A list of all the player scores
		public List<int> totalScore;

		// A list of all the player score text boxes
		public List<Text> playerScores;

		// A list of all the player backgrounds
		public List<Image> playerImages;

		// A list of all the player buttons
		public List<Button> playerButtons;

		// A list of all the player border images
		public List<Image> playerBorders;

		// What player number (0-3) hit the button
		[HideInInspector]
		public int whichPlayer;

		// The readlock for the select
		private bool buttonLock;

		// The answer text on the lower side
		public Text answerText;

		// The answer text on the upper side
		public Text answerTextTop;

		// The answer text outline
		public Text answerTextBlack;

		// The answer text black outline
		public Text answerTextTopBlack;

		// The answer box
		public Image answerTextBox;

		// The answer box on the upper side
		public Image answerTextBoxTop;

		// Lerp timer for the answer boxes
		float answerTextLerpTimer;

		// The current game that we are playing
		public MonoBehaviour currentGame;

		// The default color for the players
		public Color defaultColor;

		// Is it local or online?
		public bool onlineMatch;

		// How many total bonus points were awarded online
		public int bonusPoints;

		// The lowest player currently in the game
		int currentLow;

		// A List of positions where the lowest points are at 
		public List<int> lowestPos;

		// a Random player 
		int randomPlayer;

		// A bonus to the random player positioned 
		int bonusPos;

		// A list of pressesTimes that was created in the GameControler
		public List <List<float>> reflexTimes = new List<List<float>>();

		// A list of pressesTimes to make sure each player has an accuracy of the truesHit
		public List <List<int>> truesHitLocal = new List<List<int>>();

		// A list of pressesTimes. How many times anyone pressed a True
		public List<float> pressedTimes;

		// How much time that anyone is in the game added up!
		float totalTime;		

		// The average reflex time
		public float theReflex;

		// How many answers have been counted for accuracy
		public float accuracyCounter;

		// How many trues have been hit
		float truesHit;

		// The accuracy in percent
		public float theAccuracy;

		// Stop Tutorial Button
		public Image stopTutorialButton;

		// The position of the Reflex time box for when it is late in the game
		public Transform boxTopSpawnLoc;

		// The position of the Reflex time box for the first play through
		public Transform boxBottomSpawnLoc;

		// The position of the Reflex time box for when it is late in the game
		public Transform boxTopMiddleSpawnLoc;

		// The position of the Reflex time box for the first play through
		public Transform boxBottomMiddleSpawnLoc;

		// The accuracies recorded
		public List<float> accuracies;

		// The average reflex of each player
		public List<float> reflexes;

		// The percent of trues hit by each player
		public List<float> precentTruesLocal;

		// The total reflex time of each player
		public List<float> totalTimesLocal;

		// The lowest average reflex
		public float lowestReflex;

		// A list of players who were skipped
		public List<int> skipPlayer;

		// How many falses were hit
		public float falseHit;

		// How many trues were missed
		public float truesMissed;

		// The highest percent of trues hit
		public float highestPrecent;

		// The player with the lowest reflex
		public int lowestReflexPlayer;

		// The player with the highest percent of trues hit
		public int highestPrecentPlayer;

		// The canvas of my game
		public Canvas mainCanvas;

		// The scale of the canvas
		public Vector2 canvasSize;										


		/// <summary>
		/// Runs before Start on every object, so ss is ready for scripts that reach Score during
		/// their own start-up.
		/// </summary>
		private void Awake()								// Awake is called when the script instance is being loaded.
		{
			// Assigned in Awake, before any Start runs, so other scripts can use Score.ss from
			// their own Start.
			ss = this;										// ss is now equeal to me!

			// Created here rather than in the inspector so LowestPlayer can clear it on the first
			// round.
			lowestPos = new List<int>();					// Initalize the lowest list
		}


		void Start () 							// Start is called just before any of the Update methods is called the first time.
		{
			// Get the size of the canvas
			canvasSize = mainCanvas.GetComponent <RectTransform>().sizeDelta;

			// Sized to the full canvas so the stop-tutorial image covers the whole screen as a
			// single tap target.
			stopTutorialButton.rectTransform.sizeDelta = new Vector2 (canvasSize.x, canvasSize.y);
			 
		} // Start

		//=============================================================================================================================
		// Pop In Reflex Time Box Middle Screen
		//=============================================================================================================================
		void PopInReflexTimeBoxMiddleScreen ()
		{
			// Anchor the box at the lower spawn point
			Vector2 scoreIndicatorLoc = boxBottomMiddleSpawnLoc.transform.position;				// Get the spawn point
			// Viewport coordinates run 0 to 1, the same range rect anchors use. Setting anchorMin
			// and anchorMax to the same point pins each element to the spawn point's screen
			// position at any resolution.
			Vector2 indicatorPos = Camera.main.WorldToViewportPoint (scoreIndicatorLoc);					// Convert to viewport space
			answerTextBox.rectTransform.anchorMin = indicatorPos;											// set the anchor
			answerTextBox.rectTransform.anchorMax = indicatorPos;											// set the anchor


			// Anchor the text at the lower spawn point
			answerText.rectTransform.anchorMin = indicatorPos;											// set the anchor
			answerText.rectTransform.anchorMax = indicatorPos;											// set the anchor


			// Anchor the outline at the lower spawn point
			answerTextBlack.rectTransform.anchorMin = indicatorPos;											// set the anchor
			answerTextBlack.rectTransform.anchorMax = indicatorPos;											// set the anchor

			// Anchor the box at the upper spawn point
			scoreIndicatorLoc = boxTopMiddleSpawnLoc.transform.position;							// Get the spawn point
			// The upper popup is anchored separately so the copy for the opposite side of the
			// screen sits at its own spawn point.
			indicatorPos = Camera.main.WorldToViewportPoint (scoreIndicatorLoc);							// Convert to viewport space
			answerTextBoxTop.rectTransform.anchorMin = indicatorPos;										// set the anchor
			answerTextBoxTop.rectTransform.anchorMax = indicatorPos;										// set the anchor


			// Anchor the text at the upper spawn point
			answerTextTop.rectTransform.anchorMin = indicatorPos;											// set the anchor
			answerTextTop.rectTransform.anchorMax = indicatorPos;											// set the anchor


			// Anchor the outline at the upper spawn point
			answerTextTopBlack.rectTransform.anchorMin = indicatorPos;										// set the anchor
			answerTextTopBlack.rectTransform.anchorMax = indicatorPos;										// set the anchor

		} // Pop in Reflex Time Box

		//=============================================================================================================================
		// Pop In Reflex Time Box
		//=============================================================================================================================
		void PopInReflexTimeBoxLowerScreen ()
		{
			// Anchor the box at the lower spawn point
			Vector2 scoreIndicatorLoc = boxBottomSpawnLoc.transform.position;						// Get the spawn point
			// Same conversion as the middle version, but from the lower and top spawn points used
			// for the standard popup.
			Vector2 indicatorPos = Camera.main.WorldToViewportPoint (scoreIndicatorLoc);					// Convert to viewport space
			answerTextBox.rectTransform.anchorMin = indicatorPos;											// set the anchor
			answerTextBox.rectTransform.anchorMax = indicatorPos;											// set the anchor


			// Anchor the text at the lower spawn point
			answerText.rectTransform.anchorMin = indicatorPos;												// set the anchor
			answerText.rectTransform.anchorMax = indicatorPos;												// set the anchor


			// Anchor the outline at the lower spawn point
			answerTextBlack.rectTransform.anchorMin = indicatorPos;											// set the anchor
			answerTextBlack.rectTransform.anchorMax = indicatorPos;											// set the anchor

			// Anchor the box at the upper spawn point
			scoreIndicatorLoc = boxTopSpawnLoc.transform.position;									// Get the spawn point
			indicatorPos = Camera.main.WorldToViewportPoint (scoreIndicatorLoc);							// Convert to viewport space
			answerTextBoxTop.rectTransform.anchorMin = indicatorPos;										// set the anchor
			answerTextBoxTop.rectTransform.anchorMax = indicatorPos;										// set the anchor


			// Anchor the text at the upper spawn point
			answerTextTop.rectTransform.anchorMin = indicatorPos;											// set the anchor
			answerTextTop.rectTransform.anchorMax = indicatorPos;											// set the anchor


			// Anchor the outline at the upper spawn point
			answerTextTopBlack.rectTransform.anchorMin = indicatorPos;										// set the anchor
			answerTextTopBlack.rectTransform.anchorMax = indicatorPos;										// set the anchor


			// Reset here so every pop restarts the grow animation from zero.
			answerTextLerpTimer = 0f;																		// set the timer to zero
			// Scale starts at zero so the boxes grow in from nothing. The top and bottom boxes
			// share one timer and reach full size together.
			answerTextBox.rectTransform.localScale = new Vector3 (0f,0f,0f);								// Set the local scale of this score indicator to nothing
			answerTextBoxTop.rectTransform.localScale = new Vector3 (0f,0f,0f);								// Set the local scale of this score indicator to nothing

			// Repeats roughly 60 times a second until LerpInBoxes cancels itself. Calling PopIn
			// again while a lerp is running adds a second repeating invoke on the same method.
			InvokeRepeating ("LerpInBoxes", 0.01666f, 0.01666f);											// Start to lerp the box 


		} // Pop in Reflex Time Box


		//=======================================================================================================
		// Slerp in the boxes
		//=======================================================================================================
		void LerpInBoxes ()
		{
			// Increase the lerp timer
			answerTextLerpTimer += Time.deltaTime * 8f;																				// Increase the length of time this indicator has actived

			// Set the sprite x scale to be slurped in 
			answerTextBox.rectTransform.localScale = Vector3.Lerp (new Vector3 (0f,0f,0f), new Vector3 (1f,1f,1f), answerTextLerpTimer);		// Lerp the local scale of the score indicator

			// Set the sprite x scale to be slurped in 
			answerTextBoxTop.rectTransform.localScale = Vector3.Lerp (new Vector3 (0f,0f,0f), new Vector3 (1f,1f,1f), answerTextLerpTimer);	// Lerp the local scale of the score indicator

			// Stop once the boxes are full size
			if (answerTextLerpTimer >= 1f)
			{
				// The timer advances by deltaTime times 8, so the boxes reach full size after
				// about an eighth of a second of game time. Lerp clamps, so overshooting 1 does
				// not overscale them.
				CancelInvoke ("LerpInBoxes");																				// Stop the lerp
			} // if we have reached the end of the active time

		} // Lerp in the box


		//===============================================================================================================
		// Update the score with a true hit
		//===============================================================================================================
		public void UpdateScore (float roundTimer, float roundLength, float maxPointTimer)
		{
			// Set the box to be full size
			answerTextBox.rectTransform.sizeDelta = new Vector2 (730f, 146f);

			// Set the box to be full size
			answerTextBoxTop.rectTransform.sizeDelta = new Vector2 (730f, 146f);

			// Pop in the box
			PopInReflexTimeBoxLowerScreen ();	

			// F2 formats to two decimals, for example 1.234 becomes "+1.23 Seconds". The three
			// other text copies below take this string.
			answerText.text = "+" + roundTimer.ToString ("F2") + " Seconds";												// Show the reaction time

			// Record the roundTimer
			pressedTimes.Add (roundTimer);																					// Add this reaction time to the list

			// Record the roundTimer
			reflexTimes [whichPlayer].Add (roundTimer);																		// Add this reaction time to the list

			// Record the roundTimer
			truesHitLocal [whichPlayer].Add (1);																			// Add a 1 indacting a true hit

			// Increase my trues Hit
			truesHit ++;																									// Increase the true counter 

			answerText.color = Color.green;																					// The color of the text

			// Copy the text
			answerTextTop.text = answerText.text;																			// Copy the text

			// Copy the text
			answerTextBlack.text = answerText.text;																			// Copy the text


			// All four text components carry the same string so the outlines line up with the
			// coloured text.
			answerTextTopBlack.text = answerText.text;																		// Copy the text

			answerTextTop.color = Color.green;																				// The color of the text

			answerText.enabled = true;																						// Enable the text

			answerTextTop.enabled = true;																					// Enable the text

			answerTextBlack.enabled = true;																					// Enable the text

			answerTextTopBlack.enabled = true;																				// Enable the text

			answerTextBox.enabled = true;																					// Enable the box

			answerTextBoxTop.enabled = true;																				// Enable the box

			// A press at or under maxPointTimer earns the full 20. Both values are reduced only
			// inside this branch, so the ratio measures time past the window against the rest of
			// the round.
			if (roundTimer > maxPointTimer)
			{
				// Shifted into local copies only; the caller's timer and the recorded reaction
				// time above keep the raw value.
				roundTimer -= maxPointTimer;

				roundLength -= maxPointTimer;

				// Points fall off linearly after the full-points window. Example: maxPointTimer 1,
				// roundLength 5, roundTimer 3 gives t = 2/4 = 0.5, so Lerp(20, 1, 0.5) = 10.5,
				// which is floored to 10. Mathf.Lerp clamps t to 0..1, so a press at or after
				// roundLength still earns 1 point.
				addScore = Mathf.Lerp (20f, 1f, roundTimer/roundLength);														// Add scoring up to 20 points
			}
			else
			{
				// Full points
				addScore = 20f;					
			}

			// Floor the score so it only measures whole numbers
			addScore = Mathf.FloorToInt (addScore);											

			// Add it to the total and floor it to be sure
			totalScore [whichPlayer] = totalScore [whichPlayer] + Mathf.FloorToInt (addScore);											// Add to the score

			// Change this player's score
			playerScores [whichPlayer].text = "+" + addScore.ToString() +  " Points!";										// Show the points gained

			// Color the score text
			playerScores [whichPlayer].color = Color.black;																	// Color to black

			// Change the player background
			playerImages [whichPlayer].color = Color.green;																	// Color to green

			// Check the point cap
			if (totalScore [whichPlayer] >= ObscuredPrefs.GetInt("PointAmount") && ObscuredPrefs.GetInt("PointAmount") > 0)	// if we have hit the point cap/we are not in unlimited mode
			{	
				// Set the Quit state to not count as a concede
				PauseMenu.pms.gamesToPlayQuit = MainMenu.mms.gamesToPlay;			// Set up for the new round

				// Set won by score to true
				MainMenu.mms.wonByScore = true;														// Set won by score to true

				// Send a message to end the game
				currentGame.SendMessage ("EndByScore");													// End the Game

			}

		} // Update Score

		//===============================================================================================================
		// Update the score with a true hit
		//===============================================================================================================
		public void UpdateScoreMiddleReflex (float roundTimer, float roundLength, float maxPointTimer)
		{
			// Set the box to be full size
			answerTextBox.rectTransform.sizeDelta = new Vector2 (730f, 146f);

			// Set the box to be full size
			answerTextBoxTop.rectTransform.sizeDelta = new Vector2 (730f, 146f);

			// Pop in the box
			PopInReflexTimeBoxMiddleScreen ();	

			// Same text as UpdateScore. Only the popup placement differs, using the middle spawn
			// points.
			answerText.text = "+" + roundTimer.ToString ("F2") + " Seconds";												// Show the reaction time

			// Record the roundTimer
			pressedTimes.Add (roundTimer);																					// Add this reaction time to the list

			// Record the roundTimer
			reflexTimes [whichPlayer].Add (roundTimer);																		// Add this reaction time to the list

			// Record the roundTimer
			truesHitLocal [whichPlayer].Add (1);																			// Add a 1 indacting a true hit

			// Increase my trues Hit
			truesHit ++;																									// Increase the true counter 

			answerText.color = Color.green;																					// The color of the text

			// Copy the text
			answerTextTop.text = answerText.text;																			// Copy the text

			// Copy the text
			answerTextBlack.text = answerText.text;																			// Copy the text


			// Outline copy kept identical to the main text.
			answerTextTopBlack.text = answerText.text;																		// Copy the text

			answerTextTop.color = Color.green;																				// The color of the text

			answerText.enabled = true;																						// Enable the text

			answerTextTop.enabled = true;																					// Enable the text

			answerTextBlack.enabled = true;																					// Enable the text

			answerTextTopBlack.enabled = true;																				// Enable the text

			answerTextBox.enabled = true;																					// Enable the box

			answerTextBoxTop.enabled = true;																				// Enable the box

			if (roundTimer > maxPointTimer)
			{
				roundTimer -= maxPointTimer;

				roundLength -= maxPointTimer;

				// Same falloff as UpdateScore. Example: maxPointTimer 1, roundLength 5, roundTimer
				// 2 gives t = 1/4, so Lerp = 15.25 and the player earns 15.
				addScore = Mathf.Lerp (20f, 1f, roundTimer/roundLength);														// Add scoring up to 20 points
			}
			else
			{
				// Full points
				addScore = 20f;					
			}

			// Floor the score so it only measures whole numbers
			addScore = Mathf.FloorToInt (addScore);											

			// Add it to the total and floor it to be sure
			totalScore [whichPlayer] = totalScore [whichPlayer] + Mathf.FloorToInt (addScore);											// Add to the score

			// Change this player's score
			playerScores [whichPlayer].text = "+" + addScore.ToString() +  " Points!";										// Show the points gained

			// Color the score text
			playerScores [whichPlayer].color = Color.black;																	// Color to black

			// Change the player background
			playerImages [whichPlayer].color = Color.green;																	// Color to green

			// Check the point cap
			if (totalScore [whichPlayer] >= ObscuredPrefs.GetInt("PointAmount") && ObscuredPrefs.GetInt("PointAmount") > 0)	// if we have hit the point cap/we are not in unlimited mode
			{	
				// Set the Quit state to not count as a concede
				PauseMenu.pms.gamesToPlayQuit = MainMenu.mms.gamesToPlay;			// Set up for the new round

				// Set won by score to true
				MainMenu.mms.wonByScore = true;														// Set won by score to true

				// Send a message to end the game
				currentGame.SendMessage ("EndByScore");													// End the Game

			}

		} // Update Score


		//===============================================================================================================
		// Update the score with a ball in center time
		//===============================================================================================================
		public void UpdateBallInCenterScore (float timeSenceTrue, float points)
		{
			// Set the box to be full size
			answerTextBox.rectTransform.sizeDelta = new Vector2 (730f, 146f);

			// Set the box to be full size
			answerTextBoxTop.rectTransform.sizeDelta = new Vector2 (730f, 146f);

			// Pop in the box
			PopInReflexTimeBoxLowerScreen ();	

			// The time since the true is shown and recorded as a reaction time, just like a timed
			// press.
			answerText.text = "+" + timeSenceTrue.ToString ("F2") + " Seconds";												// Show the reaction time

			// Record the roundTimer
			pressedTimes.Add (timeSenceTrue);																				// Add this reaction time to the list

			// Record the roundTimer
			reflexTimes [whichPlayer].Add (timeSenceTrue);																	// Add this reaction time to the list

			// Record the roundTimer
			truesHitLocal [whichPlayer].Add (1);																			// Add a 1 indacting a true hit

			// Increase my trues Hit
			truesHit ++;																									// Increase the true counter 

			answerText.color = Color.green;																					// The color of the text

			// Copy the text
			answerTextTop.text = answerText.text;																			// Copy the text

			// Copy the text
			answerTextBlack.text = answerText.text;																			// Copy the text


			// Outline copy kept identical to the main text.
			answerTextTopBlack.text = answerText.text;																		// Copy the text

			answerTextTop.color = Color.green;																				// The color of the text

			answerText.enabled = true;																						// Enable the text

			answerTextTop.enabled = true;																					// Enable the text

			answerTextBlack.enabled = true;																					// Enable the text

			answerTextTopBlack.enabled = true;																				// Enable the text

			answerTextBox.enabled = true;																					// Enable the box

			answerTextBoxTop.enabled = true;																				// Enable the box


			// Points come from the caller and skip the timing falloff. They are still floored, so
			// 7.9 becomes 7 and the shown "+N Points!" matches what is added.
			addScore = points;																// Manually add the score

			// Floor the score so it only measures whole numbers
			addScore = Mathf.FloorToInt (addScore);											

			// Add it to the total and floor it to be sure
			totalScore [whichPlayer] = totalScore [whichPlayer] + Mathf.FloorToInt (addScore);											// Add to the score

			// Change this player's score
			playerScores [whichPlayer].text = "+" + addScore.ToString() +  " Points!";										// Show the points gained

			// Color the score text
			playerScores [whichPlayer].color = Color.black;																	// Color to black

			// Change the player background
			playerImages [whichPlayer].color = Color.green;																	// Color to green

			// Check the point cap
			if (totalScore [whichPlayer] >= ObscuredPrefs.GetInt("PointAmount") && ObscuredPrefs.GetInt("PointAmount") > 0)	// if we have hit the point cap/we are not in unlimited mode
			{	
				// Set the Quit state to not count as a concede
				PauseMenu.pms.gamesToPlayQuit = MainMenu.mms.gamesToPlay;			// Set up for the new round

				// Set won by score to true
				MainMenu.mms.wonByScore = true;														// Set won by score to true

				// Send a message to end the game
				currentGame.SendMessage ("EndByScore");													// End the Game

			}

		} // Update Score


		//===============================================================================================================
		// Update the score when the player is wrong and display the answer string
		//===============================================================================================================
		public void NotTrue (string answer)
		{
			// If this answer is not an empty string
			if (answer != string.Empty)			// If we are going to display something
			{
				// Set the box to be full size
				answerTextBox.rectTransform.sizeDelta = new Vector2 (860f, 172f);

				// Set the box to be full size
				answerTextBoxTop.rectTransform.sizeDelta = new Vector2 (860f, 172f);

				// Enable the box
				answerTextBox.enabled = true;

				// Enable the box
				answerTextBoxTop.enabled = true;

				// Pop in the box
				PopInReflexTimeBoxLowerScreen ();			
			}

			// Color the score text
			playerScores [whichPlayer].color = Color.black;									// Color to black	

			// Remove the 10 points as long as we have points
			if (totalScore [whichPlayer] >= 10)												// if the player has 10 points
			{
				// A player below 10 points loses nothing, so totals never go negative. The popup
				// still reads "-10 Points!" either way.
				totalScore [whichPlayer] = totalScore [whichPlayer] - 10;					// Remove 10 points
			} // remove points

			// Change this player's score
			playerScores [whichPlayer].text = "-10 Points!";

			// An empty answer still sets empty text and enables the labels. Only the box and its
			// pop-in animation are skipped above.
			answerText.text = answer;

			answerTextTop.text = answerText.text;

			answerTextBlack.text = answerText.text;

			answerTextTopBlack.text = answerText.text;

			answerText.color = Color.red;

			answerTextTop.color = Color.red;

			// Enable the text
			answerText.enabled = true;

			// Enable the text
			answerTextTop.enabled = true;

			// Enable the text
			answerTextBlack.enabled = true;

			// Enable the text
			answerTextTopBlack.enabled = true;

			// Only wrong presses raise this counter, and it is the divisor for theAccuracy in
			// GetStats.
			accuracyCounter ++;															// Increase the accuracy counter

			// Record the miss
			truesHitLocal [whichPlayer].Add (0);															// Add a 0 indicating a miss

			// Record the miss
			falseHit ++;															// Increase the false hit counter
	
			// Change the player background
			playerImages [whichPlayer].color = Color.red;																	// Color to red

		} // Update Score

		//===============================================================================================================
		// Update the score when the player is wrong and display the answer string
		//===============================================================================================================
		public void NotTrueMiddleReflex (string answer)
		{
			// If this answer is not an empty string
			if (answer != string.Empty)			// If we are going to display something
			{
				// Set the box to be full size
				answerTextBox.rectTransform.sizeDelta = new Vector2 (860f, 172f);

				// Set the box to be full size
				answerTextBoxTop.rectTransform.sizeDelta = new Vector2 (860f, 172f);

				// Enable the box
				answerTextBox.enabled = true;

				// Enable the box
				answerTextBoxTop.enabled = true;

				// Pop in the box
				PopInReflexTimeBoxMiddleScreen ();			
			}

			// Color the score text
			playerScores [whichPlayer].color = Color.black;									// Color to black	

			// Remove the 10 points as long as we have points
			if (totalScore [whichPlayer] >= 10)												// if the player has 10 points
			{
				totalScore [whichPlayer] = totalScore [whichPlayer] - 10;					// Remove 10 points
			} // remove points

			// Change this player's score
			playerScores [whichPlayer].text = "-10 Points!";

			// Same as NotTrue. An empty answer leaves the boxes untouched and only clears the
			// text.
			answerText.text = answer;

			answerTextTop.text = answerText.text;

			answerTextBlack.text = answerText.text;

			answerTextTopBlack.text = answerText.text;

			answerText.color = Color.red;

			answerTextTop.color = Color.red;

			// Enable the text
			answerText.enabled = true;

			// Enable the text
			answerTextTop.enabled = true;

			// Enable the text
			answerTextBlack.enabled = true;

			// Enable the text
			answerTextTopBlack.enabled = true;

			// Counted the same way as in NotTrue, so both wrong-press paths feed the same accuracy
			// figure.
			accuracyCounter ++;															// Increase the accuracy counter

			// Record the miss
			truesHitLocal [whichPlayer].Add (0);															// Add a 0 indicating a miss

			// Record the miss
			falseHit ++;															// Increase the false hit counter
	
			// Change the player background
			playerImages [whichPlayer].color = Color.red;																	// Color to red

		} // Update Score

		//===============================================================================================================
		// Find the lowest player at the turn of the round
		//===============================================================================================================
		void LowestPlayer ()
		{
			// if we are not alone
			if (totalScore.Count > 1)										// if we are not alone
			{
				// Cleared every call so players tied for lowest in an earlier round are not
				// carried into this one.
				lowestPos.Clear ();											// Clear the lowest position

				// Find the lowest score
				for (int i = 0; i < totalScore.Count; i ++)					// Look at the whole list
				{
					// If we are the first person in the line store the score
					if (i == 0)												// if we are the first person in the lineup
					{
						// Store the first persons score
						currentLow = totalScore [i];						// save the first person in the lineups score

					} // first person
					else													// if we are nto the first person
					{
						// check the lowest score count 
						if (currentLow >= totalScore [i])					// if we are equal or lass then the new score
						{
							// Save the new lowest score
							currentLow = totalScore [i];					// Save the new score as the lowest scorer

						} // save the current lowest
					} // check the lowest score count 
				} // Find the lowest score

				// Run one more loop to collect everyone with the lowest score
				for (int i = 0; i < totalScore.Count; i ++)					// Look at the whole list
				{
					// Check if this player has the lowest score
					if (currentLow == totalScore [i])						// if this player has the lowest score
					{
						// Add the people with the same score
						lowestPos.Add (i);																// Add player to the list
					} // check for duplicates
				} // loop through the list

				// Make sure the player who hit the button does not get the bonus
				for (int i = 0; i < lowestPos.Count; i ++)
				{
					// the player could have chose themselves
					if (whichPlayer == lowestPos [i])
					{
						// Remove the player from the list
						lowestPos.RemoveAt (i);
					}
				} // remove the player who hit the button

								
				// Make sure we have something in the list
				if (lowestPos.Count == 0)							// if there is nothing on the list
				{
				
				} // nothing on the list
				else												// there is something on the list
				{
					// Get a random position from the list
					randomPlayer = Random.Range (0, lowestPos.Count);	// get a random player from the list

					// Get the number position of the person who is getting the bonus
					bonusPos = lowestPos [randomPlayer];					// Save the bonus player

					// Add points to the lowest player
					totalScore [bonusPos] = totalScore [bonusPos] + 5;		// Add points to the correct score

					// Change this player's score
					playerScores [bonusPos].text = "+5 Points!";				// Display +5 Points 

					// Change the player background
					playerImages [bonusPos].color = Color.green;				// Change the color of the image	
				}  // something on the list

			} // if there is multiple players
			else if (onlineMatch == true)								// if we are alone in an online match
			{
				// Collect any bonus points
				bonusPoints = bonusPoints + 5;							// Add 5 points to the bonus points
			}
		} // Find the lowest player

		//=============================================================================================================================
		// In order to make it readable I am finally creating a button reset
		//=============================================================================================================================	
		public void ButtonReset ()
		{
			// Change the score text back to normal
			playerScores [whichPlayer].text = "SCORE " + totalScore [whichPlayer].ToString("F0");

			// return to white numbers
			playerScores [whichPlayer].color = Color.white;

			// Put back to normal background
			playerImages [whichPlayer].color = defaultColor;											// make the color the default

			// Turn off the score text box
			answerText.enabled = false;

			// Turn off the score text box
			answerTextTop.enabled = false;

			// Turn off the score text option box
			answerTextBox.enabled = false;

			// Turn off the score text option box
			answerTextBoxTop.enabled = false;

			// Turn off the score text black outline box
			answerTextBlack.enabled = false;

			// Turn off the score text black outline box
			answerTextTopBlack.enabled = false;

			// Disable the lock 
			buttonLock = false;																			// Enable the game again

			// if we are not alone
			if (totalScore.Count > 1)																	// if we are not alone
			{
				// Change the bonus player's score back to normal
				playerScores [bonusPos].text = "SCORE " + totalScore [bonusPos].ToString("F0");			// Show their score

				// Change the color
				playerImages [bonusPos].color = defaultColor;											// Change the player background
			}

		} // Button Reset


		//=============================================================================================================================
		// Tutorial Button Reset
		//=============================================================================================================================	
		public void FirstPlayTutorialButtonReset ()
		{
			// Disable the lock 
			buttonLock = false;																			// Enable the game again

		} // Button Reset


		//=============================================================================================================================
		// ButtonPressed
		//=============================================================================================================================
		public void ButtonPressed (Button passedButton)								// What player button was pressed
		{
			// If the readlock is off
			if (buttonLock == false && passedButton.IsInteractable())				// If we can press this button
			{
				// The sound plays only for an accepted press, after the lock and interactable
				// checks pass.
				AudioControler.aCS.PlayerButtonSound ();

				// Get the passed button
				whichPlayer = playerButtons.IndexOf (passedButton);					// Get which player hit the button

				// Send the message to the GameControler to Determin if there is a winner
				currentGame.SendMessage ("ButtonHit");									// Tell the game a button was hit

				// Time to await
				buttonLock = true;														// Lock me down to prevent multiple presses
			}


		} // Button Pressed


		// Stop the tutorial
		public void StopTutorial ()
		{
			// The feedback sound plays before the tutorial is told to end.
			AudioControler.aCS.ButtonHitFX();

			// Turn off the menu option
			stopTutorialButton.enabled = false;										// Make the menu unclickable

			// Send the message to stop the tutorial
			currentGame.SendMessage ("EndTutorial");										// End the tutorial

			// The tutorial is advanced only while its component is enabled. Otherwise EndTutorial
			// alone handles the stop.
			if (FirstPlayTutorial.fPTS.enabled == true)
			{
				FirstPlayTutorial.fPTS.GoToNextStepFromEndTutorial();
			}
		} // Stop Tutorial

		//=====================================================================
		// Get Stats
		//=====================================================================
		public void GetStats ()
		{
			// Add up all the presses
			for (int i = 0; i < pressedTimes.Count; i++)		// Find the total time spent
			{
				// Add up the times
				totalTime += pressedTimes [i];					// Add up the total time of one true

			} // Find the total time spent


			// Average reaction time over every recorded true press from all players. With no
			// presses this is 0/0, which gives NaN and is reset to 0 just below.
			theReflex = totalTime / pressedTimes.Count;			// Record the reflex

			// make sure it is not breaking
			if (float.IsNaN(theReflex))
				theReflex = 0f;

			// truesHit is counted in the UpdateScore methods and accuracyCounter in the NotTrue
			// methods. When both are zero, 0/0 gives NaN, which is replaced by 0.
			theAccuracy = (truesHit / accuracyCounter) * 100f;	// Record the accuracy 

			// make sure it is not breaking
			if (float.IsNaN(theAccuracy))
				theAccuracy = 0f;

		} // Get States

		
		//======================================================================================================
		// Get the players stats
		//======================================================================================================
		public void GetLocalStats ()
		{
			// Set up my refelxes count number * the number of reflexTimes
			for (int i = 0; i < reflexTimes.Count; i ++)
			{
				// create the time list with totals
				totalTimesLocal.Add (0f);

				// create the reflex list with addresses
				reflexes.Add (0f);

			} // Set up my refelxes count number * the number of reflexTimes

			// Count how many times someone has pressed true
			for (int i = 0; i < reflexTimes.Count; i ++)
			{
				// Add up all the players recorded time for pressing true
				for (int j = 0; j < reflexTimes [i].Count; j ++)
				{
					// Add up all the reflex times
					totalTimesLocal [i] += reflexTimes [i] [j];
				} // Add up all the players recorded time for pressing true
			} // Count how many times someone has pressed true

			// Add them to the reflexes list
			for (int i = 0; i < reflexTimes.Count; i ++)
			{
				// if we have a number for reflexTimes.count we will devide
				if (reflexTimes[i].Count > 0)
				{
					// Average the players recorded time for pressing true
					reflexes [i] = totalTimesLocal [i] / reflexTimes[i].Count;
				}
				else	// Give it a high value
				{
					// Give it a high value
					reflexes [i] = 500f;
				}

			} // Add them to the reflexes list

			// Get all the skipped players and give them a slow time
			for (int i = 0; i < skipPlayer.Count; i ++)
			{
				// Give it a high value
				reflexes [skipPlayer [i]] = 500f;

			} // Get all the skipped players and give them a slow time

			// Run one more loop to make sure we have the lowest time
			for (int i = 0; i < reflexes.Count; i ++)					// Loop through the whole reflexess list
			{
				// If we are at the start of the list
				if (i == 0)																// If we are at the start of the list
				{
					// Record the zero spot
					lowestReflex = reflexes [0];										// set the first spot as the lowest reflex 

				} // Record the zero spot

				// if the current lowest reflex number is bigger then the next reflz number
				if (lowestReflex > reflexes [i])							// if we are ready for a new lowest reflex	
				{
					// The strict greater-than keeps the earlier player when times tie, because
					// only a smaller value replaces the current lowest. Skipped and non-pressing
					// players carry 500 so they lose to any real average.
					lowestReflex = reflexes [i];											// Save the new score as the next one

					// Record the lowest reflex player number
					lowestReflexPlayer = reflexes.IndexOf(reflexes [i]);						// Save the lowest reflex player number

				} // if we are ready for a new lowest reflex
			} // Run one more loop to make sure we have the lowest time

			// find the trues that are missed
			truesMissed = accuracyCounter - falseHit - truesHit;

			// make sure the precent list is set up properly
			for (int i = 0; i < truesHitLocal.Count; i ++)
			{
				// create the precent list with addresses
				precentTruesLocal.Add (0f);

			} // make sure the precent list is set up properly

			// Count how many times someone has pressed true
			for (int i = 0; i < truesHitLocal.Count; i ++)
			{
				// Add up all the players recorded trues
				for (int j = 0; j < truesHitLocal [i].Count; j ++)
				{
					// Add up all the trues hit
					precentTruesLocal [i] += truesHitLocal [i] [j];
				} // Add up all the players recorded trues
			} // Count how many times someone has pressed true

			// Divide by the total answers
			for (int i = 0; i < precentTruesLocal.Count; i ++)
			{
				// Record the percent of trues hit
				precentTruesLocal [i] = precentTruesLocal [i] / (truesHitLocal [i].Count + truesMissed) * 100f;

				// if my trues missed breaks
				if (float.IsNaN(precentTruesLocal [i]))
					precentTruesLocal [i] = 0;
			} // Divide by the total answers

			// Find the highest percent
			for (int i = 0; i < precentTruesLocal.Count; i ++)
			{
				// Just pick the first one as highest
				if (i == 0)
				{
					// Just pick the first one as highest
					highestPrecent = precentTruesLocal [0];

				} // Just pick the first one as highest

				// if we find a new highest
				if (highestPrecent <= precentTruesLocal [i])
				{
					// Save a new highest value
					highestPrecent = precentTruesLocal [i];

					// Save the highest number
					highestPrecentPlayer = precentTruesLocal.IndexOf (precentTruesLocal [i]);
				}
			} // Find the highest percent

		} // Get Local Stats

		//=====================================================================
		// Stop the game
		//=====================================================================
		public void ResetGame ()
		{	
			// Clear the score list
			totalScore.Clear ();

			// Clear the score text list
			playerScores.Clear ();

			// Clear the players images
			playerImages.Clear ();

			// Clear the player buttons
			playerButtons.Clear ();

			// These lists are appended to during play and by GetLocalStats, so they must be
			// emptied or the next match adds on top of old entries.
			pressedTimes.Clear();

			playerBorders.Clear();
			// The nested per-player lists are removed entirely. They must be re-added, one per
			// player, before the next press indexes them by whichPlayer.
			reflexTimes.Clear();
			totalTimesLocal.Clear();
			reflexes.Clear();
			skipPlayer.Clear();
			// GetLocalStats appends to precentTruesLocal, reflexes and totalTimesLocal instead of
			// overwriting them, so clearing them here keeps one entry per player.
			precentTruesLocal.Clear();
			truesHitLocal.Clear();
			
			// Scalar stats are zeroed so the next GetStats does not add to the previous match's
			// totalTime or counters.
			lowestReflex = 0f;
			lowestReflexPlayer = 0;
			highestPrecent = 0f;
			highestPrecentPlayer = 0;
			truesMissed = 0f;
			falseHit = 0f;
			bonusPoints = 0;
			bonusPos = 0;
			// totalTime accumulates in GetStats with +=, so it must start from zero for each
			// match.
			totalTime = 0f;
			theReflex = 0f;
			truesHit = 0f;

			// Accuracy inputs are reset together so a fresh match starts at 0 of 0.
			theAccuracy = 0f;
			accuracyCounter = 0f;
		} // Stop the game


} // Score
