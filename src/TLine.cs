/*
 * Registers itself as the static instance and sets T Line's texts.
 */
using UnityEngine;

public class TLine : GameControler
{
	public static TLine tls;

	void Awake ()
	{
		tls = this;
		title = "T Line";
		rules = "Tap when the two lines form a T.";
		falseText = "Not a T";
		trueText = "A T!";
	}
}
