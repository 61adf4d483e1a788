/*
 * Writes the Difficulty string for the current LevelManager.Difficulty (0 to 5) into both HUD text
 * meshes once on Awake; any other value leaves them unchanged, and each value used needs that
 * index in Difficulty.
 */
using UnityEngine;

[RequireComponent(typeof(TextMesh))]
public class DifficultyHUD : MonoBehaviour
{
	public TextMesh[] HUD;
	public string[] Difficulty;

	void Awake()
	{
		if(LevelManager.Difficulty == 0) { HUD[0].text = Difficulty[0]; HUD[1].text = Difficulty[0]; }
		if(LevelManager.Difficulty == 1) { HUD[0].text = Difficulty[1]; HUD[1].text = Difficulty[1]; }
		if(LevelManager.Difficulty == 2) { HUD[0].text = Difficulty[2]; HUD[1].text = Difficulty[2]; }
		if(LevelManager.Difficulty == 3) { HUD[0].text = Difficulty[3]; HUD[1].text = Difficulty[3]; }
		if(LevelManager.Difficulty == 4) { HUD[0].text = Difficulty[4]; HUD[1].text = Difficulty[4]; }
		if(LevelManager.Difficulty == 5) { HUD[0].text = Difficulty[5]; HUD[1].text = Difficulty[5]; }
	}
}
