/// <summary>
/// The race result that GameControll.CalculateCoins hands to OverView.Show.
/// </summary>
public class OverArgs
{
    public int minute;
    public int second;
    public float millisecond;
    public int rank;
    public int star;
    public int starCoins;
    public float flyTime;
    public int flyCoins;
    public float NosTime;
    public int NosCoins;
    public float safeTime;
    public int safeCoins;

    public int allCoins
    {
        get { return starCoins + flyCoins + NosCoins + safeCoins; }
    }
}
