// Stand-in for Unity's player loop (not Unity): loads the scene, then runs frames as Unity does
// (every component's Update, then every OnGUI), driven by the commands tap, key, type, wait, show
// and quit, one a line, in place of a touch screen and a keyboard.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		/// <summary>Game time of one frame, in seconds.</summary>
		public const float Step = 0.02f;
		private static int frame;

		/// <summary>What the last frame drew, in order.</summary>
		public static System.Collections.Generic.List<Drawing> Drawn => GUI.drawn;

		/// <summary>False once the game has called Application.Quit.</summary>
		public static bool Running => !Application.quitting;

		/// <summary>
		/// Makes root the whole scene, then calls every component's Awake, then every Start. Game time
		/// goes on from the last scene, as it does in Unity.
		/// </summary>
		public static void Load(GameObject root)
		{
			GameObject.scene.RemoveAll(g => g != root);
			Application.quitting = false;
			Call("Awake");
			Call("Start");
		}

		public static void Frame()
		{
			frame++;
			Time.time = frame * Step;
			GameObject.scene.RemoveAll(g => g.destroyTime <= Time.time);
			Call("Update");
			GUI.drawn.Clear();
			Call("OnGUI");
			Input.mouseDown = false;
			Input.keyDown = null;
			Input.inputString = string.Empty;
		}

		private static void Call(string method)
		{
			foreach (GameObject g in GameObject.scene.ToArray())
			{
				foreach (Component c in g.components.ToArray())
				{
					try
					{
						c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(c, null);
					}
					catch (TargetInvocationException e)
					{
						// As Unity does, an exception is logged and the next component runs.
						Debug.Log(e.InnerException);
					}
				}
			}
		}

		/// <summary>
		/// tap X Y (screen pixels, top-left origin), key NAME, type TEXT, wait SECONDS: each runs at
		/// least one frame with that input; show runs one and prints what it drew; quit stops.
		/// </summary>
		public static void Command(string line)
		{
			string[] words = line.Trim().Split(' ', 2);
			try
			{
				switch (words[0])
				{
					case "tap":
						string[] xy = words[1].Split(' ', StringSplitOptions.RemoveEmptyEntries);
						Input.mousePosition = new Vector3(Number(xy[0]), Screen.height - Number(xy[1]), 0);
						Input.mouseDown = true;
						Frame();
						break;
					case "key":
						Input.keyDown = words[1];
						Frame();
						break;
					case "type":
						Input.inputString = words[1];
						Frame();
						break;
					case "wait":
						for (int n = Math.Max(1, (int)Math.Round(Number(words[1]) / Step)); n > 0 && Running; n--)
						{
							Frame();
						}
						break;
					case "show":
						Frame();
						foreach (Drawing d in GUI.drawn)
						{
							Console.WriteLine(d);
						}
						break;
					case "quit":
						Application.Quit();
						break;
					case "":
						break;
					default:
						Console.WriteLine("unknown command: " + line);
						break;
				}
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
			{
				Console.WriteLine("usage: tap X Y | key NAME | type TEXT | wait SECONDS | show | quit");
			}
		}

		private static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

		/// <summary>The host: settings kept in playerprefs.json, the scene loaded, commands read until quit.</summary>
		public static void Run(GameObject root, TextReader commands)
		{
			PlayerPrefs.KeepIn("playerprefs.json");
			Load(root);
			string line;
			while (Running && (line = commands.ReadLine()) != null)
			{
				Command(line);
				PlayerPrefs.Save();
			}
			PlayerPrefs.Save();
		}
	}
}
