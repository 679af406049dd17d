/*
 * Registers itself as the static instance and fills in Multiply Equations' title, rules and result
 * texts.
 */
using UnityEngine;

public class MultiplyEquations : GameControler
{
	public static MultiplyEquations mes;

	void Awake ()
	{
		mes = this;
		title = "Multiply Equations";
		rules = "Tap when the multiplication is right.";
		falseText = "Wrong product";
		trueText = "Right product!";
	}
}
