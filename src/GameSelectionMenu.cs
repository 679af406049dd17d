/*
 * Runs a vertically scrolling panel of per-game toggle buttons and keeps each game's state
 * (selected, unselected or locked) in step across ObscuredPrefs, the games list, the button tints
 * and MainMenu.mms.pooledSelectedGames. Update turns a one-finger drag into panel movement, adding
 * rubber-band resistance past either end. After release the panel coasts on the last drag speed
 * and then eases back inside its bounds, with every button made non-interactive while it is
 * flicked. CheckGames seeds missing prefs, wires each button to its handler and builds the
 * selected list. games, buttons and MainMenu.mms.pooledGames are indexed together, so index i in
 * each must name the same game; every toggle ends with MainMenu.mms.UpdateGameList.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameSelectionMenu : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake to the live instance, so other scripts can reach this menu without a scene
	/// lookup.
	/// </summary>
	public static GameSelectionMenu gsms;
	/// <summary>
	/// Per-game state, indexed like buttons and MainMenu.mms.pooledGames: 1 means selected, 0
	/// unselected and -1 locked. CheckGames fills it from ObscuredPrefs, and the handlers keep it
	/// matched to the prefs they write.
	/// </summary>
	public System.Collections.Generic.List<int> games;
	/// <summary>
	/// One toggle button per game, in the same order as games and pooledGames. Element 0 also
	/// serves as the flag that Stop/StartButtonInteraction read for the whole set, so the list must
	/// not be empty.
	/// </summary>
	public System.Collections.Generic.List<Button> buttons;
	/// <summary>
	/// The all-games button's current sprite is its on/off state; AllGamesButton compares it with
	/// gamesOffSprite to decide whether to select all or clear all.
	/// </summary>
	public Sprite gamesOnSprite, gamesOffSprite;
	public Button allGamesButton;
	/// <summary>
	/// Icons that CheckGames assigns to the buttons. Each button is found through its game's index
	/// in pooledGames, so the order of these fields has no effect.
	/// </summary>
	public Sprite arrowBullseyeSprite,
		astroidsSprite,
		capitalsSprite,
		centerTheGaugeSprite,
		circleIllusionSprite,
		colorTapSprite,
		colorWordSprite,
		connectFourSprite,
		countDownSprite,
		flagsSprite,
		happyFacesSprite,
		holeInTheWallSprite,
		logoTapSprite,
		matchThreeSprite,
		multiplyEquationsSprite,
		multiplyPatternSprite,
		pairMatchSprite,
		plusPatternSprite,
		populationSprite,
		puzzleConnectSprite,
		redLightSprite,
		shapeCollisionSprite,
		shapeEquationsSprite,
		simpleEquationsSprite,
		slapJackSprite,
		starCountSprite,
		tallyTapSprite,
		ticTacToeSprite,
		tLineSprite,
		wordRhymeSprite;
	/// <summary>
	/// Tint for unselected and locked buttons; selected buttons are tinted Color.white.
	/// </summary>
	public Color offColor;
	/// <summary>
	/// This object's RectTransform. Its anchored y is the scroll position, and 0 is the top resting
	/// limit.
	/// </summary>
	RectTransform gameSelectionFolder;
	/// <summary>
	/// Y of the last child's lower edge minus a 50-unit margin, measured inside the panel; it is
	/// negative when the buttons run downward.
	/// </summary>
	float botBoundary;
	/// <summary>
	/// Highest y that the content's lower edge (panel y + botBoundary) may reach before the bottom
	/// rubber band applies. It works out to the canvas height below zero, plus 256.
	/// </summary>
	float screenBoundary;
	/// <summary>
	/// Resistance applied on the latest drag frame, in canvas units. At release a non-zero value
	/// cuts the fling speed.
	/// </summary>
	float rubberBandOffset;
	/// <summary>
	/// Counts consecutive small Moved events since the last large one; once it passes 3 the fling
	/// speed is dropped to zero.
	/// </summary>
	int framesStill;

	/// <summary>
	/// True from touch release until coasting or the snap back finishes; the coasting block in
	/// Update runs only while it is set.
	/// </summary>
	bool velocitySwipe;
	/// <summary>
	/// Drives the snap back once speed has died outside the bounds. It grows by 2 × deltaTime per
	/// frame, and the snap completes at 0.6.
	/// </summary>
	float velocityTimer;
	/// <summary>
	/// Canvas units per screen pixel, so that touch positions and the panel's anchored position
	/// share one scale.
	/// </summary>
	float canvasModifier;
	/// <summary>
	/// Panel y when the touch began; the drag position is measured from it.
	/// </summary>
	float startPosition;
	/// <summary>
	/// Finger y in canvas units when the touch began.
	/// </summary>
	float startTouchPosition;
	/// <summary>
	/// Finger y in canvas units for the previous and the current Moved event; their difference is
	/// the per-event fling speed.
	/// </summary>
	float previousPosition;
	float currentPosition;
	/// <summary>
	/// Fling speed in canvas units per frame. During coasting it is added straight to the panel y,
	/// with no deltaTime scaling; during drags it is clamped to ± the canvas height.
	/// </summary>
	float releaseVelocity;
	/// <summary>
	/// Main canvas height, read in Start; half of it is the largest rubber-band offset.
	/// </summary>
	float canvasSizeY;

	/// <summary>
	/// CheckGames instantiates one copy per locked button as an overlay child.
	/// </summary>
	public Image lockImagePrefab;

	/// <summary>
	/// Currency displays that OnEnable hides and BackButton shows again.
	/// </summary>
	public System.Collections.Generic.List<Image> currencyImages;
	public System.Collections.Generic.List<Text> currencyText;

	/// <summary>
	/// Registers the singleton and creates the selected list before any Start or CheckGames run.
	/// </summary>
	void Awake()
	{
		gsms = this;

		// Starts MainMenu's selected list empty; CheckGames and the toggles fill it. MainMenu.mms
		// is dereferenced here, so that object must already have been assigned.
		MainMenu.mms.pooledSelectedGames = new System.Collections.Generic.List<MonoBehaviour>();

		//Set up Boundaries
		gameSelectionFolder = GetComponent<RectTransform>();
		//Get the last button
		RectTransform lastButton = gameSelectionFolder.GetChild(gameSelectionFolder.childCount - 1).GetComponent<RectTransform>();
		// The last child is treated as the lowest item. Example: a child at y -3000 with height
		// 200 gives -3000 - 100 - 50 = -3150.
		botBoundary = lastButton.anchoredPosition3D.y - (lastButton.sizeDelta.y / 2) - 50;
	}

	void Start()
	{
		// Needs Activity.activityScript.mainCanvas to be set before this Start runs.
		canvasSizeY = Activity.activityScript.mainCanvas.GetComponent<RectTransform>().sizeDelta.y;
		// Example: a canvas 1920 units tall shown on a 960-pixel screen gives 2 canvas units per
		// pixel.
		canvasModifier = canvasSizeY / Screen.height;
		// Equals -canvasSizeY + 256. With a 1920 canvas that is -1664; with botBoundary -3150 the
		// panel may then reach y = -1664 + 3150 = 1486 before the bottom rubber band applies.
		screenBoundary = (-Screen.height) * canvasModifier + 256;
	}

	/// <summary>
	/// Each frame a single touch moves the panel directly. After release, the coasting block decays
	/// the speed, damps it outside the bounds and eases the panel back to the nearest limit. It
	/// also re-enables the buttons once motion stops.
	/// </summary>
	void Update()
	{
		//Touch and drag code
		if( Input.touchCount == 1 )
		{
			Touch t = Input.GetTouch(0);
			if( t.phase == TouchPhase.Began )
			{
				// Anchors the drag at the panel's and the finger's current positions, both in
				// canvas units.
				startPosition = gameSelectionFolder.anchoredPosition.y;
				startTouchPosition = t.position.y * canvasModifier;

				currentPosition = t.position.y * canvasModifier;
				previousPosition = currentPosition;

				// Touching the panel stops any fling or snap back in progress, so the panel stays
				// where it is caught.
				velocitySwipe = false;
				releaseVelocity = 0;
				rubberBandOffset = 0;
			}
			else if( t.phase == TouchPhase.Moved )
			{
				// Shifts the sample window so that the difference below is this event's movement.
				previousPosition = currentPosition;
				currentPosition = t.position.y * canvasModifier;

				// Panel start plus finger travel. Example: a start at 0 and a finger moving from
				// 400 to 700 canvas units gives 300.
				float realY = startPosition - (startTouchPosition - (t.position.y * canvasModifier));

				// Cleared each event, so only an out-of-bounds drag carries resistance into the
				// release.
				rubberBandOffset = 0;

				// A negative y means the panel has been dragged above its top limit.
				if( realY < 0 )
				{
					// Example with a 1920 canvas on a 960 screen: realY -480 gives t = -480 /
					// -1920 = 0.25, an offset of 240, and a shown position of -240. Mathf.Lerp
					// clamps t to 0..1, so the offset never exceeds half the canvas height.
					rubberBandOffset = Mathf.Lerp(0, canvasSizeY / 2, realY / (-Screen.height * canvasModifier));

					realY += rubberBandOffset;
				}
				else if( (realY + botBoundary) > screenBoundary )
				{
					// Overshoot past the bottom limit. Example: a limit of 1486 with realY 2030
					// gives diff 544.
					float diff = (realY + botBoundary) - screenBoundary;
					// Divisor of canvas height + 256, e.g. 2176. A diff of 544 then gives t = 0.25
					// and an offset of 240 subtracted, so the panel shows at 1790.
					float screenSize = Screen.height * canvasModifier + 256;

					rubberBandOffset = Mathf.Lerp(0, canvasSizeY / 2, diff / screenSize);

					realY -= rubberBandOffset;
				}

				// Applied on every Moved event, whether in bounds or not; only the x coordinate is
				// preserved.
				gameSelectionFolder.anchoredPosition = new Vector2(
					gameSelectionFolder.anchoredPosition.x,
					realY
				);
				//Check if significant movement before we determine the velocity
				if( Mathf.Abs(currentPosition - previousPosition) > 10 )
				{
					// A move of more than 10 units in one event counts as a drag. Disabling the
					// buttons stops the press from firing a click when it lifts.
					StopButtonInteraction();

					// Speed is this event's movement. Example: 680 to 720 gives 40. The clamp
					// keeps it within ± one canvas height, e.g. ±1920.
					releaseVelocity = currentPosition - previousPosition;
					releaseVelocity = Mathf.Clamp(releaseVelocity, -Screen.height * canvasModifier, Screen.height * canvasModifier);
					
					framesStill = 0;
				}
				else
				{
					// TouchPhase.Stationary frames are not handled, so a finger held perfectly
					// still does not advance this count; only small Moved jitter does.
					framesStill++;
					//If the finger has remained near the same position for 3 frames, velocity is 0
					if( framesStill > 3 )
					{
						// From the fourth consecutive small move, speed is zero, so a drag that
						// slows before lift-off does not fling.
						releaseVelocity = 0;
					}
				}
			}
			else if( t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled )
			{
				// Hands control to the coasting block and restarts the snap timer.
				velocitySwipe = true;
				// Mathf.Lerp clamps its t, so an offset of 0 keeps full speed, 0.5 keeps 75% and
				// any offset of 1 unit or more halves it. In practice a release while
				// rubber-banded is halved.
				releaseVelocity *= Mathf.Lerp(1.0f, 0.5f, rubberBandOffset);
				velocityTimer = 0;
			}
		}
		//Velocity swipe code
		if( velocitySwipe )
		{
			// Multiplies speed by (1 - deltaTime) each frame, about 0.983 at 60 fps, so 60 becomes
			// roughly 59. This decay never reaches zero by itself, so the threshold checks below
			// end the coast.
			releaseVelocity -= releaseVelocity * Time.deltaTime;
			// Candidate position for this frame; the branches below may replace it with an eased
			// or final value.
			float newPosition = gameSelectionFolder.anchoredPosition.y + releaseVelocity;

			// Bound checks use the position before this frame's step, so one step can carry the
			// panel past a limit and the next frame handles it.
			if( gameSelectionFolder.anchoredPosition.y < 0 ) //We have moved above bounds
			{
				if( releaseVelocity != 0 )
				{
					// Halving on top of the decay brings a speed of 40 down to 5 or below within
					// about four frames, at which point it is cut to zero.
					releaseVelocity *= 0.5f; //Dampen velocity while we are beyond the bounds.

					if( Mathf.Abs(releaseVelocity) <= 5)
					{
						releaseVelocity = 0;
					}
				}
				else //Snap back to bounds, velocity is 0
				{
					// The timer gains 2 per second, so reaching 0.6 takes 0.3 s, about 18 frames
					// at 60 fps. Lerping from the current position with a growing t eases the
					// panel in toward 0.
					velocityTimer += Time.deltaTime * 2f;
					newPosition = Mathf.Lerp(newPosition, 0, velocityTimer);

					if( velocityTimer >= 0.6f )
					{
						// Lands exactly on 0, ends coasting and gives the buttons back their
						// clicks.
						releaseVelocity = 0;
						velocitySwipe = false;
						StartButtonInteraction();
						newPosition = 0;
					}
				}
			}
			else if( gameSelectionFolder.anchoredPosition.y + botBoundary > screenBoundary) //We have moved beyond screen bottom
			{
				// Same damping as the top case, applied when the content's lower edge has risen
				// past screenBoundary.
				if( releaseVelocity != 0 )
				{
					releaseVelocity *= 0.5f; //Dampen velocity while we are beyond the bounds.

					if( Mathf.Abs(releaseVelocity) <= 5)
					{
						releaseVelocity = 0;
					}
				}
				else //Snap back to bounds, velocity is 0
				{
					velocityTimer += Time.deltaTime * 2f;
					// The resting target is screenBoundary - botBoundary, e.g. -1664 + 3150 =
					// 1486, the highest in-bounds panel y.
					newPosition = Mathf.Lerp(newPosition, screenBoundary - botBoundary, velocityTimer);

					if( velocityTimer >= 0.6f)
					{
						releaseVelocity = 0;
						velocitySwipe = false;
						// Pins the panel exactly to the bottom limit so that no Lerp remainder is
						// left.
						newPosition = screenBoundary - botBoundary;
						StartButtonInteraction();
					}
				}
			}
			else if( Mathf.Abs(releaseVelocity) < 5)
			{
				// Inside the bounds, coasting ends once speed drops below 5 units per frame; this
				// frame's small step is still applied below.
				releaseVelocity = 0;
				velocitySwipe = false;
				StartButtonInteraction();
			}

			// Written on every coasting frame, including the frame on which coasting ends.
			gameSelectionFolder.anchoredPosition = new Vector2(
				gameSelectionFolder.anchoredPosition.x,
				newPosition
			);
		}
	}

	/// <summary>
	/// Disables all game buttons during a drag. Element 0 stands for the whole set, because this
	/// method and StartButtonInteraction always switch every button together; an empty list would
	/// throw on that read.
	/// </summary>
	public void StopButtonInteraction()
	{
		if( buttons[0].interactable )
		{
			for( int i = 0; i < buttons.Count; i++ )
			{
				buttons[i].interactable = false;
			}
		}
	}

	/// <summary>
	/// Re-enables all game buttons when coasting or the snap back ends; skipped if element 0 is
	/// already interactable.
	/// </summary>
	public void StartButtonInteraction()
	{
		if( !buttons[0].interactable )
		{
			for( int i = 0; i < buttons.Count; i++ )
			{
				buttons[i].interactable = true;
			}
		}
	}

	/// <summary>
	/// Runs each time the menu is shown; on first activation it runs after Awake and before Start,
	/// and Awake has already set gameSelectionFolder. It resets the scroll to the top and calls
	/// GroupOn(17), which OnDisable undoes with GroupOff(17). It also shows each button's first
	/// child Image and hides the currency displays.
	/// </summary>
	void OnEnable()
	{
		gameSelectionFolder.anchoredPosition = Vector3.zero;

		GroupController.gcs.GroupOn(17);
		for( int i = 0; i < buttons.Count; i++ )
		{
			// Buttons with no children are skipped. For locked buttons the child is the lock
			// overlay from CheckGames, when no other child precedes it.
			if( buttons[i].transform.childCount > 0 )
			{
				buttons[i].transform.GetChild(0).GetComponent<Image>().enabled = true;
			}
		}

		for( int i = 0; i < currencyImages.Count; i++ )
		{
			currencyImages[i].enabled = false;
		}
		for( int i = 0; i < currencyText.Count; i++ )
		{
			currencyText[i].enabled = false;
		}
	}

	/// <summary>
	/// Mirrors OnEnable: scroll back to the top, GroupOff(17) and the first child Images hidden.
	/// GoToShop triggers it by setting enabled to false.
	/// </summary>
	void OnDisable()
	{
		gameSelectionFolder.anchoredPosition = Vector3.zero;

		GroupController.gcs.GroupOff(17);
		for( int i = 0; i < buttons.Count; i++ )
		{
			if( buttons[i].transform.childCount > 0 )
			{
				buttons[i].transform.GetChild(0).GetComponent<Image>().enabled = false;
			}
		}
	}

	/// <summary>
	/// Plays the button sound, switches InterfaceController to the local interface and shows again
	/// the currency displays that OnEnable hid.
	/// </summary>
	public void BackButton()
	{
		AudioControler.aCS.ButtonHitFX();
		InterfaceController.ics.ChangeInterface(InterfaceController.Interfaces.local);

		for( int i = 0; i < currencyImages.Count; i++ )
		{
			currencyImages[i].enabled = true;
		}
		for( int i = 0; i < currencyText.Count; i++ )
		{
			currencyText[i].enabled = true;
		}
	}

	/// <summary>
	/// Toggles every unlocked game at once, using the all-games button's sprite as the current
	/// mode. Example: games [1, 0, -1] with the off sprite becomes [1, 1, -1], and only the middle
	/// game is added to pooledSelectedGames. Locked games are never touched. The per-game handlers
	/// never change this sprite, so it reflects the last press of this button, not the current
	/// selection.
	/// </summary>
	public void AllGamesButton()
	{
		AudioControler.aCS.ButtonHitFX();
		if( allGamesButton.GetComponent<Image>().sprite == gamesOffSprite )
		{
			for( int i = 0; i < buttons.Count; i++ )
			{
				// Only unselected games (0) are switched on; selected ones are already in the list
				// and locked ones (-1) stay locked.
				if( games[i] == 0 )
				{
					MainMenu.mms.pooledSelectedGames.Add(MainMenu.mms.pooledGames[i]);
					buttons[i].GetComponent<Image>().color = Color.white;
					games[i] = 1;
					// The pref key is the instance's runtime type name, whereas the per-game
					// handlers and CheckGames use string literals. Both paths share one setting
					// only where each literal matches its type name.
					ObscuredPrefs.SetInt(MainMenu.mms.pooledGames[i].GetType().ToString(), 1);
				}
			}
			allGamesButton.GetComponent<Image>().sprite = gamesOnSprite;
		}
		else //All images are activated, deactivate all images
		{
			for( int i = 0; i < buttons.Count; i++ )
			{
				// Clears only selected games (1), leaving locked ones (-1) as they are.
				if( games[i] == 1 )
				{
					MainMenu.mms.pooledSelectedGames.Remove(MainMenu.mms.pooledGames[i]);
					buttons[i].GetComponent<Image>().color = offColor;
					games[i] = 0;
					ObscuredPrefs.SetInt(MainMenu.mms.pooledGames[i].GetType().ToString(), 0);
				}
			}
			allGamesButton.GetComponent<Image>().sprite = gamesOffSprite;
		}

		// One list refresh after the whole batch instead of one per game.
		MainMenu.mms.UpdateGameList();
	}

	/// <summary>
	/// For each of the thirty games, writes a default state if no pref exists, copies the stored
	/// state into games at that game's pooledGames index, adds the click handler and sets the icon.
	/// A final pass then adds selected games to MainMenu's list and tints or locks the rest. Each
	/// game's static instance must already be in pooledGames, or IndexOf returns -1 and the
	/// indexing throws.
	/// </summary>
	public void CheckGames()
	{
		// A first run starts this game unlocked and selected (1).
		if( !ObscuredPrefs.HasKey("ArrowBullseye") )
		{
			ObscuredPrefs.SetInt("ArrowBullseye", 1);
		}
		// Position in pooledGames is the shared index into games and buttons for this game.
		games[MainMenu.mms.pooledGames.IndexOf(ArrowBullseye.abs)] = ObscuredPrefs.GetInt("ArrowBullseye");
		// AddListener adds to any listeners already on the button; the handler then decides by the
		// stored pref value.
		buttons[MainMenu.mms.pooledGames.IndexOf(ArrowBullseye.abs)].onClick.AddListener(ArrowBullseyeButton);
		buttons[MainMenu.mms.pooledGames.IndexOf(ArrowBullseye.abs)].GetComponent<Image>().sprite = arrowBullseyeSprite;

		// Starts locked (-1) until a pref says otherwise.
		if( !ObscuredPrefs.HasKey("Astroids") )
		{
			ObscuredPrefs.SetInt("Astroids", -1);
		}
		games[MainMenu.mms.pooledGames.IndexOf(Astroids.aS)] = ObscuredPrefs.GetInt("Astroids");
		buttons[MainMenu.mms.pooledGames.IndexOf(Astroids.aS)].onClick.AddListener(AstroidsButton);
		buttons[MainMenu.mms.pooledGames.IndexOf(Astroids.aS)].GetComponent<Image>().sprite = astroidsSprite;

		// Default state 1: available and selected.
		if( !ObscuredPrefs.HasKey("Capitals") )
		{
			ObscuredPrefs.SetInt("Capitals", 1);
		}
		games[MainMenu.mms.pooledGames.IndexOf(Capitals.cs)] = ObscuredPrefs.GetInt("Capitals");
		buttons[MainMenu.mms.pooledGames.IndexOf(Capitals.cs)].onClick.AddListener(CapitalsButton);
		buttons[MainMenu.mms.pooledGames.IndexOf(Capitals.cs)].GetComponent<Image>().sprite = capitalsSprite;

		// Default state -1: locked.
		if( !ObscuredPrefs.HasKey("CenterTheGauge") )
		{
			ObscuredPrefs.SetInt("CenterTheGauge", -1);
		}
		games[MainMenu.mms.pooledGames.IndexOf(CenterTheGauge.ctgs)] = ObscuredPrefs.GetInt("CenterTheGauge");
		buttons[MainMenu.mms.pooledGames.IndexOf(CenterTheGauge.ctgs)].onClick.AddListener(CenterTheGaugeButton);
		buttons[MainMenu.mms.pooledGames.IndexOf(CenterTheGauge.ctgs)].GetComponent<Image>().sprite = centerTheGaugeSprite;

		// Default state -1: locked.
		if( !ObscuredPrefs.HasKey("CircleIllusion") )
		{
			ObscuredPrefs.SetInt("CircleIllusion", -1);
		}
		games[MainMenu.mms.pooledGames.IndexOf(CircleIllusion.cis)] = ObscuredPrefs.GetInt("CircleIllusion");
		buttons[MainMenu.mms.pooledGames.IndexOf(CircleIllusion.cis)].onClick.AddListener(CircleIllusionButton);
		buttons[MainMenu.mms.pooledGames.IndexOf(CircleIllusion.cis)].GetComponent<Image>().sprite = circleIllusionSprite;

		// Default state -1: locked.
		if( !ObscuredPrefs.HasKey("ColorTap") )
		{
			ObscuredPrefs.SetInt("ColorTap", -1);
		}
		games[MainMenu.mms.pooledGames.IndexOf(ColorTap.cts)] = ObscuredPrefs.GetInt("ColorTap");
		buttons[MainMenu.mms.pooledGames.IndexOf(ColorTap.cts)].onClick.AddListener(ColorTapButton);
		buttons[MainMenu.mms.pooledGames.IndexOf(ColorTap.cts)].GetComponent<Image>().sprite = colorTapSprite;

		// Default state 1; the key is "ColorWords", while the sprite field is named
		// colorWordSprite.
		if( !ObscuredPrefs.HasKey("ColorWords") )
		{
			ObscuredPrefs.SetInt("ColorWords", 1);
		}
		games[MainMenu.mms.pooledGames.IndexOf(ColorWords.cws)] = ObscuredPrefs.GetInt("ColorWords");
		buttons[MainMenu.mms.pooledGames.IndexOf(ColorWords.cws)].onClick.AddListener(ColorWordsButton);
		buttons[MainMenu.mms.pooledGames.IndexOf(ColorWords.cws)].GetComponent<Image>().sprite = colorWordSprite;

		// Default state -1: locked.
		if( !ObscuredPrefs.HasKey("ConnectFour") )
		{
			ObscuredPrefs.SetInt("ConnectFour", -1);
		}
		games[MainMenu.mms.pooledGames.IndexOf(ConnectFour.cfs)] = ObscuredPrefs.GetInt("ConnectFour");
		buttons[MainMenu.mms.pooledGames.IndexOf(ConnectFour.cfs)].onClick.AddListener(ConnectFourButton);
		buttons[MainMenu.mms.pooledGames.IndexOf(ConnectFour.cfs)].GetComponent<Image>().sprite = connectFourSprite;

		// Default state -1: locked.
		if( !ObscuredPrefs.HasKey("CountDown") )
		{
			ObscuredPrefs.SetInt("CountDown", -1);
		}
		games[MainMenu.mms.pooledGames.IndexOf(CountDown.cds)] = ObscuredPrefs.GetInt("CountDown");
		buttons[MainMenu.mms.pooledGames.IndexOf(CountDown.cds)].onClick.AddListener(CountDownButton);
		buttons[MainMenu.mms.pooledGames.IndexOf(CountDown.cds)].GetComponent<Image>().sprite = countDownSprite;

		// Default state -1: locked.
		if( !ObscuredPrefs.HasKey("Flags") )
		{
			ObscuredPrefs.SetInt("Flags", -1);
		}
		games[MainMenu.mms.pooledGames.IndexOf(Flags.fs)] = ObscuredPrefs.GetInt("Flags");
		buttons[MainMenu.mms.pooledGames.IndexOf(Flags.fs)].onClick.AddListener(FlagsButton);
		buttons[MainMenu.mms.pooledGames.IndexOf(Flags.fs)].GetComponent<Image>().sprite = flagsSprite;

		// Default state 1: available and selected.
		if( !ObscuredPrefs.HasKey("HappyFaces") )
		{
			ObscuredPrefs.SetInt("HappyFaces", 1);
		}
		games[MainMenu.mms.pooledGames.IndexOf(HappyFaces.hfs)] = ObscuredPrefs.GetInt("HappyFaces");
		buttons[MainMenu.mms.pooledGames.IndexOf(HappyFaces.hfs)].onClick.AddListener(HappyFacesButton);
		buttons[MainMenu.mms.pooledGames.IndexOf(HappyFaces.hfs)].GetComponent<Image>().sprite = happyFacesSprite;

		// Default state -1: locked.
		if( !ObscuredPrefs.HasKey("HoleInTheWall") )
		{
			ObscuredPrefs.SetInt("HoleInTheWall", -1);
		}
		games[MainMenu.mms.pooledGames.IndexOf(HoleInTheWall.hitws)] = ObscuredPrefs.GetInt("HoleInTheWall");
		buttons[MainMenu.mms.pooledGames.IndexOf(HoleInTheWall.hitws)].onClick.AddListener(HoleInTheWallButton);
		buttons[MainMenu.mms.pooledGames.IndexOf(HoleInTheWall.hitws)].GetComponent<Image>().sprite = holeInTheWallSprite;

		// Default state 1: available and selected.
		if( !ObscuredPrefs.HasKey("LogoTap") )
		{
			ObscuredPrefs.SetInt("LogoTap", 1);
		}
		games[MainMenu.mms.pooledGames.IndexOf(LogoTap.lts)] = ObscuredPrefs.GetInt("LogoTap");
		buttons[MainMenu.mms.pooledGames.IndexOf(LogoTap.lts)].onClick.AddListener(LogoTapButton);
		buttons[MainMenu.mms.pooledGames.IndexOf(LogoTap.lts)].GetComponent<Image>().sprite = logoTapSprite;

		// Default state -1: locked.
		if( !ObscuredPrefs.HasKey("MatchThree") )
		{
			ObscuredPrefs.SetInt("MatchThree", -1);
		}
		games[MainMenu.mms.pooledGames.IndexOf(MatchThree.mts)] = ObscuredPrefs.GetInt("MatchThree");
		buttons[MainMenu.mms.pooledGames.IndexOf(MatchThree.mts)].onClick.AddListener(MatchThreeButton);
		buttons[MainMenu.mms.pooledGames.IndexOf(MatchThree.mts)].GetComponent<Image>().sprite = matchThreeSprite;

		// Default state -1: locked.
		if( !ObscuredPrefs.HasKey("MultiplyEquations") )
		{
			ObscuredPrefs.SetInt("MultiplyEquations", -1);
		}
		games[MainMenu.mms.pooledGames.IndexOf(MultiplyEquations.mes)] = ObscuredPrefs.GetInt("MultiplyEquations");
		buttons[MainMenu.mms.pooledGames.IndexOf(MultiplyEquations.mes)].onClick.AddListener(MultiplyEquationsButton);
		buttons[MainMenu.mms.pooledGames.IndexOf(MultiplyEquations.mes)].GetComponent<Image>().sprite = multiplyEquationsSprite;

		// Default state 1: available and selected.
		if( !ObscuredPrefs.HasKey("MultiplyPattern") )
		{
			ObscuredPrefs.SetInt("MultiplyPattern", 1);
		}
		games[MainMenu.mms.pooledGames.IndexOf(MultiplyPattern.mps)] = ObscuredPrefs.GetInt("MultiplyPattern");
		buttons[MainMenu.mms.pooledGames.IndexOf(MultiplyPattern.mps)].onClick.AddListener(MultiplyPatternButton);
		buttons[MainMenu.mms.pooledGames.IndexOf(MultiplyPattern.mps)].GetComponent<Image>().sprite = multiplyPatternSprite;

		// Default state -1: locked.
		if( !ObscuredPrefs.HasKey("PairMatch") )
		{
			ObscuredPrefs.SetInt("PairMatch", -1);
		}
		games[MainMenu.mms.pooledGames.IndexOf(PairMatch.pms)] = ObscuredPrefs.GetInt("PairMatch");
		buttons[MainMenu.mms.pooledGames.IndexOf(PairMatch.pms)].onClick.AddListener(PairMatchButton);
		buttons[MainMenu.mms.pooledGames.IndexOf(PairMatch.pms)].GetComponent<Image>().sprite = pairMatchSprite;

		// Default state -1: locked.
		if( !ObscuredPrefs.HasKey("PlusPattern") )
		{
			ObscuredPrefs.SetInt("PlusPattern", -1);
		}
		games[MainMenu.mms.pooledGames.IndexOf(PlusPattern.pps)] = ObscuredPrefs.GetInt("PlusPattern");
		buttons[MainMenu.mms.pooledGames.IndexOf(PlusPattern.pps)].onClick.AddListener(PlusPatternButton);
		buttons[MainMenu.mms.pooledGames.IndexOf(PlusPattern.pps)].GetComponent<Image>().sprite = plusPatternSprite;

		// Default state -1: locked.
		if( !ObscuredPrefs.HasKey("Population") )
		{
			ObscuredPrefs.SetInt("Population", -1);
		}
		games[MainMenu.mms.pooledGames.IndexOf(Population.ps)] = ObscuredPrefs.GetInt("Population");
		buttons[MainMenu.mms.pooledGames.IndexOf(Population.ps)].onClick.AddListener(PopulationButton);
		buttons[MainMenu.mms.pooledGames.IndexOf(Population.ps)].GetComponent<Image>().sprite = populationSprite;

		// Default state 1: available and selected.
		if( !ObscuredPrefs.HasKey("PuzzleConnect") )
		{
			ObscuredPrefs.SetInt("PuzzleConnect", 1);
		}
		games[MainMenu.mms.pooledGames.IndexOf(PuzzleConnect.pcs)] = ObscuredPrefs.GetInt("PuzzleConnect");
		buttons[MainMenu.mms.pooledGames.IndexOf(PuzzleConnect.pcs)].onClick.AddListener(PuzzleConnectButton);
		buttons[MainMenu.mms.pooledGames.IndexOf(PuzzleConnect.pcs)].GetComponent<Image>().sprite = puzzleConnectSprite;

		// Default state -1; this game's button uses redLightSprite.
		if( !ObscuredPrefs.HasKey("RedLightGreenLight") )
		{
			ObscuredPrefs.SetInt("RedLightGreenLight", -1);
		}
		games[MainMenu.mms.pooledGames.IndexOf(RedLightGreenLight.rlgls)] = ObscuredPrefs.GetInt("RedLightGreenLight");
		buttons[MainMenu.mms.pooledGames.IndexOf(RedLightGreenLight.rlgls)].onClick.AddListener(RedLightGreenLightButton);
		buttons[MainMenu.mms.pooledGames.IndexOf(RedLightGreenLight.rlgls)].GetComponent<Image>().sprite = redLightSprite;

		// Default state 1: available and selected.
		if( !ObscuredPrefs.HasKey("ShapeCollision") )
		{
			ObscuredPrefs.SetInt("ShapeCollision", 1);
		}
		games[MainMenu.mms.pooledGames.IndexOf(ShapeCollision.scs)] = ObscuredPrefs.GetInt("ShapeCollision");
		buttons[MainMenu.mms.pooledGames.IndexOf(ShapeCollision.scs)].onClick.AddListener(ShapeCollisionButton);
		buttons[MainMenu.mms.pooledGames.IndexOf(ShapeCollision.scs)].GetComponent<Image>().sprite = shapeCollisionSprite;

		// Default state 1; ShapeEquations.ses and SimpleEquations.ses share a field name but
		// belong to different classes.
		if( !ObscuredPrefs.HasKey("ShapeEquations") )
		{
			ObscuredPrefs.SetInt("ShapeEquations", 1);
		}
		games[MainMenu.mms.pooledGames.IndexOf(ShapeEquations.ses)] = ObscuredPrefs.GetInt("ShapeEquations");
		buttons[MainMenu.mms.pooledGames.IndexOf(ShapeEquations.ses)].onClick.AddListener(ShapeEquationsButton);
		buttons[MainMenu.mms.pooledGames.IndexOf(ShapeEquations.ses)].GetComponent<Image>().sprite = shapeEquationsSprite;

		// Default state 1: available and selected.
		if( !ObscuredPrefs.HasKey("SimpleEquations") )
		{
			ObscuredPrefs.SetInt("SimpleEquations", 1);
		}
		games[MainMenu.mms.pooledGames.IndexOf(SimpleEquations.ses)] = ObscuredPrefs.GetInt("SimpleEquations");
		buttons[MainMenu.mms.pooledGames.IndexOf(SimpleEquations.ses)].onClick.AddListener(SimpleEquationsButton);
		buttons[MainMenu.mms.pooledGames.IndexOf(SimpleEquations.ses)].GetComponent<Image>().sprite = simpleEquationsSprite;

		// Default state 1: available and selected.
		if( !ObscuredPrefs.HasKey("SlapJack") )
		{
			ObscuredPrefs.SetInt("SlapJack", 1);
		}
		games[MainMenu.mms.pooledGames.IndexOf(SlapJack.sjs)] = ObscuredPrefs.GetInt("SlapJack");
		buttons[MainMenu.mms.pooledGames.IndexOf(SlapJack.sjs)].onClick.AddListener(SlapJackButton);
		buttons[MainMenu.mms.pooledGames.IndexOf(SlapJack.sjs)].GetComponent<Image>().sprite = slapJackSprite;

		// Default state -1; StarCount.scs and ShapeCollision.scs are fields of different classes.
		if( !ObscuredPrefs.HasKey("StarCount") )
		{
			ObscuredPrefs.SetInt("StarCount", -1);
		}
		games[MainMenu.mms.pooledGames.IndexOf(StarCount.scs)] = ObscuredPrefs.GetInt("StarCount");
		buttons[MainMenu.mms.pooledGames.IndexOf(StarCount.scs)].onClick.AddListener(StarCountButton);
		buttons[MainMenu.mms.pooledGames.IndexOf(StarCount.scs)].GetComponent<Image>().sprite = starCountSprite;

		// Default state -1: locked.
		if( !ObscuredPrefs.HasKey("TallyTap") )
		{
			ObscuredPrefs.SetInt("TallyTap", -1);
		}
		games[MainMenu.mms.pooledGames.IndexOf(TallyTap.tts)] = ObscuredPrefs.GetInt("TallyTap");
		buttons[MainMenu.mms.pooledGames.IndexOf(TallyTap.tts)].onClick.AddListener(TallyTapButton);
		buttons[MainMenu.mms.pooledGames.IndexOf(TallyTap.tts)].GetComponent<Image>().sprite = tallyTapSprite;

		// Default state 1: available and selected.
		if( !ObscuredPrefs.HasKey("TicTacToe") )
		{
			ObscuredPrefs.SetInt("TicTacToe", 1);
		}
		games[MainMenu.mms.pooledGames.IndexOf(TicTacToe.ttts)] = ObscuredPrefs.GetInt("TicTacToe");
		buttons[MainMenu.mms.pooledGames.IndexOf(TicTacToe.ttts)].onClick.AddListener(TicTacToeButton);
		buttons[MainMenu.mms.pooledGames.IndexOf(TicTacToe.ttts)].GetComponent<Image>().sprite = ticTacToeSprite;

		// Default state -1: locked.
		if( !ObscuredPrefs.HasKey("TLine") )
		{
			ObscuredPrefs.SetInt("TLine", -1);
		}
		games[MainMenu.mms.pooledGames.IndexOf(TLine.tls)] = ObscuredPrefs.GetInt("TLine");
		buttons[MainMenu.mms.pooledGames.IndexOf(TLine.tls)].onClick.AddListener(TLineButton);
		buttons[MainMenu.mms.pooledGames.IndexOf(TLine.tls)].GetComponent<Image>().sprite = tLineSprite;

		// Default state 1: available and selected.
		if( !ObscuredPrefs.HasKey("WordRhyme") )
		{
			ObscuredPrefs.SetInt("WordRhyme", 1);
		}
		games[MainMenu.mms.pooledGames.IndexOf(WordRhyme.wrs)] = ObscuredPrefs.GetInt("WordRhyme");
		buttons[MainMenu.mms.pooledGames.IndexOf(WordRhyme.wrs)].onClick.AddListener(WordRhymeButton);
		buttons[MainMenu.mms.pooledGames.IndexOf(WordRhyme.wrs)].GetComponent<Image>().sprite = wordRhymeSprite;

		//Now disable game buttons of games not selected
		for( int i = 0; i < buttons.Count; i++ )
		{
			// Selected games join MainMenu's list here, after all states are loaded, so the list
			// follows button order.
			if( games[i] == 1 )
			{
				MainMenu.mms.pooledSelectedGames.Add(MainMenu.mms.pooledGames[i]);
			}
			else if( games[i] == -1 )
			{
				// Locked games get the off tint plus a lock overlay.
				buttons[i].GetComponent<Image>().color = offColor;
				Image lockImage = Instantiate(lockImagePrefab);
				// SetParent here keeps the overlay's world transform, so the position and scale
				// are reset afterwards to center it on the button at scale 1.
				lockImage.rectTransform.SetParent(buttons[i].transform);
				lockImage.rectTransform.anchoredPosition3D = Vector3.zero;
				lockImage.rectTransform.localScale = Vector3.one;
			}
			else
			{
				// Unselected games (0), and any other stored value, get only the off tint.
				buttons[i].GetComponent<Image>().color = offColor;
			}
		}

		//Update the Shop's game images, we had to here after games are loaded or has false positives
		ShopMenu.sms.CheckGames();
	}
	#region GameButtonActions
	/// <summary>
	/// Three-way toggle on the stored pref. With 1 the game is deselected, but only if its instance
	/// is found in pooledSelectedGames. With -1 the player is told the game is locked. Any other
	/// value, normally 0, selects the game. Each change updates the pref, the tint, games and
	/// MainMenu's list together.
	/// </summary>
	public void ArrowBullseyeButton()
	{
		if( ObscuredPrefs.GetInt("ArrowBullseye") == 1 )
		{
			// If the pref says 1 but the instance is missing from the list, the loop finds nothing
			// and the state is left unchanged.
			for( int i = 0; i < MainMenu.mms.pooledSelectedGames.Count; i++ )
			{
				if( MainMenu.mms.pooledSelectedGames[i] == ArrowBullseye.abs )
				{
					// The list is changed while being scanned, so the loop breaks right after this
					// single removal.
					MainMenu.mms.pooledSelectedGames.Remove(ArrowBullseye.abs);
					ObscuredPrefs.SetInt("ArrowBullseye", 0);
					buttons[MainMenu.mms.pooledGames.IndexOf(ArrowBullseye.abs)].GetComponent<Image>().color = offColor;
					games[MainMenu.mms.pooledGames.IndexOf(ArrowBullseye.abs)] = 0;
					MainMenu.mms.UpdateGameList();
					break;
				}
			}
		}
		else if( ObscuredPrefs.GetInt("ArrowBullseye") == -1 )
		{
			// Locked games change nothing; only the notification is shown. GoToShop and
			// StayOnGameSelection both hide a notification.
			Notifications.ns.ShowNotification("You have not unlocked this game yet!\nDo you want to go to the shop?", false, false, true, 5);
		}
		else
		{
			// Reached for 0 or any value other than 1 and -1; the game is appended without a
			// duplicate check.
			MainMenu.mms.pooledSelectedGames.Add(ArrowBullseye.abs);
			ObscuredPrefs.SetInt("ArrowBullseye", 1);
			buttons[MainMenu.mms.pooledGames.IndexOf(ArrowBullseye.abs)].GetComponent<Image>().color = Color.white;
			games[MainMenu.mms.pooledGames.IndexOf(ArrowBullseye.abs)] = 1;
			MainMenu.mms.UpdateGameList();
		}
	}

	/// <summary>
	/// Same toggle for key "Astroids" and Astroids.aS; CheckGames seeds it as locked (-1).
	/// </summary>
	public void AstroidsButton()
	{
		if( ObscuredPrefs.GetInt("Astroids") == 1 )
		{
			for( int i = 0; i < MainMenu.mms.pooledSelectedGames.Count; i++ )
			{
				if( MainMenu.mms.pooledSelectedGames[i] == Astroids.aS )
				{
					MainMenu.mms.pooledSelectedGames.Remove(Astroids.aS);
					ObscuredPrefs.SetInt("Astroids", 0);
					buttons[MainMenu.mms.pooledGames.IndexOf(Astroids.aS)].GetComponent<Image>().color = offColor;
					games[MainMenu.mms.pooledGames.IndexOf(Astroids.aS)] = 0;
					MainMenu.mms.UpdateGameList();
					break;
				}
			}
		}
		else if( ObscuredPrefs.GetInt("Astroids") == -1 )
		{
			Notifications.ns.ShowNotification("You have not unlocked this game yet!\nDo you want to go to the shop?", false, false, true, 5);
		}
		else
		{
			MainMenu.mms.pooledSelectedGames.Add(Astroids.aS);
			ObscuredPrefs.SetInt("Astroids", 1);
			buttons[MainMenu.mms.pooledGames.IndexOf(Astroids.aS)].GetComponent<Image>().color = Color.white;
			games[MainMenu.mms.pooledGames.IndexOf(Astroids.aS)] = 1;
			MainMenu.mms.UpdateGameList();
		}
	}

	/// <summary>
	/// Same toggle for key "Capitals" and Capitals.cs; seeded as selected (1) on first run.
	/// </summary>
	public void CapitalsButton()
	{
		if( ObscuredPrefs.GetInt("Capitals") == 1 )
		{
			for( int i = 0; i < MainMenu.mms.pooledSelectedGames.Count; i++ )
			{
				if( MainMenu.mms.pooledSelectedGames[i] == Capitals.cs )
				{
					MainMenu.mms.pooledSelectedGames.Remove(Capitals.cs);
					ObscuredPrefs.SetInt("Capitals", 0);
					buttons[MainMenu.mms.pooledGames.IndexOf(Capitals.cs)].GetComponent<Image>().color = offColor;
					games[MainMenu.mms.pooledGames.IndexOf(Capitals.cs)] = 0;
					MainMenu.mms.UpdateGameList();
					break;
				}
			}
		}
		else if( ObscuredPrefs.GetInt("Capitals") == -1 )
		{
			Notifications.ns.ShowNotification("You have not unlocked this game yet!\nDo you want to go to the shop?", false, false, true, 5);
		}
		else
		{
			MainMenu.mms.pooledSelectedGames.Add(Capitals.cs);
			ObscuredPrefs.SetInt("Capitals", 1);
			buttons[MainMenu.mms.pooledGames.IndexOf(Capitals.cs)].GetComponent<Image>().color = Color.white;
			games[MainMenu.mms.pooledGames.IndexOf(Capitals.cs)] = 1;
			MainMenu.mms.UpdateGameList();
		}
	}

	/// <summary>
	/// Same toggle for key "CenterTheGauge" and CenterTheGauge.ctgs; seeded as locked (-1).
	/// </summary>
	public void CenterTheGaugeButton()
	{
		if( ObscuredPrefs.GetInt("CenterTheGauge") == 1 )
		{
			for( int i = 0; i < MainMenu.mms.pooledSelectedGames.Count; i++ )
			{
				if( MainMenu.mms.pooledSelectedGames[i] == CenterTheGauge.ctgs )
				{
					MainMenu.mms.pooledSelectedGames.Remove(CenterTheGauge.ctgs);
					ObscuredPrefs.SetInt("CenterTheGauge", 0);
					buttons[MainMenu.mms.pooledGames.IndexOf(CenterTheGauge.ctgs)].GetComponent<Image>().color = offColor;
					games[MainMenu.mms.pooledGames.IndexOf(CenterTheGauge.ctgs)] = 0;
					MainMenu.mms.UpdateGameList();
					break;
				}
			}
		}
		else if( ObscuredPrefs.GetInt("CenterTheGauge") == -1 )
		{
			Notifications.ns.ShowNotification("You have not unlocked this game yet!\nDo you want to go to the shop?", false, false, true, 5);
		}
		else
		{
			MainMenu.mms.pooledSelectedGames.Add(CenterTheGauge.ctgs);
			ObscuredPrefs.SetInt("CenterTheGauge", 1);
			buttons[MainMenu.mms.pooledGames.IndexOf(CenterTheGauge.ctgs)].GetComponent<Image>().color = Color.white;
			games[MainMenu.mms.pooledGames.IndexOf(CenterTheGauge.ctgs)] = 1;
			MainMenu.mms.UpdateGameList();
		}
	}

	/// <summary>
	/// Same toggle for key "CircleIllusion" and CircleIllusion.cis; seeded as locked (-1).
	/// </summary>
	public void CircleIllusionButton()
	{
		if( ObscuredPrefs.GetInt("CircleIllusion") == 1 )
		{
			for( int i = 0; i < MainMenu.mms.pooledSelectedGames.Count; i++ )
			{
				if( MainMenu.mms.pooledSelectedGames[i] == CircleIllusion.cis )
				{
					MainMenu.mms.pooledSelectedGames.Remove(CircleIllusion.cis);
					ObscuredPrefs.SetInt("CircleIllusion", 0);
					buttons[MainMenu.mms.pooledGames.IndexOf(CircleIllusion.cis)].GetComponent<Image>().color = offColor;
					games[MainMenu.mms.pooledGames.IndexOf(CircleIllusion.cis)] = 0;
					MainMenu.mms.UpdateGameList();
					break;
				}
			}
		}
		else if( ObscuredPrefs.GetInt("CircleIllusion") == -1 )
		{
			Notifications.ns.ShowNotification("You have not unlocked this game yet!\nDo you want to go to the shop?", false, false, true, 5);
		}
		else
		{
			MainMenu.mms.pooledSelectedGames.Add(CircleIllusion.cis);
			ObscuredPrefs.SetInt("CircleIllusion", 1);
			buttons[MainMenu.mms.pooledGames.IndexOf(CircleIllusion.cis)].GetComponent<Image>().color = Color.white;
			games[MainMenu.mms.pooledGames.IndexOf(CircleIllusion.cis)] = 1;
			MainMenu.mms.UpdateGameList();
		}
	}

	/// <summary>
	/// Same toggle for key "ColorTap" and ColorTap.cts; seeded as locked (-1).
	/// </summary>
	public void ColorTapButton()
	{
		if( ObscuredPrefs.GetInt("ColorTap") == 1 )
		{
			for( int i = 0; i < MainMenu.mms.pooledSelectedGames.Count; i++ )
			{
				if( MainMenu.mms.pooledSelectedGames[i] == ColorTap.cts )
				{
					MainMenu.mms.pooledSelectedGames.Remove(ColorTap.cts);
					ObscuredPrefs.SetInt("ColorTap", 0);
					buttons[MainMenu.mms.pooledGames.IndexOf(ColorTap.cts)].GetComponent<Image>().color = offColor;
					games[MainMenu.mms.pooledGames.IndexOf(ColorTap.cts)] = 0;
					MainMenu.mms.UpdateGameList();
					break;
				}
			}
		}
		else if( ObscuredPrefs.GetInt("ColorTap") == -1 )
		{
			Notifications.ns.ShowNotification("You have not unlocked this game yet!\nDo you want to go to the shop?", false, false, true, 5);
		}
		else
		{
			MainMenu.mms.pooledSelectedGames.Add(ColorTap.cts);
			ObscuredPrefs.SetInt("ColorTap", 1);
			buttons[MainMenu.mms.pooledGames.IndexOf(ColorTap.cts)].GetComponent<Image>().color = Color.white;
			games[MainMenu.mms.pooledGames.IndexOf(ColorTap.cts)] = 1;
			MainMenu.mms.UpdateGameList();
		}
	}

	/// <summary>
	/// Same toggle for key "ColorWords" and ColorWords.cws; seeded as selected (1).
	/// </summary>
	public void ColorWordsButton()
	{
		if( ObscuredPrefs.GetInt("ColorWords") == 1 )
		{
			for( int i = 0; i < MainMenu.mms.pooledSelectedGames.Count; i++ )
			{
				if( MainMenu.mms.pooledSelectedGames[i] == ColorWords.cws )
				{
					MainMenu.mms.pooledSelectedGames.Remove(ColorWords.cws);
					ObscuredPrefs.SetInt("ColorWords", 0);
					buttons[MainMenu.mms.pooledGames.IndexOf(ColorWords.cws)].GetComponent<Image>().color = offColor;
					games[MainMenu.mms.pooledGames.IndexOf(ColorWords.cws)] = 0;
					MainMenu.mms.UpdateGameList();
					break;
				}
			}
		}
		else if( ObscuredPrefs.GetInt("ColorWords") == -1 )
		{
			Notifications.ns.ShowNotification("You have not unlocked this game yet!\nDo you want to go to the shop?", false, false, true, 5);
		}
		else
		{
			MainMenu.mms.pooledSelectedGames.Add(ColorWords.cws);
			ObscuredPrefs.SetInt("ColorWords", 1);
			buttons[MainMenu.mms.pooledGames.IndexOf(ColorWords.cws)].GetComponent<Image>().color = Color.white;
			games[MainMenu.mms.pooledGames.IndexOf(ColorWords.cws)] = 1;
			MainMenu.mms.UpdateGameList();
		}
	}

	/// <summary>
	/// Same toggle for key "ConnectFour" and ConnectFour.cfs; seeded as locked (-1).
	/// </summary>
	public void ConnectFourButton()
	{
		if( ObscuredPrefs.GetInt("ConnectFour") == 1 )
		{
			for( int i = 0; i < MainMenu.mms.pooledSelectedGames.Count; i++ )
			{
				if( MainMenu.mms.pooledSelectedGames[i] == ConnectFour.cfs )
				{
					MainMenu.mms.pooledSelectedGames.Remove(ConnectFour.cfs);
					ObscuredPrefs.SetInt("ConnectFour", 0);
					buttons[MainMenu.mms.pooledGames.IndexOf(ConnectFour.cfs)].GetComponent<Image>().color = offColor;
					games[MainMenu.mms.pooledGames.IndexOf(ConnectFour.cfs)] = 0;
					MainMenu.mms.UpdateGameList();
					break;
				}
			}
		}
		else if( ObscuredPrefs.GetInt("ConnectFour") == -1 )
		{
			Notifications.ns.ShowNotification("You have not unlocked this game yet!\nDo you want to go to the shop?", false, false, true, 5);
		}
		else
		{
			MainMenu.mms.pooledSelectedGames.Add(ConnectFour.cfs);
			ObscuredPrefs.SetInt("ConnectFour", 1);
			buttons[MainMenu.mms.pooledGames.IndexOf(ConnectFour.cfs)].GetComponent<Image>().color = Color.white;
			games[MainMenu.mms.pooledGames.IndexOf(ConnectFour.cfs)] = 1;
			MainMenu.mms.UpdateGameList();
		}
	}

	/// <summary>
	/// Same toggle for key "CountDown" and CountDown.cds; seeded as locked (-1).
	/// </summary>
	public void CountDownButton()
	{
		if( ObscuredPrefs.GetInt("CountDown") == 1 )
		{
			for( int i = 0; i < MainMenu.mms.pooledSelectedGames.Count; i++ )
			{
				if( MainMenu.mms.pooledSelectedGames[i] == CountDown.cds )
				{
					MainMenu.mms.pooledSelectedGames.Remove(CountDown.cds);
					ObscuredPrefs.SetInt("CountDown", 0);
					buttons[MainMenu.mms.pooledGames.IndexOf(CountDown.cds)].GetComponent<Image>().color = offColor;
					games[MainMenu.mms.pooledGames.IndexOf(CountDown.cds)] = 0;
					MainMenu.mms.UpdateGameList();
					break;
				}
			}
		}
		else if( ObscuredPrefs.GetInt("CountDown") == -1 )
		{
			Notifications.ns.ShowNotification("You have not unlocked this game yet!\nDo you want to go to the shop?", false, false, true, 5);
		}
		else
		{
			MainMenu.mms.pooledSelectedGames.Add(CountDown.cds);
			ObscuredPrefs.SetInt("CountDown", 1);
			buttons[MainMenu.mms.pooledGames.IndexOf(CountDown.cds)].GetComponent<Image>().color = Color.white;
			games[MainMenu.mms.pooledGames.IndexOf(CountDown.cds)] = 1;
			MainMenu.mms.UpdateGameList();
		}
	}

	/// <summary>
	/// Same toggle for key "Flags" and Flags.fs; seeded as locked (-1).
	/// </summary>
	public void FlagsButton()
	{
		if( ObscuredPrefs.GetInt("Flags") == 1 )
		{
			for( int i = 0; i < MainMenu.mms.pooledSelectedGames.Count; i++ )
			{
				if( MainMenu.mms.pooledSelectedGames[i] == Flags.fs )
				{
					MainMenu.mms.pooledSelectedGames.Remove(Flags.fs);
					ObscuredPrefs.SetInt("Flags", 0);
					buttons[MainMenu.mms.pooledGames.IndexOf(Flags.fs)].GetComponent<Image>().color = offColor;
					games[MainMenu.mms.pooledGames.IndexOf(Flags.fs)] = 0;
					MainMenu.mms.UpdateGameList();
					break;
				}
			}
		}
		else if( ObscuredPrefs.GetInt("Flags") == -1 )
		{
			Notifications.ns.ShowNotification("You have not unlocked this game yet!\nDo you want to go to the shop?", false, false, true, 5);
		}
		else
		{
			MainMenu.mms.pooledSelectedGames.Add(Flags.fs);
			ObscuredPrefs.SetInt("Flags", 1);
			buttons[MainMenu.mms.pooledGames.IndexOf(Flags.fs)].GetComponent<Image>().color = Color.white;
			games[MainMenu.mms.pooledGames.IndexOf(Flags.fs)] = 1;
			MainMenu.mms.UpdateGameList();
		}
	}

	/// <summary>
	/// Same toggle for key "Population" and Population.ps; seeded as locked (-1).
	/// </summary>
	public void PopulationButton()
	{
		if( ObscuredPrefs.GetInt("Population") == 1 )
		{
			for( int i = 0; i < MainMenu.mms.pooledSelectedGames.Count; i++ )
			{
				if( MainMenu.mms.pooledSelectedGames[i] == Population.ps )
				{
					MainMenu.mms.pooledSelectedGames.Remove(Population.ps);
					ObscuredPrefs.SetInt("Population", 0);
					buttons[MainMenu.mms.pooledGames.IndexOf(Population.ps)].GetComponent<Image>().color = offColor;
					games[MainMenu.mms.pooledGames.IndexOf(Population.ps)] = 0;
					MainMenu.mms.UpdateGameList();
					break;
				}
			}
		}
		else if( ObscuredPrefs.GetInt("Population") == -1 )
		{
			Notifications.ns.ShowNotification("You have not unlocked this game yet!\nDo you want to go to the shop?", false, false, true, 5);
		}
		else
		{
			MainMenu.mms.pooledSelectedGames.Add(Population.ps);
			ObscuredPrefs.SetInt("Population", 1);
			buttons[MainMenu.mms.pooledGames.IndexOf(Population.ps)].GetComponent<Image>().color = Color.white;
			games[MainMenu.mms.pooledGames.IndexOf(Population.ps)] = 1;
			MainMenu.mms.UpdateGameList();
		}
	}

	/// <summary>
	/// Same toggle for key "SimpleEquations" and SimpleEquations.ses; seeded as selected (1).
	/// </summary>
	public void SimpleEquationsButton()
	{
		if( ObscuredPrefs.GetInt("SimpleEquations") == 1 )
		{
			for( int i = 0; i < MainMenu.mms.pooledSelectedGames.Count; i++ )
			{
				if( MainMenu.mms.pooledSelectedGames[i] == SimpleEquations.ses )
				{
					MainMenu.mms.pooledSelectedGames.Remove(SimpleEquations.ses);
					ObscuredPrefs.SetInt("SimpleEquations", 0);
					buttons[MainMenu.mms.pooledGames.IndexOf(SimpleEquations.ses)].GetComponent<Image>().color = offColor;
					games[MainMenu.mms.pooledGames.IndexOf(SimpleEquations.ses)] = 0;
					MainMenu.mms.UpdateGameList();
					break;
				}
			}
		}
		else if( ObscuredPrefs.GetInt("SimpleEquations") == -1 )
		{
			Notifications.ns.ShowNotification("You have not unlocked this game yet!\nDo you want to go to the shop?", false, false, true, 5);
		}
		else
		{
			MainMenu.mms.pooledSelectedGames.Add(SimpleEquations.ses);
			ObscuredPrefs.SetInt("SimpleEquations", 1);
			buttons[MainMenu.mms.pooledGames.IndexOf(SimpleEquations.ses)].GetComponent<Image>().color = Color.white;
			games[MainMenu.mms.pooledGames.IndexOf(SimpleEquations.ses)] = 1;
			MainMenu.mms.UpdateGameList();
		}
	}

	/// <summary>
	/// Same toggle for key "HappyFaces" and HappyFaces.hfs; seeded as selected (1).
	/// </summary>
	public void HappyFacesButton()
	{
		if( ObscuredPrefs.GetInt("HappyFaces") == 1 )
		{
			for( int i = 0; i < MainMenu.mms.pooledSelectedGames.Count; i++ )
			{
				if( MainMenu.mms.pooledSelectedGames[i] == HappyFaces.hfs )
				{
					MainMenu.mms.pooledSelectedGames.Remove(HappyFaces.hfs);
					ObscuredPrefs.SetInt("HappyFaces", 0);
					buttons[MainMenu.mms.pooledGames.IndexOf(HappyFaces.hfs)].GetComponent<Image>().color = offColor;
					games[MainMenu.mms.pooledGames.IndexOf(HappyFaces.hfs)] = 0;
					MainMenu.mms.UpdateGameList();
					break;
				}
			}
		}
		else if( ObscuredPrefs.GetInt("HappyFaces") == -1 )
		{
			Notifications.ns.ShowNotification("You have not unlocked this game yet!\nDo you want to go to the shop?", false, false, true, 5);
		}
		else
		{
			MainMenu.mms.pooledSelectedGames.Add(HappyFaces.hfs);
			ObscuredPrefs.SetInt("HappyFaces", 1);
			buttons[MainMenu.mms.pooledGames.IndexOf(HappyFaces.hfs)].GetComponent<Image>().color = Color.white;
			games[MainMenu.mms.pooledGames.IndexOf(HappyFaces.hfs)] = 1;
			MainMenu.mms.UpdateGameList();
		}
	}

	/// <summary>
	/// Same toggle for key "HoleInTheWall" and HoleInTheWall.hitws; seeded as locked (-1).
	/// </summary>
	public void HoleInTheWallButton()
	{
		if( ObscuredPrefs.GetInt("HoleInTheWall") == 1 )
		{
			for( int i = 0; i < MainMenu.mms.pooledSelectedGames.Count; i++ )
			{
				if( MainMenu.mms.pooledSelectedGames[i] == HoleInTheWall.hitws )
				{
					MainMenu.mms.pooledSelectedGames.Remove(HoleInTheWall.hitws);
					ObscuredPrefs.SetInt("HoleInTheWall", 0);
					buttons[MainMenu.mms.pooledGames.IndexOf(HoleInTheWall.hitws)].GetComponent<Image>().color = offColor;
					games[MainMenu.mms.pooledGames.IndexOf(HoleInTheWall.hitws)] = 0;
					MainMenu.mms.UpdateGameList();
					break;
				}
			}
		}
		else if( ObscuredPrefs.GetInt("HoleInTheWall") == -1 )
		{
			Notifications.ns.ShowNotification("You have not unlocked this game yet!\nDo you want to go to the shop?", false, false, true, 5);
		}
		else
		{
			MainMenu.mms.pooledSelectedGames.Add(HoleInTheWall.hitws);
			ObscuredPrefs.SetInt("HoleInTheWall", 1);
			buttons[MainMenu.mms.pooledGames.IndexOf(HoleInTheWall.hitws)].GetComponent<Image>().color = Color.white;
			games[MainMenu.mms.pooledGames.IndexOf(HoleInTheWall.hitws)] = 1;
			MainMenu.mms.UpdateGameList();
		}
	}

	/// <summary>
	/// Same toggle for key "LogoTap" and LogoTap.lts; seeded as selected (1).
	/// </summary>
	public void LogoTapButton()
	{
		if( ObscuredPrefs.GetInt("LogoTap") == 1 )
		{
			for( int i = 0; i < MainMenu.mms.pooledSelectedGames.Count; i++ )
			{
				if( MainMenu.mms.pooledSelectedGames[i] == LogoTap.lts )
				{
					MainMenu.mms.pooledSelectedGames.Remove(LogoTap.lts);
					ObscuredPrefs.SetInt("LogoTap", 0);
					buttons[MainMenu.mms.pooledGames.IndexOf(LogoTap.lts)].GetComponent<Image>().color = offColor;
					games[MainMenu.mms.pooledGames.IndexOf(LogoTap.lts)] = 0;
					MainMenu.mms.UpdateGameList();
					break;
				}
			}
		}
		else if( ObscuredPrefs.GetInt("LogoTap") == -1 )
		{
			Notifications.ns.ShowNotification("You have not unlocked this game yet!\nDo you want to go to the shop?", false, false, true, 5);
		}
		else
		{
			MainMenu.mms.pooledSelectedGames.Add(LogoTap.lts);
			ObscuredPrefs.SetInt("LogoTap", 1);
			buttons[MainMenu.mms.pooledGames.IndexOf(LogoTap.lts)].GetComponent<Image>().color = Color.white;
			games[MainMenu.mms.pooledGames.IndexOf(LogoTap.lts)] = 1;
			MainMenu.mms.UpdateGameList();
		}
	}

	/// <summary>
	/// Same toggle for key "MatchThree" and MatchThree.mts; seeded as locked (-1).
	/// </summary>
	public void MatchThreeButton()
	{
		if( ObscuredPrefs.GetInt("MatchThree") == 1 )
		{
			for( int i = 0; i < MainMenu.mms.pooledSelectedGames.Count; i++ )
			{
				if( MainMenu.mms.pooledSelectedGames[i] == MatchThree.mts )
				{
					MainMenu.mms.pooledSelectedGames.Remove(MatchThree.mts);
					ObscuredPrefs.SetInt("MatchThree", 0);
					buttons[MainMenu.mms.pooledGames.IndexOf(MatchThree.mts)].GetComponent<Image>().color = offColor;
					games[MainMenu.mms.pooledGames.IndexOf(MatchThree.mts)] = 0;
					MainMenu.mms.UpdateGameList();
					break;
				}
			}
		}
		else if( ObscuredPrefs.GetInt("MatchThree") == -1 )
		{
			Notifications.ns.ShowNotification("You have not unlocked this game yet!\nDo you want to go to the shop?", false, false, true, 5);
		}
		else
		{
			MainMenu.mms.pooledSelectedGames.Add(MatchThree.mts);
			ObscuredPrefs.SetInt("MatchThree", 1);
			buttons[MainMenu.mms.pooledGames.IndexOf(MatchThree.mts)].GetComponent<Image>().color = Color.white;
			games[MainMenu.mms.pooledGames.IndexOf(MatchThree.mts)] = 1;
			MainMenu.mms.UpdateGameList();
		}
	}

	/// <summary>
	/// Same toggle for key "MultiplyEquations" and MultiplyEquations.mes; seeded as locked (-1).
	/// </summary>
	public void MultiplyEquationsButton()
	{
		if( ObscuredPrefs.GetInt("MultiplyEquations") == 1 )
		{
			for( int i = 0; i < MainMenu.mms.pooledSelectedGames.Count; i++ )
			{
				if( MainMenu.mms.pooledSelectedGames[i] == MultiplyEquations.mes )
				{
					MainMenu.mms.pooledSelectedGames.Remove(MultiplyEquations.mes);
					ObscuredPrefs.SetInt("MultiplyEquations", 0);
					buttons[MainMenu.mms.pooledGames.IndexOf(MultiplyEquations.mes)].GetComponent<Image>().color = offColor;
					games[MainMenu.mms.pooledGames.IndexOf(MultiplyEquations.mes)] = 0;
					MainMenu.mms.UpdateGameList();
					break;
				}
			}
		}
		else if( ObscuredPrefs.GetInt("MultiplyEquations") == -1 )
		{
			Notifications.ns.ShowNotification("You have not unlocked this game yet!\nDo you want to go to the shop?", false, false, true, 5);
		}
		else
		{
			MainMenu.mms.pooledSelectedGames.Add(MultiplyEquations.mes);
			ObscuredPrefs.SetInt("MultiplyEquations", 1);
			buttons[MainMenu.mms.pooledGames.IndexOf(MultiplyEquations.mes)].GetComponent<Image>().color = Color.white;
			games[MainMenu.mms.pooledGames.IndexOf(MultiplyEquations.mes)] = 1;
			MainMenu.mms.UpdateGameList();
		}
	}

	/// <summary>
	/// Same toggle for key "PlusPattern" and PlusPattern.pps; seeded as locked (-1).
	/// </summary>
	public void PlusPatternButton()
	{
		if( ObscuredPrefs.GetInt("PlusPattern") == 1 )
		{
			for( int i = 0; i < MainMenu.mms.pooledSelectedGames.Count; i++ )
			{
				if( MainMenu.mms.pooledSelectedGames[i] == PlusPattern.pps )
				{
					MainMenu.mms.pooledSelectedGames.Remove(PlusPattern.pps);
					ObscuredPrefs.SetInt("PlusPattern", 0);
					buttons[MainMenu.mms.pooledGames.IndexOf(PlusPattern.pps)].GetComponent<Image>().color = offColor;
					games[MainMenu.mms.pooledGames.IndexOf(PlusPattern.pps)] = 0;
					MainMenu.mms.UpdateGameList();
					break;
				}
			}
		}
		else if( ObscuredPrefs.GetInt("PlusPattern") == -1 )
		{
			Notifications.ns.ShowNotification("You have not unlocked this game yet!\nDo you want to go to the shop?", false, false, true, 5);
		}
		else
		{
			MainMenu.mms.pooledSelectedGames.Add(PlusPattern.pps);
			ObscuredPrefs.SetInt("PlusPattern", 1);
			buttons[MainMenu.mms.pooledGames.IndexOf(PlusPattern.pps)].GetComponent<Image>().color = Color.white;
			games[MainMenu.mms.pooledGames.IndexOf(PlusPattern.pps)] = 1;
			MainMenu.mms.UpdateGameList();
		}
	}

	/// <summary>
	/// Same toggle for key "MultiplyPattern" and MultiplyPattern.mps; seeded as selected (1).
	/// </summary>
	public void MultiplyPatternButton()
	{
		if( ObscuredPrefs.GetInt("MultiplyPattern") == 1 )
		{
			for( int i = 0; i < MainMenu.mms.pooledSelectedGames.Count; i++ )
			{
				if( MainMenu.mms.pooledSelectedGames[i] == MultiplyPattern.mps )
				{
					MainMenu.mms.pooledSelectedGames.Remove(MultiplyPattern.mps);
					ObscuredPrefs.SetInt("MultiplyPattern", 0);
					buttons[MainMenu.mms.pooledGames.IndexOf(MultiplyPattern.mps)].GetComponent<Image>().color = offColor;
					games[MainMenu.mms.pooledGames.IndexOf(MultiplyPattern.mps)] = 0;
					MainMenu.mms.UpdateGameList();
					break;
				}
			}
		}
		else if( ObscuredPrefs.GetInt("MultiplyPattern") == -1 )
		{
			Notifications.ns.ShowNotification("You have not unlocked this game yet!\nDo you want to go to the shop?", false, false, true, 5);
		}
		else
		{
			MainMenu.mms.pooledSelectedGames.Add(MultiplyPattern.mps);
			ObscuredPrefs.SetInt("MultiplyPattern", 1);
			buttons[MainMenu.mms.pooledGames.IndexOf(MultiplyPattern.mps)].GetComponent<Image>().color = Color.white;
			games[MainMenu.mms.pooledGames.IndexOf(MultiplyPattern.mps)] = 1;
			MainMenu.mms.UpdateGameList();
		}
	}

	/// <summary>
	/// Same toggle for key "PairMatch" and PairMatch.pms; seeded as locked (-1).
	/// </summary>
	public void PairMatchButton()
	{
		if( ObscuredPrefs.GetInt("PairMatch") == 1 )
		{
			for( int i = 0; i < MainMenu.mms.pooledSelectedGames.Count; i++ )
			{
				if( MainMenu.mms.pooledSelectedGames[i] == PairMatch.pms )
				{
					MainMenu.mms.pooledSelectedGames.Remove(PairMatch.pms);
					ObscuredPrefs.SetInt("PairMatch", 0);
					buttons[MainMenu.mms.pooledGames.IndexOf(PairMatch.pms)].GetComponent<Image>().color = offColor;
					games[MainMenu.mms.pooledGames.IndexOf(PairMatch.pms)] = 0;
					MainMenu.mms.UpdateGameList();
					break;
				}
			}
		}
		else if( ObscuredPrefs.GetInt("PairMatch") == -1 )
		{
			Notifications.ns.ShowNotification("You have not unlocked this game yet!\nDo you want to go to the shop?", false, false, true, 5);
		}
		else
		{
			MainMenu.mms.pooledSelectedGames.Add(PairMatch.pms);
			ObscuredPrefs.SetInt("PairMatch", 1);
			buttons[MainMenu.mms.pooledGames.IndexOf(PairMatch.pms)].GetComponent<Image>().color = Color.white;
			games[MainMenu.mms.pooledGames.IndexOf(PairMatch.pms)] = 1;
			MainMenu.mms.UpdateGameList();
		}
	}

	/// <summary>
	/// Same toggle for key "PuzzleConnect" and PuzzleConnect.pcs; seeded as selected (1).
	/// </summary>
	public void PuzzleConnectButton()
	{
		if( ObscuredPrefs.GetInt("PuzzleConnect") == 1 )
		{
			for( int i = 0; i < MainMenu.mms.pooledSelectedGames.Count; i++ )
			{
				if( MainMenu.mms.pooledSelectedGames[i] == PuzzleConnect.pcs )
				{
					MainMenu.mms.pooledSelectedGames.Remove(PuzzleConnect.pcs);
					ObscuredPrefs.SetInt("PuzzleConnect", 0);
					buttons[MainMenu.mms.pooledGames.IndexOf(PuzzleConnect.pcs)].GetComponent<Image>().color = offColor;
					games[MainMenu.mms.pooledGames.IndexOf(PuzzleConnect.pcs)] = 0;
					MainMenu.mms.UpdateGameList();
					break;
				}
			}
		}
		else if( ObscuredPrefs.GetInt("PuzzleConnect") == -1 )
		{
			Notifications.ns.ShowNotification("You have not unlocked this game yet!\nDo you want to go to the shop?", false, false, true, 5);
		}
		else
		{
			MainMenu.mms.pooledSelectedGames.Add(PuzzleConnect.pcs);
			ObscuredPrefs.SetInt("PuzzleConnect", 1);
			buttons[MainMenu.mms.pooledGames.IndexOf(PuzzleConnect.pcs)].GetComponent<Image>().color = Color.white;
			games[MainMenu.mms.pooledGames.IndexOf(PuzzleConnect.pcs)] = 1;
			MainMenu.mms.UpdateGameList();
		}
	}

	/// <summary>
	/// Same toggle for key "RedLightGreenLight" and RedLightGreenLight.rlgls; seeded as locked
	/// (-1).
	/// </summary>
	public void RedLightGreenLightButton()
	{
		if( ObscuredPrefs.GetInt("RedLightGreenLight") == 1 )
		{
			for( int i = 0; i < MainMenu.mms.pooledSelectedGames.Count; i++ )
			{
				if( MainMenu.mms.pooledSelectedGames[i] == RedLightGreenLight.rlgls )
				{
					MainMenu.mms.pooledSelectedGames.Remove(RedLightGreenLight.rlgls);
					ObscuredPrefs.SetInt("RedLightGreenLight", 0);
					buttons[MainMenu.mms.pooledGames.IndexOf(RedLightGreenLight.rlgls)].GetComponent<Image>().color = offColor;
					games[MainMenu.mms.pooledGames.IndexOf(RedLightGreenLight.rlgls)] = 0;
					MainMenu.mms.UpdateGameList();
					break;
				}
			}
		}
		else if( ObscuredPrefs.GetInt("RedLightGreenLight") == -1 )
		{
			Notifications.ns.ShowNotification("You have not unlocked this game yet!\nDo you want to go to the shop?", false, false, true, 5);
		}
		else
		{
			MainMenu.mms.pooledSelectedGames.Add(RedLightGreenLight.rlgls);
			ObscuredPrefs.SetInt("RedLightGreenLight", 1);
			buttons[MainMenu.mms.pooledGames.IndexOf(RedLightGreenLight.rlgls)].GetComponent<Image>().color = Color.white;
			games[MainMenu.mms.pooledGames.IndexOf(RedLightGreenLight.rlgls)] = 1;
			MainMenu.mms.UpdateGameList();
		}
	}

	/// <summary>
	/// Same toggle for key "WordRhyme" and WordRhyme.wrs; seeded as selected (1).
	/// </summary>
	public void WordRhymeButton()
	{
		if( ObscuredPrefs.GetInt("WordRhyme") == 1 )
		{
			for( int i = 0; i < MainMenu.mms.pooledSelectedGames.Count; i++ )
			{
				if( MainMenu.mms.pooledSelectedGames[i] == WordRhyme.wrs )
				{
					MainMenu.mms.pooledSelectedGames.Remove(WordRhyme.wrs);
					ObscuredPrefs.SetInt("WordRhyme", 0);
					buttons[MainMenu.mms.pooledGames.IndexOf(WordRhyme.wrs)].GetComponent<Image>().color = offColor;
					games[MainMenu.mms.pooledGames.IndexOf(WordRhyme.wrs)] = 0;
					MainMenu.mms.UpdateGameList();
					break;
				}
			}
		}
		else if( ObscuredPrefs.GetInt("WordRhyme") == -1 )
		{
			Notifications.ns.ShowNotification("You have not unlocked this game yet!\nDo you want to go to the shop?", false, false, true, 5);
		}
		else
		{
			MainMenu.mms.pooledSelectedGames.Add(WordRhyme.wrs);
			ObscuredPrefs.SetInt("WordRhyme", 1);
			buttons[MainMenu.mms.pooledGames.IndexOf(WordRhyme.wrs)].GetComponent<Image>().color = Color.white;
			games[MainMenu.mms.pooledGames.IndexOf(WordRhyme.wrs)] = 1;
			MainMenu.mms.UpdateGameList();
		}
	}

	/// <summary>
	/// Same toggle for key "ShapeCollision" and ShapeCollision.scs; seeded as selected (1).
	/// </summary>
	public void ShapeCollisionButton()
	{
		if( ObscuredPrefs.GetInt("ShapeCollision") == 1 )
		{
			for( int i = 0; i < MainMenu.mms.pooledSelectedGames.Count; i++ )
			{
				if( MainMenu.mms.pooledSelectedGames[i] == ShapeCollision.scs )
				{
					MainMenu.mms.pooledSelectedGames.Remove(ShapeCollision.scs);
					ObscuredPrefs.SetInt("ShapeCollision", 0);
					buttons[MainMenu.mms.pooledGames.IndexOf(ShapeCollision.scs)].GetComponent<Image>().color = offColor;
					games[MainMenu.mms.pooledGames.IndexOf(ShapeCollision.scs)] = 0;
					MainMenu.mms.UpdateGameList();
					break;
				}
			}
		}
		else if( ObscuredPrefs.GetInt("ShapeCollision") == -1 )
		{
			Notifications.ns.ShowNotification("You have not unlocked this game yet!\nDo you want to go to the shop?", false, false, true, 5);
		}
		else
		{
			MainMenu.mms.pooledSelectedGames.Add(ShapeCollision.scs);
			ObscuredPrefs.SetInt("ShapeCollision", 1);
			buttons[MainMenu.mms.pooledGames.IndexOf(ShapeCollision.scs)].GetComponent<Image>().color = Color.white;
			games[MainMenu.mms.pooledGames.IndexOf(ShapeCollision.scs)] = 1;
			MainMenu.mms.UpdateGameList();
		}
	}

	/// <summary>
	/// Same toggle for key "ShapeEquations" and ShapeEquations.ses; seeded as selected (1).
	/// </summary>
	public void ShapeEquationsButton()
	{
		if( ObscuredPrefs.GetInt("ShapeEquations") == 1 )
		{
			for( int i = 0; i < MainMenu.mms.pooledSelectedGames.Count; i++ )
			{
				if( MainMenu.mms.pooledSelectedGames[i] == ShapeEquations.ses )
				{
					MainMenu.mms.pooledSelectedGames.Remove(ShapeEquations.ses);
					ObscuredPrefs.SetInt("ShapeEquations", 0);
					buttons[MainMenu.mms.pooledGames.IndexOf(ShapeEquations.ses)].GetComponent<Image>().color = offColor;
					games[MainMenu.mms.pooledGames.IndexOf(ShapeEquations.ses)] = 0;
					MainMenu.mms.UpdateGameList();
					break;
				}
			}
		}
		else if( ObscuredPrefs.GetInt("ShapeEquations") == -1 )
		{
			Notifications.ns.ShowNotification("You have not unlocked this game yet!\nDo you want to go to the shop?", false, false, true, 5);
		}
		else
		{
			MainMenu.mms.pooledSelectedGames.Add(ShapeEquations.ses);
			ObscuredPrefs.SetInt("ShapeEquations", 1);
			buttons[MainMenu.mms.pooledGames.IndexOf(ShapeEquations.ses)].GetComponent<Image>().color = Color.white;
			games[MainMenu.mms.pooledGames.IndexOf(ShapeEquations.ses)] = 1;
			MainMenu.mms.UpdateGameList();
		}
	}

	/// <summary>
	/// Same toggle for key "SlapJack" and SlapJack.sjs; seeded as selected (1).
	/// </summary>
	public void SlapJackButton()
	{
		if( ObscuredPrefs.GetInt("SlapJack") == 1 )
		{
			for( int i = 0; i < MainMenu.mms.pooledSelectedGames.Count; i++ )
			{
				if( MainMenu.mms.pooledSelectedGames[i] == SlapJack.sjs )
				{
					MainMenu.mms.pooledSelectedGames.Remove(SlapJack.sjs);
					ObscuredPrefs.SetInt("SlapJack", 0);
					buttons[MainMenu.mms.pooledGames.IndexOf(SlapJack.sjs)].GetComponent<Image>().color = offColor;
					games[MainMenu.mms.pooledGames.IndexOf(SlapJack.sjs)] = 0;
					MainMenu.mms.UpdateGameList();
					break;
				}
			}
		}
		else if( ObscuredPrefs.GetInt("SlapJack") == -1 )
		{
			Notifications.ns.ShowNotification("You have not unlocked this game yet!\nDo you want to go to the shop?", false, false, true, 5);
		}
		else
		{
			MainMenu.mms.pooledSelectedGames.Add(SlapJack.sjs);
			ObscuredPrefs.SetInt("SlapJack", 1);
			buttons[MainMenu.mms.pooledGames.IndexOf(SlapJack.sjs)].GetComponent<Image>().color = Color.white;
			games[MainMenu.mms.pooledGames.IndexOf(SlapJack.sjs)] = 1;
			MainMenu.mms.UpdateGameList();
		}
	}

	/// <summary>
	/// Same toggle for key "StarCount" and StarCount.scs; seeded as locked (-1).
	/// </summary>
	public void StarCountButton()
	{
		if( ObscuredPrefs.GetInt("StarCount") == 1 )
		{
			for( int i = 0; i < MainMenu.mms.pooledSelectedGames.Count; i++ )
			{
				if( MainMenu.mms.pooledSelectedGames[i] == StarCount.scs )
				{
					MainMenu.mms.pooledSelectedGames.Remove(StarCount.scs);
					ObscuredPrefs.SetInt("StarCount", 0);
					buttons[MainMenu.mms.pooledGames.IndexOf(StarCount.scs)].GetComponent<Image>().color = offColor;
					games[MainMenu.mms.pooledGames.IndexOf(StarCount.scs)] = 0;
					MainMenu.mms.UpdateGameList();
					break;
				}
			}
		}
		else if( ObscuredPrefs.GetInt("StarCount") == -1 )
		{
			Notifications.ns.ShowNotification("You have not unlocked this game yet!\nDo you want to go to the shop?", false, false, true, 5);
		}
		else
		{
			MainMenu.mms.pooledSelectedGames.Add(StarCount.scs);
			ObscuredPrefs.SetInt("StarCount", 1);
			buttons[MainMenu.mms.pooledGames.IndexOf(StarCount.scs)].GetComponent<Image>().color = Color.white;
			games[MainMenu.mms.pooledGames.IndexOf(StarCount.scs)] = 1;
			MainMenu.mms.UpdateGameList();
		}
	}

	/// <summary>
	/// Same toggle for key "TallyTap" and TallyTap.tts; seeded as locked (-1).
	/// </summary>
	public void TallyTapButton()
	{
		if( ObscuredPrefs.GetInt("TallyTap") == 1 )
		{
			for( int i = 0; i < MainMenu.mms.pooledSelectedGames.Count; i++ )
			{
				if( MainMenu.mms.pooledSelectedGames[i] == TallyTap.tts )
				{
					MainMenu.mms.pooledSelectedGames.Remove(TallyTap.tts);
					ObscuredPrefs.SetInt("TallyTap", 0);
					buttons[MainMenu.mms.pooledGames.IndexOf(TallyTap.tts)].GetComponent<Image>().color = offColor;
					games[MainMenu.mms.pooledGames.IndexOf(TallyTap.tts)] = 0;
					MainMenu.mms.UpdateGameList();
					break;
				}
			}
		}
		else if( ObscuredPrefs.GetInt("TallyTap") == -1 )
		{
			Notifications.ns.ShowNotification("You have not unlocked this game yet!\nDo you want to go to the shop?", false, false, true, 5);
		}
		else
		{
			MainMenu.mms.pooledSelectedGames.Add(TallyTap.tts);
			ObscuredPrefs.SetInt("TallyTap", 1);
			buttons[MainMenu.mms.pooledGames.IndexOf(TallyTap.tts)].GetComponent<Image>().color = Color.white;
			games[MainMenu.mms.pooledGames.IndexOf(TallyTap.tts)] = 1;
			MainMenu.mms.UpdateGameList();
		}
	}

	/// <summary>
	/// Same toggle for key "TicTacToe" and TicTacToe.ttts; seeded as selected (1).
	/// </summary>
	public void TicTacToeButton()
	{
		if( ObscuredPrefs.GetInt("TicTacToe") == 1 )
		{
			for( int i = 0; i < MainMenu.mms.pooledSelectedGames.Count; i++ )
			{
				if( MainMenu.mms.pooledSelectedGames[i] == TicTacToe.ttts )
				{
					MainMenu.mms.pooledSelectedGames.Remove(TicTacToe.ttts);
					ObscuredPrefs.SetInt("TicTacToe", 0);
					buttons[MainMenu.mms.pooledGames.IndexOf(TicTacToe.ttts)].GetComponent<Image>().color = offColor;
					games[MainMenu.mms.pooledGames.IndexOf(TicTacToe.ttts)] = 0;
					MainMenu.mms.UpdateGameList();
					break;
				}
			}
		}
		else if( ObscuredPrefs.GetInt("TicTacToe") == -1 )
		{
			Notifications.ns.ShowNotification("You have not unlocked this game yet!\nDo you want to go to the shop?", false, false, true, 5);
		}
		else
		{
			MainMenu.mms.pooledSelectedGames.Add(TicTacToe.ttts);
			ObscuredPrefs.SetInt("TicTacToe", 1);
			buttons[MainMenu.mms.pooledGames.IndexOf(TicTacToe.ttts)].GetComponent<Image>().color = Color.white;
			games[MainMenu.mms.pooledGames.IndexOf(TicTacToe.ttts)] = 1;
			MainMenu.mms.UpdateGameList();
		}
	}

	/// <summary>
	/// Same toggle for key "TLine" and TLine.tls; seeded as locked (-1).
	/// </summary>
	public void TLineButton()
	{
		if( ObscuredPrefs.GetInt("TLine") == 1 )
		{
			for( int i = 0; i < MainMenu.mms.pooledSelectedGames.Count; i++ )
			{
				if( MainMenu.mms.pooledSelectedGames[i] == TLine.tls )
				{
					MainMenu.mms.pooledSelectedGames.Remove(TLine.tls);
					ObscuredPrefs.SetInt("TLine", 0);
					buttons[MainMenu.mms.pooledGames.IndexOf(TLine.tls)].GetComponent<Image>().color = offColor;
					games[MainMenu.mms.pooledGames.IndexOf(TLine.tls)] = 0;
					MainMenu.mms.UpdateGameList();
					break;
				}
			}
		}
		else if( ObscuredPrefs.GetInt("TLine") == -1 )
		{
			Notifications.ns.ShowNotification("You have not unlocked this game yet!\nDo you want to go to the shop?", false, false, true, 5);
		}
		else
		{
			MainMenu.mms.pooledSelectedGames.Add(TLine.tls);
			ObscuredPrefs.SetInt("TLine", 1);
			buttons[MainMenu.mms.pooledGames.IndexOf(TLine.tls)].GetComponent<Image>().color = Color.white;
			games[MainMenu.mms.pooledGames.IndexOf(TLine.tls)] = 1;
			MainMenu.mms.UpdateGameList();
		}
	}
	#endregion
	/// <summary>
	/// Closes the notification, then disables this component, which runs OnDisable (scroll reset,
	/// first child images hidden, GroupOff) and stops Update. Only then does ShopMenu open.
	/// </summary>
	public void GoToShop()
	{
		AudioControler.aCS.ButtonHitFX();
		Notifications.ns.HideNotification();
		enabled = false;
		ShopMenu.sms.ShopMenuOn();
	}

	/// <summary>
	/// Only plays the sound and closes the notification; the menu stays enabled and keeps its
	/// scroll position.
	/// </summary>
	public void StayOnGameSelection()
	{
		AudioControler.aCS.ButtonHitFX();
		Notifications.ns.HideNotification();
	}
}
