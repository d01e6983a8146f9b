/// <summary>
/// What the ad networks call to pay a reward; GameInterfaceImp is the game's answer.
/// </summary>
public abstract class GameInterface
{
	public static GameInterface gameInterface;

	public void SetInterface(GameInterface gi)
	{
		gameInterface = gi;
	}

	public abstract void AddCoins(int num);
}
