using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program's own scene (Program.Scene) in a new working folder that links the game's
/// Assets, as the start does from the repo root, with settings in memory; then plays commands.
/// </summary>
static class Game
{
	private static readonly string repo = FindRepo(AppContext.BaseDirectory);

	private static string FindRepo(string dir) =>
		Directory.Exists(Path.Combine(dir, "Assets", "Resources")) ? dir : FindRepo(Path.GetDirectoryName(dir));

	/// <summary>keepSettings: a restart with the settings of the last run.</summary>
	public static void Start(string lang = "en_US.UTF-8", bool keepSettings = false)
	{
		if (!keepSettings)
		{
			PlayerPrefs.DeleteAll();
			string dir = Directory.CreateTempSubdirectory("mathe_trainer").FullName;
			Directory.CreateSymbolicLink(Path.Combine(dir, "Assets"), Path.Combine(repo, "Assets"));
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

	/// <summary>Taps the centre of the rect; the tap's frame draws the screen it leads to.</summary>
	public static void TapAt(Rect r) => Do($"tap {r.x + r.width / 2} {r.y + r.height / 2}");

	/// <summary>Taps the centre of what the last frame drew with this text.</summary>
	public static void Tap(string text) => TapAt(RectOf(text));

	/// <summary>The task on screen, e.g. "3 + 4 =" or "10 = 8 + ?".</summary>
	public static string Task() => Labels().First(t => t.EndsWith(" =") || t.EndsWith("?"));

	/// <summary>The answer fields: the labels drawn between the task and the cancel button.</summary>
	public static Drawing[] Fields()
	{
		Drawing[] labels = EngineLoop.Drawn.Where(d => d.kind == "label").ToArray();
		string text = Task();
		int task = Array.FindIndex(labels, d => d.text == text);
		int cancel = Array.FindIndex(labels, d => d.text == "Cancel");
		return labels[(task + 1)..cancel];
	}

	public static int Solution(string task)
	{
		string[] w = task.Split(' ');
		int x = int.Parse(w[0]), y = int.Parse(w[2]);
		return w[1] switch { "+" => x + y, "-" => x - y, "x" => x * y, ":" => x / y, _ => x - y };
	}

	/// <summary>Taps the right or a wrong field; then (next) waits out the feedback pause.</summary>
	public static void Answer(bool right, bool next = true)
	{
		string solution = Solution(Task()).ToString();
		TapAt(Fields().First(f => (f.text == solution) == right).rect);
		if (next)
		{
			Do("wait 1.1");
		}
	}

	/// <summary>Taps the centre of the index-th texture of that name in the last frame.</summary>
	public static void TapImage(string name, int index = 0) => TapAt(EngineLoop.Drawn.Where(d => d.text == name).ElementAt(index).rect);

	/// <summary>What the game logged while the action ran.</summary>
	public static string Log(Action action)
	{
		TextWriter output = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(output);
		}
		return log.ToString();
	}
}
