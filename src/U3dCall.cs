using UnityEngine;

/// <summary>
/// GameManager's bridge to the phone: store pages open through Application.OpenURL, leaderboards and
/// achievements go to SocialAndroid.
/// </summary>
public class U3dCall
{
	const string storePage = "https://play.google.com/store/apps/details?id=";

	/// <summary>
	/// True only when the running app is the real package.
	/// </summary>
	public static bool CheckPackage()
	{
		return Application.identifier == GameR.packageName;
	}

	public static void RateGame()
	{
		Application.OpenURL(storePage + GameR.packageName);
	}

	public static void ShareOther()
	{
		Application.OpenURL(storePage + GameR.packageName);
	}

	public static void OpenDownload(string package)
	{
		Application.OpenURL(storePage + package);
	}

	public static void ShowLeaderboardsRequested(int maxlevel, int type)
	{
		SocialAndroid.socialAndroid.ShowLeaderboardsRequested(maxlevel, type);
	}

	public static void ShowAchievementsRequested(int maxlevel)
	{
		SocialAndroid.socialAndroid.ShowAchievementsRequested(maxlevel);
	}
}
