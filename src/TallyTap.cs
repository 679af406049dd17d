/*
 * Stores itself as the static instance and fills in Tally Tap's title, rules and result texts.
 */
using UnityEngine;

public class TallyTap : GameControler
{
	public static TallyTap tts;

	void Awake ()
	{
		tts = this;
		title = "Tally Tap";
		rules = "Tap when the tally marks match the number shown.";
		falseText = "Wrong tally";
		trueText = "Right tally!";
	}
}
