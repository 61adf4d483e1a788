// Replacement for the AnimatorData timeline player (plays named takes of a cutscene timeline), written from its callers in this game.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Named takes with a length in seconds; the host's part adds them with AddTake.</summary>
public class AnimatorData : MonoBehaviour
{
	Dictionary<string, float> m_Takes = new Dictionary<string, float>();
	bool m_Loop;

	public bool isPlaying { get; private set; }
	public string playingTake { get; private set; }
	float elapsedTime;

	public void AddTake(string name, float length) { m_Takes[name] = Mathf.Max(0f, length); }

	/// <summary>Plays a take from startTime (seconds). Unless restart, a call for the take already playing leaves it running.</summary>
	public void Play(string take, bool loop, float startTime, bool restart)
	{
		if (!m_Takes.ContainsKey(take))
		{
			Debug.LogError("AnimatorData: no take named " + take);
			return;
		}
		m_Loop = loop;
		if (!restart && isPlaying && playingTake == take) return;
		playingTake = take;
		elapsedTime = startTime;
		isPlaying = true;
	}

	void Update()
	{
		if (!isPlaying) return;
		float length = m_Takes[playingTake];
		elapsedTime += Time.deltaTime;
		if (elapsedTime < length) return;
		if (m_Loop && length > 0f) elapsedTime %= length;
		else
		{
			elapsedTime = length;
			isPlaying = false;
		}
	}

	internal override void AfterClone() { m_Takes = new Dictionary<string, float>(m_Takes); }
}
