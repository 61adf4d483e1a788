/*
 * Main builds the level through Level, then plays a script of key presses and mouse axis values,
 * each followed by Play. Play steps the host in fixed frames for a given time, checks the glove
 * pickup overlap on every frame and prints a report. Each report lists only sounds started since
 * the previous one, because sounds keeps how many entries of AudioSource.Started were already
 * printed.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: builds a small level as the editor's scene would, then plays it with scripted keys
/// and prints what the game's scripts do.
/// </summary>
public static class Program
{
	/// <summary>
	/// One host step is 1/30 s, so Play("…", 1f) loops about 30 times (float rounding can add one
	/// step).
	/// </summary>
	const float Frame = 1f / 30f;
	static FPP player;
	static Collider glove;
	/// <summary>
	/// How many entries of AudioSource.Started earlier reports have covered.
	/// </summary>
	static int sounds;

	public static void Main()
	{
		Application.levels.AddRange(new[] { "Lab", "Main Menu", "Splash-Screen" });
		Application.LoadLevel("Lab");
		Level.Systems();
		Level.Box("Floor", new Vector3(0f, -50f, 0f), new Vector3(20000f, 100f, 20000f), Layers.Level);
		player = Level.Player(Vector3.zero);
		glove = Level.Pickup(Guns.Synaptic, new Vector3(0f, 25f, 300f)).collider;
		RoofTurretTypeA turret = Level.Turret(new Vector3(300f, 150f, -1500f));
		turret.PatrolSpeed = 0;

		Play("standing still", 1f);
		Input.Press(KeyCode.W);
		Play("walking on (W) into the glove pickup", 2.5f);
		Input.Release(KeyCode.W);
		Play("stopping", 1f);
		Press(KeyCode.Mouse1);
		Play("opening the menu (Mouse1)", 0.5f);
		Press(KeyCode.Alpha1);
		Play("taking the glove off (1)", 3.5f);
		Press(KeyCode.Alpha2);
		Play("putting it on again (2)", 1.5f);
		Input.SetAxis("Mouse Y", 1f);
		Play("looking up (mouse)", 0.5f);
		Input.SetAxis("Mouse Y", 0f);
		Input.Press(KeyCode.D);
		Play("stepping right (D) into the turret's sight", 2f);
		Input.Release(KeyCode.D);
		Play("standing in the turret's sight", 4f);
		Play("waiting after death", 31f);
	}

	/// <summary>
	/// Holds the key down for a single step, unlike Input.Press alone, which stays down until
	/// Release, as W and D do.
	/// </summary>
	static void Press(KeyCode key)
	{
		Input.Press(key);
		Host.Step(Frame);
		Input.Release(key);
	}

	static void Play(string what, float seconds)
	{
		for (float t = 0f; t < seconds; t += Frame)
		{
			Host.Step(Frame);
			// The Unity object truth test is false for a destroyed object, so the pickup check
			// stops once the glove or the player is gone.
			if (glove && player) Level.Touch(glove, player.collider);
		}
		Console.WriteLine("== " + what + " (" + Time.time.ToString("0.0") + " s, level " + Application.loadedLevelName + ")");
		if (player)
		{
			// Health is a private instance field of FPP, read by reflection and cast to int.
			int health = (int)typeof(FPP).GetField("Health", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(player);
			Console.WriteLine("   player at " + player.transform.position + ", gloves " + player.CheckGloves() + ", equipped " + player.Phasers() + ", health " + health);
		}
		// Skip drops the sounds reported before, and Distinct shows a sound started several times
		// in this window once.
		Console.WriteLine("   sounds: " + string.Join(", ", AudioSource.Started.Skip(sounds).Distinct()));
		sounds = AudioSource.Started.Count;
		// Each drawn element shows its kind, then its text in quotes unless null or empty, then
		// "(off)" when it was drawn disabled.
		Console.WriteLine("   GUI: " + string.Join(", ", GUI.drawn.Select(d => d.kind + (d.text == null || d.text == "" ? "" : " \"" + d.text + "\"") + (d.enabled ? "" : " (off)"))));
	}
}
