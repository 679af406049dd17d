/*
 * Stores itself as the static instance and fills in Puzzle Connect's title, rules and result
 * texts.
 */
using UnityEngine;

public class PuzzleConnect : GameControler
{
	public static PuzzleConnect pcs;

	void Awake ()
	{
		pcs = this;
		title = "Puzzle Connect";
		rules = "Tap when the puzzle pieces fit together.";
		falseText = "The pieces do not fit";
		trueText = "The pieces fit!";
	}
}
