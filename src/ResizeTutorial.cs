/*
 * Lays out the tutorial screen once in Start. The bottom stack (curved bottom, answer box, curved
 * bar and their texts) is built upward, and the top panel with its curved piece is built downward.
 * Heights scale with the canvas height, but the 100 and 5 offsets are fixed canvas units. Awake
 * exposes the instance through rts.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResizeTutorial : MonoBehaviour {

	public static ResizeTutorial rts;
	public float screenHeight;
	public Canvas mainCanvas;
	public Image pannelTop;
	public Image curvedTop;
	public Image curvedBar;
	public Image answerBox;
	public Text correctText;
	public Image curvedBot;
	public Text startText;

	void Awake () {
		rts = this;
	}

	void Start () {
		screenHeight = mainCanvas.GetComponent<RectTransform>().sizeDelta.y;

		curvedBot.rectTransform.sizeDelta = new Vector2(curvedBot.rectTransform.sizeDelta.x, screenHeight * 0.052734375f);
		// On a 1024-high canvas curvedBot is 54 tall, centred at -(1024 - 100) + 27 = -897.
		curvedBot.rectTransform.localPosition = new Vector2(curvedBot.rectTransform.localPosition.x, -(screenHeight - 100) + curvedBot.rectTransform.sizeDelta.y / 2);

		startText.rectTransform.localPosition = new Vector2 (startText.rectTransform.localPosition.x, curvedBot.rectTransform.localPosition.y);

		answerBox.rectTransform.sizeDelta = new Vector2(answerBox.rectTransform.sizeDelta.x, screenHeight * 0.07421875f);
		// Puts the answer box's lower edge a gap above curvedBot's top: -897 + (76 - 54)/2 + 54 +
		// 10 = -822. Its bottom at -860 is then 10 above -870.
		answerBox.rectTransform.localPosition = new Vector2 (answerBox.rectTransform.localPosition.x, curvedBot.rectTransform.localPosition.y + (answerBox.rectTransform.sizeDelta.y - 
		                                                                                         curvedBot.rectTransform.sizeDelta.y) / 2 + curvedBot.rectTransform.sizeDelta.y + 
		                                                                                         screenHeight * 0.009765625f);

		correctText.rectTransform.localPosition = new Vector2 (correctText.rectTransform.localPosition.x, answerBox.rectTransform.localPosition.y);
		
		curvedBar.rectTransform.localPosition = new Vector2(curvedBar.rectTransform.localPosition.x, answerBox.rectTransform.localPosition.y - screenHeight * 0.0073242188f);

		pannelTop.rectTransform.sizeDelta = new Vector2(pannelTop.rectTransform.sizeDelta.x, screenHeight * 0.15625f);
		// At 1024 high the panel is 160 tall, centred at -80 + 100 = 20.
		pannelTop.rectTransform.localPosition = new Vector2 (pannelTop.rectTransform.localPosition.x, -(pannelTop.rectTransform.sizeDelta.y / 2f) + 100);

		curvedTop.rectTransform.sizeDelta = new Vector2(curvedTop.rectTransform.sizeDelta.x, screenHeight * 0.07080078f);
		// Hangs the curved top under the panel, overlapping it by 5: 20 - 80 - 36.25 + 5 = -91.25.
		curvedTop.rectTransform.localPosition = new Vector2 (curvedTop.rectTransform.localPosition.x, pannelTop.rectTransform.localPosition.y - pannelTop.rectTransform.sizeDelta.y / 2 - curvedTop.rectTransform.sizeDelta.y / 2
		                                                    + 5f);
	}
}
