/// <summary>
/// The state that the ad scripts read: where the player is, and the game's package name.
/// </summary>
public class GameR
{
	public static GameStateRALMEVEL gameState;
	public static string packageName;
}
