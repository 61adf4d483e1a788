/// <summary>
/// The chosen difficulty, from 0 upward, that DifficultyHUD names.
/// </summary>
public class LevelManager
{
	public static int Difficulty;
}
