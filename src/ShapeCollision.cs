/*
 * Registers itself as the static instance and sets Shape Collision's title, rules and result
 * texts.
 */
using UnityEngine;

public class ShapeCollision : GameControler
{
	public static ShapeCollision scs;

	void Awake ()
	{
		scs = this;
		title = "Shape Collision";
		rules = "Tap when the two shapes touch.";
		falseText = "No collision";
		trueText = "Collision!";
	}
}
