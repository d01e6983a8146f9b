// Stand-in for the Unity Ads SDK: only the members this game calls; no ad is ever ready.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static void Initialize(string gameId, bool testMode)
		{
			Debug.Log("[unity ads] initialize " + gameId + (testMode ? " (test mode)" : "") + ": no ad will be ready");
		}
	}

	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}
}
