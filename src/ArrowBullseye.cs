/*
 * Sets the texts GameControler shows, and plays the arrow-hit sound whenever a round's state turns
 * true.
 */
using UnityEngine;

public class ArrowBullseye : GameControler
{
	public static ArrowBullseye abs;

	void Awake ()
	{
		abs = this;
		title = "Arrow Bullseye";
		rules = "Tap when the arrow hits the bullseye.";
		falseText = "The arrow missed";
		trueText = "Bullseye!";
	}

	protected override void OnTrue ()
	{
		AudioControler.aCS.ArrowHitFX ();
	}
}
