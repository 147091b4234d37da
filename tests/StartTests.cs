using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartsToTheMenuInTheSystemLanguageAndTheQuitButtonEndsIt()
	{
		Game.Start("de_DE.UTF-8");
		Assert.Equal(new[] { "Einzelspiel", "Online-Spiel", "Training", "Bestenliste", "Einstellungen", "Beenden" }, Game.Labels());
		Game.Tap("Beenden");
		Assert.False(EngineLoop.Running);
	}

	[Fact]
	public void TheFirstLanguageIsKeptOnRestartAndEscapeEndsTheGame()
	{
		Game.Start("en_US.UTF-8");
		Assert.Contains("Single game", Game.Labels());
		Game.Start("de_DE.UTF-8", keepSettings: true);
		Assert.Contains("Single game", Game.Labels());
		Game.Do("key escape");
		Assert.False(EngineLoop.Running);
	}
}
