/*
 * Sets the texts GameControler shows, and plays the connect-four sound whenever a round's state
 * turns true.
 */
using UnityEngine;

public class ConnectFour : GameControler
{
	public static ConnectFour cfs;

	void Awake ()
	{
		cfs = this;
		title = "Connect Four";
		rules = "Tap when four pieces connect in a row.";
		falseText = "No four in a row";
		trueText = "Four in a row!";
	}

	protected override void OnTrue ()
	{
		AudioControler.aCS.Connect4Sound ();
	}
}
