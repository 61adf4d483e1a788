// Replacement for UFPS (vp_SmoothRandom, vp_Layer, vp_ComponentPreset helpers), written from their callers in this game.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class vp_SmoothRandom
{
	/// <summary>Each axis sums two sines of unrelated frequencies (amplitudes 0.6 and 0.4): smooth, within [-1, 1].</summary>
	public static Vector3 GetVector3Centered(float speed)
	{
		float t = Time.time * speed;
		return new Vector3(Wave(t, 1.13f, 2.71f, 0.3f), Wave(t, 0.97f, 3.17f, 1.9f), Wave(t, 1.31f, 2.29f, 4.1f));
	}

	static float Wave(float t, float f1, float f2, float phase) { return 0.6f * Mathf.Sin(t * f1 + phase) + 0.4f * Mathf.Sin(t * f2 + phase * 1.7f); }
}

public static class vp_Layer
{
	public static void Set(GameObject obj, int layer, bool recursive)
	{
		if (obj == null) return;
		obj.layer = layer;
		if (!recursive) return;
		foreach (Transform child in obj.transform) Set(child.gameObject, layer, true);
	}
}

/// <summary>
/// Presets are text assets of lines "FieldName value"; blank lines and lines starting with // are
/// skipped. Vectors are space-separated numbers.
/// </summary>
public static class vp_ComponentPreset
{
	public static void LoadFromResources(Component target, string path)
	{
		TextAsset asset = Resources.Load(path) as TextAsset;
		if (asset == null)
		{
			Debug.LogError("vp_ComponentPreset: no preset at Resources/" + path);
			return;
		}
		foreach (string raw in asset.text.Split('\n'))
		{
			string line = raw.Trim();
			if (line.Length == 0 || line.StartsWith("//")) continue;
			string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			FieldInfo field = target.GetType().GetField(words[0], BindingFlags.Public | BindingFlags.Instance);
			object value = field == null ? null : Parse(field.FieldType, words);
			if (value == null) Debug.LogError("vp_ComponentPreset: cannot set '" + line + "' on " + target.GetType().Name + " (" + path + ")");
			else field.SetValue(target, value);
		}
	}

	static object Parse(Type type, string[] words)
	{
		try
		{
			float[] n = new float[words.Length - 1];
			for (int i = 0; i < n.Length; i++) n[i] = float.Parse(words[i + 1], CultureInfo.InvariantCulture);
			if (type == typeof(float)) return n[0];
			if (type == typeof(Vector3)) return new Vector3(n[0], n[1], n[2]);
			if (type == typeof(Vector4)) return new Vector4(n[0], n[1], n[2], n[3]);
		}
		catch (Exception) { }
		return null;
	}
}
