// Stand-in for the Unity engine (not Unity): only the members that the game calls, doing what the
// game relies on. Objects, resources from Application.dataPath/Resources, saved settings, input,
// time, application, log and math. There is no sound device: a sound that plays is logged.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.IO.Hashing;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal float destroyTime = float.MaxValue;

		/// <summary>Takes a GameObject out of the scene once t seconds of game time have passed.</summary>
		public static void Destroy(Object obj, float t)
		{
			obj.destroyTime = Time.time + t;
		}
	}

	public class Component : Object
	{
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class GameObject : Object
	{
		/// <summary>Every GameObject made and not yet destroyed, in the order made.</summary>
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			scene.Add(this);
		}

		public Component AddComponent(string className)
		{
			return Add((Component)Activator.CreateInstance(typeof(GameObject).Assembly.GetType("UnityEngine." + className, true)));
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)Add(new T());
		}

		private Component Add(Component component)
		{
			component.name = name;
			components.Add(component);
			return component;
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class Texture2D : Object
	{
	}

	public class Font : Object
	{
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;

		public void Play()
		{
			Debug.Log("sound: " + clip.name + (loop ? " (loop)" : string.Empty) + " volume " + volume);
		}
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Resources
	{
		/// <summary>
		/// path is relative to Application.dataPath/Resources, without extension: a .txt file gives a
		/// TextAsset, a .png a Texture2D named by its path, a .wav an AudioClip; no file gives null.
		/// </summary>
		public static Object Load(string path)
		{
			string file = Path.Combine(Application.dataPath, "Resources", path);
			if (File.Exists(file + ".txt"))
			{
				return new TextAsset { name = path, text = File.ReadAllText(file + ".txt") };
			}
			if (File.Exists(file + ".png"))
			{
				return new Texture2D { name = path };
			}
			if (File.Exists(file + ".wav"))
			{
				return new AudioClip { name = path, length = WavLength(File.ReadAllBytes(file + ".wav")) };
			}
			return null;
		}

		/// <summary>Seconds of sound: the data chunk's size over the fmt chunk's bytes per second.</summary>
		private static float WavLength(byte[] wav)
		{
			int bytesPerSecond = 0;
			for (int i = 12; i + 8 <= wav.Length; i += 8 + BitConverter.ToInt32(wav, i + 4))
			{
				string id = Encoding.ASCII.GetString(wav, i, 4);
				if (id == "fmt ")
				{
					bytesPerSecond = BitConverter.ToInt32(wav, i + 16);
				}
				if (id == "data")
				{
					return (float)BitConverter.ToInt32(wav, i + 4) / bytesPerSecond;
				}
			}
			return 0;
		}
	}

	/// <summary>Settings by key; the frame loop keeps them in a file, otherwise (tests) in memory only.</summary>
	public static class PlayerPrefs
	{
		private class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		private static Store store = new Store();
		private static string file;

		public static int GetInt(string key, int defaultValue)
		{
			return store.ints.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			store.ints[key] = value;
		}

		public static string GetString(string key, string defaultValue)
		{
			return store.strings.TryGetValue(key, out string value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			store.strings[key] = value;
		}

		public static void DeleteAll()
		{
			store = new Store();
		}

		public static void Save()
		{
			if (file != null)
			{
				File.WriteAllText(file, JsonSerializer.Serialize(store));
			}
		}

		internal static void KeepIn(string path)
		{
			file = path;
			store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
		}
	}

	public static class Input
	{
		/// <summary>Pixels from the bottom-left corner, as Unity gives them.</summary>
		public static Vector3 mousePosition;
		/// <summary>The text typed in this frame.</summary>
		public static string inputString = string.Empty;
		internal static bool mouseDown;
		internal static string keyDown;

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && mouseDown;
		}

		public static bool GetKeyDown(string name)
		{
			return name == keyDown;
		}
	}

	public static class Screen
	{
		public static int width => 480;
		public static int height => 800;
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime => EngineLoop.Step;
	}

	public enum SystemLanguage
	{
		English,
		German
	}

	public static class Application
	{
		internal static bool quitting;

		/// <summary>The folder that holds Resources: Assets under the working directory, as in a Unity project.</summary>
		public static string dataPath => Path.Combine(Directory.GetCurrentDirectory(), "Assets");

		/// <summary>From the LANG environment variable: "de…" is German, anything else English.</summary>
		public static SystemLanguage systemLanguage =>
			(Environment.GetEnvironmentVariable("LANG") ?? string.Empty).StartsWith("de") ? SystemLanguage.German : SystemLanguage.English;

		public static void Quit()
		{
			quitting = true;
		}

		/// <summary>There is no renderer: writes a blank (black) PNG of the screen's size.</summary>
		public static void CaptureScreenshot(string filename)
		{
			int w = Screen.width, h = Screen.height;
			string folder = Path.GetDirectoryName(Path.GetFullPath(filename));
			Directory.CreateDirectory(folder);
			MemoryStream pixels = new MemoryStream();
			using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Optimal, true))
			{
				z.Write(new byte[h * (1 + w)]);
			}
			byte[] header = new byte[13];
			BinaryPrimitives.WriteInt32BigEndian(header, w);
			BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), h);
			header[8] = 8;
			using (FileStream png = File.Create(filename))
			{
				png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
				WriteChunk(png, "IHDR", header);
				WriteChunk(png, "IDAT", pixels.ToArray());
				WriteChunk(png, "IEND", new byte[0]);
			}
		}

		private static void WriteChunk(Stream png, string type, byte[] data)
		{
			byte[] typeAndData = new byte[4 + data.Length];
			Encoding.ASCII.GetBytes(type).CopyTo(typeAndData, 0);
			data.CopyTo(typeAndData, 4);
			byte[] number = new byte[4];
			BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
			png.Write(number);
			png.Write(typeAndData);
			BinaryPrimitives.WriteUInt32BigEndian(number, Crc32.HashToUInt32(typeAndData));
			png.Write(number);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}
	}

	public static class Mathf
	{
		public static float Abs(float f) => Math.Abs(f);
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Round(float f) => (float)Math.Round(f);

		/// <summary>t is clamped to 0..1.</summary>
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random();

		/// <summary>max is excluded, unless min == max, which gives min.</summary>
		public static int Range(int min, int max)
		{
			return min + (int)(random.NextDouble() * (max - min));
		}

		/// <summary>Both ends included.</summary>
		public static float Range(float min, float max)
		{
			return min + (max - min) * (random.Next(0x1000001) / (float)0x1000000);
		}
	}
}
