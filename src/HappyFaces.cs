/*
 * Registers itself as the static instance and sets Happy Faces' title, rules and result texts.
 */
using UnityEngine;

public class HappyFaces : GameControler
{
	public static HappyFaces hfs;

	void Awake ()
	{
		hfs = this;
		title = "Happy Faces";
		rules = "Tap when every face is happy.";
		falseText = "A face is sad";
		trueText = "All happy!";
	}
}
