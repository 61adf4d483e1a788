using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a new, empty first scene ("Lab") with the engine and the game's statics reset.
/// </summary>
public abstract class Scene
{
	protected const float Frame = 1f / 30f;

	protected readonly System.IO.StringWriter Log = new System.IO.StringWriter();

	protected Scene()
	{
		System.Console.SetOut(Log);
		Host.Reset();
		cInput.Clear();
		PlayerHUD.iHUD = true;
		Globals.Paused = false;
		Globals.Security = Globals.SC.None;
		Inputs.Level = null;
		DATA.MemoryCard = null;
		LevelManager.Difficulty = 0;
		Application.levels.AddRange(new[] { "Lab", "Main Menu", "Splash-Screen", "Intro", "Eternity" });
		Application.LoadLevel("Lab");
	}

	/// <summary>
	/// The first scene's systems, a floor whose top is at y 0, and the player standing on it.
	/// </summary>
	protected static FPP Player()
	{
		Level.Systems();
		Level.Box("Floor", new Vector3(0f, -50f, 0f), new Vector3(20000f, 100f, 20000f), Layers.Level);
		FPP player = Level.Player(Vector3.zero);
		Run(0.5f);
		return player;
	}

	protected static void Run(float seconds)
	{
		for (float t = 0f; t < seconds - 1e-4f; t += Frame) Host.Step(Frame);
	}

	protected static void Tap(KeyCode key)
	{
		Input.Press(key);
		Host.Step(Frame);
		Input.Release(key);
		Host.Step(Frame);
	}

	/// <summary>
	/// A private or protected field of a game script, read as the engine's inspector would.
	/// </summary>
	protected static T Get<T>(object target, string field)
	{
		return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
	}
}
