/*
 * Sets the title, rules and state texts that GameControler's rounds display.
 */
using UnityEngine;

public class Flags : GameControler
{
	public static Flags fs;

	void Awake ()
	{
		fs = this;
		title = "Flags";
		rules = "Tap when the flag belongs to the country named.";
		falseText = "Wrong flag";
		trueText = "Right flag!";
	}
}
