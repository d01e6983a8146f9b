/*
 * Race session controller, reached through the static Instance. It forwards start, per-frame
 * update and pause to the assigned gameControll, which must be set before GameStart or GameUpdate.
 * The static gt and bp are shared with the ad reward code and panel logic.
 */
using DG.Tweening;
using UnityEngine;
public class GameMgr
{
    public static GameMgr Instance;

    public GameControll gameControll;
    public int playnum;

    public static AdGetType gt;
    public int tgcount;
    public static BackPanel bp;
    public GameMgr()
    {
        Instance = this;
    }

    public void GameStart()
    {
        // Checked before the increment, so Gift is chosen on the 1st, 4th, 7th start and so on.
        if (playnum % 3 == 0)
        {
            bp = BackPanel.Gift;
        }
        playnum++;
        gameControll.start = true;
        gameControll.GameRacing();
    }

    public void GameUpdate()
    {
        // Does nothing until GameStart has set start. The four steps then run in a fixed order
        // each call.
        if (!gameControll.start)
            return;
        gameControll.PlayerUseFull();
        gameControll.PlayerFly();
        gameControll.PlayerSafeDrive();
        gameControll.CalculateAndUpdateTime();
    }

    public void GamePause(bool isPause)
    {
        // True shows the game panel and info UI and sets timeScale to 1. False hides them and sets
        // it to 0.
        if (isPause)
        {
            Debug.Log("+++ isPause");
            PanelBase<GameView>.Instance.ShowPanel();
            PanelBase<GameInfoView>.Instance.UIGameObject.SetActive(true);
            Time.timeScale = 1;

        }
        else
        {
            PanelBase<GameView>.Instance.Hide();
            Debug.Log("+++ isNotPause");
            PanelBase<GameInfoView>.Instance.UIGameObject.SetActive(false);
            Time.timeScale = 0;
        }
    }

    public void SetCamera()
    {
        RCC_Camera.Instance.ChangeCamera();
    }
}
