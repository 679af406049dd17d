/*
 * Sets the texts GameControler shows, and plays a shot sound on each scoring tap before the usual
 * scoring.
 */
using UnityEngine;

public class Astroids : GameControler
{
	public static Astroids aS;

	void Awake ()
	{
		aS = this;
		title = "Astroids";
		rules = "Tap to shoot when an asteroid crosses your sights.";
		falseText = "Nothing in your sights";
		trueText = "Asteroid in sight!";
	}

	protected override void Hit ()
	{
		AudioControler.aCS.AstroidsShotFX ();
		base.Hit ();
	}
}
