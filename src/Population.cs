/*
 * Registers itself as the static instance and sets Population's title, rules and result texts.
 */
using UnityEngine;

public class Population : GameControler
{
	public static Population ps;

	void Awake ()
	{
		ps = this;
		title = "Population";
		rules = "Tap when the country on top has more people.";
		falseText = "Fewer people";
		trueText = "More people!";
	}
}
