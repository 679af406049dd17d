/*
 * Registers itself as the static instance and sets Simple Equations' title, rules and result
 * texts.
 */
using UnityEngine;

public class SimpleEquations : GameControler
{
	public static SimpleEquations ses;

	void Awake ()
	{
		ses = this;
		title = "Simple Equations";
		rules = "Tap when the equation is right.";
		falseText = "Wrong answer";
		trueText = "Right answer!";
	}
}
