/*
 * Shows one of three tutorial pop-ups (points, games or ad) over the menu. A button handler turns
 * on a full-canvas blocking image, the text box, the sparks and the black bars, sets an in flag
 * and enables this component, so Update calls the matching LerpIn method every frame. That method
 * writes the message once, starts the bar fade-in on a repeating invoke and eases each piece into
 * place over about half a second. One second after it finishes, any key or click starts the
 * matching out method and AlphaFadeBarsOff, which replay the motion backwards and fade the bars.
 * The last fade step hides everything and disables the component, and all stages share lerpTimer,
 * onceCreateString and touchOnce.
 */
using UnityEngine;
using UnityEngine.UI;

public class InformationButtons : MonoBehaviour 
{
	public Button pointsInfoButton;
	public Button gamesInfoButton;
	public Image pointsInfoImage;
	public Image gamesInfoImage;
	public Transform pointsInfoTrans;
	public Transform gamesInfoTrans;
	public Transform adInfoTrans;
	public Image sparksImage;
	public RectTransform sparksRect;
	public Transform sparksTrans;
	public Transform textBoxTrans;
	public Transform blackBoxTop;
	public Transform blackBoxBottom;

	public Transform blackBoxLeft;
	public Transform blackBoxRight;
	public Transform middleParent;
	public Image blockAllImage;
	public Text tutorialText;
	public Image[] allBlackBoxImages;

	/// <summary>
	/// Working colour for the bar fades; it is read from allBlackBoxImages[0] on each tick and
	/// copied to every bar, so the first image sets the alpha for all of them.
	/// </summary>
	private Color lerpBlackColor;
	/// <summary>
	/// Each pop-up has an in flag, set by its button and polled in Update, and an out flag, set
	/// when its intro ends and checked when the closing input arrives.
	/// </summary>
	private bool lerpGamesInfo, lerpGamesInfoOut;
	private bool lerpPointsInfo , lerpPointsInfoOut;
	private bool lerpAdInfo, lerpAdInfoOut;
	/// <summary>
	/// touchOnce lets the closing input through only after StartEnableTouching has run;
	/// onceCreateString makes the first frame of an in method do its one-time setup and is set back
	/// to true when a stage ends.
	/// </summary>
	private bool touchOnce, onceCreateString;
	/// <summary>
	/// Progress shared by every in and out method: 0 is off screen and 1 is fully shown. It moves
	/// by twice the frame time, so each leg lasts about half a second.
	/// </summary>
	private float lerpTimer;

	public Sprite sparksHi;

	public Image textBoxImage;
	public Canvas mainCanvas;
	Vector2 canvasSize;

	
	void Awake()
	{
		
	}

	void Start()
	{

	}

	/// <summary>
	/// Opens the points pop-up. Resetting touchOnce, onceCreateString and lerpTimer here makes the
	/// next Update start the intro from scratch.
	/// </summary>
	public void pointsInfoButtonPressed()
	{
		AudioControler.aCS.ButtonHitFX();

		// Gives the blocking image the canvas rect's sizeDelta so it matches the canvas while the
		// pop-up is up.
		canvasSize = mainCanvas.GetComponent<RectTransform>().sizeDelta;
		blockAllImage.rectTransform.sizeDelta = new Vector2(canvasSize.x, canvasSize.y);

		textBoxImage.enabled = true;
		tutorialText.enabled = true;
		sparksImage.enabled = true;

		sparksImage.sprite = sparksHi;
		sparksTrans.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		blackBoxBottom.localScale = new Vector3(1f, 1f, 1f);


		lerpPointsInfo = true;
		blockAllImage.enabled = true;
		touchOnce = false;
		onceCreateString = true;
		lerpTimer = 0;


		// Bars are enabled before their alpha rises, because the end of the previous close turns
		// them off.
		for (int i = 0; i < allBlackBoxImages.Length; i++)
		{
			allBlackBoxImages[i].enabled = true;
		}

		// Turns Update back on; AlphaFadeBarsOff disables the component once a pop-up has fully
		// closed.
		this.enabled = true;
	}

	/// <summary>
	/// Same steps as the points handler, except that it sets lerpGamesInfo.
	/// </summary>
	public void gamesInfoButtonPressed()
	{
		AudioControler.aCS.ButtonHitFX();

		canvasSize = mainCanvas.GetComponent<RectTransform>().sizeDelta;
		blockAllImage.rectTransform.sizeDelta = new Vector2(canvasSize.x, canvasSize.y);

		textBoxImage.enabled = true;
		tutorialText.enabled = true;
		sparksImage.enabled = true;

		sparksImage.sprite = sparksHi;
		sparksTrans.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		blackBoxBottom.localScale = new Vector3(1f, 1f, 1f);

		lerpGamesInfo = true;
		blockAllImage.enabled = true;
		touchOnce = false;
		onceCreateString = true;
		lerpTimer = 0;

		for (int i = 0; i < allBlackBoxImages.Length; i++)
		{
			allBlackBoxImages[i].enabled = true;
		}
		
		this.enabled = true;
	}

	/// <summary>
	/// Same steps as the points handler, except that it sets lerpAdInfo.
	/// </summary>
	public void adIntoButtonPressed()
	{
		AudioControler.aCS.ButtonHitFX();

		canvasSize = mainCanvas.GetComponent<RectTransform>().sizeDelta;
		blockAllImage.rectTransform.sizeDelta = new Vector2(canvasSize.x, canvasSize.y);
		
		textBoxImage.enabled = true;
		tutorialText.enabled = true;
		sparksImage.enabled = true;
		
		sparksImage.sprite = sparksHi;
		sparksTrans.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		blackBoxBottom.localScale = new Vector3(1f, 1f, 1f);
		
		lerpAdInfo = true;
		blockAllImage.enabled = true;
		touchOnce = false;
		onceCreateString = true;
		lerpTimer = 0;

		for (int i = 0; i < allBlackBoxImages.Length; i++)
		{
			allBlackBoxImages[i].enabled = true;
		}
		
		this.enabled = true;
	}

	/// <summary>
	/// Runs only while the component is enabled, from a button press until the bar fade-out ends.
	/// </summary>
	void Update()
	{
		// Input.anyKeyDown is true on the frame any key or mouse button goes down. touchOnce is
		// cleared at once, so a single press starts only one close.
		if (Input.anyKeyDown && touchOnce)
		{
			touchOnce = false;
			if (lerpGamesInfoOut)
			{
				// Starting from 1 makes the out method replay the intro curve backwards from the
				// fully shown pose.
				lerpTimer = 1;
				// These invokes use string names, so they must match the method names exactly.
				// Both repeat roughly 60 times a second.
				InvokeRepeating("LerpGameInfoMessageOut", .01666f, .01666f);
				InvokeRepeating("AlphaFadeBarsOff", .0166f, .0166f);
			}

			if (lerpPointsInfoOut)
			{
				lerpTimer = 1;
				InvokeRepeating("LerpPointsInfoMessageOut", .01666f, .01666f);
				InvokeRepeating("AlphaFadeBarsOff", .0166f, .0166f);
			}
			if (lerpAdInfoOut)
			{
				lerpTimer = 1;
				InvokeRepeating("LerpAdMessageOut", .01666f, .01666f);
				InvokeRepeating("AlphaFadeBarsOff", .0166f, .0166f);
			}
		}

		// The in methods run from Update every frame, while the out methods run from
		// InvokeRepeating.
		if (lerpGamesInfo)
		{
			LerpInGameInfo();
		}

		if (lerpPointsInfo)
		{
			LerpInPointsInfo();
		}
		if (lerpAdInfo)
		{
			LerpInAdInfo();
		}
	}


	//For the button to not accidentally fade out the text message.
	void StartEnableTouching()
	{
		touchOnce = true;
	}

	/// <summary>
	/// Slides the ad message in. Example at lerpTimer 0.5: SmoothStep gives 0.5, so the sparks x is
	/// -1600 + 0.5 × 2265.9 = -467.05 and the text box y is -2400 + 0.5 × 3000 = -900.
	/// </summary>
	void LerpInAdInfo()
	{
		// On the first frame only, this sets the message, stretches the side bars and starts the
		// bar fade-in.
		if (onceCreateString)
		{
			onceCreateString = false;
			tutorialText.text = "This lets you watch a video ad to earn double experience for 2 hours.";

			blackBoxRight.localScale = new Vector3(1, 1.7f, 1);
			blackBoxLeft.localScale = new Vector3(1, 1.7f, 1);
			blackBoxBottom.localScale = new Vector3(1, .5f, 1);
			InvokeRepeating("AlphaFadeBarsOn", .0166f, .0166f);
		}

		// Mathf.SmoothStep clamps the timer to 0..1, so when the last frame overshoots past 1
		// every piece still lands exactly on its end position.
		lerpTimer += Time.deltaTime * 2;
		
		//Sparks lerp in  points parent x lerp -1600, 666 and y   675
		sparksTrans.localPosition = new Vector3(Mathf.Lerp(-1600, 665.9f, Mathf.SmoothStep(0, 1, lerpTimer)), 675.74f, sparksTrans.localPosition.z);
		
		//Text box lerp in   x is always 0                           y -2400, 600
		textBoxTrans.localPosition = new Vector3(0, Mathf.Lerp(-2400, 600, Mathf.SmoothStep(0, 1, lerpTimer)), textBoxTrans.localPosition.z);
		
		// This lerps from middleParent's own current position, so it eases toward adInfoTrans each
		// frame and sits on it once the factor reaches 1.
		middleParent.position = new Vector3(Mathf.Lerp(middleParent.position.x, adInfoTrans.position.x, Mathf.SmoothStep(0, 1, lerpTimer)),
		                                    Mathf.Lerp(middleParent.position.y, adInfoTrans.position.y, Mathf.SmoothStep(0, 1, lerpTimer)), middleParent.position.z);
		
		//BlackBox lerp in goes up and sides closer, at pos -277, 1757
		blackBoxTop.localPosition = new Vector3(-277, Mathf.Lerp(-5000, 1757.11f, Mathf.SmoothStep(0, 1, lerpTimer)), blackBoxTop.localPosition.z);
		// The side and bottom bars only get fixed x positions here; their y values stay as they
		// are.
		blackBoxRight.localPosition = new Vector3(2263.15f, blackBoxRight.localPosition.y, blackBoxRight.localPosition.z);
		blackBoxLeft.localPosition = new Vector3(-784, blackBoxLeft.localPosition.y, blackBoxLeft.localPosition.z);
		blackBoxBottom.localPosition = new Vector3(540, blackBoxBottom.localPosition.y, blackBoxBottom.localPosition.z);
		// This is reapplied every frame, so during the ad intro the bottom bar shows at 0.62
		// rather than the 0.5 set on the first frame.
		blackBoxBottom.localScale = new Vector3(1, .62f, 1);

		// The in flag is cleared and the out flag is set, but the closing input still waits one
		// more second for StartEnableTouching.
		if (lerpTimer >= 1)
		{
			onceCreateString = true;
			lerpAdInfo = false;
			lerpTimer = 0;
			lerpAdInfoOut = true;
			Invoke("StartEnableTouching", 1);
			//Now can press anything to close the window. (this is in update)
		}
	}

	/// <summary>
	/// Runs on the repeating invoke started by Update and moves lerpTimer from 1 back to 0 through
	/// the same formulas, so each piece slides back along its intro path.
	/// </summary>
	void LerpAdMessageOut()
	{
		// This only clears the flag; the out methods have no one-time setup.
		if (onceCreateString)
		{
			onceCreateString = false;
		}

		lerpTimer -= Time.deltaTime * 2;

		//Sparks lerp in  points parent x lerp -1600, 666 and y   675
		sparksTrans.localPosition = new Vector3(Mathf.Lerp(-1600, 665.9f, Mathf.SmoothStep(0, 1, lerpTimer)), 675.74f, sparksTrans.localPosition.z);
		
		//Text box lerp in   x is always 0                           y -2400, 600
		textBoxTrans.localPosition = new Vector3(0, Mathf.Lerp(-2400, 600, Mathf.SmoothStep(0, 1, lerpTimer)), textBoxTrans.localPosition.z);
		
		// middleParent already sits at adInfoTrans, so this keeps it there while the other pieces
		// move out.
		middleParent.position = new Vector3(Mathf.Lerp(middleParent.position.x, adInfoTrans.position.x, Mathf.SmoothStep(0, 1, lerpTimer)),
		                                    Mathf.Lerp(middleParent.position.y, adInfoTrans.position.y, Mathf.SmoothStep(0, 1, lerpTimer)), middleParent.position.z);
		
		//BlackBox lerp in goes up and sides closer, at pos -277, 1757
		blackBoxTop.localPosition = new Vector3(-277, Mathf.Lerp(-5000, 1757.11f, Mathf.SmoothStep(0, 1, lerpTimer)), blackBoxTop.localPosition.z);
		blackBoxRight.localPosition = new Vector3(2263.15f, blackBoxRight.localPosition.y, blackBoxRight.localPosition.z);
		blackBoxLeft.localPosition = new Vector3(-784, blackBoxLeft.localPosition.y, blackBoxLeft.localPosition.z);
		blackBoxBottom.localPosition = new Vector3(540, blackBoxBottom.localPosition.y, blackBoxBottom.localPosition.z);

		// This stops only this method's own invoke. AlphaFadeBarsOff stops itself and hides the
		// blocker, the text box and the text.
		if (lerpTimer <= 0)
		{
			CancelInvoke("LerpAdMessageOut");
			sparksImage.enabled = false;
			
			lerpAdInfo = false;
			onceCreateString = true;
			lerpAdInfoOut = false;
			lerpTimer = 0;
		}
	}

	/// <summary>
	/// Uses the same scheme as the ad intro, with its own message, a text box end y of 200, a top
	/// bar end y of 1554.9 and left and bottom bars set farther out. Example at lerpTimer 0.25:
	/// SmoothStep gives 0.15625, so the text box y is -2400 + 0.15625 × 2600 = -1993.75.
	/// </summary>
	void LerpInGameInfo()
	{
		if (onceCreateString)
		{
			onceCreateString = false;
			tutorialText.text = "This number determines how many mini-games you play until the match is over.";

			blackBoxRight.localScale = new Vector3(1, 1.7f, 1);
			blackBoxLeft.localScale = new Vector3(1, 1.7f, 1);
			blackBoxBottom.localScale = new Vector3(1, .5f, 1);
			InvokeRepeating("AlphaFadeBarsOn", .0166f, .0166f);
		}

		lerpTimer += Time.deltaTime * 2;

		//Sparks lerp in  points parent x lerp -1600, 666 and y   675
		sparksTrans.localPosition = new Vector3(Mathf.Lerp(-1600, 665.9f, Mathf.SmoothStep(0, 1, lerpTimer)), 675.74f, sparksTrans.localPosition.z);

		//Text box lerp in   x is always 0                           y -2400, 200
		textBoxTrans.localPosition = new Vector3(0, Mathf.Lerp(-2400, 200, Mathf.SmoothStep(0, 1, lerpTimer)), textBoxTrans.localPosition.z);

		middleParent.position = new Vector3(Mathf.Lerp(middleParent.position.x, gamesInfoTrans.position.x, Mathf.SmoothStep(0, 1, lerpTimer)),
		                                    Mathf.Lerp(middleParent.position.y, gamesInfoTrans.position.y, Mathf.SmoothStep(0, 1, lerpTimer)), middleParent.position.z);

		//BlackBox lerp in goes up and sides closer, at pos -277, 1554
		blackBoxTop.localPosition = new Vector3(-277, Mathf.Lerp(-5000, 1554.9f, Mathf.SmoothStep(0, 1, lerpTimer)), blackBoxTop.localPosition.z);
		blackBoxRight.localPosition = new Vector3(2263.15f, blackBoxRight.localPosition.y, blackBoxRight.localPosition.z);
		blackBoxLeft.localPosition = new Vector3(-2312, blackBoxLeft.localPosition.y, blackBoxLeft.localPosition.z);
		blackBoxBottom.localPosition = new Vector3(2411, blackBoxBottom.localPosition.y, blackBoxBottom.localPosition.z);

		if (lerpTimer >= 1)
		{
			onceCreateString = true;
			lerpGamesInfo = false;
			lerpTimer = 0;
			lerpGamesInfoOut = true;
			Invoke("StartEnableTouching", 1);
			//Now can press anything to close the window. (this is in update)
		}
	}

	/// <summary>
	/// Backward pass of the games intro; it ends the same way the ad out method does.
	/// </summary>
	void LerpGameInfoMessageOut()
	{
		if (onceCreateString)
		{
			onceCreateString = false;
		}
		
		lerpTimer -= Time.deltaTime * 2;
		
		//Sparks lerp in  points parent x lerp -1600, 666 and y   675
		sparksTrans.localPosition = new Vector3(Mathf.Lerp(-1600, 665.9f, Mathf.SmoothStep(0, 1, lerpTimer)), 675.74f, sparksTrans.localPosition.z);
		
		//Text box lerp in   x is always 0                           y -2400, 200
		textBoxTrans.localPosition = new Vector3(0, Mathf.Lerp(-2400, 200, Mathf.SmoothStep(0, 1, lerpTimer)), textBoxTrans.localPosition.z);
		
		middleParent.position = new Vector3(Mathf.Lerp(middleParent.position.x, gamesInfoTrans.position.x, Mathf.SmoothStep(0, 1, lerpTimer)),
		                                    Mathf.Lerp(middleParent.position.y, gamesInfoTrans.position.y, Mathf.SmoothStep(0, 1, lerpTimer)), middleParent.position.z);
		
		//BlackBox lerp in goes up and sides closer, at pos -277, 1554
		blackBoxTop.localPosition = new Vector3(-277, Mathf.Lerp(-5000, 1554.9f, Mathf.SmoothStep(0, 1, lerpTimer)), blackBoxTop.localPosition.z);
		blackBoxRight.localPosition = new Vector3(2263.15f, blackBoxRight.localPosition.y, blackBoxRight.localPosition.z);
		blackBoxLeft.localPosition = new Vector3(-2312, blackBoxLeft.localPosition.y, blackBoxLeft.localPosition.z);
		blackBoxBottom.localPosition = new Vector3(2411, blackBoxBottom.localPosition.y, blackBoxBottom.localPosition.z);
		
		if (lerpTimer <= 0)
		{
			CancelInvoke("LerpGameInfoMessageOut");
			sparksImage.enabled = false;
			
			lerpGamesInfo = false;
			onceCreateString = true;
			lerpGamesInfoOut = false;
			lerpTimer = 0;
		}
	}

	/// <summary>
	/// Points variant with taller side bars (2.5), a shorter bottom bar (0.3), sparks ending at x
	/// 597 and y 263.51, and the text box ending at y -300. Example at lerpTimer 0.5: the text box
	/// y is -2400 + 0.5 × 2100 = -1350.
	/// </summary>
	void LerpInPointsInfo()
	{
		if (onceCreateString)
		{
			onceCreateString = false;
			tutorialText.text = "This number determines how many points you have to get until the match is over.";

			blackBoxRight.localScale = new Vector3(1, 2.5f, 1);
			blackBoxLeft.localScale = new Vector3(1, 2.5f, 1);
			blackBoxBottom.localScale = new Vector3(1, .3f, 1);
			InvokeRepeating("AlphaFadeBarsOn", .0166f, .0166f);
		}
		   
		lerpTimer += Time.deltaTime * 2;

		//Sparks lerp in  points parent x lerp -1600, 597 and y 263.51
		sparksTrans.localPosition = new Vector3(Mathf.Lerp(-1600, 597, Mathf.SmoothStep(0, 1, lerpTimer)), 263.51f, sparksTrans.localPosition.z);

		//Text box lerp in   x is always 0                           y -2400, -300
		textBoxTrans.localPosition = new Vector3(0, Mathf.Lerp(-2400, -300, Mathf.SmoothStep(0, 1, lerpTimer)), textBoxTrans.localPosition.z);

		middleParent.position = new Vector3(Mathf.Lerp(middleParent.position.x, pointsInfoTrans.position.x, Mathf.SmoothStep(0, 1, lerpTimer)),
		                                    Mathf.Lerp(middleParent.position.y, pointsInfoTrans.position.y, Mathf.SmoothStep(0, 1, lerpTimer)), middleParent.position.z);

		//BlackBox lerp in goes up and sides closer, at pos -277, 1554
		blackBoxTop.localPosition = new Vector3(-277, Mathf.Lerp(-5000, 1554.9f, Mathf.SmoothStep(0, 1, lerpTimer)), blackBoxTop.localPosition.z);
		blackBoxRight.localPosition = new Vector3(2263.15f, blackBoxRight.localPosition.y, blackBoxRight.localPosition.z);
		blackBoxLeft.localPosition = new Vector3(-2312, blackBoxLeft.localPosition.y, blackBoxLeft.localPosition.z);
		blackBoxBottom.localPosition = new Vector3(2411, blackBoxBottom.localPosition.y, blackBoxBottom.localPosition.z);

		if (lerpTimer >= 1)
		{
			onceCreateString = true;
			lerpPointsInfo = false;
			lerpTimer = 0;
			lerpPointsInfoOut = true;
			Invoke("StartEnableTouching", 1);
			//Now can press anything to close the window. (this is in update)
		}
	}

	/// <summary>
	/// Backward pass of the points intro.
	/// </summary>
	void LerpPointsInfoMessageOut()
	{
		if (onceCreateString)
		{
			onceCreateString = false;
		}
		
		lerpTimer -= Time.deltaTime * 2;
		
		//Sparks lerp in  points parent x lerp -1600, 597 and y 263.51
		sparksTrans.localPosition = new Vector3(Mathf.Lerp(-1600, 597, Mathf.SmoothStep(0, 1, lerpTimer)), 263.51f, sparksTrans.localPosition.z);
		
		//Text box lerp in   x is always 0                           y -2400, -300
		textBoxTrans.localPosition = new Vector3(0, Mathf.Lerp(-2400, -300, Mathf.SmoothStep(0, 1, lerpTimer)), textBoxTrans.localPosition.z);
		
		middleParent.position = new Vector3(Mathf.Lerp(middleParent.position.x, pointsInfoTrans.position.x, Mathf.SmoothStep(0, 1, lerpTimer)),
		                                    Mathf.Lerp(middleParent.position.y, pointsInfoTrans.position.y, Mathf.SmoothStep(0, 1, lerpTimer)), middleParent.position.z);
		
		//BlackBox lerp in goes up and sides closer, at pos -277, 1554
		blackBoxTop.localPosition = new Vector3(-277, Mathf.Lerp(-5000, 1554.9f, Mathf.SmoothStep(0, 1, lerpTimer)), blackBoxTop.localPosition.z);
		blackBoxRight.localPosition = new Vector3(2263.15f, blackBoxRight.localPosition.y, blackBoxRight.localPosition.z);
		blackBoxLeft.localPosition = new Vector3(-2312, blackBoxLeft.localPosition.y, blackBoxLeft.localPosition.z);
		blackBoxBottom.localPosition = new Vector3(2411, blackBoxBottom.localPosition.y, blackBoxBottom.localPosition.z);
		
		if (lerpTimer <= 0)
		{
			CancelInvoke("LerpPointsInfoMessageOut");
			sparksImage.enabled = false;
			
			lerpPointsInfo = false;
			onceCreateString = true;
			lerpPointsInfoOut = false;
			lerpTimer = 0;
		}
	}

	/// <summary>
	/// Adds 0.02 alpha per tick to every bar and stops at 0.7. From fully clear that takes about 35
	/// ticks, roughly 0.58 s at the 0.0166 s interval. It reads index 0, so allBlackBoxImages must
	/// hold at least one image.
	/// </summary>
	void AlphaFadeBarsOn()
	{
		lerpBlackColor = allBlackBoxImages[0].color;
		lerpBlackColor.a += .02f;
		
		for (int i = 0; i < allBlackBoxImages.Length; i++)
		{
			allBlackBoxImages[i].color = lerpBlackColor;
		}
		
		if (lerpBlackColor.a >= .7f)
		{
			CancelInvoke("AlphaFadeBarsOn");
		}
	}

	/// <summary>
	/// Mirror of the fade-in: 0.02 alpha comes off per tick, so from 0.7 it takes about 35 ticks, a
	/// little longer than the half-second out lerp. When alpha reaches 0, this step closes the
	/// whole pop-up.
	/// </summary>
	void AlphaFadeBarsOff()
	{
		lerpBlackColor = allBlackBoxImages[0].color;
		lerpBlackColor.a -= .02f;
		
		for (int i = 0; i < allBlackBoxImages.Length; i++)
		{
			allBlackBoxImages[i].color = lerpBlackColor;
		}
		
		if (lerpBlackColor.a <= 0)
		{
			for (int i = 0; i < allBlackBoxImages.Length; i++)
			{
				allBlackBoxImages[i].enabled = false;
			}
			
			CancelInvoke("AlphaFadeBarsOff");
			blockAllImage.enabled = false;

			textBoxImage.enabled = false;
			tutorialText.enabled = false;
			// With the component disabled, Update stops until the next button press.
			this.enabled = false;
		}
	}

}
