/*
 * Stores itself as the static instance and sets Word Rhyme's texts.
 */
using UnityEngine;

public class WordRhyme : GameControler
{
	public static WordRhyme wrs;

	void Awake ()
	{
		wrs = this;
		title = "Word Rhyme";
		rules = "Tap when the two words rhyme.";
		falseText = "No rhyme";
		trueText = "They rhyme!";
	}
}
