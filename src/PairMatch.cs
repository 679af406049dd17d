/*
 * Registers itself as the static instance and sets Pair Match's texts.
 */
using UnityEngine;

public class PairMatch : GameControler
{
	public static PairMatch pms;

	void Awake ()
	{
		pms = this;
		title = "Pair Match";
		rules = "Tap when the two cards make a pair.";
		falseText = "Not a pair";
		trueText = "A pair!";
	}
}
