/*
 * Mirror of ResizeBox with every vertical offset negated. The button sits below the parent's
 * origin, and the question and colour-tap boxes stack below the border.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResizeBoxTop : MonoBehaviour {

	public Image theButton;
	public Image theBoarder;
	public Text blankText;
	public Text theScoreText;
	public Image questionBox;
	public Image colorTapBox;
	public Canvas mainCanvas;
	private float screenHeight;
	
	void Start () {
		screenHeight = mainCanvas.GetComponent<RectTransform>().sizeDelta.y;
		
		theButton.rectTransform.sizeDelta = new Vector2 (theButton.rectTransform.sizeDelta.x, screenHeight * 0.119628906f);
		// On a 1024-high canvas: y = -61.25 - 14.5 = -75.75.
		theButton.rectTransform.localPosition = new Vector2 (theButton.rectTransform.localPosition.x, -(theButton.rectTransform.sizeDelta.y / 2f) - screenHeight * 0.014160156f);
		
		theBoarder.rectTransform.sizeDelta = new Vector2(theBoarder.rectTransform.sizeDelta.x, screenHeight * 0.12939453f);
		theBoarder.rectTransform.localPosition = new Vector2 (theBoarder.rectTransform.localPosition.x, theButton.rectTransform.localPosition.y);
		
		blankText.rectTransform.sizeDelta = new Vector2(theBoarder.rectTransform.sizeDelta.x * 1.025f, theBoarder.rectTransform.sizeDelta.y * 1.05f);
		blankText.rectTransform.localPosition = new Vector2 (0f, 0f);
		
		theScoreText.rectTransform.localPosition = new Vector2 (theScoreText.rectTransform.localPosition.x, theButton.rectTransform.localPosition.y / 2f);
		
		
		questionBox.rectTransform.sizeDelta = new Vector2(questionBox.rectTransform.sizeDelta.x, screenHeight * 0.08886719f);
		// The double negation gives the border y minus (half border + half box + gap). At 1024
		// high: -75.75 - (66.25 + 45.5 + 12) = -199.5, which is 12 units below the border's lower
		// edge.
		questionBox.rectTransform.localPosition = new Vector2 (questionBox.rectTransform.localPosition.x, -(-theBoarder.rectTransform.localPosition.y + theBoarder.rectTransform.sizeDelta.y / 2f + 
		                                                                                               questionBox.rectTransform.sizeDelta.y / 2f + screenHeight * 0.01171875f));
		
		colorTapBox.rectTransform.sizeDelta = new Vector2(colorTapBox.rectTransform.sizeDelta.x, screenHeight * 0.09423828f);
		colorTapBox.rectTransform.localPosition = new Vector2 (colorTapBox.rectTransform.localPosition.x, questionBox.rectTransform.localPosition.y);
	}
}
