using Xunit;

public class StartUpTests
{
	[Fact]
	public void WakesWithTheLocalTabAndFirstRunDefaults()
	{
		Game.Start(skipGuide: false);
		Game.Wait(2);
		Assert.True(Game.Shows("Coins: 0"));
		Assert.True(Game.Shows("Hearts: 5 / 5"));
		Assert.Equal(10, UnityEngine.PlayerPrefs.GetInt("GameAmount"));
		Assert.Equal(0, UnityEngine.PlayerPrefs.GetInt("PointAmount"));
	}
}
