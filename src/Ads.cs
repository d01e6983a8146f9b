/*
 * Chooses which network to show from AdMob, Chartboost and Unity Ads, and falls back to the others
 * when the chosen one has nothing ready. The component is exposed through the static ads once
 * Start runs. preTime marks the last time an ad path started. On return to the app, ads show only
 * if at least 2 seconds have passed, no shop or pause element is visible, and ads are not removed.
 * Paths that report a Chartboost or Unity show run the caller's action themselves. AdMob paths
 * hand the action to AdmobAds.
 */
using System;
using UnityEngine;

public class Ads : MonoBehaviour {
	public static bool HasPlayedGame;
	public static bool LoadingAdsShowed;
	public static bool bFirst = true;
	private static int show3Ads = -1;
	public static Ads ads;
	/// <summary>
	/// Counts showAllAds calls. The first call is forced onto the AdMob path.
	/// </summary>
	public static int showAdsCount = 0;
	private float preTime;

	void Start () 
	{
		ads = this;
	}
	string msg =string.Empty;

	public void ShowRewordAds()
	{
		Debug.Log ("+++ Ads.ShowRewardAds");
	}

	public void ShowRewordAdsChartboost()
	{
		Debug.Log ("+++ ShowRewardAdsChartboost");
	}
	
	public void showAllAds(Action action) 
	{
		Debug.Log ("+++ ShowAllAds");
		preTime = Time.time;
		// The integer Range excludes its upper bound, so index is 0 or 1.
		int index = UnityEngine.Random.Range(0, 2);

		bool bshowed = true;
		if (showAdsCount == 0)
		{
			index = 1;
		}
		switch(index)
		{
			case 0:
				bshowed = showChartboost(action);
				break;
			case 1:
				bshowed = showAdMobInterstitial(action);
				break;
			default:
				bshowed = showAdMobInterstitial(action);
				break;
		}
		showAdsCount++;
		// The action runs here only when the chosen path reports a show. On the AdMob paths,
		// AdmobAds runs the action on close, on timeout, or at once when nothing was loaded.
		if (bshowed)
		{
			if (action != null)
			{
				action();
			}
		}
	}

	/// <summary>
	/// Tries AdMob first and pre-caches Chartboost on success. Otherwise it tries Chartboost, then
	/// Unity Ads.
	/// </summary>
	private bool showAdMobInterstitial(Action action)
	{
		if (AdmobAds.admobAds.showAdMobInterstitial(action))
		{
			ChartboostAds.chartboostAds.loadChartboost();
		}
		else if (!ChartboostAds.chartboostAds.showChartboost())
		{
			UnityAds.unityads.ShowAds();
		}
		
		return false;
	}
	
	public bool showAdMobInterstitialOnly(Action action)
	{
		preTime = Time.time;
		return AdmobAds.admobAds.showAdMobInterstitialOnly (action);
	}

	
	/// <summary>
	/// Tries Chartboost first and, on success, asks AdMob to reload if none of its slots is ready.
	/// Otherwise it tries AdMob, then Unity Ads.
	/// </summary>
	private bool showChartboost(Action action)
	{
		if(ChartboostAds.chartboostAds.showChartboost() == true)
		{
			AdmobAds.admobAds.loadAdmob();
			return true;
		}
		else if (!AdmobAds.admobAds.showAdMobInterstitialOnly(action))
		{
			UnityAds.unityads.ShowAds();
		}
		return false;
	}
	
	/// <summary>
	/// The order is Chartboost, then Unity Ads, then AdMob. It returns true, having run the action,
	/// only when Chartboost or Unity showed.
	/// </summary>
	public bool showChartboost2(Action action)
	{
		preTime = Time.time;
		if(ChartboostAds.chartboostAds.showChartboost() == false)
		{
			if (UnityAds.unityads.ShowAds())
			{
				if (action != null)
				{
					action();
				}
				return true;
			}
			AdmobAds.admobAds.showAdMobInterstitialOnly(action);
			return false;
		}
		else
		{
			AdmobAds.admobAds.loadAdmob();
			if (action != null)
			{
				action();
			}
			return true;
		}
	}
	
	/// <summary>
	/// Same as showChartboost2 with Unity Ads and Chartboost swapped.
	/// </summary>
	public bool showUnityAds(Action action)
	{
		preTime = Time.time;
		if(UnityAds.unityads.ShowAds() == false)
		{
			if (ChartboostAds.chartboostAds.showChartboost())
			{
				if (action != null)
				{
					action();
				}
				return true;
			}
			AdmobAds.admobAds.showAdMobInterstitialOnly(action);
			return false;
		}
		else
		{
			AdmobAds.admobAds.loadAdmob();
			if (action != null)
			{
				action();
			}
			return true;
		}
	}

	public void displayBanner()
	{
		AdmobAds.admobAds.displayAdmobBanner ();
	}
	

	public void hideBanner()
	{
		AdmobAds.admobAds.hideAdmobBanner ();
	}

	public void showAllAdsFromFocus()
	{
		if (Time.time - preTime >= 2)
		{
			preTime = Time.time;
			showAllAds(null);
			// Clearing the flag makes a running CheckTimeOut loop exit at its next poll and makes
			// HandleOnAdClosed skip its callback.
			AdmobAds.bShowAdmobIng = false;
		}
	}
	
	/// <summary>
	/// Takes no action and reports whether Chartboost or Unity Ads showed.
	/// </summary>
	public bool showChartboost3()
	{
		preTime = Time.time;
		if(ChartboostAds.chartboostAds.showChartboost() == false)
		{
			if (UnityAds.unityads.ShowAds())
			{
				return true;
			}
			return false;
		}
		else
		{
			AdmobAds.admobAds.loadAdmob();
			return true;
		}
	}

	public bool showUnityAds2()
	{
		preTime = Time.time;
		if(UnityAds.unityads.ShowAds() == false)
		{
			if (ChartboostAds.chartboostAds.showChartboost())
			{
				return true;
			}
			return false;
		}
		else
		{
			AdmobAds.admobAds.loadAdmob();
			return true;
		}
	}
	
	public void showAllAds2() 
	{
		preTime = Time.time;
		// Picks 0 or 1 with equal chance and has no first-call override.
		switch(UnityEngine.Random.Range(0, 2))
		{
		case 0:
			showChartboost3();
			break;
		case 1:
			showUnityAds2();
			break;
		default:
			showUnityAds2();
			break;
		}
	}
	
	public void showAllAdsFromFocus2()
	{
		if ((PanelBase<ShopView>.Instance != null) && PanelBase<ShopView>.Instance.UIGameObject.activeSelf)
		{
			return;
		}
	
		if ((PanelBase<PauseView>.Instance != null) && PanelBase<PauseView>.Instance.imgNos.gameObject.activeInHierarchy)
		{
			return;
		}

		// Example: with preTime 10.0, a resume at 11.5 is skipped and preTime stays 10.0. A resume
		// at 12.0 shows ads and sets preTime to 12.0.
		if (Time.time - preTime >= 2)
		{
			preTime = Time.time;
			showAllAds2();
			AdmobAds.bShowAdmobIng = false;
		}
	}
	
	/// <summary>
	/// A resume can raise both focus(true) and pause(false). Because showAllAdsFromFocus2 updates
	/// preTime, the second call within 2 seconds is skipped.
	/// </summary>
	void OnApplicationFocus(bool b)
	{
		if (PlayerManager.Instance!=null && PlayerManager.Instance.RemoveAds)
		{
			return;
		}

		if (b)
		{
			if (ads != null)
			{
				ads.showAllAdsFromFocus2 ();
			}
		}
		
		Debug.Log("OnApplicationFocus" + b);
	}

	void OnApplicationPause(bool b)
	{
		if (PlayerManager.Instance!=null && PlayerManager.Instance.RemoveAds)
		{
			return;
		}
		
		if (!b)
		{
			if (ads != null)
			{
				ads.showAllAdsFromFocus2 ();
			}
		}

		Debug.Log("OnApplicationPause" + b);
	}

	/// <summary>
	/// Awake runs before this component's Start, so the banner is closed before ads is assigned.
	/// </summary>
	public void Awake()
	{
		Adunion4Unity.Instance.CloseBanner ();
	}
}
