/*
 * Reads the sizes and positions that the layout scripts give their elements a tenth of a second
 * after launch and compares them with fixed values, most to one decimal place.
 */
using UnityEngine;
using Xunit;

public class LayoutTests
{
	/// <summary>
	/// Y and H read the y of an element's local position and of its size delta through Game.Get
	/// paths.
	/// </summary>
	static float Y(string path) => Game.Get<Vector3>(path + ".rectTransform.localPosition").y;
	static float H(string path) => Game.Get<Vector2>(path + ".rectTransform.sizeDelta").y;

	[Fact]
	public void TheLayoutScriptsSizeAndPlaceTheirElementsFromTheCanvas()
	{
		Game.Start();
		Game.Wait(0.1f);
		Assert.Equal(229.7f, H("ResizeBot.theButton"), 1);
		Assert.Equal(142.0f, Y("ResizeBot.theButton"), 1);
		// ResizeTop matches ResizeBot with the same 142 magnitude and the opposite sign.
		Assert.Equal(-142.0f, Y("ResizeTop.theButton"), 1);
		Assert.Equal(248.4f, H("ResizeBox.theBoarder"), 1);
		Assert.Equal(374.06f, Y("ResizeBox.questionBox"), 1);
		Assert.Equal(-374.06f, Y("ResizeBoxTop.colorTapBox"), 1);
		Assert.Equal(-1820f + 50.6f, Y("ResizeTutorial.curvedBot"), 1);
		// The main menu's correct text sits at exactly the same height as the tutorial answer box.
		Assert.Equal(Y("ResizeTutorial.answerBox"), Y("MainMenu.correctText"));
		Assert.Equal(1f, Game.Get<float>("ResizeTest.canvasMath"));
		Assert.Equal(2.7f, Game.Get<float>("ResizeTest.screenScaleWidth"), 2);
		Assert.Equal(32.4f, Game.Get<Vector3>("LerpBar.leftBar.transform.localPosition").x, 2);
		Assert.Equal(1047.6f, Game.Get<Vector3>("LerpBar.rightBar.transform.localPosition").x, 2);
		Assert.Equal(960f, Game.Get<Vector3>("LerpBar.rightBar.transform.localPosition").y);
	}
}
