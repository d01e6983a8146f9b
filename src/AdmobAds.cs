/*
 * Wraps Google Mobile Ads for banner, interstitial and rewarded-video use, and publishes the
 * running component through the static admobAds so other classes can reach it. Interstitials are
 * kept in three static slots. A show call picks the first loaded slot in a fixed order, starts
 * loading a different slot, and records in bShowAdmobIng that a show is pending. The caller's
 * action is stored in OnEventTrg and run at most once per pending show: at once when nothing could
 * be shown, or by the close handler or the CheckTimeOut coroutine, whichever clears bShowAdmobIng
 * first.
 */
using System;
using System.Collections;
using GoogleMobileAds.Api;
using UnityEngine;

public class AdmobAds : MonoBehaviour
{
	/// <summary>
	/// Both ids are copied from AdsIds when the class is first initialised.
	/// </summary>
	public static string BANNERID = AdsIds.admobBannerId;
	public static string INTERSID = AdsIds.admobFullId;

	/// <summary>
	/// Assigned in Start, so callers that use it before Start runs get a null reference.
	/// </summary>
	public static AdmobAds admobAds = null;

	public RewardBasedVideoAd rewardBasedVideo;

	/// <summary>
	/// Stays null until showBanner creates a view; while it is null, displayAdmobBanner and
	/// hideAdmobBanner do nothing.
	/// </summary>
	public static BannerView _bannerView = null;

	private static InterstitialAd interstitial;
	private static InterstitialAd interstitial2 = null;
	private static InterstitialAd interstitial0 = null;

	/// <summary>
	/// Shared pending-show flag. It is true from a successful show until the close handler or the
	/// timeout clears it, and Ads also clears it after focus-triggered shows.
	/// </summary>
	public static bool bShowAdmobIng = false;

	/// <summary>
	/// Holds one action only, so a second show before the first finishes replaces the first
	/// caller's action.
	/// </summary>
	Action OnEventTrg;

	void Start ()
	{
		MobileAds.Initialize("ca-app-pub-XXXXXXXXXXXXXXXX~XXXXXXXXXX");
		admobAds = this;
		loadAdMobInterstitial();
		
		loadAdMobRewardVideo();
	}

	public void loadAdMobRewardVideo() {
		Debug.Log("+++ loadAdMobRewardVideo");
		rewardBasedVideo = RewardBasedVideoAd.Instance;

		// The reward handler reloads by itself rather than through this method, so it adds no
		// further subscription.
		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
		AdRequest request = new AdRequest.Builder().Build();
		rewardBasedVideo.LoadAd(request, AdsIds.admobRewardId);
	}

	/// <summary>
	/// Attached to OnAdRewarded. It adds 5000 coins, then requests the next video.
	/// </summary>
	public void HandleRewardBasedVideoRewarded(object sender, EventArgs args)
	{
		// Grants a fixed 5000 coins whatever reward data the event carries, then requests the next
		// video straight away.
		GameInterface.gameInterface.AddCoins (5000);
		AdRequest request = new AdRequest.Builder().Build();
		rewardBasedVideo.LoadAd(request, AdsIds.admobRewardId);
	}

	public bool ShowAdMobRewardVideo() {
		Debug.Log ("+++ ShowAdMobRewardVideo");
		return false;
	}
	
	public void showBanner() 
	{
		// Any exception is swallowed. If the constructor throws, _bannerView keeps its previous
		// value.
		try
		{
		string adUnitID = BANNERID;
		// Create a standard banner at the bottom of the screen.
		_bannerView = new BannerView(adUnitID, AdSize.Banner, AdPosition.Bottom);
		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder().Build();
		// Load the banner with the request.
		_bannerView.LoadAd(request);
		}
		catch(Exception)
		{
		}
	}

	public void displayAdmobBanner() 
	{
		Debug.Log("+++ dispalyAdMob");
		if (_bannerView != null)
		{
			_bannerView.Show();
		}
	}

	public void hideAdmobBanner() 
	{
		if (_bannerView != null)
		{
			_bannerView.Hide();
		}
	}
	
	public void loadAdmob()
	{
		Debug.Log("+++ loadAdmob");
		// A reload starts only when none of the three slots holds a loaded ad.
		if (!CheckInterstitialLoaded())
		{
			loadAdMobInterstitial();
		}
	}
	
	/// <summary>
	/// Checks the slots in the same order the show methods use.
	/// </summary>
	public bool CheckInterstitialLoaded()
	{
		if (interstitial != null && interstitial.IsLoaded())
		{
			return true;
		}
		if (interstitial2 != null && interstitial2.IsLoaded())
		{
			return true;
		}
		if (interstitial0 != null && interstitial0.IsLoaded())
		{
			return true;
		}
		return false;
	}
	
	public bool showAdMobInterstitial(Action action) 
	{
		Debug.Log("+++ showAdMobInterstital");
		// Reset first, so the flag reflects only this call.
		bShowAdmobIng = false;
		// Slots are tried in the order interstitial, interstitial2, interstitial0. After a show, a
		// different slot is reloaded. For example, showing interstitial2 calls
		// loadAdMobInterstitial rather than reloading interstitial2.
		if (interstitial != null && interstitial.IsLoaded()) 
		{
			interstitial.Show();
			loadAdMobInterstitial2();
			bShowAdmobIng = true;
		}
		else if (interstitial2 != null && interstitial2.IsLoaded())
		{
			interstitial2.Show();
			loadAdMobInterstitial();
			bShowAdmobIng = true;
		}
		else if (interstitial0 != null && interstitial0.IsLoaded())
		{
			interstitial0.Show();
			loadAdMobInterstitial();
			bShowAdmobIng = true;
		}
		else
		{
			// Nothing is ready, so slot 0 starts loading for a later call.
			loadAdMobInterstitial0();
			bShowAdmobIng = false;
		}
		
		// Stored after the show branch, so the timeout and close handler act on this call's
		// action.
		InitEvent(action);
		
		if (bShowAdmobIng)
		{
			// Stopping by name before starting keeps a single timeout loop, and that loop measures
			// its two seconds from this call.
			StopCoroutine("CheckTimeOut");
			StartCoroutine("CheckTimeOut");
		}
		else
		{
			// When nothing is shown, the action runs synchronously before false is returned.
			if (OnEventTrg != null)
			{
				OnEventTrg();
			}
		}
		return bShowAdmobIng;
	}
	
	/// <summary>
	/// Follows showAdMobInterstitial step for step, apart from its log text.
	/// </summary>
	public bool showAdMobInterstitialOnly(Action action) 
	{
		Debug.Log("+++ showAdMobInterstitalOnly");
		bShowAdmobIng = false;
		if (interstitial != null && interstitial.IsLoaded()) 
		{
			interstitial.Show();
			loadAdMobInterstitial2();
			bShowAdmobIng = true;
		}
		else if (interstitial2 != null && interstitial2.IsLoaded())
		{
			interstitial2.Show();
			loadAdMobInterstitial();
			bShowAdmobIng = true;
		}
		else if (interstitial0 != null && interstitial0.IsLoaded())
		{
			interstitial0.Show();
			loadAdMobInterstitial();
			bShowAdmobIng = true;
		}
		else
		{
			loadAdMobInterstitial0();
			bShowAdmobIng = false;
		}
		
		InitEvent(action);
		
		if (bShowAdmobIng)
		{
			StopCoroutine("CheckTimeOut");
			StartCoroutine("CheckTimeOut");
		}
		else
		{
			if (OnEventTrg != null)
			{
				OnEventTrg();
			}
		}
		return bShowAdmobIng;
	}

	public void loadAdMobInterstitial() 
	{
		Debug.Log("+++ loadAdMob1");
	}
	
	public void loadAdMobInterstitial2() 
	{
		Debug.Log("+++ loadAdMob3");
		// Each call builds a new ad object in the slot and attaches the close handler to that
		// object.
		interstitial2 = new InterstitialAd(INTERSID);
		AdRequest request = new AdRequest.Builder().Build();
		interstitial2.LoadAd(request);
		
		interstitial2.OnAdClosed += HandleOnAdClosed;
	}

	public void loadAdMobInterstitial0() 
	{
		Debug.Log("+++ loadAdMob2");
		interstitial0 = new InterstitialAd(INTERSID);
		AdRequest request = new AdRequest.Builder().Build();
		interstitial0.LoadAd(request);
		
		interstitial0.OnAdClosed += HandleOnAdClosed;
	}
	
	public void InitEvent(Action action)
	{
		OnEventTrg = action;
	}
	
	/// <summary>
	/// Polls every 0.2 s on scaled game time. For example, if started at Time.time 10.0, the check
	/// at about 12.0 sees an elapsed time of at least 2. If the show is still pending, it clears
	/// the flag and runs the action. If the close handler cleared the flag earlier, the while
	/// condition ends the loop without a call.
	/// </summary>
	IEnumerator CheckTimeOut()
	{
		float startTime = Time.time;
		while (bShowAdmobIng)
		{
			if (Time.time - startTime >= 2)
			{
				if (bShowAdmobIng)
				{
					if (OnEventTrg != null)
					{
						bShowAdmobIng = false;
						OnEventTrg();
						Debug.Log("CheckTimeOut OnEventTrg");
					}
				}
				break;
			}
			yield return new WaitForSeconds(0.2f);
		}
	}
	
	/// <summary>
	/// The flag is cleared before the action runs, so a later timeout check will not run it a
	/// second time.
	/// </summary>
	public void HandleOnAdClosed(object sender, EventArgs args)
	{
		if (bShowAdmobIng)
		{
			if (OnEventTrg != null)
			{
				bShowAdmobIng = false;
				OnEventTrg();
				Debug.Log("HandleOnAdClosed +OnEventTrg");
			}
		}
	}
}
