/*
 * Turns on the assigned canvas, its scaler and its raycaster in Awake, so the UI draws and takes
 * input from the start.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasFix : MonoBehaviour
{
	public Canvas canvas;
	public CanvasScaler scaler;
	public GraphicRaycaster raycaster;

	void Awake ()
	{
		scaler.enabled = true;
		canvas.enabled = true;
		raycaster.enabled = true;
	}

	void Start ()
	{
		
	}

	void Update ()
	{
		
	}
}
