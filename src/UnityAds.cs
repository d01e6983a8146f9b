/*
 * Registers itself as the static instance on Start and initializes Unity Ads with the game ID from
 * AdsIds; both show methods only log and return false, and a finished video result grants coins.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAds : MonoBehaviour {
	private string zoneId = "video";
	private bool enableTestMode;
	public static UnityAds unityads;

	private void Start() {
		unityads = this;
		string gameId = AdsIds.unityId;
		Debug.Log(string.Format("Initialize Unity Ads using Game ID {0} with Test Mode {1}.", gameId, enableTestMode ? "enabled" : "disabled"));
		Advertisement.Initialize(gameId, enableTestMode);
	}

	private void Update() {
	}

	public bool ShowAds() {
		Debug.Log("+++ ShowAds");
		return false;
	}

	public bool ShowRewordAds() {
		Debug.Log("+++ ShowRewardAds");
		return false;
	}

	private void HandleShowResult(ShowResult result) {
		switch (result) {
		case ShowResult.Finished:
			// A fully watched video adds 5000 coins through the shared GameInterface instance.
			GameInterface.gameInterface.AddCoins(5000);
			break;
		case ShowResult.Skipped:
			Debug.LogWarning("Video was skipped.");
			break;
		case ShowResult.Failed:
			Debug.LogError("Video failed to show.");
			break;
		}
	}
}
