/*
 * Static entry points that forward to Ads.ads. Only the full-screen path checks RemoveAds and runs
 * the action at once when it is set, while ShowExitAds just runs the action.
 */
using System;

public class AdsManager
{
	public static bool bFirstFullAds = true;
	
	public static void ShowFullAds(Action action)
	{
		if (PlayerManager.Instance.RemoveAds)
		{
			action();
			return;
		}
		
		Ads.ads.showAllAds(action);
	}

	public static void ShowExitAds(Action action)
	{
		action();
	}

	public static void HideBanner()
	{
		Ads.ads.hideBanner ();
	}

	public static void ShowBanner()
	{
		Ads.ads.displayBanner ();
	}

	public static void GetFreeCoins()
	{
		Ads.ads.ShowRewordAds ();
	}
}
