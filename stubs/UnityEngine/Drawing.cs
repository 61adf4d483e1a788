// Stand-in for the Unity engine (UnityEngine): immediate-mode GUI, gizmos and debug output, recorded instead of drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyle
	{
	}

	public class GUISkin : Object
	{
	}

	public static class GUI
	{
		public class Drawn
		{
			public string kind;
			public Rect rect;
			public string text;
			public Color color;
			public bool enabled;
			public override string ToString() { return kind + " '" + text + "' at " + rect + (enabled ? "" : " (disabled)"); }
		}

		/// <summary>
		/// Each GUI call adds an entry to this list rather than drawing anything, which Unity never
		/// does, and the entry keeps the colour and enabled state in effect at the time of the
		/// call.
		/// </summary>
		public static readonly List<Drawn> drawn = new List<Drawn>();
		public static Color color = Color.white;
		public static bool enabled = true;
		public static GUISkin skin;
		static bool clicked;
		static Vector2 clickAt;

		// Host: a click at screen point (x, y), seen by the GUI.Button under it during the next OnGUI phase.
		public static void Click(float x, float y)
		{
			clicked = true;
			clickAt = new Vector2(x, y);
		}

		public static void Label(Rect position, string text) { Add("Label", position, text); }
		public static void Box(Rect position, string text, GUIStyle style) { Add("Box", position, text); }
		public static void DrawTexture(Rect position, Texture image) { Add("DrawTexture", position, null); }

		public static bool Button(Rect position, string text)
		{
			Add("Button", position, text);
			if (!enabled || !clicked || !position.Contains(clickAt)) return false;
			clicked = false;
			return true;
		}

		static void Add(string kind, Rect rect, string text)
		{
			drawn.Add(new Drawn { kind = kind, rect = rect, text = text, color = color, enabled = enabled });
		}

		internal static void BeginFrame()
		{
			drawn.Clear();
			color = Color.white;
			enabled = true;
		}

		internal static void EndFrame() { clicked = false; }

		internal static void Reset()
		{
			BeginFrame();
			skin = null;
			clicked = false;
		}
	}

	public static class Gizmos
	{
		public class Drawn
		{
			public string kind;
			public Vector3 from;
			public string icon;
		}

		public static readonly List<Drawn> drawn = new List<Drawn>();
		public static Color color = Color.white;

		public static void DrawRay(Vector3 from, Vector3 direction) { drawn.Add(new Drawn { kind = "Ray", from = from }); }
		public static void DrawWireSphere(Vector3 center, float radius) { drawn.Add(new Drawn { kind = "WireSphere", from = center }); }
		public static void DrawIcon(Vector3 center, string name, bool allowScaling) { drawn.Add(new Drawn { kind = "Icon", from = center, icon = name }); }

		internal static void BeginFrame()
		{
			drawn.Clear();
			color = Color.white;
		}

		internal static void Reset() { BeginFrame(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Out.WriteLine(message); }
		public static void LogError(object message) { Console.Out.WriteLine("Error: " + message); }
		/// <summary>
		/// The body is empty, so nothing is drawn or recorded, while Unity draws the line in the
		/// Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}
}
