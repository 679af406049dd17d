/*
 * Sets the texts GameControler shows and keeps its base round flow and scoring.
 */
using UnityEngine;

public class CircleIllusion : GameControler
{
	public static CircleIllusion cis;

	void Awake ()
	{
		cis = this;
		title = "Circle Illusion";
		rules = "Tap when the two middle circles are the same size.";
		falseText = "The circles differ";
		trueText = "Same size!";
	}
}
