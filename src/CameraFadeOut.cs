using UnityEngine;

/// <summary>
/// Once enabled, darkens the whole screen to black over Duration seconds.
/// </summary>
public class CameraFadeOut : MonoBehaviour
{
	public float Duration = 5f;

	private float Alpha;

	void OnEnable()
	{
		Alpha = 0f;
	}

	void Update()
	{
		Alpha = Mathf.Min(1f, Alpha + Time.deltaTime / Duration);
	}

	void OnGUI()
	{
		GUI.color = new Color(0f, 0f, 0f, Alpha);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Texture2D.whiteTexture);
		GUI.color = Color.white;
	}
}
