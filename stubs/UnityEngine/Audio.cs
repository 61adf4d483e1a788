// Stand-in for the Unity engine (UnityEngine): audio clips, sources and the listener (no sound; playback time only).
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		public float length { get; set; }
	}

	public class AudioSource : Behaviour
	{
		// Every sound started (Play and PlayOneShot), by clip name, for the host and tests.
		public static readonly List<string> Started = new List<string>();

		bool playing;
		AudioClip m_Clip;

		// Giving a playing source another clip stops it.
		public AudioClip clip
		{
			get { return m_Clip; }
			set { if ((object)value != m_Clip) Stop(); m_Clip = value; }
		}
		public float time { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool isPlaying { get { return playing; } }

		bool CanPlay() { return enabled && gameObject.activeInHierarchy; }

		public void Play()
		{
			if (clip == null || !CanPlay()) return;
			playing = true;
			time = 0f;
			Started.Add(clip.name);
		}

		public void Stop()
		{
			playing = false;
			time = 0f;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
		{
			if (clip != null && CanPlay()) Started.Add(clip.name);
		}

		// Disabling the source or its object stops it, as in Unity.
		void OnDisable() { Stop(); }

		internal override void EngineUpdate()
		{
			if (!playing) return;
			if (clip == null) { Stop(); return; }
			time += Time.deltaTime;
			if (time < clip.length) return;
			if (loop && clip.length > 0f) time %= clip.length;
			else if (loop) time = 0f;
			else Stop();
		}

		internal static void Reset() { Started.Clear(); }
	}

	public class AudioListener : Behaviour
	{
	}
}
