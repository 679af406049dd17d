/*
 * Stores itself as the static instance and fills in Plus Pattern's title, rules and result texts.
 */
using UnityEngine;

public class PlusPattern : GameControler
{
	public static PlusPattern pps;

	void Awake ()
	{
		pps = this;
		title = "Plus Pattern";
		rules = "Tap when the next number keeps the adding pattern.";
		falseText = "The pattern breaks";
		trueText = "The pattern holds!";
	}
}
