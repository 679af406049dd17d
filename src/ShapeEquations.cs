/*
 * Stores itself as the static instance and fills in Shape Equations' title, rules and result
 * texts.
 */
using UnityEngine;

public class ShapeEquations : GameControler
{
	public static ShapeEquations ses;

	void Awake ()
	{
		ses = this;
		title = "Shape Equations";
		rules = "Tap when the shapes add up to the number shown.";
		falseText = "Wrong sum";
		trueText = "Right sum!";
	}
}
