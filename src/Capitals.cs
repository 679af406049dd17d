/*
 * Sets the texts GameControler shows; scoring and rounds come unchanged from its base flow.
 */
using UnityEngine;

public class Capitals : GameControler
{
	public static Capitals cs;

	void Awake ()
	{
		cs = this;
		title = "Capitals";
		rules = "Tap when the city is the capital of the country.";
		falseText = "Not the capital";
		trueText = "That is the capital!";
	}
}
