/*
 * Drives a vertically scrolling activity list of challenge rows. Update turns single-finger
 * touches into dragging, rubber-banding past either end, a decaying fling and a pull-down refresh
 * that calls ParseCode.pcs.RefreshChallenges. ShowRefresh rebuilds the rows from the parallel
 * lists in ParseCode.pcs, reusing a pool of instantiated ChallengeButton objects and sorting them
 * into ready, pending and complete groups. PlaceChallengeButtons then stacks those groups around
 * the notifications block and sets the scroll limits. CheckVisible hides rows scrolled outside the
 * canvas. ActivityTabOn and ActivityTabOff switch the whole view and this component's Update on
 * and off.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using Parse;

public class Activity : MonoBehaviour
{
    /// <summary>
    /// Static handle set in Awake, so the most recently awakened instance is the one reachable
    /// through it.
    /// </summary>
    public static Activity activityScript;
    public Image activityTabImage;
    public GameObject ButtonContainerPrefab;
    public Canvas mainCanvas;
	public RectTransform challengeFolder;
    public RectTransform notificationsRect;

    List<ChallengeButton> activeChallenges = new List<ChallengeButton>(); //list of challenges that need to be activated or deactivated, since pending challenges will be at bottom AND next to notifications
	/// <summary>
	/// Pool of every button ever instantiated; buttons are reused across rebuilds and never
	/// destroyed here, so index i matches challenge i only for i below the current challenge count.
	/// </summary>
	public List<ChallengeButton> challengeButtons = new List<ChallengeButton>();
	/// <summary>
	/// Per-group lists refilled by each ShowRefresh; PlaceChallengeButtons and the bottom-limit
	/// calculation read them in this grouping.
	/// </summary>
	public List<ChallengeButton> challengeReady = new List<ChallengeButton>();
	public List<ChallengeButton> challengePending = new List<ChallengeButton>();
	public List<ChallengeButton> challengeComplete = new List<ChallengeButton>();

    /// <summary>
    /// Canvas-space y of the list's lowest edge relative to challengeFolder (negative), derived
    /// from the last placed row in ShowRefresh.
    /// </summary>
    public float botBoundary;
    /// <summary>
    /// Lowest y the list bottom may reach on screen; ShowRefresh raises it to botBoundary when the
    /// content is shorter than the screen, which pins such a list at the top.
    /// </summary>
    float screenBoundary;
    /// <summary>
    /// How far the current drag has been pulled back toward the limit; reused on release to damp
    /// the fling.
    /// </summary>
    float rubberBandOffset;

	/// <summary>
	/// Challenge ids in this list are suppressed from the ready and complete groups; nothing in
	/// this class adds to it.
	/// </summary>
	public List<string> finishedMatches = new List<string>();

    /// <summary>
    /// Counts consecutive Moved frames with little finger movement; after more than three, a
    /// release produces no fling.
    /// </summary>
    int framesStill;
	/// <summary>
	/// True while the post-release animation (fling, snap-back or refresh check) runs in Update.
	/// </summary>
	bool velocitySwipe;
    /// <summary>
    /// Drives the snap-back interpolation; it grows at two per second, so a snap-back lasts about
    /// 0.3 seconds before reaching 0.6.
    /// </summary>
    float velocityTimer;



    /// <summary>
    /// Converts screen pixels to canvas units, e.g. a 1920-unit canvas on a 960-pixel screen gives
    /// 2, so a 100-pixel finger move is 200 canvas units.
    /// </summary>
    float canvasModifier;
	/// <summary>
	/// All in canvas units; releaseVelocity is a per-frame displacement, not a per-second speed.
	/// </summary>
	float startPosition, startTouchPosition, previousPosition, currentPosition, releaseVelocity;
    float canvasSizeY;

    /// <summary>
    /// Reset on each touch start so a pull-down triggers at most one refresh per gesture.
    /// </summary>
    bool checkRefresh = true;

    public Text noChallengesText;
    public Image noChallengesSeperator;

    Color onColor = new Color(1, 1, 1, 1);
    Color offColor = new Color(0, 0, 0, 0.33f);

    public List<Image> notifications;

    public Image refreshImage;
    float normalizedRefresh;
    float refreshEuler;

    public int activityNotifications;
    public Text activityNotificationsText;
    public Image activityNotificationsBackground;

    /// <summary>
    /// Set while the finger moves more than 10 units in a frame, and cleared only when the release
    /// animation settles.
    /// </summary>
    public bool stopActivityPresses;

    /// <summary>
    /// Caps the frame rate at 60 and publishes this instance through the static field before other
    /// scripts' Start methods run.
    /// </summary>
    private void Awake()
    {
        Application.targetFrameRate = 60;
        activityScript = this;
    }

    void Start()
    {
        // Example: canvas height 1920, screen height 960 gives canvasModifier 2 and screenBoundary
        // -1920 + 256 = -1664.
        canvasSizeY = mainCanvas.GetComponent<RectTransform>().sizeDelta.y;
        canvasModifier = canvasSizeY / Screen.height;
        screenBoundary = -Screen.height * canvasModifier + 256;
    }

    /// <summary>
    /// Touch input only updates positions and velocity; the velocitySwipe block below animates the
    /// list after release, even on frames with no touch.
    /// </summary>
    void Update()
    {
		// Multi-touch and the first-play tutorial both block scrolling entirely, though a release
		// animation already running still continues.
		if (Input.touchCount == 1 && !FirstPlayTutorial.fPTS.enabled) //no input if firstplay not done!!!
        {
            
			Touch touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Began)
			{
				// Captures the list and finger positions so Moved can compute an absolute offset
				// from the start, not an accumulation of per-frame deltas.
				startPosition = challengeFolder.anchoredPosition.y;
				startTouchPosition = touch.position.y*canvasModifier;
				currentPosition = touch.position.y*canvasModifier;
				previousPosition = currentPosition;
				velocitySwipe = false;
                checkRefresh = true;

                releaseVelocity = 0;
                rubberBandOffset = 0;
			}
			else if (touch.phase == TouchPhase.Moved)
			{
				previousPosition = currentPosition;
				currentPosition = touch.position.y*canvasModifier;
                
                // The list follows the finger one-to-one: moving the finger up 100 canvas units
                // from its start raises the list 100 units from where it began.
                float position = (startPosition - (startTouchPosition-touch.position.y * canvasModifier));
				rubberBandOffset = 0f;

                // Pulled down past the top: Mathf.Lerp clamps t to 0..1, so the list gives back
                // part of the overshoot. Example: canvas 1920, screen 960, modifier 2, position
                // -960 gives t 0.5, offset 480, shown at -480.
                if (position < 0) {
					rubberBandOffset = Mathf.Lerp(0,(canvasSizeY/2f),(position/(-Screen.height*canvasModifier) ));
					position += rubberBandOffset;
				}
				else if (position + botBoundary > screenBoundary) {
					float posOffset = (position+botBoundary)-screenBoundary;
					float height = Screen.height*canvasModifier + 256;
					rubberBandOffset = Mathf.Lerp(0,(canvasSizeY/2f),(posOffset/(height)));
					position -= rubberBandOffset;
				}
					
				
				challengeFolder.anchoredPosition = new Vector2(challengeFolder.anchoredPosition.x, position);
						
				CheckVisible();

                // Refresh icon progress: a full quarter-screen pull gives 1. Example: with 1920
                // units of screen, y -240 gives 0.5, so alpha 0.5 and -135 degrees; positive y
                // gives a negative t that Lerp clamps to 0.
                normalizedRefresh = challengeFolder.anchoredPosition.y / (-Screen.height * canvasModifier * 0.25f);
                refreshImage.color = new Color(1, 1, 1, Mathf.Lerp(0, 1, normalizedRefresh));
                refreshEuler = Mathf.Lerp(0, -270, normalizedRefresh);
                refreshImage.rectTransform.eulerAngles = new Vector3(0,0,refreshEuler);


                // A move over 10 units in one frame counts as a swipe; its frame delta becomes the
                // fling velocity, clamped to one screen height in either direction.
                if (Mathf.Abs(currentPosition - previousPosition) > 10)
                {
                    stopActivityPresses = true;
                    releaseVelocity = currentPosition - previousPosition;
                    releaseVelocity = Mathf.Clamp(releaseVelocity, -Screen.height * canvasModifier, Screen.height * canvasModifier);
                    framesStill = 0;
                }
                else
                {
                    framesStill++;
                    // Holding still for more than three frames before lifting cancels the fling.
                    if (framesStill > 3)
                    {
                        releaseVelocity = 0;
                    }
                }
            }
            else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
				velocitySwipe = true;
                // A release while rubber-banded weakens the fling: an offset of half the maximum
                // (480 of 960) gives a factor of 0.75, and a full offset halves it.
                releaseVelocity *= Mathf.Lerp(1f,0.5f,rubberBandOffset/(canvasSizeY/2f));
                velocityTimer = 0;
            }
        }
        // Runs every frame until the list settles, whether or not a finger is down.
        if(velocitySwipe)
        {
            // Friction removes a deltaTime fraction of the velocity each frame, about 1/60 at 60
            // fps.
            releaseVelocity -= releaseVelocity * Time.deltaTime;

            // newPosition starts as the free-fling position; the branches below may replace it
            // with a snap-back target.
            float newPosition = challengeFolder.anchoredPosition.y + releaseVelocity;
            if(challengeFolder.anchoredPosition.y < 0)
            {
                // The refresh fires only when the list is beyond a quarter screen past the top
                // during the release phase, at most once per gesture.
                if (checkRefresh)
                {
                    if (challengeFolder.anchoredPosition.y < -Screen.height * canvasModifier * 0.25f)
                    {
                        ParseCode.pcs.RefreshChallenges(false);
                        checkRefresh = false;
                    }
                }

                // At either end, a remaining fling is halved each frame until it drops to 5 or
                // below, then snapping back starts on the next frame.
                if(releaseVelocity != 0)
                {
                    releaseVelocity *= 0.5f;
                    if (Mathf.Abs(releaseVelocity) <= 5)
                    {
                        releaseVelocity = 0;
                    }
                }
                else
                {
                    // The interpolation factor grows each frame, so the list closes in on 0 faster
                    // as the snap proceeds; the animation stops once the factor reaches 0.6.
                    velocityTimer += Time.deltaTime * 2;
                    newPosition = Mathf.Lerp(newPosition, 0, (velocityTimer));
                    if (velocityTimer >= 0.6f)
                    {
                        releaseVelocity = 0;
                        velocitySwipe = false;
                        stopActivityPresses = false;
                    }
                }
                
            }
            else if (challengeFolder.anchoredPosition.y + botBoundary > screenBoundary)
            {
                // Same halve-then-snap sequence as at the top, but the target is the y that puts
                // the list's bottom exactly on screenBoundary.
                if (releaseVelocity != 0)
                {
                    releaseVelocity *= 0.5f;
                    if(Mathf.Abs(releaseVelocity) <= 5)
                    {
                        releaseVelocity = 0;
                    }
                }
                else
                {
                    velocityTimer += Time.deltaTime * 2;
                    newPosition = Mathf.Lerp(newPosition, screenBoundary - botBoundary, (velocityTimer));
                    if (velocityTimer >= 0.6f)
                    {
                        releaseVelocity = 0;
                        velocitySwipe = false;
                        stopActivityPresses = false;
                    }
                }
                
            }
            else if (Mathf.Abs(releaseVelocity) < 5f)
            {
                // Inside the limits the fling simply coasts until friction brings it under 5 units
                // per frame.
                releaseVelocity = 0;
                velocitySwipe = false;
                stopActivityPresses = false;
            }
            challengeFolder.anchoredPosition = new Vector2(challengeFolder.anchoredPosition.x, newPosition);

            CheckVisible();

            // Same refresh-icon mapping as during a drag, so the icon fades out as the list snaps
            // back to 0.
            normalizedRefresh = challengeFolder.anchoredPosition.y / (-Screen.height * canvasModifier * 0.25f);
            refreshImage.color = new Color(1, 1, 1, Mathf.Lerp(0, 1, normalizedRefresh));
            refreshEuler = Mathf.Lerp(0, -270, normalizedRefresh);
            refreshImage.rectTransform.eulerAngles = new Vector3(0, 0, refreshEuler);

		}

    }

    /// <summary>
    /// Index i refers to activeChallenges, not challengeButtons. challengeText.enabled serves as
    /// the shown or hidden flag, so a row is toggled only when its state changes. Example: a row at
    /// -300 with the folder at 500 gives -300 - 128 + 500 = 72, above 0, so it is hidden.
    /// </summary>
    void CheckVisible() //turn off challenges that are below top boundary/above bottom boundary 
    {
        for (int i = 0; i < activeChallenges.Count; i++) {
            if (activeChallenges[i].rectTransform.anchoredPosition3D.y-128 + challengeFolder.anchoredPosition3D.y > 0)
            {
                if (activeChallenges[i].challengeText.enabled)
                {
                    ActiveButtonOff(i);
                }
            }
            else if (activeChallenges[i].rectTransform.anchoredPosition3D.y - 128 + challengeFolder.anchoredPosition3D.y < -canvasSizeY)
            {
                if (activeChallenges[i].challengeText.enabled)
                {
                    ActiveButtonOff(i);
                }
            }
            else {
                if (!activeChallenges[i].challengeText.enabled)
                {
                    ActiveButtonOn(i);
                }
            }
        }
    }


	/// <summary>
	/// Does nothing while the tab is off. Otherwise it requires every ParseCode.pcs list it reads
	/// to have at least challengeIdList.Count entries, all in the same challenge order.
	/// </summary>
	public void ShowRefresh()
	{
        if (!this.enabled)
        {
            return;
        }

        // All groups are rebuilt from scratch; activeChallenges must be cleared too or
        // CheckVisible would toggle stale rows.
        challengeReady.Clear();
		challengePending.Clear();
		challengeComplete.Clear();
        activeChallenges.Clear();

        // Buttons still waiting for a picture download are forgotten on every rebuild.
        ChallengeButton.holdPictureDict.Clear();


        int challengeCount = ParseCode.pcs.challengeIdList.Count;

		if (challengeCount > 0)
		{

			// Grows the pool to the challenge count, or hides the surplus. Example: 5 buttons and
			// 3 challenges give dif -2, so indices 3 and 4 are switched off and kept for later
			// reuse.
			int dif = challengeCount - challengeButtons.Count;
			if (dif > 0) {
				for (int i = 0 ; i < dif;i++)
				{
					GameObject newButton = Instantiate(ButtonContainerPrefab);
					newButton.transform.SetParent (challengeFolder.transform, false);
					challengeButtons.Add (newButton.GetComponent<ChallengeButton> ());
				}

			}
			else if (dif < 0) {
				for (int i = dif; i < 0;i++) {
                    ChallengeButtonOff(challengeButtons.Count + i);
				}
			}

            

            for (int i = 0; i < challengeCount; i++)
            {
                // challengeIndex ties each button back to its slot in challengeButtons, which
                // PlaceChallengeButtons uses to locate it.
                challengeButtons[i].challengeIndex = i;

                challengeButtons[i].seperator.enabled = true;
                challengeButtons[i].profilePicture.enabled = true;
                challengeButtons[i].profileStroke.enabled = true;

                challengeButtons[i].opponentName = ParseCode.pcs.challengeNameList[i].ToString();
                challengeButtons[i].challengeSeed = ParseCode.pcs.challengeSeedList[i].ToString();
                challengeButtons[i].challengeId = ParseCode.pcs.challengeIdList[i].ToString();
                
                challengeButtons[i].challengeDict = (ParseCode.pcs.challengeList[i] as Dictionary<string,object>);

                object value;

                Dictionary<string, object> challengeDict = (ParseCode.pcs.challengeList[i] as Dictionary<string, object>);
                // Scores reset to null first, so a key absent from the dictionary leaves null,
                // while a key present with a null value becomes a default string.
                challengeButtons[i].player1Score = null;
                challengeButtons[i].player2Score = null;
                challengeButtons[i].player1Accuracy = null;
                challengeButtons[i].player2Accuracy = null;
                challengeButtons[i].player1Reflex = null;
                challengeButtons[i].player2Reflex = null;

                // Each entry must be a list of at least three items, read in order as level, games
                // won and emoji.
                List<object> persistentStatsList = (ParseCode.pcs.persistentStats[i] as List<object>);
                challengeButtons[i].opponentLevel = persistentStatsList[0].ToString();
                challengeButtons[i].opponentGamesWon = persistentStatsList[1].ToString();
                challengeButtons[i].opponentEmoji = persistentStatsList[2].ToString();

                if (challengeDict.TryGetValue("Player1Score", out value))
                {
                    if (value != null)
                    {
                        challengeButtons[i].player1Score = value.ToString();
                    }
                    else
                    {
                        challengeButtons[i].player1Score = "0.00";
                    }
                }
                if (challengeDict.TryGetValue("Player2Score", out value))
                {
                    if (value != null)
                    {
                        challengeButtons[i].player2Score = value.ToString();
                    }
                    else
                    {
                        challengeButtons[i].player2Score = "0.00";
                    }
                }
                if (challengeDict.TryGetValue("Player1Accuracy", out value))
                {
                    if (value != null)
                    {
                        // float.Parse uses the current culture and throws on non-numeric text. The
                        // "#.##" format rounds to two places and drops leading and trailing zeros,
                        // e.g. 87.456 gives "87.46" and 0.5 gives ".5"; an exact zero is written
                        // separately because "#.##" would render it empty.
                        float accuracy = float.Parse(value.ToString());
                        if (accuracy != 0)
                        {
                            challengeButtons[i].player1Accuracy = accuracy.ToString("#.##");
                        }
                        else
                        {
                            challengeButtons[i].player1Accuracy = "0";
                        }

                    }
                    else
                    {
                        challengeButtons[i].player1Accuracy = "0.00";
                    }
                }
                if (challengeDict.TryGetValue("Player2Accuracy", out value))
                {
                    if (value != null)
                    {
                        float accuracy = float.Parse(value.ToString());
                        if (accuracy != 0)
                        {
                            challengeButtons[i].player2Accuracy = accuracy.ToString("#.##");
                        }
                        else
                        {
                            challengeButtons[i].player2Accuracy = "0";
                        }

                    }
                    else
                    {
                        challengeButtons[i].player2Accuracy = "0.00";
                    }
                }
                // Reflex differs from accuracy only in its defaults: zero gives "0.00" and a null
                // value gives "5.00".
                if (challengeDict.TryGetValue("Player1Reflex", out value))
                {
                    if (value != null)
                    {
                        float reflex = float.Parse(value.ToString());
                        if (reflex != 0)
                        {
                            challengeButtons[i].player1Reflex = reflex.ToString("#.##");
                        }
                        else
                        {
                            challengeButtons[i].player1Reflex = "0.00";
                        }

                    }
                    else
                    {
                        challengeButtons[i].player1Reflex = "5.00";
                    }
                }
                if (challengeDict.TryGetValue("Player2Reflex", out value))
                {
                    if (value != null)
                    {
                        float reflex = float.Parse(value.ToString());
                        if (reflex != 0)
                        {
                            challengeButtons[i].player2Reflex = reflex.ToString("#.##");
                        }
                        else
                        {
                            challengeButtons[i].player2Reflex = "0.00";
                        }

                    }
                    else
                    {
                        challengeButtons[i].player2Reflex = "5.00";
                    }
                }

                // Status decides the group below: 1 ready, 2 pending, 3 complete. Any other value
                // puts the button in no group, so it is neither positioned nor visibility-managed.
                challengeButtons[i].challengeStatus = ParseCode.pcs.challengeStatus[i];


                // The opponent is whichever player id does not match the signed-in Facebook user
                // id; if neither matches, player1 is taken as the opponent.
                if (AccessToken.CurrentAccessToken.UserId == ParseCode.pcs.player1IdList[i].ToString())
                {
                    challengeButtons[i].opponentId = ParseCode.pcs.player2IdList[i].ToString();
                }
                else
                {
                    challengeButtons[i].opponentId = ParseCode.pcs.player1IdList[i].ToString();
                }

                if (ParseCode.pcs.challengeStatus[i] == 1)
                {
                    // A ready challenge whose id is in finishedMatches is hidden instead of shown.
                    if (!finishedMatches.Contains(challengeButtons[i].challengeId))
                    {
						//notify about challenge - enable buttons!	  
						challengeButtons[i].challengeText.text = challengeButtons[i].opponentName;
						challengeButtons[i].challengeText.transform.GetChild(0).GetComponent<Text>().text = "has challenged you.";
						challengeButtons[i].challengeText.enabled = true;
						challengeButtons[i].challengeText.transform.GetChild(0).GetComponent<Text>().enabled = true;

						challengeButtons[i].acceptButton.enabled = true;
						challengeButtons[i].acceptButtonImage.enabled = true;
						challengeButtons[i].completeButtonImage.enabled = false;
						challengeButtons[i].xButton.enabled = true;
						challengeButtons[i].xButtonImage.enabled = true;

						challengeReady.Add(challengeButtons[i]);

                    }
                    else
                    {
						ChallengeButtonOff(i);
					}
                }

                 else if (ParseCode.pcs.challengeStatus[i] == 2)
                 {
                    //pending - notify about pending challenge - only : challenge
                    challengeButtons[i].challengeText.text = challengeButtons[i].opponentName;
					challengeButtons[i].challengeText.transform.GetChild(0).GetComponent<Text>().text = "has not accepted this challenge yet.";
					challengeButtons[i].challengeText.enabled = true;
					challengeButtons[i].challengeText.transform.GetChild(0).GetComponent<Text>().enabled = true;

					challengeButtons[i].acceptButton.enabled = false;
					challengeButtons[i].acceptButtonImage.enabled = false;
					challengeButtons[i].completeButtonImage.enabled = false;
					challengeButtons[i].xButton.enabled = false;
					challengeButtons[i].xButtonImage.enabled = false;

					challengePending.Add (challengeButtons[i]);
				}
                else if (ParseCode.pcs.challengeStatus[i] == 3)
                {
                    // The fallback id applies when the Player2 entry or its objectId is missing,
                    // so the comparison below then fails.
                    string player2Id = "0000000000";
                    if (challengeDict.TryGetValue("Player2", out value))
                    {
                        if (value != null)
                        {
                            Dictionary<string, object> player2Dict = (value as Dictionary<string, object>);

                            if (player2Dict.TryGetValue("objectId", out value))
                            {
                                player2Id = value.ToString();
                            }
                        }
                    }

                    // A completed match is shown only to the user who is not Player2, compared by
                    // Parse object id rather than the Facebook id used above, and only if it is
                    // not in finishedMatches.
                    bool isPlayer2 = ParseUser.CurrentUser.ObjectId == (player2Id);
                    if (!isPlayer2 && !finishedMatches.Contains(challengeButtons[i].challengeId)) //not the player 2 from pending challenge
                    {
                        //complete - notify about complete challenge - only 1 button
                        challengeButtons[i].challengeText.text = challengeButtons[i].opponentName;
						challengeButtons[i].challengeText.transform.GetChild(0).GetComponent<Text>().text = "has completed the match.";
						challengeButtons[i].challengeText.enabled = true;
						challengeButtons[i].challengeText.transform.GetChild(0).GetComponent<Text>().enabled = true;

						challengeButtons[i].acceptButton.enabled = false;
						challengeButtons[i].acceptButtonImage.enabled = false;
						challengeButtons[i].xButton.enabled = false;
						challengeButtons[i].xButtonImage.enabled = false;
						challengeButtons[i].completeButtonImage.enabled = true;
                        challengeButtons[i].completeButton.interactable = true;

						challengeComplete.Add (challengeButtons[i]);
					}
                    else
                    {
						ChallengeButtonOff(i);
					}
                }


                // Requested for every row, including rows just switched off.
                challengeButtons[i].GetPicture();
            }

			// Uses ChallengeButton's own default comparison, so the in-group order depends on that
			// type.
			challengeReady.Sort ();
			challengePending.Sort ();
			challengeComplete.Sort ();

            // activeChallenges is ordered ready, pending, complete; CheckVisible tests each row on
            // its own, so this order need not match the on-screen order.
            for (int i = 0; i < challengeReady.Count; i++)
            {
                activeChallenges.Add(challengeReady[i]);
            }
            for (int i = 0; i < challengePending.Count; i++)
            {
                activeChallenges.Add(challengePending[i]);
            }
            for (int i = 0; i < challengeComplete.Count; i++)
            {
                activeChallenges.Add(challengeComplete[i]);
            }

        }
        else
        {
            // With no challenges every pooled button is hidden, while the group lists stay empty
            // from the clears above.
            for (int i = 0; i < challengeButtons.Count; i++)
            {
                ChallengeButtonOff(i);
            }
        }

        // Positions must be set before botBoundary is read from them below.
        PlaceChallengeButtons();

        //set botboundary based on last challenge in list
        if (challengePending.Count > 0)
        {
            // Pending rows are placed last and so sit lowest; complete rows come next, then ready
            // rows, which need 512 more because the notifications block lies below them.
            botBoundary = challengePending[challengePending.Count - 1].GetComponent<RectTransform>().anchoredPosition.y - 256;
        }
        else if (challengeComplete.Count > 0)
        {
            botBoundary = challengeComplete[challengeComplete.Count - 1].GetComponent<RectTransform>().anchoredPosition.y - 256;
        }
        else if (challengeReady.Count > 0)
        {
            botBoundary = challengeReady[challengeReady.Count - 1].GetComponent<RectTransform>().anchoredPosition.y - 512;
        }
        else
        {
            // With no rows at all, the limit comes from the third notification image, so
            // notifications needs at least three entries.
            botBoundary = notifications[2].GetComponent<RectTransform>().anchoredPosition.y - 128;
        }

        // Recomputed from scratch on each rebuild, then raised to botBoundary for short content.
        // Example: botBoundary -800 against -1664 becomes -800, so any y above 0 snaps back to 0
        // and the list cannot scroll up.
        screenBoundary = -Screen.height * canvasModifier + 256;
        if (botBoundary > screenBoundary)
        {
            screenBoundary = botBoundary;
        }


        // Applies visibility at the current scroll offset immediately, without waiting for the
        // next touch.
        CheckVisible();

    }

    /// <summary>
    /// Example with two ready, one complete and one pending row: ready at -300 and -556,
    /// notifications at -940, complete at -1068, pending at -1324.
    /// </summary>
    public void PlaceChallengeButtons() //moving the rectTransform for objects - challenges, then notifications etc.
    {
        float height = -300;
        for (int i = 0; i < challengeReady.Count; i++)
        {
            // challengeButtons[challengeReady[i].challengeIndex] is the same object as
            // challengeReady[i]; ready rows step down 256 each from -300.
            height = -300-(i*256);
            challengeButtons[challengeReady[i].challengeIndex].rectTransform.anchoredPosition = new Vector2(challengeButtons[challengeReady[i].challengeIndex].rectTransform.anchoredPosition.x, height);
        }
        // With no ready rows the "no challenges" label takes their place, and the notifications
        // block goes where it would after one row.
        if (challengeReady.Count == 0)
        {
            noChallengesText.enabled = true;
            noChallengesSeperator.enabled = true;
            height = -300; //bottom boundary at notifications
        }
        else
        {
            noChallengesText.enabled = false;
            noChallengesSeperator.enabled = false;
        }

        // height holds the last ready row's y here, so the notifications block sits 384 below it.
        notificationsRect.anchoredPosition = new Vector2(notificationsRect.anchoredPosition.x, height - 384); //notifications + room for no challenges text 

        //place complete challenges at botton of notificaitons!
        height = notificationsRect.anchoredPosition.y + 128;
        // Complete rows start 128 below the notifications block's y, then step down 256 each, and
        // pending rows continue the same running height.
        for (int i = 0; i < challengeComplete.Count; i++)
        {
            height -= 256;
            challengeButtons[challengeComplete[i].challengeIndex].rectTransform.anchoredPosition = new Vector2(challengeButtons[challengeComplete[i].challengeIndex].rectTransform.anchoredPosition.x, height);
        }

        //place pending challenges below complete challenges
        for (int i = 0; i < challengePending.Count; i++)
        {
            height -= 256;
            challengeButtons[challengePending[i].challengeIndex].rectTransform.anchoredPosition = new Vector2(challengeButtons[challengePending[i].challengeIndex].rectTransform.anchoredPosition.x, height);
        }

    }

    /// <summary>
    /// Indexes challengeButtons. It hides every part a row can show and makes the complete button
    /// non-interactable, which ActiveButtonOn or a later ShowRefresh undoes.
    /// </summary>
    public void ChallengeButtonOff(int index)
    {
        challengeButtons[index].challengeText.enabled = false;
        challengeButtons[index].challengeText.transform.GetChild(0).GetComponent<Text>().enabled = false;
        challengeButtons[index].xButton.enabled = false;
        challengeButtons[index].xButtonImage.enabled = false;
        challengeButtons[index].seperator.enabled = false;
        challengeButtons[index].profilePicture.enabled = false;
        challengeButtons[index].acceptButton.enabled = false;
        challengeButtons[index].acceptButtonImage.enabled = false;
        challengeButtons[index].profileStroke.enabled = false;
        challengeButtons[index].completeButtonImage.enabled = false;
        challengeButtons[index].completeButton.interactable = false;
    }

    /// <summary>
    /// Indexes activeChallenges and restores only the parts that match the row's status: 1 gets
    /// accept and x, 2 gets neither, 3 gets the complete button. This matches how ShowRefresh
    /// configured each group.
    /// </summary>
    public void ActiveButtonOn(int index)
    {
        if (activeChallenges[index].challengeStatus == 1)
        {
            activeChallenges[index].challengeText.enabled = true;
            activeChallenges[index].challengeText.transform.GetChild(0).GetComponent<Text>().enabled = true;
            activeChallenges[index].acceptButton.enabled = true;
            activeChallenges[index].acceptButtonImage.enabled = true;
            activeChallenges[index].xButton.enabled = true;
            activeChallenges[index].xButtonImage.enabled = true;
            activeChallenges[index].seperator.enabled = true;
            activeChallenges[index].profilePicture.enabled = true;
            activeChallenges[index].profileStroke.enabled = true;
        }
        else if (activeChallenges[index].challengeStatus == 2)
        {
            activeChallenges[index].challengeText.enabled = true;
            activeChallenges[index].challengeText.transform.GetChild(0).GetComponent<Text>().enabled = true;
            activeChallenges[index].seperator.enabled = true;
            activeChallenges[index].profilePicture.enabled = true;
            activeChallenges[index].profileStroke.enabled = true;
        }
        else if (activeChallenges[index].challengeStatus == 3)
        {
            activeChallenges[index].challengeText.enabled = true;
            activeChallenges[index].challengeText.transform.GetChild(0).GetComponent<Text>().enabled = true;
            activeChallenges[index].completeButtonImage.enabled = true;
            activeChallenges[index].completeButton.interactable = true;
            activeChallenges[index].seperator.enabled = true;
            activeChallenges[index].profilePicture.enabled = true;
            activeChallenges[index].profileStroke.enabled = true;
        }
    }

    /// <summary>
    /// Same effect as ChallengeButtonOff, but the index refers to activeChallenges, whose order
    /// differs from challengeButtons.
    /// </summary>
    public void ActiveButtonOff(int index)
    {
        activeChallenges[index].challengeText.enabled = false;
        activeChallenges[index].challengeText.transform.GetChild(0).GetComponent<Text>().enabled = false;
        activeChallenges[index].xButton.enabled = false;
        activeChallenges[index].xButtonImage.enabled = false;
        activeChallenges[index].seperator.enabled = false;
        activeChallenges[index].profilePicture.enabled = false;
        activeChallenges[index].acceptButton.enabled = false;
        activeChallenges[index].acceptButtonImage.enabled = false;
        activeChallenges[index].profileStroke.enabled = false;
        activeChallenges[index].completeButtonImage.enabled = false;
        activeChallenges[index].completeButton.interactable = false;
    }

    /// <summary>
    /// Hides the whole view and dims the tab icon. Disabling the component stops Update and makes
    /// ShowRefresh return early until ActivityTabOn.
    /// </summary>
    public void ActivityTabOff()
    {
        for (int i = 0; i < challengeButtons.Count; i++)
        {
            ChallengeButtonOff(i);
        }
        foreach (Image notification in notifications)
        {
            notification.enabled = false;
        }
        noChallengesText.enabled = false;
        noChallengesSeperator.enabled = false;

        activityTabImage.color = offColor;

        // Stops Update, so an unfinished release animation is frozen where it is until the tab is
        // turned on again.
        this.enabled = false;

        refreshImage.enabled = false;
        refreshImage.color = new Color(1, 1, 1, 0);

        activityNotificationsText.enabled = false;
        activityNotificationsBackground.enabled = false;
    }

    /// <summary>
    /// Re-enables Update and the notification images before the requested refresh arrives;
    /// challenge rows stay hidden until ShowRefresh runs again.
    /// </summary>
    public void ActivityTabOn()
    {
        this.enabled = true;

        ParseCode.pcs.RefreshChallenges(false); //just for getting new challenges when go to activity, push stuff won't work
        foreach (Image notification in notifications)
        {
            notification.enabled = true;
        }

        activityTabImage.color = onColor;


        refreshImage.enabled = true;
        refreshImage.color = new Color(1, 1, 1, 0);

        // Clears and hides the activity badge when the tab opens; activityNotifications itself is
        // not reset here.
        activityNotificationsText.text = string.Empty;
        activityNotificationsText.enabled = false;
        activityNotificationsBackground.enabled = false;

        
    }
}
