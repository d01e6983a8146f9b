/// <summary>
/// Nothing in the game spawns from a pool yet, so there are no pools to fill.
/// </summary>
public class PoolManager
{
    public static PoolManager Instance = new PoolManager();

    public void InitAllPool()
    {
    }
}
