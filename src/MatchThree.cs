/*
 * Stores itself as the static instance and sets Match Three's title, rules and result texts.
 */
using UnityEngine;

public class MatchThree : GameControler
{
	public static MatchThree mts;

	void Awake ()
	{
		mts = this;
		title = "Match Three";
		rules = "Tap when three of a kind line up.";
		falseText = "No match";
		trueText = "Three of a kind!";
	}
}
