/*
 * Tests startup from the menu: the labels follow the locale string passed to Game.Start, a restart
 * with keepSettings keeps the first language, and text resources rewritten with Windows line ends
 * still load. Each test checks menu labels, textures, or that EngineLoop stopped.
 */
using System;
using System.IO;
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
		// The German locale here is ignored: the English labels from the first start stay because
		// settings are kept.
		Game.Start("de_DE.UTF-8", keepSettings: true);
		Assert.Contains("Single game", Game.Labels());
		Game.Do("key escape");
		Assert.False(EngineLoop.Running);
	}

	[Fact]
	public void TextsAndLayoutsSavedWithWindowsLineEndsAndACommentLineStillGiveTheMenu()
	{
		Game.Start();
		string resources = Path.GetFullPath("Assets/Resources");
		string copy = Path.Combine(Directory.CreateTempSubdirectory("mathe_trainer").FullName, "Assets", "Resources");
		foreach (string file in Directory.GetFiles(resources, "*", SearchOption.AllDirectories))
		{
			string to = Path.Combine(copy, Path.GetRelativePath(resources, file));
			Directory.CreateDirectory(Path.GetDirectoryName(to));
			if (file.EndsWith(".txt"))
			{
				// Each .txt file gets a leading comment line and has every \n turned into \r\n, so
				// loading must tolerate both.
				File.WriteAllText(to, (" // saved on Windows\n" + File.ReadAllText(file)).Replace("\n", "\r\n"));
			}
			else
			{
				File.Copy(file, to);
			}
		}
		// Two levels above the copied Assets/Resources is the temp root, so the restart reads the
		// altered copy.
		Environment.CurrentDirectory = Path.Combine(copy, "..", "..");
		Game.Start(keepSettings: true);
		Assert.Equal(new[] { "Single game", "Online game", "Training", "High scores", "Setup", "Quit" }, Game.Labels());
		Assert.Contains("gui_1/button", Game.Textures());
		Assert.Contains("fx/wolke", Game.Textures());
	}
}
