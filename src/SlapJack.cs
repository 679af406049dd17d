/*
 * Sets up Slap Jack's texts, and overrides Hit and Wrong to use Score's middle-reflex scoring,
 * which gets timeSinceTrue, roundLength and maxPointTimer on a hit.
 */
using UnityEngine;

public class SlapJack : GameControler
{
	public static SlapJack sjs;

	void Awake ()
	{
		sjs = this;
		title = "Slap Jack";
		rules = "Slap your button when a jack is played.";
		falseText = "Not a jack";
		trueText = "Jack!";
	}

	protected override void Hit ()
	{
		Score.ss.UpdateScoreMiddleReflex (timeSinceTrue, roundLength, maxPointTimer);
	}

	protected override void Wrong ()
	{
		Score.ss.NotTrueMiddleReflex (falseText);
	}
}
