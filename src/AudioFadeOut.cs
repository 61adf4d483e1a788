using UnityEngine;

/// <summary>
/// Once enabled, fades this object's sound to silence over Duration seconds, then stops it.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class AudioFadeOut : MonoBehaviour
{
	public float Duration = 2f;

	private float Speed;

	void OnEnable()
	{
		Speed = audio.volume / Duration;
	}

	void Update()
	{
		audio.volume -= Speed * Time.deltaTime;

		if (audio.volume <= 0f)
		{
			audio.volume = 0f;
			audio.Stop();
			enabled = false;
		}
	}
}
