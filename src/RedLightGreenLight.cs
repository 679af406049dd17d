/*
 * Sets up the Red Light Green Light texts, and its OnFalse and OnTrue overrides play the red light
 * or green light sound instead.
 */
using UnityEngine;

public class RedLightGreenLight : GameControler
{
	public static RedLightGreenLight rlgls;

	void Awake ()
	{
		rlgls = this;
		title = "Red Light Green Light";
		rules = "Tap on green, never on red.";
		falseText = "Red light";
		trueText = "Green light!";
	}

	protected override void OnFalse ()
	{
		AudioControler.aCS.RedLightSound ();
	}

	protected override void OnTrue ()
	{
		AudioControler.aCS.GreenLightSound ();
	}
}
