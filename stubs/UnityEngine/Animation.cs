// Stand-in for the Unity engine (UnityEngine): legacy Animation with named clips (timing only, no blending).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default, Once, Loop }
	public enum PlayMode { StopSameLayer, StopAll }
	public enum QueueMode { CompleteOthers }

	public class AnimationClip : Object
	{
		public AnimationClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		public float length { get; set; }
		public WrapMode wrapMode { get; set; }
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		List<string> queue = new List<string>();
		string current;
		float time;
		bool autoPlayChecked;

		public AnimationClip clip { get; set; }

		public void AddClip(AnimationClip clip, string newName) { clips[newName] = clip; }

		public AnimationClip GetClip(string name)
		{
			AnimationClip c;
			return name != null && clips.TryGetValue(name, out c) ? c : null;
		}

		public bool IsPlaying(string name) { return current != null && current == name; }

		public bool Play()
		{
			if (clip == null) return false;
			if (GetClip(clip.name) == null) clips[clip.name] = clip;
			return Play(clip.name);
		}

		public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
		{
			if (GetClip(animation) == null) return false;
			queue.Clear();
			// A clip already playing goes on without rewinding.
			if (current != animation) Begin(animation);
			return true;
		}

		/// <summary>
		/// fadeLength is ignored and the clip switches at once, whereas Unity blends over
		/// fadeLength seconds.
		/// </summary>
		public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer)
		{
			Play(animation, mode);
		}

		public void PlayQueued(string animation, QueueMode queue = QueueMode.CompleteOthers, PlayMode mode = PlayMode.StopSameLayer)
		{
			if (GetClip(animation) == null) return;
			if (current == null) Play(animation, mode);
			else this.queue.Add(animation);
		}

		public void CrossFadeQueued(string animation, float fadeLength = 0.3f, QueueMode queue = QueueMode.CompleteOthers, PlayMode mode = PlayMode.StopSameLayer)
		{
			PlayQueued(animation, queue, mode);
		}

		void Begin(string name)
		{
			current = name;
			time = 0f;
		}

		internal override void EngineUpdate()
		{
			if (!enabled) return;
			if (!autoPlayChecked)
			{
				autoPlayChecked = true;
				// There is no playAutomatically flag here: the default clip always starts on the
				// first update if nothing plays, while Unity does so only when that flag is set.
				if (current == null && clip != null) Play();
			}
			if (current == null) return;
			time += Time.deltaTime;
			while (current != null)
			{
				AnimationClip c = clips[current];
				bool ends = c.wrapMode == WrapMode.Default || c.wrapMode == WrapMode.Once;
				if (!ends || time < c.length) break;
				float over = time - c.length;
				current = null;
				if (queue.Count == 0) { time = 0f; break; }
				Begin(queue[0]);
				queue.RemoveAt(0);
				time = over;
			}
		}

		internal override void AfterClone()
		{
			clips = new Dictionary<string, AnimationClip>(clips);
			queue = new List<string>(queue);
		}
	}
}
