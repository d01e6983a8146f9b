/*
 * Reward handler called after an ad video. It grants nos or coins depending on the static
 * GameMgr.gt. It then refreshes different UI depending on whether the active scene is "Garage".
 */
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameInterfaceImp : GameInterface
{
	public override void AddCoins (int num)
	{
		// Nos rewards are always 3. Coins are 1500, or 3000 when videoType is 3 or 5.
		var numNOS = 3;
		var numCoins = 1500;

		if (AdVedioCallBack.videoType == 3 || AdVedioCallBack.videoType == 5)
		{
			numCoins = 3000;
		}
		// Outside the Garage only Nos and Coins are handled, and only the race nos counter text is
		// updated. NosAndLoad is acted on only in the Garage, where it also starts a game load
		// through MapView.
		if (SceneManager.GetActiveScene ().name != "Garage")
		{
			if (GameMgr.gt == AdGetType.Nos)
			{
				PlayerManager.Instance.AddNos (numNOS);
				MessageWindow.Instance.ShowMessage ("Got " + numNOS + " Nos.");
				PanelBase<GameInfoView>.Instance.txtNos.text = "X" + PlayerManager.Instance.Nos;
			} else if (GameMgr.gt == AdGetType.Coins)
			{
				PlayerManager.Instance.AddCoins (numCoins);
				MessageWindow.Instance.ShowMessage ("Got " + numCoins + " Coins.");
			}
		} else
		{
			if (GameMgr.gt == AdGetType.Coins)
			{
				PlayerManager.Instance.AddCoins (numCoins);
				MessageWindow.Instance.ShowMessage ("Got " + numCoins + " Coins.");
				PanelBase<CarsView>.Instance.UpdateCoins ();
				PanelBase<MapView>.Instance.UpdateTopText ();
			} else if (GameMgr.gt == AdGetType.Nos)
			{
				PlayerManager.Instance.AddNos (numNOS);
				MessageWindow.Instance.ShowMessage ("Got " + numNOS + " Nos.");
				PanelBase<CarsView>.Instance.UpdateCoins ();
				PanelBase<MapView>.Instance.UpdateTopText ();
			} else if (GameMgr.gt == AdGetType.NosAndLoad)
			{
				PlayerManager.Instance.AddNos (numNOS);
				MessageWindow.Instance.ShowMessage ("Got " + numNOS + " Nos.");
				PanelBase<MapView>.Instance.LoadGameByVideo ();
			}
		}
	}
}
