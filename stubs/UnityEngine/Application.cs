// Stand-in for the Unity engine (UnityEngine): application, levels, screen, player prefs, resources, device figures.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Keeps these engine figures as settable in-memory values with fixed defaults, which
	/// Host.Reset restores; a level loads only after a caller adds its name to levels.
	/// </summary>
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer }

	public static class Application
	{
		public static List<string> levels { get; } = new List<string>();
		public static Dictionary<string, float> streamProgress { get; } = new Dictionary<string, float>();
		public static int loadedLevel { get; private set; }
		public static string loadedLevelName { get; private set; } = "";
		public static bool isEditor { get; set; }
		public static bool isWebPlayer { get; set; }
		public static bool isPlaying { get; set; } = true;
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;

		public static void LoadLevel(string name)
		{
			int index = levels.IndexOf(name);
			if (index < 0)
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it is not in the list of levels.");
				return;
			}
			Host.LoadScene();
			loadedLevel = index;
			loadedLevelName = name;
		}

		public static float GetStreamProgressForLevel(string name)
		{
			float p;
			if (streamProgress.TryGetValue(name, out p)) return p;
			return levels.Contains(name) ? 1f : 0f;
		}

		public static bool CanStreamedLevelBeLoaded(string name) { return levels.Contains(name) && GetStreamProgressForLevel(name) >= 1f; }

		internal static void Reset()
		{
			levels.Clear();
			streamProgress.Clear();
			loadedLevel = 0;
			loadedLevelName = "";
			isEditor = false;
			isWebPlayer = false;
			isPlaying = true;
			platform = RuntimePlatform.WindowsPlayer;
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		public static bool lockCursor { get; set; }
		public static bool showCursor { get; set; } = true;

		internal static void Reset()
		{
			width = 1280;
			height = 720;
			lockCursor = false;
			showCursor = true;
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// These prefs live in memory only, unlike Unity, which saves them to disk between runs.
		/// </summary>
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static string GetString(string key, string defaultValue = "") { object v; return prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { object v; return prefs.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }

		internal static void Reset() { prefs.Clear(); }
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
	}

	public static class Resources
	{
		// Finds Resources/<path>.<any extension> beside the build: images as Texture2D, anything else as TextAsset.
		public static Object Load(string path)
		{
			// Reads loose files that sit beside the program, where Unity loads assets packed into
			// the build; image files are not read.
			string full = Path.Combine(System.AppContext.BaseDirectory, "Resources", path);
			string dir = Path.GetDirectoryName(full), name = Path.GetFileName(full);
			if (!Directory.Exists(dir)) return null;
			string file = Directory.GetFiles(dir).OrderBy(f => f, System.StringComparer.Ordinal)
				.FirstOrDefault(f => Path.GetFileName(f) == name || Path.GetFileNameWithoutExtension(f) == name);
			if (file == null) return null;
			string ext = Path.GetExtension(file).ToLowerInvariant();
			Object asset = ext == ".png" || ext == ".jpg" || ext == ".tga" ? new Texture2D() : new TextAsset(File.ReadAllText(file));
			asset.name = name;
			return asset;
		}
	}

	public static class SystemInfo
	{
		public static bool supportsImageEffects { get; set; } = true;
		public static int processorCount { get; set; } = 8;
		public static int systemMemorySize { get; set; } = 16384;
		public static int graphicsMemorySize { get; set; } = 4096;
		public static int graphicsShaderLevel { get; set; } = 50;
		public static bool supportsShadows { get; set; } = true;

		internal static void Reset()
		{
			supportsImageEffects = true;
			processorCount = 8;
			systemMemorySize = 16384;
			graphicsMemorySize = 4096;
			graphicsShaderLevel = 50;
			supportsShadows = true;
		}
	}

	public static class QualitySettings
	{
		static int level = 5;

		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = Mathf.Max(0, index); }
		/// <summary>
		/// applyExpensiveChanges is ignored here.
		/// </summary>
		public static void DecreaseLevel(bool applyExpensiveChanges = false) { if (level > 0) level--; }

		internal static void Reset() { level = 5; }
	}
}
