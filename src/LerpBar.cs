/*
 * Drives two bars at the screen's left and right edges that shrink in height as a round runs;
 * Awake publishes the instance through the static lbs field for other scripts. Start places the
 * bars at 3% and 97% of the viewport width, 10 units in front of the main camera, and records the
 * left bar's scale as full height.
 */
using UnityEngine;

public class LerpBar : MonoBehaviour 
{
	public static LerpBar lbs;
	public SpriteRenderer leftBar;
	public SpriteRenderer rightBar;
	private Vector3 startLerp, endLerp;


	void Awake () 
	{
		lbs = this;	
	}
	
	void Start () 
	{
		leftBar.transform.localPosition = Camera.main.ViewportToWorldPoint(new Vector3(.03f, .5f, 10));
		rightBar.transform.localPosition = Camera.main.ViewportToWorldPoint(new Vector3(.97f, .5f, 10));

		

		startLerp = new Vector3(leftBar.transform.localScale.x, leftBar.transform.localScale.y, leftBar.transform.localScale.z);
		endLerp = new Vector3(leftBar.transform.localScale.x, 0, leftBar.transform.localScale.z);
	}

	public void ShowLerpBars()
	{
		leftBar.enabled = true;
		rightBar.enabled = true;
	}

	public void NoLerpBars()
	{
		leftBar.enabled = false;
		rightBar.enabled = false;
		
		leftBar.transform.localScale = new Vector2(leftBar.transform.localScale.x, 1);
		rightBar.transform.localScale = new Vector2(rightBar.transform.localScale.x, 1);
	}

	public void LerpTheBars(float timer, float roundLength)
	{
		// Vector3.Lerp clamps t to 0..1, so a timer of 15 in a 30-long round gives half height,
		// and any timer past roundLength leaves the height at 0.
		leftBar.transform.localScale = Vector3.Lerp(startLerp, endLerp, timer/roundLength);
		rightBar.transform.localScale = Vector3.Lerp(startLerp, endLerp, timer/roundLength);
	}
}
