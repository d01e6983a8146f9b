// Stand-in for the Google Mobile Ads Unity SDK: only the members this game calls; no ad is ever loaded or shown.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public static class MobileAds
	{
		public static void Initialize(string appId)
		{
			Debug.Log("[admob] initialize " + appId);
		}
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class AdSize
	{
		public static AdSize Banner = new AdSize(320, 50);

		public int Width;
		public int Height;

		public AdSize(int width, int height)
		{
			Width = width;
			Height = height;
		}
	}

	public enum AdPosition
	{
		Top,
		Bottom,
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight,
		Center
	}

	/// <summary>
	/// A banner that never gets an ad: Show and Hide only log.
	/// </summary>
	public class BannerView
	{
		string adUnitId;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			Debug.Log("[admob banner " + adUnitId + "] load: no ad");
		}

		public void Show()
		{
			Debug.Log("[admob banner " + adUnitId + "] show");
		}

		public void Hide()
		{
			Debug.Log("[admob banner " + adUnitId + "] hide");
		}
	}

	/// <summary>
	/// Nothing ever loads, so IsLoaded is false and OnAdClosed is never raised.
	/// </summary>
	public class InterstitialAd
	{
		string adUnitId;

		public event EventHandler<EventArgs> OnAdClosed;

		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			Debug.Log("[admob interstitial " + adUnitId + "] load: no ad");
		}

		public bool IsLoaded()
		{
			return false;
		}

		public void Show()
		{
			Debug.Log("[admob interstitial " + adUnitId + "] show: nothing loaded");
		}
	}

	/// <summary>
	/// The shared reward video; nothing loads, so OnAdRewarded is never raised.
	/// </summary>
	public class RewardBasedVideoAd
	{
		static RewardBasedVideoAd instance;

		public static RewardBasedVideoAd Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new RewardBasedVideoAd();
				}
				return instance;
			}
		}

		public event EventHandler<EventArgs> OnAdRewarded;

		public void LoadAd(AdRequest request, string adUnitId)
		{
			Debug.Log("[admob reward video " + adUnitId + "] load: no ad");
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class CustomNativeEventArgs : EventArgs
	{
	}
}
