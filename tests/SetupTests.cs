/*
 * Walks the setup screens by tapping labels and arrow textures, starting under a German LANG so
 * the German menu names are tapped first. It then checks the drawn textures and labels, including
 * after a restart that keeps settings.
 */
using System;
using System.Linq;
using Xunit;

public class SetupTests
{
	private static void OpenGraphics(bool start = true)
	{
		if (start)
		{
			Game.Start("de_DE.UTF-8");
		}
		Game.Tap("Einstellungen");
		Game.Tap("Grafik");
	}

	private static string Design() => Game.Labels().First(l => l.StartsWith("Design "));

	private static string Avatar() => Game.Textures().First(t => t.StartsWith("avatar/"));

	[Fact]
	public void GraphicsChoicesApplyAtOnceAndAreKeptAfterRestart()
	{
		OpenGraphics();
		Assert.Contains("gfx/flag_de", Game.Textures());
		// The three rows of arrows are told apart by index: 0 design, 1 language, 2 avatar.
		// Texture names carry the design number, so after the switch they are gui_2.
		Game.TapImage("gui_1/arrow_right", 0);
		Assert.Equal("Design 2", Design());
		Assert.Contains("gui_2/button", Game.Textures());
		Game.TapImage("gui_2/arrow_right", 1);
		Assert.Contains("gfx/flag_en", Game.Textures());
		Assert.Contains("Back", Game.Labels());
		Game.TapImage("gui_2/arrow_right", 2);
		Assert.Equal("avatar/jacob/profil", Avatar());
		Game.Start("de_DE.UTF-8", keepSettings: true);
		Assert.Contains("gui_2/button", Game.Textures());
		// After the restart, the saved English choice wins over the German LANG.
		Assert.Contains("Single game", Game.Labels());
		Game.Tap("Setup");
		Game.Tap("Graphics");
		Assert.Equal("Design 2", Design());
		Assert.Equal("avatar/jacob/profil", Avatar());
	}

	[Fact]
	public void DesignLanguageAndAvatarWrapBothWays()
	{
		OpenGraphics();
		// Left from design 1 wraps to 3, and right from 3 goes back to 1.
		Game.TapImage("gui_1/arrow_left", 0);
		Assert.Equal("Design 3", Design());
		Game.TapImage("gui_3/arrow_right", 0);
		Assert.Equal("Design 1", Design());
		Game.TapImage("gui_1/arrow_left", 1);
		Assert.Contains("gfx/flag_en", Game.Textures());
		Game.TapImage("gui_1/arrow_right", 1);
		Assert.Contains("gfx/flag_de", Game.Textures());
		Game.TapImage("gui_1/arrow_left", 2);
		Assert.Equal("avatar/rhino/profil", Avatar());
		Game.TapImage("gui_1/arrow_right", 2);
		Assert.Equal("avatar/kroko/profil", Avatar());
	}

	[Fact]
	public void SoundIsSwitchedKeptAndTheClickPlaysOnlyWhenOn()
	{
		Game.Start();
		Game.Tap("Setup");
		Assert.Contains("sound: sound/click", Game.Log(() => Game.Tap("Sound")));
		// The marker is drawn on the rect of whichever choice is set.
		Assert.Equal(Game.RectOf("Sound on"), Game.RectOf("gui_1/sound_marker"));
		Game.Tap("Sound off");
		Assert.Equal(Game.RectOf("Sound off"), Game.RectOf("gui_1/sound_marker"));
		// With sound off, tapping Back logs no sound.
		Assert.DoesNotContain("sound: ", Game.Log(() => Game.Tap("Back")));
		Game.Start(keepSettings: true);
		Game.Tap("Setup");
		Game.Tap("Sound");
		Assert.Equal(Game.RectOf("Sound off"), Game.RectOf("gui_1/sound_marker"));
	}

	[Fact]
	public void InfoShowsTheCreditsInTheCurrentLanguageAndAccountAndInfoGoBack()
	{
		Game.Start("de_DE.UTF-8");
		Game.Tap("Einstellungen");
		Game.Tap("Konto");
		Game.Tap("Zurück");
		Game.Tap("Info");
		string credits = Game.Labels()[0];
		// The credits are one label, with its sections set apart by newlines.
		Assert.StartsWith("Idee:\n", credits);
		Assert.Contains("Beratung:\n", credits);
		Assert.Contains("Programmierung:\n", credits);
		Game.Tap("Zurück");
		Assert.Contains("Grafik", Game.Labels());
	}

	[Fact]
	public void TheOnlineGameScreenOpensFromTheMenuAndGoesBack()
	{
		Game.Start();
		Game.Tap("Online game");
		// That screen draws no label but Back.
		Assert.Equal(new[] { "Back" }, Game.Labels());
		Game.Tap("Back");
		Assert.Contains("Online game", Game.Labels());
	}
}
