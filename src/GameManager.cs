/*
 * Records the current game state in GameR and forwards platform requests (package check, rating,
 * sharing, downloads, leaderboards, achievements) to U3dCall. Most lifecycle methods set a state,
 * log it, then pass the caller's continuation to AdsManager.ShowFullAds instead of running it
 * directly. GetFreeCoint starts a rewarded video and registers VideoCallBack_1, which grants nos
 * or coins depending on GameMgr.gt, the video type and the active scene.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager
{
	public static void SetGameState(GameStateRALMEVEL gs)
	{
		GameR.gameState = gs;
	}

	public static void SetPackage(string pn)
	{
		GameR.packageName = pn;
	}

	public static bool CheckPackage()
	{
		return U3dCall.CheckPackage();
	}

	public static void RateGame()
	{
		U3dCall.RateGame();
	}

	public static void ShareOther()
	{
		U3dCall.ShareOther();
	}

	public static void OpenDownload(string pName)
	{
		Debug.Log("+++ GameManager.OpenDownload");
		U3dCall.OpenDownload(pName);
	}

	public static void ShowLeaderboardsRequested(int maxlevel, int type)
	{
		U3dCall.ShowLeaderboardsRequested(maxlevel, type);
	}

	public static void ShowAchievementsRequested(int maxlevel)
	{
		U3dCall.ShowAchievementsRequested(maxlevel);
	}

	public static void GameStart()
	{
		GameManager.SetGameState(GameStateRALMEVEL.MENU);
		Debug.Log("RALMEVEL++GameStart");
	}

	public static void LoadGame(Action action)
	{
		SetGameState(GameStateRALMEVEL.GAMEPLAY);
		Debug.Log("RALMEVEL++LoadGame");
		// The action is handed to ShowFullAds rather than invoked here, so when it runs depends on
		// AdsManager; the banner is hidden right after.
		AdsManager.ShowFullAds(action);
		AdsManager.HideBanner();
	}

	public static void GamePause(Action action)
	{
		GameManager.SetGameState(GameStateRALMEVEL.PAUSE);
		Debug.Log("RALMEVEL++GamePause");
		AdsManager.ShowFullAds(action);
		Adunion4Unity.Instance.SetPause();
	}

	public static void GameOver(Action action)
	{
		GameManager.SetGameState(GameStateRALMEVEL.GAMEOVER);
		Debug.Log("RALMEVEL++GameOver");
		// GameOver alone calls DoDelay with "12" before the ad; GamePause additionally calls
		// SetPause after its ad request.
		AdVedioCallBack.Instance.DoDelay("12");
		AdsManager.ShowFullAds(action);
	}

	public static void ExitMenu(Action action)
	{
		GameManager.SetGameState(GameStateRALMEVEL.MENU);
		Debug.Log("RALMEVEL++ExitMenu");
		// No ad is shown on this path; the action runs at once, so a null action throws here.
		action();
	}

	public static void ExitGame(Action action)
	{
		GameManager.SetGameState(GameStateRALMEVEL.EXIT);
		Debug.Log("RALMEVEL++ExitGame");
		AdsManager.ShowFullAds(action);
	}

	public static void GetFreeCoint()
	{
		Adunion4Unity.Instance.ShowVideoAd("14");
		AdVedioCallBack.Instance.SetCallback(VideoCallBack_1);
	}

	public static void VideoCallBack_1()
	{
		int nos = 3;
		int coins = 1500;
		Debug.Log("+++ test_3");
		// Coins default to 1500 and become 3000 for video types 3 or 5; for example, type 5
		// outside the garage grants 3000 coins but shows the plain message, since the reward
		// dialog is used only for type 3.
		if (AdVedioCallBack.videoType == 3 || AdVedioCallBack.videoType == 5)
		{
			coins = 3000;
		}
		// Outside the "Garage" scene only Nos and Coins rewards are handled. A NosAndLoad reward
		// grants nothing there.
		if (SceneManager.GetActiveScene().name != "Garage")
		{
			if (GameMgr.gt == AdGetType.Nos)
			{
				PlayerManager.Instance.AddNos(nos);
				if (AdVedioCallBack.videoType == 8)
				{
					Adunion4Unity.Instance.ShowVideoRewardDlg(nos, true);
				}
				else
				{
					MessageWindow.Instance.ShowMessage("Got " + nos + " Nos.");
				}
				// Only the nos branch refreshes an on-screen counter outside the garage; the coins
				// branch updates no label.
				PanelBase<GameInfoView>.Instance.txtNos.text = "X" + PlayerManager.Instance.Nos;
			}
			else if (GameMgr.gt == AdGetType.Coins)
			{
				PlayerManager.Instance.AddCoins(coins);
				if (AdVedioCallBack.videoType == 3)
				{
					Adunion4Unity.Instance.ShowVideoRewardDlg(coins, false);
				}
				else
				{
					MessageWindow.Instance.ShowMessage("Got " + coins + " Coins.");
				}
			}
		}
		else if (GameMgr.gt == AdGetType.Coins)
		{
			// Inside the garage each grant also refreshes the cars panel, raises
			// ShopView.updateFlag and updates the map's top text.
			PlayerManager.Instance.AddCoins(coins);
			MessageWindow.Instance.ShowMessage("Got " + coins + " Coins.");
			PanelBase<CarsView>.Instance.UpdateCoins();
			ShopView.updateFlag = true;
			PanelBase<MapView>.Instance.UpdateTopText();
		}
		else if (GameMgr.gt == AdGetType.Nos)
		{
			PlayerManager.Instance.AddNos(nos);
			MessageWindow.Instance.ShowMessage("Got " + nos + " Nos.");
			PanelBase<CarsView>.Instance.UpdateNos();
			ShopView.updateFlag = true;
			PanelBase<MapView>.Instance.UpdateTopText();
		}
		else if (GameMgr.gt == AdGetType.NosAndLoad)
		{
			// In the garage, a NosAndLoad reward still grants 3 nos before the map view starts the
			// level.
			PlayerManager.Instance.AddNos(nos);
			MessageWindow.Instance.ShowMessage("Got " + nos + " Nos.");
			PanelBase<MapView>.Instance.LoadGameByVideo();
		}
	}
}
