/// <summary>
/// The player's HUD state. iHUD is the lock FPP takes while a glove is being switched.
/// </summary>
public class PlayerHUD
{
	public static bool iHUD = true;
}
