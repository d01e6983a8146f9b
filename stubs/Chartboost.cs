// Stand-in for the Chartboost Unity SDK: only the members this game calls; nothing is ever cached or shown, and the SDK answers on the next frame.
using System;
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static CBLocation Default = new CBLocation("Default");

		string name;

		public CBLocation(string name)
		{
			this.name = name;
		}

		public override string ToString()
		{
			return name;
		}
	}

	public enum CBImpressionError
	{
		Internal,
		InternetUnavailable,
		TooManyConnections,
		WrongOrientation,
		FirstSessionInterstitialsDisabled,
		NetworkFailure,
		NoAdFound,
		SessionNotStarted,
		ImpressionAlreadyVisible,
		NoHostActivity,
		UserCancellation,
		InvalidLocation,
		VideoUnAvailable,
		VideoIdMissing,
		ErrorPlayingVideo,
		InvalidResponse,
		AssetsDownloadFailure,
		ErrorCreatingView,
		ErrorDisplayingView,
		TooManyRequests,
	}

	public class CBMediation
	{
		public static CBMediation AdMob = new CBMediation("AdMob");

		string name;

		public CBMediation(string name)
		{
			this.name = name;
		}

		public override string ToString()
		{
			return name;
		}
	}

	/// <summary>
	/// Initialization succeeds; every cache or show request fails with NoAdFound. Events are raised
	/// on the frame after the call, never inside it.
	/// </summary>
	public static class Chartboost
	{
		public static event Action<bool> didInitialize;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
		public static event Action<CBLocation> didDismissInterstitial;
		public static event Action<CBLocation> didCloseInterstitial;
		public static event Action<CBLocation> didClickInterstitial;
		public static event Action<CBLocation> didCacheInterstitial;
		public static event Func<CBLocation, bool> shouldDisplayInterstitial;
		public static event Action<CBLocation> didDisplayInterstitial;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadMoreApps;
		public static event Action<CBLocation> didDismissMoreApps;
		public static event Action<CBLocation> didCloseMoreApps;
		public static event Action<CBLocation> didClickMoreApps;
		public static event Action<CBLocation> didCacheMoreApps;
		public static event Func<CBLocation, bool> shouldDisplayMoreApps;
		public static event Action<CBLocation> didDisplayMoreApps;
		public static event Action<CBLocation, CBClickError> didFailToRecordClick;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
		public static event Action<CBLocation> didDismissRewardedVideo;
		public static event Action<CBLocation> didCloseRewardedVideo;
		public static event Action<CBLocation> didClickRewardedVideo;
		public static event Action<CBLocation> didCacheRewardedVideo;
		public static event Func<CBLocation, bool> shouldDisplayRewardedVideo;
		/// <summary>
		/// Never raised in this stub, since no video loads; the real SDK raises it with the reward
		/// amount once a rewarded video has been watched.
		/// </summary>
		public static event Action<CBLocation, int> didCompleteRewardedVideo;
		public static event Action<CBLocation> didDisplayRewardedVideo;
		public static event Action<CBLocation> didCacheInPlay;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadInPlay;
		public static event Action didPauseClickForConfirmation;
		public static event Action<CBLocation> willDisplayVideo;

		static bool initialized;

		/// <summary>
		/// Like the native SDK, answers on a later frame: didInitialize(true) comes on the next one.
		/// </summary>
		public static void CreateWithAppId(string appId, string appSignature)
		{
			Debug.Log("[chartboost] create " + appId);
			Later(() =>
			{
				initialized = true;
				if (didInitialize != null)
				{
					didInitialize(true);
				}
			});
		}

		public static bool isInitialized()
		{
			return initialized;
		}

		public static void setAutoCacheAds(bool autoCacheAds)
		{
			// Only logs here; in the real SDK this flag decides whether ads are cached again after
			// being shown.
			Debug.Log("[chartboost] auto cache " + autoCacheAds);
		}

		public static void setMediation(CBMediation mediator, string version)
		{
			Debug.Log("[chartboost] mediation " + mediator + " " + version);
		}

		public static void cacheInterstitial(CBLocation location)
		{
			FailInterstitial(location);
		}

		public static bool hasInterstitial(CBLocation location)
		{
			// Always false here, since nothing is ever cached; the real SDK answers true once an
			// interstitial for this location is cached.
			return false;
		}

		public static void showInterstitial(CBLocation location)
		{
			FailInterstitial(location);
		}

		public static void cacheRewardedVideo(CBLocation location)
		{
			Later(() =>
			{
				if (didFailToLoadRewardedVideo != null)
				{
					didFailToLoadRewardedVideo(location, CBImpressionError.NoAdFound);
				}
			});
		}

		public static void trackInAppGooglePlayPurchaseEvent(string title, string description, string price, string currency, string productID, string purchaseData, string purchaseSignature)
		{
			// Only logs here; the real SDK sends the purchase to Chartboost's analytics.
			Debug.Log("[chartboost] track purchase " + productID + " " + price + " " + currency);
		}

		static void FailInterstitial(CBLocation location)
		{
			Later(() =>
			{
				if (didFailToLoadInterstitial != null)
				{
					didFailToLoadInterstitial(location, CBImpressionError.NoAdFound);
				}
			});
		}

		static void Later(Action action)
		{
			NextFrame.Run("Chartboost", action);
		}
	}
}
