// Stand-in for Unity's immediate-mode GUI and its value types (not Unity). There is no renderer:
// GUI.Label, GUI.DrawTexture and GUI.TextField record what a frame drew, for `show` and the tests.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public override string ToString() => $"{x:0},{y:0},{width:0},{height:0}";
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white => new Color(1, 1, 1);
		public static Color black => new Color(0, 0, 0);
		public static Color red => new Color(1, 0, 0);
		public static Color green => new Color(0, 1, 0);
		public static Color blue => new Color(0, 0, 1);
		public static Color yellow => new Color(1, 0.92f, 0.016f);
		public static Color cyan => new Color(0, 1, 1);
	}

	/// <summary>Only the 2D part that the GUI uses: x' = m00 x + m01 y + m03, y' = m10 x + m11 y + m13.</summary>
	public struct Matrix4x4
	{
		public float m00, m01, m03, m10, m11, m13;

		public static Matrix4x4 identity => new Matrix4x4 { m00 = 1, m11 = 1 };

		public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b) => new Matrix4x4
		{
			m00 = a.m00 * b.m00 + a.m01 * b.m10,
			m01 = a.m00 * b.m01 + a.m01 * b.m11,
			m03 = a.m00 * b.m03 + a.m01 * b.m13 + a.m03,
			m10 = a.m10 * b.m00 + a.m11 * b.m10,
			m11 = a.m10 * b.m01 + a.m11 * b.m11,
			m13 = a.m10 * b.m03 + a.m11 * b.m13 + a.m13
		};
	}

	public class Camera : Behaviour
	{
		public static Camera main { get; } = new Camera();
		public Color backgroundColor;
	}

	public enum TextAnchor
	{
		UpperLeft,
		MiddleLeft,
		MiddleCenter,
		MiddleRight
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public Font font;
		public int fontSize;
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUISkin
	{
		public GUIStyle label = new GUIStyle();
		public GUIStyle textField = new GUIStyle();
	}

	/// <summary>One thing a frame drew: a label or text field with its text, a texture with its name.</summary>
	public class Drawing
	{
		public string kind;
		public Rect rect;
		public string text;

		public override string ToString() => kind + " " + rect + " " + text.Replace("\n", "\\n");
	}

	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		/// <summary>Lower draws on top in Unity; here all is recorded in the order drawn.</summary>
		public static int depth;
		internal static readonly List<Drawing> drawn = new List<Drawing>();

		public static void Label(Rect position, string text)
		{
			Record("label", position, text ?? string.Empty);
		}

		/// <summary>What GUI.color makes fully transparent is not seen, so not recorded.</summary>
		private static void Record(string kind, Rect position, string text)
		{
			if (color.a > 0)
			{
				drawn.Add(new Drawing { kind = kind, rect = position, text = text });
			}
		}

		public static void DrawTexture(Rect position, Texture2D image)
		{
			if (image == null)
			{
				Debug.LogWarning("GUI.DrawTexture: texture is null");
				return;
			}
			Record("texture", position, image.name);
		}

		/// <summary>Returns text with what was typed this frame, cut to maxLength.</summary>
		public static string TextField(Rect position, string text, int maxLength)
		{
			text += Input.inputString;
			if (text.Length > maxLength)
			{
				text = text.Substring(0, maxLength);
			}
			Record("field", position, text);
			return text;
		}
	}

	public static class GUIUtility
	{
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivot)
		{
			AroundPivot(scale.x, 0, 0, scale.y, pivot);
		}

		public static void RotateAroundPivot(float angle, Vector2 pivot)
		{
			float c = (float)Math.Cos(angle * Math.PI / 180), s = (float)Math.Sin(angle * Math.PI / 180);
			AroundPivot(c, -s, s, c, pivot);
		}

		private static void AroundPivot(float a, float b, float c, float d, Vector2 p)
		{
			Matrix4x4 m = new Matrix4x4 { m00 = a, m01 = b, m10 = c, m11 = d, m03 = p.x - a * p.x - b * p.y, m13 = p.y - c * p.x - d * p.y };
			GUI.matrix = m * GUI.matrix;
		}
	}
}
