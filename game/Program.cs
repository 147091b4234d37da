// The start: the host's part, which Unity's player does for the game. One GameObject holding the
// game's three components, handed to the stand-in engine's frame loop, which reads the commands
// from standard input.
using System;
using UnityEngine;

public static class Program
{
	public static GameObject Scene()
	{
		GameObject game = new GameObject("mathe_trainer");
		game.AddComponent<mathe_trainer>();
		game.AddComponent<werbung>();
		game.AddComponent<Screenshot>();
		return game;
	}

	public static void Main()
	{
		EngineLoop.Run(Scene(), Console.In);
	}
}
