/*
 * Sets the texts GameControler shows; rounds and scoring stay the base ones.
 */
using UnityEngine;

public class ColorWords : GameControler
{
	public static ColorWords cws;

	void Awake ()
	{
		cws = this;
		title = "Color Words";
		rules = "Tap when the word names the colour it is written in.";
		falseText = "Word and colour differ";
		trueText = "Word and colour match!";
	}
}
