/*
 * Registers itself as the static instance and sets Logo Tap's title, rules and result texts.
 */
using UnityEngine;

public class LogoTap : GameControler
{
	public static LogoTap lts;

	void Awake ()
	{
		lts = this;
		title = "Logo Tap";
		rules = "Tap when the logo is the right way round.";
		falseText = "The logo is flipped";
		trueText = "The logo is right!";
	}
}
