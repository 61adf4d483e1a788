/*
 * Loading screen that loads the level named in Inputs.Level once it has streamed in and shows
 * stream progress on two text meshes until then; with no name it goes to the main menu.
 */
using UnityEngine;

public class LevelStream : MonoBehaviour {

	public TextMesh[] Render;
	
	private float Percentage;
	private bool Done;
	
	void Awake ()
	{
		// A saved Version key replaces the target level with Eternity.
		if (PlayerPrefs.HasKey("Version")) Inputs.Level = "Eternity";
	}
	
	void Update ()
	{
		if (Inputs.Level == null || Inputs.Level == string.Empty)
		{
			if (!Done)
			{
				Done = true;
				Application.LoadLevel("Main Menu");
			}
		}
		else if (!Done)
		{
			if (Application.CanStreamedLevelBeLoaded (Inputs.Level))
			{
				// Done stops LoadLevel from being issued again on later frames.
				Done = true;
				Application.LoadLevel (Inputs.Level);
			}
			else 
			{
				// Progress from 0 to 1 becomes a rounded percent; 0.456 shows 46%.
				Percentage = Application.GetStreamProgressForLevel (Inputs.Level) * 100;
				Render [0].text = "Loading: " + Mathf.Round (Percentage) + "%";

				Percentage = Application.GetStreamProgressForLevel (Inputs.Level) * 100;
				Render[1].text = "Loading: " + Mathf.Round(Percentage) + "%";
			}
		}

	}
}
