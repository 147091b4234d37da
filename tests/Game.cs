using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program's own scene (Program.Scene) in a new working folder that links the game's
/// 001_part, as the start does from the repo root, with settings in memory; then plays commands.
/// </summary>
static class Game
{
	private static readonly string repo = FindRepo(AppContext.BaseDirectory);

	private static string FindRepo(string dir) =>
		Directory.Exists(Path.Combine(dir, "001_part", "Resources")) ? dir : FindRepo(Path.GetDirectoryName(dir));

	/// <summary>keepSettings: a restart with the settings of the last run.</summary>
	public static void Start(string lang = "en_US.UTF-8", bool keepSettings = false)
	{
		if (!keepSettings)
		{
			PlayerPrefs.DeleteAll();
			string dir = Directory.CreateTempSubdirectory("mathe_trainer").FullName;
			Directory.CreateSymbolicLink(Path.Combine(dir, "001_part"), Path.Combine(repo, "001_part"));
			Environment.CurrentDirectory = dir;
		}
		Environment.SetEnvironmentVariable("LANG", lang);
		EngineLoop.Load(Program.Scene());
		EngineLoop.Frame();
	}

	public static void Do(params string[] commands)
	{
		foreach (string command in commands)
		{
			EngineLoop.Command(command);
		}
	}

	public static string[] Labels() => EngineLoop.Drawn.Where(d => d.kind == "label").Select(d => d.text).ToArray();

	public static string[] Textures() => EngineLoop.Drawn.Where(d => d.kind == "texture").Select(d => d.text).ToArray();

	public static Rect RectOf(string text) => EngineLoop.Drawn.Last(d => d.text == text).rect;

	/// <summary>Taps the centre of what the last frame drew with this text.</summary>
	public static void Tap(string text)
	{
		Rect r = RectOf(text);
		Do($"tap {r.x + r.width / 2} {r.y + r.height / 2}");
	}
}
