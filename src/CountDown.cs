/*
 * Only sets the title, rules and state texts; GameControler runs the rounds.
 */
using UnityEngine;

public class CountDown : GameControler
{
	public static CountDown cds;

	void Awake ()
	{
		cds = this;
		title = "Count Down";
		rules = "Tap when the count reaches zero.";
		falseText = "Not zero yet";
		trueText = "Zero!";
	}
}
