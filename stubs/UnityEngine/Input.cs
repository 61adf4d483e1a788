// Stand-in for the Unity engine (UnityEngine): keyboard, mouse buttons and axes, set by the host.
using System.Collections.Generic;

namespace UnityEngine
{
	// The keys the scripts name, directly or as cInput key names (Keys.S reaches S only by name).
	public enum KeyCode
	{
		Tab = 9, Escape = 27, Space = 32,
		Alpha1 = 49, Alpha2, Alpha3, Alpha4,
		A = 97, D = 100, F = 102, M = 109, S = 115, W = 119, X = 120, Z = 122,
		F5 = 286,
		LeftShift = 304, LeftControl = 306,
		Mouse0 = 323, Mouse1
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly Dictionary<string, KeyCode> buttons = new Dictionary<string, KeyCode> { { "Jump", KeyCode.Space } };

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }

		public static bool GetButtonDown(string name)
		{
			KeyCode key;
			return buttons.TryGetValue(name, out key) && GetKeyDown(key);
		}

		public static float GetAxis(string name)
		{
			float v;
			return axes.TryGetValue(name, out v) ? v : 0f;
		}

		public static float GetAxisRaw(string name) { return GetAxis(name); }

		// Host side: a press or release counts as "down"/"up" until the end of the frame it happens in.
		public static void Press(KeyCode key) { if (held.Add(key)) down.Add(key); }
		public static void Release(KeyCode key) { if (held.Remove(key)) up.Add(key); }
		public static void SetAxis(string name, float value) { axes[name] = value; }

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
		}

		internal static void Reset()
		{
			held.Clear();
			EndFrame();
			axes.Clear();
		}
	}
}
