using UnityEngine;

public class CenterTheGauge : GameControler
{
	public static CenterTheGauge ctgs;

	void Awake ()
	{
		ctgs = this;
		title = "Center The Gauge";
		rules = "Tap when the ball is in the centre of the gauge.";
		falseText = "The ball is off centre";
		trueText = "The ball is in the centre!";
	}

	protected override void Hit ()
	{
		// Points fall from 20 as the ball drifts away from the centre
		Score.ss.UpdateBallInCenterScore (timeSinceTrue, Mathf.Lerp (20f, 5f, timeSinceTrue / roundLength));
	}
}
