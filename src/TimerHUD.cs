using UnityEngine;

/// <summary>
/// Counts the level's time down on the HUD. At zero Timeout turns true, and FPP kills the player.
/// </summary>
public class TimerHUD : MonoBehaviour
{
	public float Seconds = 300f;

	public static bool Timeout;

	void Awake()
	{
		Timeout = false;
	}

	void OnDestroy()
	{
		Timeout = false;
	}

	void Update()
	{
		if (Timeout) return;

		Seconds -= Time.deltaTime;

		if (Seconds <= 0f)
		{
			Seconds = 0f;
			Timeout = true;
		}
	}

	void OnGUI()
	{
		GUI.Label(new Rect(Screen.width / 2 - 25, 10, 50, 25), (int)Seconds / 60 + ":" + ((int)Seconds % 60).ToString("00"));
	}
}
