/*
 * Tests the start-up systems: default key bindings through cInput, and the performance check,
 * which keeps one systems object and lowers quality or strips camera effects. It also covers DX9
 * mode, CameraLowEnd switching, the level streamer's progress and routing, and DATA's saved
 * records. MainCamera and Loader build the objects the systems act on, with LevelStream's text
 * meshes filled while the loader is inactive.
 */
using UnityEngine;
using Xunit;

public class SystemsTests : Scene
{
	public class DX9Probe : MonoBehaviour
	{
		public int calls;
		/// <summary>
		/// Counts DX9Mode messages that reach the main camera.
		/// </summary>
		void DX9Mode() { calls++; }
	}

	static GameObject MainCamera()
	{
		var camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.AddComponent<CameraLowEnd>();
		camera.AddComponent<Bloom>();
		return camera;
	}

	static TextMesh[] Loader()
	{
		var go = new GameObject("Loader");
		go.SetActive(false);
		var stream = go.AddComponent<LevelStream>();
		stream.Render = new[] { go.AddComponent<TextMesh>(), new GameObject("Shadow").AddComponent<TextMesh>() };
		go.SetActive(true);
		return stream.Render;
	}

	[Fact]
	public void Job53_InputsBindsDefaultKeys()
	{
		Level.Systems();
		Assert.Equal("Click", cInput.cClick.name);
		Input.Press(KeyCode.W);
		Input.Press(KeyCode.Mouse1);
		// With W held, Vertical Move reads 1, and with Mouse1 held, Menu reports key down.
		Assert.Equal(1f, cInput.GetAxisRaw("Vertical Move"));
		Assert.True(cInput.GetKeyDown("Menu"));
	}

	[Fact]
	public void Inputs_LeavesBoundKeysAndLaterScenes()
	{
		// Menu is already bound to M, and Systems keeps that binding and defines no Move On. On
		// Main Menu it binds nothing.
		cInput.SetKey("Menu", Keys.M, Keys.None);
		Level.Systems();
		Assert.False(cInput.IsKeyDefined("Move On"));
		Input.Press(KeyCode.M);
		Assert.True(cInput.GetKey("Menu"));
		cInput.Clear();
		Application.LoadLevel("Main Menu");
		Level.Systems();
		Assert.False(cInput.IsKeyDefined("Menu"));
	}

	[Fact]
	public void Job54_PerformanceKeepsOneSystemAndLowersQuality()
	{
		GameObject camera = MainCamera();
		SystemInfo.processorCount = 0;
		// With processorCount 0, the second Systems call gives null. After 4 s quality is 1 and
		// Bloom has been removed.
		GameObject first = Level.Systems(), second = Level.Systems();
		Run(4f);
		Assert.True(first != null && second == null);
		Assert.Equal(1, QualitySettings.GetQualityLevel());
		Assert.Null(camera.GetComponent<Bloom>());
	}

	[Fact]
	public void Performance_OneFailedTierLowersOneLevelAndKeepsEffects()
	{
		GameObject camera = MainCamera();
		SystemInfo.processorCount = 3;
		Level.Systems();
		Run(4f);
		// With 3 processors quality ends at 4 and Bloom stays.
		Assert.Equal(4, QualitySettings.GetQualityLevel());
		Assert.NotNull(camera.GetComponent<Bloom>());
	}

	[Fact]
	public void Performance_DX9ModeOnFirstSceneOnlyAndNotOnMac()
	{
		var probe = MainCamera().AddComponent<DX9Probe>();
		Level.Systems();
		// DX9Mode arrives once on the first scene, not again on a Mac, and not at all on Main
		// Menu.
		Assert.Equal(1, probe.calls);
		Application.platform = RuntimePlatform.OSXPlayer;
		Level.Systems();
		Assert.Equal(1, probe.calls);
		Application.platform = RuntimePlatform.WindowsPlayer;
		Application.LoadLevel("Main Menu");
		probe = MainCamera().AddComponent<DX9Probe>();
		Level.Systems();
		Assert.Equal(0, probe.calls);
	}

	[Fact]
	public void Performance_FiveSlowSpellsAfter20sStripEffects()
	{
		GameObject camera = MainCamera();
		Level.Systems();
		// 105 steps of 0.2 s make 21 s, and 10 s of normal frames follow, with Bloom still
		// present. 150 more 0.2 s steps remove it.
		for (int i = 0; i < 105; i++) Host.Step(0.2f);
		Run(10f);
		Assert.NotNull(camera.GetComponent<Bloom>());
		for (int i = 0; i < 150; i++) Host.Step(0.2f);
		Assert.Null(camera.GetComponent<Bloom>());
	}

	[Fact]
	public void Job55_CameraLowEndSwitchesAndStrips()
	{
		FPP player = Player();
		var low = player.GetComponentInChildren<CameraLowEnd>();
		var main = low.camera;
		var hands = GameObject.Find("Camera - Hands").camera;
		PLAYER.Deactivate();
		// Unrender turns off the main and hands cameras. Render turns them back on, and the player
		// is active again despite Deactivate.
		low.SendMessage("Unrender");
		Assert.False(main.enabled || hands.enabled);
		low.SendMessage("Render");
		Assert.True(main.enabled && hands.enabled && player.Active);
		// Dead sets vignetting to 10 and enables colour correction; LowEndCamera removes both
		// components one frame later.
		low.SendMessage("Dead");
		Assert.Equal(10f, low.GetComponent<Vignetting>().intensity);
		Assert.True(low.GetComponent<ColorCorrectionCurves>().enabled);
		low.SendMessage("LowEndCamera");
		Host.Step(Frame);
		Assert.Null(low.GetComponent<Vignetting>());
		Assert.Null(low.GetComponent<ColorCorrectionCurves>());
	}

	[Fact]
	public void Job56_LevelStreamShowsProgressThenLoads()
	{
		Inputs.Level = "Intro";
		Application.streamProgress["Intro"] = 0.424f;
		TextMesh[] texts = Loader();
		Host.Step(Frame);
		// Progress 0.424 is 42.4 percent, shown as 42 on both text meshes; at 1 the requested
		// level loads.
		Assert.Equal("Loading: 42%", texts[0].text);
		Assert.Equal("Loading: 42%", texts[1].text);
		Application.streamProgress["Intro"] = 1f;
		Host.Step(Frame);
		Assert.Equal("Intro", Application.loadedLevelName);
	}

	[Fact]
	public void LevelStream_NoLevelGoesToMenuAndVersionToEternity()
	{
		// With no level requested the loader goes to Main Menu; with a Version preference stored,
		// a request for Intro ends on Eternity.
		Loader();
		Host.Step(Frame);
		Assert.Equal("Main Menu", Application.loadedLevelName);
		PlayerPrefs.SetString("Version", "1.0");
		Inputs.Level = "Intro";
		Loader();
		Host.Step(Frame);
		Assert.Equal("Eternity", Application.loadedLevelName);
	}

	[Fact]
	public void Job57_DataSavesAndReadsBest()
	{
		// Best score and best gloves are kept apart. Lab saved as (10, 3) and then (30, 1) reads
		// score 30 and gloves 3, and the second Lab record is MemoryCard[1].
		DATA.Save("Lab", 10, 3);
		DATA.Save("Lab", 30, 1);
		DATA.Save("Intro", 99, 4);
		DATA.MemoryCard = null;
		// With MemoryCard null, GetScore gives 0 until Build reads the saved records back.
		Assert.Equal(0, DATA.GetScore("Lab"));
		DATA.Build();
		Assert.StartsWith("Lab|30|1|", (string)DATA.MemoryCard[1]);
		Assert.Equal(30, DATA.GetScore("Lab"));
		Assert.Equal(3, DATA.GetGloves("Lab"));
		// Load stores the level in Inputs.Level and opens Splash-Screen.
		DATA.Load("Intro");
		Assert.Equal("Intro", Inputs.Level);
		Assert.Equal("Splash-Screen", Application.loadedLevelName);
		Assert.Contains("An oak", DATA.GetMaterialDescription("Oak Crate"));
	}

	[Fact]
	public void Data_CapBadEntriesAndKeywordOrder()
	{
		// Sixteen saves keep 15 records, dropping the first, so the record at index 0 has score 2.
		for (int i = 1; i <= 16; i++) DATA.Save("Lab", i, 0);
		DATA.MemoryCard = null;
		DATA.Build();
		Assert.Equal(15, DATA.MemoryCard.Count);
		Assert.StartsWith("Lab|2|", (string)DATA.MemoryCard[0]);
		// Unparseable JSON yields an empty card.
		PlayerPrefs.SetString("MemoryCard", "{not json");
		DATA.Build();
		Assert.Empty(DATA.MemoryCard);
		// The first two entries are malformed; only Lab|7|2|t counts, and Intro|9 has no gloves
		// field, so it reads 0.
		PlayerPrefs.SetString("MemoryCard", "[\"Lab|x|1|t\",\"Lab\",\"Lab|7|2|t\",\"Intro|9\"]");
		DATA.Build();
		Assert.Equal(7, DATA.GetScore("Lab"));
		Assert.Equal(2, DATA.GetGloves("Lab"));
		Assert.Equal(0, DATA.GetGloves("Intro"));
		Assert.Contains("Polystyrene, PS", DATA.GetMaterialDescription("Polystyrene Styrofoam"));
		Assert.Contains("Fountain", DATA.GetMaterialDescription("Gold Mega-Cube"));
		// A material that matches no description gives an empty string.
		Assert.Equal("", DATA.GetMaterialDescription("Granite"));
	}
}
