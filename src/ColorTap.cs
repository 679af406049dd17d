/*
 * Sets the title, rules and state texts; GameControler runs everything else unchanged.
 */
using UnityEngine;

public class ColorTap : GameControler
{
	public static ColorTap cts;

	void Awake ()
	{
		cts = this;
		title = "Color Tap";
		rules = "Tap when the screen turns the colour that is named.";
		falseText = "Wrong colour";
		trueText = "Right colour!";
	}
}
