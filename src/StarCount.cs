/*
 * Stores itself as the static instance and fills in Star Count's title, rules and result texts.
 */
using UnityEngine;

public class StarCount : GameControler
{
	public static StarCount scs;

	void Awake ()
	{
		scs = this;
		title = "Star Count";
		rules = "Tap when the number of stars matches the number shown.";
		falseText = "Wrong count";
		trueText = "Right count!";
	}
}
