/*
 * Stores itself as the static instance and fills in the Multiply Pattern game's title, rules and
 * result texts.
 */
using UnityEngine;

public class MultiplyPattern : GameControler
{
	public static MultiplyPattern mps;

	void Awake ()
	{
		mps = this;
		title = "Multiply Pattern";
		rules = "Tap when the next number keeps the multiplying pattern.";
		falseText = "The pattern breaks";
		trueText = "The pattern holds!";
	}
}
