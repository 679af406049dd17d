/*
 * Once at start, stores in public fields the canvas width, the screen width in inches from
 * Screen.dpi, and the canvas units per screen pixel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResizeTest : MonoBehaviour {

	public Image testImage;
	public Canvas mainCanvas;
	public float screenWidth;
	public float SCALE;
	public float screenScaleWidth;
	public float canvasMath;

	void Start () {
		screenWidth = mainCanvas.GetComponent<RectTransform> ().sizeDelta.x;

		screenScaleWidth = Screen.width / Screen.dpi;

		canvasMath = screenWidth / Screen.width;
	}

	void Update () {
	}
}
