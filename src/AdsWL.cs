/// <summary>
/// Holds the cross-promotion list that RALMEVELAds shows.
/// </summary>
public class AdsWL
{
	public static GameWLManager gameWLManager = new GameWLManager();
}
