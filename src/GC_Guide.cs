/*
 * Runs the tutorial race: only the player's car is spawned, with no AI opponents, and the fuel bar
 * starts empty. When racing begins it shows a control-scheme picker, and the first time refuelling
 * reaches the cap it shows a one-time hint. It reuses the base race flow, swapping in guide UI, a
 * fixed three-star result and the flag that marks the tutorial as done.
 */
using System.Collections.Generic;
using UnityEngine;

public class GC_Guide:GameControll
{
    /// <summary>
    /// Set the first time AddFull clamps fuel to the car's maximum, so the boost-button hint
    /// appears only once per guide race.
    /// </summary>
    private bool isFristAddFullMax;
	public GC_Guide ()
	{
	}
	
	public override void GameStart(RCC_AIWaypointsContainer[] points, Transform[] aiSpawnPoint)
	{

        PlayerAiWay = points[0];

        // Only the player is added, so ranking and the results screen work over a one-car list.
        cars = new List<RCC_AICarController>();

        GameObject playerCar = GameObject.Instantiate(GameContext.gameContext.prefabs[CarManager.Instance.currentCar.id].gameObject, GamePlay.Instance.currentLevel.playerSpawnPoint.position, GamePlay.Instance.currentLevel.playerSpawnPoint.rotation);
		playerCarControll = playerCar.GetComponent<RCC_CarControllerV3>();
		playerAICarControll = playerCar.GetComponent<RCC_AICarController>();
       
        playerAICarControll.waypointsContainer = points[0];
        playerAICarControll.currentRankWaypoint = GamePlay.Instance.currentLevel.currentRankWayPoint;
		playerAICarControll.SetRankWayPoint(GamePlay.Instance.rankWay, GamePlay.Instance.currentLevel.isForward, GamePlay.Instance.currentLevel.startRank, GamePlay.Instance.currentLevel.endRank, GamePlay.Instance.currentLevel.startRank, GamePlay.Instance.currentLevel.currentRankWayPoint, GamePlay.Instance.currentLevel.lapOutStart);
        cars.Add(playerAICarControll);
		// The car controller stays off until GameRacing enables every entry in cars, while the
		// rigidbody is left dynamic so physics acts on it before the start.
		playerCarControll.enabled = false;
        playerCarControll.rigid.isKinematic = false;
        rbe = RCC_Camera.Instance.cam.GetComponent<RadialBlurEffect2>();
	}
	
	public override void LoadMaps()
	{
		PoolManager.Instance.InitAllPool();
        ResManager.Instance.UnLoadAll();
        PanelBase<PauseView>.Instance.SetCamera();
		InputSystem.Instance.carController = playerCarControll;
		RCC_Camera.Instance.playerCar = playerCarControll.transform;
	    RCC_Camera.Instance.GetPlayerCar();
       
		// The guide starts with an empty tank, so the fuel bar shows 0 until AddFull is called.
		fullTime = 0f; 
		PanelBase<GameInfoView>.Instance.imgFuel.fillAmount = fullTime / CarManager.Instance.currentCar.CurrentFuel;
		PanelBase<GameView>.Instance.InitInGuideScene();
	}
	public override void GameRacing()
	{
		base.GameRacing();
		PanelBase<GameView>.Instance.Hide();
	
        // The gameplay panel stays hidden while the player picks a control scheme.
        PanelBase<GuideView>.Instance.ShowSelectControll();
	}
	
    public override void GameOver()
    {
        // Unlike the base version, no best time is saved and no waypoint past the end is chosen.
        // The car is simply handed to its AI controller, and the tutorial is marked finished.
        if (!start)
            return;
        start = false;
        CalcuCarsDisAndRank();
        CalculateStar(playerAICarControll.rank);
        CalculateCoins();

		playerCarControll.AIController = true;
		playerCarControll.GetComponent<RCC_AICarController>().enabled = true;
		PanelBase<GameInfoView>.Instance.UIGameObject.SetActive(false);
		PanelBase<GameView>.Instance.Hide();
		InputSystem.Instance.enabled = false;
		PlayerManager.Instance.GuideEd = true;
	
    }
	protected override void CalculateStar(int rank)
	{
		// Every guide finish gives three stars and skips StarChange, so nothing is unlocked from
		// here.
		star = 3;
	}

    public override void AddFull(int ft)
    {
		// The base call adds the full amount and clamps it. The lines below then add 30% of it
		// again: ft = 10 on a tank of 100 holding 50 gives 60, then (int)3.0 = 3 more, for 63.
		base.AddFull (ft);
		ft = (int)(ft * 0.3f);
        fullTime += ft;
        if (fullTime > CarManager.Instance.currentCar.CurrentFuel)
        {
            fullTime = CarManager.Instance.currentCar.CurrentFuel;
			if(!isFristAddFullMax)
			{
				PanelBase<GameView>.Instance.InitFullGuideScene();
				PanelBase<GuideView>.Instance.ShowHintForBtnFull();
				isFristAddFullMax=true;
			}
        }
        PanelBase<GameInfoView>.Instance.imgFuel.fillAmount = fullTime / CarManager.Instance.currentCar.CurrentFuel;
    }
}
