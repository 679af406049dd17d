/*
 * Stores itself as the static instance and fills in Hole In The Wall's title, rules and result
 * texts.
 */
using UnityEngine;

public class HoleInTheWall : GameControler
{
	public static HoleInTheWall hitws;

	void Awake ()
	{
		hitws = this;
		title = "Hole In The Wall";
		rules = "Tap when the shape fits the hole in the wall.";
		falseText = "It does not fit";
		trueText = "It fits!";
	}
}
