/*
 * Initialises the Chartboost SDK, caches an interstitial and a rewarded video at the default
 * location, and exposes showChartboost and loadChartboost through the static chartboostAds. That
 * static is set by the first instance to run Start. SDK events are subscribed in OnEnable and
 * removed in OnDisable. Most handlers only log through AddLog, which keeps the 20 newest messages.
 * The static bShowing goes true when an interstitial is asked to display or does display, and
 * false when it is dismissed or closed. A completed rewarded video grants 5000 coins and caches
 * the next one.
 */
using UnityEngine;
using ChartboostSDK;
using System.Collections.Generic;

public class ChartboostAds : MonoBehaviour {

	// Setup parameters for testing or advanced use

	bool autocache = true;
	/// <summary>
	/// These three flags are returned from the matching should-display delegates, so setting one to
	/// false makes the SDK skip that ad type.
	/// </summary>
	bool showInterstitial = true;
	bool showMoreApps = true;
	bool showRewardedVideo = true;
	bool ageGate = false;

	/// <summary>
	/// Newest message first, capped at 20 entries. It is created in Start.
	/// </summary>
	List<string> delegateHistory;
	
	static public ChartboostAds chartboostAds;
	bool activeAgeGate = false;

	/// <summary>
	/// Static, so every instance and caller sees the same showing state.
	/// </summary>
	public static bool bShowing = false;

	/// <summary>
	/// OnEnable runs before Start, so the handlers are attached before CreateWithAppId.
	/// </summary>
	void OnEnable() {
		SetupDelegates();
	}

	void Start () 
	{
		// Only the first instance is published, but every instance still runs the SDK setup below.
		if (chartboostAds == null)
		{
			chartboostAds = this;
		}
		
		Chartboost.CreateWithAppId(
			AdsIds.chartboostAppId,
			AdsIds.chartboostAppSign);
		
		// Created before the AddLog call below, which inserts into it.
		delegateHistory = new List<string>();
		
		Chartboost.setAutoCacheAds(autocache);
		// Reports AdMob mediation to the SDK with the version string given here.
		Chartboost.setMediation (CBMediation.AdMob, "1.0");
		
		AddLog("Is Initialized: " + Chartboost.isInitialized());
		
		// Both ad types are cached up front, so the first hasInterstitial check can already
		// succeed.
		Chartboost.cacheInterstitial(CBLocation.Default);
		Chartboost.cacheRewardedVideo(CBLocation.Default);
	}
	
	void SetupDelegates() {
		Chartboost.didInitialize += didInitialize;
		Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
		Chartboost.didDismissInterstitial += didDismissInterstitial;
		Chartboost.didCloseInterstitial += didCloseInterstitial;
		Chartboost.didClickInterstitial += didClickInterstitial;
		Chartboost.didCacheInterstitial += didCacheInterstitial;
		Chartboost.shouldDisplayInterstitial += shouldDisplayInterstitial;
		Chartboost.didDisplayInterstitial += didDisplayInterstitial;
		Chartboost.didFailToLoadMoreApps += didFailToLoadMoreApps;
		Chartboost.didDismissMoreApps += didDismissMoreApps;
		Chartboost.didCloseMoreApps += didCloseMoreApps;
		Chartboost.didClickMoreApps += didClickMoreApps;
		Chartboost.didCacheMoreApps += didCacheMoreApps;
		Chartboost.shouldDisplayMoreApps += shouldDisplayMoreApps;
		Chartboost.didDisplayMoreApps += didDisplayMoreApps;
		Chartboost.didFailToRecordClick += didFailToRecordClick;
		Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
		Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
		Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
		Chartboost.didClickRewardedVideo += didClickRewardedVideo;
		Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
		Chartboost.shouldDisplayRewardedVideo += shouldDisplayRewardedVideo;
		Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
		Chartboost.didDisplayRewardedVideo += didDisplayRewardedVideo;
		Chartboost.didCacheInPlay += didCacheInPlay;
		Chartboost.didFailToLoadInPlay += didFailToLoadInPlay;
		Chartboost.didPauseClickForConfirmation += didPauseClickForConfirmation;
		Chartboost.willDisplayVideo += willDisplayVideo;
	}
	
	/// <summary>
	/// Example: after an insert makes 21 entries, RemoveRange(20, 1) drops the oldest one, at index
	/// 20.
	/// </summary>
	void AddLog(string text) {
		Debug.Log(text);
		delegateHistory.Insert(0, text + "\n");
		int itemCount = delegateHistory.Count;
		if (itemCount > 20) {
			delegateHistory.RemoveRange(20, itemCount - 20);
		}
	}
	
	/// <summary>
	/// Mirrors SetupDelegates one for one, so disabling and re-enabling leaves each handler
	/// attached once.
	/// </summary>
	void OnDisable() {
		Chartboost.didInitialize -= didInitialize;
		Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
		Chartboost.didDismissInterstitial -= didDismissInterstitial;
		Chartboost.didCloseInterstitial -= didCloseInterstitial;
		Chartboost.didClickInterstitial -= didClickInterstitial;
		Chartboost.didCacheInterstitial -= didCacheInterstitial;
		Chartboost.shouldDisplayInterstitial -= shouldDisplayInterstitial;
		Chartboost.didDisplayInterstitial -= didDisplayInterstitial;
		Chartboost.didFailToLoadMoreApps -= didFailToLoadMoreApps;
		Chartboost.didDismissMoreApps -= didDismissMoreApps;
		Chartboost.didCloseMoreApps -= didCloseMoreApps;
		Chartboost.didClickMoreApps -= didClickMoreApps;
		Chartboost.didCacheMoreApps -= didCacheMoreApps;
		Chartboost.shouldDisplayMoreApps -= shouldDisplayMoreApps;
		Chartboost.didDisplayMoreApps -= didDisplayMoreApps;
		Chartboost.didFailToRecordClick -= didFailToRecordClick;
		Chartboost.didFailToLoadRewardedVideo -= didFailToLoadRewardedVideo;
		Chartboost.didDismissRewardedVideo -= didDismissRewardedVideo;
		Chartboost.didCloseRewardedVideo -= didCloseRewardedVideo;
		Chartboost.didClickRewardedVideo -= didClickRewardedVideo;
		Chartboost.didCacheRewardedVideo -= didCacheRewardedVideo;
		Chartboost.shouldDisplayRewardedVideo -= shouldDisplayRewardedVideo;
		Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
		Chartboost.didDisplayRewardedVideo -= didDisplayRewardedVideo;
		Chartboost.didCacheInPlay -= didCacheInPlay;
		Chartboost.didFailToLoadInPlay -= didFailToLoadInPlay;
		Chartboost.didPauseClickForConfirmation -= didPauseClickForConfirmation;
		Chartboost.willDisplayVideo -= willDisplayVideo;
	}
	
	void didInitialize(bool status) {
		AddLog(string.Format("didInitialize: {0}", status));
	}
	
	void didFailToLoadInterstitial(CBLocation location, CBImpressionError error) {
		AddLog(string.Format("didFailToLoadInterstitial: {0} at location {1}", error, location));
	}
	
	/// <summary>
	/// Both dismiss and close reset bShowing, so either SDK event ends the showing state.
	/// </summary>
	void didDismissInterstitial(CBLocation location) {
		AddLog("didDismissInterstitial: " + location);
		bShowing = false;
	}
	
	void didCloseInterstitial(CBLocation location) {
		AddLog("didCloseInterstitial: " + location);
		bShowing = false;
	}
	
	void didClickInterstitial(CBLocation location) {
		AddLog("didClickInterstitial: " + location);
	}
	
	void didCacheInterstitial(CBLocation location) {
		AddLog("didCacheInterstitial: " + location);
	}
	
	/// <summary>
	/// Marks the interstitial as showing as soon as the SDK asks, before the display callback
	/// arrives, and lets showInterstitial decide whether it appears.
	/// </summary>
	bool shouldDisplayInterstitial(CBLocation location) {
		bShowing = true;
		AddLog("shouldDisplayInterstitial @" + location + " : " + showInterstitial);
		return showInterstitial;
	}
	
	/// <summary>
	/// Sets the flag again in case the should-display step was skipped.
	/// </summary>
	void didDisplayInterstitial(CBLocation location) {
		bShowing = true;
		AddLog("didDisplayInterstitial: " + location);
	}
	
	/// <summary>
	/// The more-apps handlers below only log, and only shouldDisplayMoreApps influences the SDK,
	/// through its return value.
	/// </summary>
	void didFailToLoadMoreApps(CBLocation location, CBImpressionError error) {
		AddLog(string.Format("didFailToLoadMoreApps: {0} at location: {1}", error, location));
	}
	
	void didDismissMoreApps(CBLocation location) {
		AddLog(string.Format("didDismissMoreApps at location: {0}", location));
	}
	
	void didCloseMoreApps(CBLocation location) {
		AddLog(string.Format("didCloseMoreApps at location: {0}", location));
	}
	
	void didClickMoreApps(CBLocation location) {
		AddLog(string.Format("didClickMoreApps at location: {0}", location));
	}
	
	void didCacheMoreApps(CBLocation location) {
		AddLog(string.Format("didCacheMoreApps at location: {0}", location));
	}
	
	bool shouldDisplayMoreApps(CBLocation location) {
		AddLog(string.Format("shouldDisplayMoreApps at location: {0}: {1}", location, showMoreApps));
		return showMoreApps;
	}
	
	void didDisplayMoreApps(CBLocation location) {
		AddLog("didDisplayMoreApps: " + location);
	}
	
	void didFailToRecordClick(CBLocation location, CBClickError error) {
		AddLog(string.Format("didFailToRecordClick: {0} at location: {1}", error, location));
	}
	
	void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error) {
		AddLog(string.Format("didFailToLoadRewardedVideo: {0} at location {1}", error, location));
	}
	
	void didDismissRewardedVideo(CBLocation location) {
		AddLog("didDismissRewardedVideo: " + location);
	}
	
	void didCloseRewardedVideo(CBLocation location) {
		AddLog("didCloseRewardedVideo: " + location);
	}
	
	void didClickRewardedVideo(CBLocation location) {
		AddLog("didClickRewardedVideo: " + location);
	}
	
	void didCacheRewardedVideo(CBLocation location) {
		AddLog("didCacheRewardedVideo: " + location);
	}

	/// <summary>
	/// Returning showRewardedVideo lets the SDK skip rewarded videos when the flag is false.
	/// </summary>
	bool shouldDisplayRewardedVideo(CBLocation location) {
		AddLog("shouldDisplayRewardedVideo @" + location + " : " + showRewardedVideo);
		return showRewardedVideo;
	}
	
	/// <summary>
	/// Grants a fixed 5000 coins whatever the reward argument holds. It then requests the next
	/// rewarded video, so one can be ready for the next request.
	/// </summary>
	void didCompleteRewardedVideo(CBLocation location, int reward) {
		AddLog(string.Format("didCompleteRewardedVideo: reward {0} at location {1}", reward, location));
		GameInterface.gameInterface.AddCoins(5000);
		Chartboost.cacheRewardedVideo(CBLocation.Default);
	}
	
	void didDisplayRewardedVideo(CBLocation location) {
		AddLog("didDisplayRewardedVideo: " + location);
	}
	
	void didCacheInPlay(CBLocation location) {
		AddLog("didCacheInPlay called: " + location);
	}
	
	void didFailToLoadInPlay(CBLocation location, CBImpressionError error) {
		AddLog(string.Format("didFailToLoadInPlay: {0} at location: {1}", error, location));
	}
	
	void didPauseClickForConfirmation() {
		AddLog("didPauseClickForConfirmation called");
		activeAgeGate = true;
	}
	
	void willDisplayVideo(CBLocation location) {
		AddLog("willDisplayVideo: " + location);
	}
	
	void TrackIAP()
	{
		Debug.Log ("TrackIAP");
		Chartboost.trackInAppGooglePlayPurchaseEvent ("SampleItem", "TestPurchase", "0.99",
		                                              "USD", "ProductID",
		                                              "PurchaseData",
		                                              "PurchaseSignature");
	}
	
	/// <summary>
	/// Returns true only when an interstitial was already cached and shown. Both branches request a
	/// new cache, so a later call can succeed. Callers in Ads treat false as the cue to fall back
	/// to another network.
	/// </summary>
	public bool showChartboost()
	{
		Debug.Log ("+++ showChartboost");
		if(Chartboost.hasInterstitial(CBLocation.Default) == true)
		{
			Chartboost.showInterstitial(CBLocation.Default);
			Chartboost.cacheInterstitial(CBLocation.Default);
			return true;
		}
		Chartboost.cacheInterstitial(CBLocation.Default);
		return false;
	}
	
	/// <summary>
	/// Requests a cache only when none is held, leaving an existing cached ad in place.
	/// </summary>
	public void loadChartboost()
	{
		Debug.Log ("+++ loadChartboost");
		if(Chartboost.hasInterstitial(CBLocation.Default) == false)
		{
			Chartboost.cacheInterstitial(CBLocation.Default);
		}
	}
}
