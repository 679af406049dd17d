/*
 * Registers itself as the static instance and sets Tic Tac Toe's title, rules and result texts.
 */
using UnityEngine;

public class TicTacToe : GameControler
{
	public static TicTacToe ttts;

	void Awake ()
	{
		ttts = this;
		title = "Tic Tac Toe";
		rules = "Tap when someone gets three in a row.";
		falseText = "No three in a row";
		trueText = "Three in a row!";
	}
}
