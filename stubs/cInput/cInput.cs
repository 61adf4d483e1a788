// Replacement for cInput (key binding manager), written from its callers in this game.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class cInput
{
	public static GUISkin cSkin, cSkinII, cSkinIII;
	public static AudioClip cClick;
	public static float MouseSensitivity = 1f;

	static readonly Dictionary<string, string[]> keys = new Dictionary<string, string[]>();
	static readonly Dictionary<string, string[]> axes = new Dictionary<string, string[]>();

	public static void SetKey(string action, string primary, string secondary) { keys[action] = new[] { primary, secondary }; }
	public static void SetAxis(string axis, string negativeAction, string positiveAction) { axes[axis] = new[] { negativeAction, positiveAction }; }
	public static bool IsKeyDefined(string action) { return keys.ContainsKey(action); }

	public static void Clear()
	{
		keys.Clear();
		axes.Clear();
	}

	public static bool GetKey(string action) { return Any(action, 0); }
	public static bool GetKeyDown(string action) { return Any(action, 1); }
	public static bool GetKeyUp(string action) { return Any(action, 2); }
	public static bool GetButtonUp(string action) { return GetKeyUp(action); }

	/// <summary>The positive action's value minus the negative one's; keys count 1, mouse directions their axis magnitude.</summary>
	public static float GetAxisRaw(string axis)
	{
		string[] pair;
		if (!axes.TryGetValue(axis, out pair)) return 0f;
		return Value(pair[1]) - Value(pair[0]);
	}

	// query: 0 held, 1 pressed this frame, 2 released this frame.
	static bool Any(string action, int query)
	{
		string[] bound;
		if (!keys.TryGetValue(action, out bound)) return false;
		foreach (string name in bound)
		{
			if (MouseAmount(name) > 0f && query == 0) return true;
			KeyCode code;
			if (name == null || name == Keys.None || !Enum.TryParse(name, out code)) continue;
			if (query == 0 ? Input.GetKey(code) : query == 1 ? Input.GetKeyDown(code) : Input.GetKeyUp(code)) return true;
		}
		return false;
	}

	static float Value(string action)
	{
		string[] bound;
		if (!keys.TryGetValue(action, out bound)) return 0f;
		float value = 0f;
		foreach (string name in bound)
		{
			KeyCode code;
			float amount = MouseAmount(name);
			if (amount == 0f && name != null && name != Keys.None && Enum.TryParse(name, out code) && Input.GetKey(code)) amount = 1f;
			value = Mathf.Max(value, amount);
		}
		return value;
	}

	// How far the mouse moves this frame in the named direction (0 for other names).
	static float MouseAmount(string name)
	{
		switch (name)
		{
			case Keys.MouseLeft: return Mathf.Max(0f, -Input.GetAxisRaw("Mouse X"));
			case Keys.MouseRight: return Mathf.Max(0f, Input.GetAxisRaw("Mouse X"));
			case Keys.MouseDown: return Mathf.Max(0f, -Input.GetAxisRaw("Mouse Y"));
			case Keys.MouseUp: return Mathf.Max(0f, Input.GetAxisRaw("Mouse Y"));
			default: return 0f;
		}
	}
}

/// <summary>Key names for cInput.SetKey: KeyCode names, plus the four mouse directions.</summary>
public static class Keys
{
	public const string None = "None";
	public const string A = "A", D = "D", F = "F", M = "M";
	public const string S = "S", W = "W", X = "X", Z = "Z";
	public const string Alpha1 = "Alpha1", Alpha2 = "Alpha2", Alpha3 = "Alpha3", Alpha4 = "Alpha4", F5 = "F5";
	public const string Space = "Space", LeftControl = "LeftControl", LeftShift = "LeftShift";
	public const string Mouse0 = "Mouse0", Mouse1 = "Mouse1";
	public const string MouseLeft = "Mouse Left", MouseRight = "Mouse Right", MouseUp = "Mouse Up", MouseDown = "Mouse Down";
}
