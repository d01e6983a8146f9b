/*
 * Holds the state and per-frame logic of one race and is the base for each game mode.
 * CreateControl picks the mode object, GameStart spawns the player and AI cars into cars, and
 * InitPlayer applies the chosen car's stats. LoadMaps then sets up the UI and camera, GameRacing
 * hands control to the drivers, and GameOver scores the race and gives the player's car to its AI.
 * In between, the per-frame methods update the clock, ranks, laps, boost fuel, air time,
 * safe-driving time and the wrong-way check, and these feed the coin totals in CalculateCoins.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class GameControll
{
    /// <summary>
    /// True while the race is running. The clock and GameOver act only while it is set, and
    /// GameOver clears it first so that nested calls return at once.
    /// </summary>
    public bool start;

    /// <summary>
    /// True while boost is active; PlayerUseFull drains fuel only then.
    /// </summary>
    public bool useFull;
    public int star;
    /// <summary>
    /// Length of the current boost, shown on screen. useFullAllTime below sums every boost for
    /// coins.
    /// </summary>
    public float useFullTime;

    public float useFullAllTime;

    /// <summary>
    /// Boost fuel, from 0 to the car's CurrentFuel; the fuel bar shows fullTime / CurrentFuel.
    /// </summary>
    public float fullTime;
    /// <summary>
    /// Boost stage: 0 is off, 1 or 2 are stacked stages. It also multiplies the fuel drain and the
    /// camera shake.
    /// </summary>
    public float decliningrate;
    /// <summary>
    /// The car's base maximum RPM, saved by InitPlayer and restored when boost ends.
    /// </summary>
    public float maxEngingeRPM;
    public float cameraMaxFov;
    public bool isForward;
    /// <summary>
    /// True when the map has no stored best time; the best-time labels then follow the live clock.
    /// </summary>
    public bool mapFrist;
    public int minute, second;
    /// <summary>
    /// Holds fractional seconds in [0, 1), not milliseconds, and carries into second each time it
    /// reaches 1.
    /// </summary>
    public float millisecond;
    /// <summary>
    /// Last shown rank and lap, so the labels are rewritten only when they change.
    /// </summary>
    private int rankTemp;
    private int lapTemp;
    private float flyTime;
    private float flyAllTime;
    private float safeTime;
    private float safeAllTime;
    /// <summary>
    /// Seconds since this object was created; safe-driving time counts only after it passes 30.
    /// </summary>
    public float safeTimer;
    public RCC_CarControllerV3 playerCarControll;

    public RCC_AICarController playerAICarControll;

    public RCC_AIWaypointsContainer PlayerAiWay;

    public List<RCC_AICarController> cars;

    public RadialBlurEffect2 rbe;
    public float txtUpdateTimer = 0;//用了控制UI上的文本的刷新频率||刷新时间
    public int weedOutTimer = 0;

    /// <summary>
    /// Format strings: a separator, two-digit zero padding and three-digit zero padding.
    /// </summary>
    public string m = ":";
    public string mm = "00";
    public string mmm = "000";
    /// <summary>
    /// Ramp from 0 to 1 that eases in the boost camera shake.
    /// </summary>
    private float t;
    private float txtSafeTimeUpdateTimer;
    private Vector3 shakeAngles = Vector3.zero;
    /// <summary>
    /// Seconds spent facing the wrong way; with nixing and nixingTimer below it holds the warning
    /// state used by CheckDir.
    /// </summary>
    float checkDirTime;
    bool nixing;
    float nixingTimer;
    public GameControll() {
        isForward = GamePlay.Instance.currentLevel.isForward;
        star = 0;
        minute = 0;
        second = 0;
        millisecond = 0;
        lapTemp = 0;
        rankTemp = 0;
        flyTime = 0;
        flyAllTime = 0;
        safeTime = 0;
        safeAllTime = 0;
        safeTimer = 0;
        weedOutTimer = 0;
        txtUpdateTimer = 0;
    }
	
	public static GameControll CreateControl(bool guideScene, GameMode gm)
	{
		// The guide flag overrides the mode. TestDrive and WeedOut both yield a GC_WeedOut, and a
		// mode not listed gives null.
		if(guideScene)
		{
			return new GC_Guide();
		}
		switch(gm){
			case GameMode.Classics:
				return new GC_Classics();
			case GameMode.LimitTime:
				return new GC_LimitTime();
			case GameMode.OneVsOne:
				return new GC_OneVsOne();
            case GameMode.TestDrive:
                return new GC_WeedOut();
			case GameMode.WeedOut:
				return new GC_WeedOut();
		}
		return null;
	}
	
	public virtual void GameStart(RCC_AIWaypointsContainer[] points, Transform[] aiSpawnPoint)
	{
        PlayerManager.Instance.PlayNum += 1;//随着玩游戏的次数的变更
        PlayerAiWay = points[0];

        cars = new List<RCC_AICarController>();
        List<RCC_AICarController> spawnedAiCars = new List<RCC_AICarController>();
        List<int> aiPrefabIndices = new List<int>();
        int i;
        // Collects AI prefab indices whose name differs from the player's car prefab, so no
        // opponent uses the player's model.
        for ( i = 0; i < GameContext.gameContext.AICars.Length; i++) {
            if (GameContext.gameContext.AICars[i].gameObject.name != GameContext.gameContext.prefabs[CarManager.Instance.currentCar.id].gameObject.name) {
                aiPrefabIndices.Add(i);
            }
        }
        // Drops random indices until at most aiNum remain. The loop below then needs at least
        // aiNum candidates and aiNum spawn points, or indexing fails.
        while (aiPrefabIndices.Count > MapManager.Instance.currentMap.aiNum) {
            aiPrefabIndices.Remove(aiPrefabIndices[UnityEngine.Random.Range(0, aiPrefabIndices.Count)]);
        }
        for ( i = 0; i < MapManager.Instance.currentMap.aiNum; i++) {
            GameObject aiCar = GameObject.Instantiate(GameContext.gameContext.AICars[aiPrefabIndices[i]], aiSpawnPoint[i].position, aiSpawnPoint[i].rotation);
            RCC_AICarController rc = aiCar.GetComponent<RCC_AICarController>();
            // Each AI follows a randomly chosen waypoint container; the player always uses
            // points[0].
            rc.waypointsContainer = points[UnityEngine.Random.Range(0, points.Length)];

            spawnedAiCars.Add(rc);

        }

        GameObject playerCar = GameObject.Instantiate(GameContext.gameContext.prefabs[CarManager.Instance.currentCar.id].gameObject, GamePlay.Instance.currentLevel.playerSpawnPoint.position, GamePlay.Instance.currentLevel.playerSpawnPoint.rotation);
		playerCarControll = playerCar.GetComponent<RCC_CarControllerV3>();
        playerAICarControll = playerCar.GetComponent<RCC_AICarController>();
        playerAICarControll.waypointsContainer = points[0];
        playerAICarControll.currentRankWaypoint = GamePlay.Instance.currentLevel.currentRankWayPoint;
		
        // The player is added after the loop below sets speed caps, so that loop changes only AI
        // cars.
        cars = spawnedAiCars;
        
        for (i = 0; i < cars.Count; i++) {
            cars[i].maximumSpeed = MapManager.Instance.currentMap.aiMaxSpeed;
            // AI physics controllers stay off until GameRacing.
            cars[i].carController.enabled = false;
        }
        cars.Add(playerAICarControll);
        playerCarControll.enabled = false;
        playerCarControll.rigid.isKinematic = false;
        rbe = RCC_Camera.Instance.cam.GetComponent<RadialBlurEffect2>();
        // All cars share the level's rank waypoints and direction, which CalcuCarsDisAndRank uses
        // for distance and place.
        for (i = 0; i < cars.Count; i++) {
            cars[i].SetRankWayPoint(GamePlay.Instance.rankWay, GamePlay.Instance.currentLevel.isForward, GamePlay.Instance.currentLevel.startRank, GamePlay.Instance.currentLevel.endRank, GamePlay.Instance.currentLevel.startRank, GamePlay.Instance.currentLevel.currentRankWayPoint, GamePlay.Instance.currentLevel.lapOutStart);
        }
        
    }
    /// <summary>
    /// Call after GameStart. It writes the chosen car's speed, brake and torque into
    /// playerCarControll, saves the base RPM for restoring after boost, holds the throttle at 1 and
    /// fills the boost tank.
    /// </summary>
    public void InitPlayer()
    {
        start = false;
        useFull = false;
        decliningrate = 0;
        playerCarControll.maxspeed = CarManager.Instance.currentCar.CurrentMaxSpeed;
        playerCarControll.brakeTorque = CarManager.Instance.currentCar.CurrentBrake;
        playerCarControll.engineTorque = CarManager.Instance.currentCar.CurrentAcc;
        maxEngingeRPM = playerCarControll.maxEngineRPM;
        playerCarControll.gasInput = 1.0f;
        fullTime = CarManager.Instance.currentCar.CurrentFuel;
       
    }
    public virtual void LoadMaps()
	{
		PoolManager.Instance.InitAllPool();
        ResManager.Instance.UnLoadAll();
        PanelBase<PauseView>.Instance.SetController();
        PanelBase<PauseView>.Instance.SetCamera();
        // A map whose best time is all zero has never been finished.
        if (MapManager.Instance.currentMap.BestSecond == 0 && MapManager.Instance.currentMap.BestMillisecond == 0 &&
            MapManager.Instance.currentMap.BestMinute == 0) {
            mapFrist = true;
        }
        PanelBase<GameInfoView>.Instance.txtNos.text = "X"+PlayerManager.Instance.Nos;
        // Rank starts at 1 of cars.Count, shown with the map's lap total.
        PanelBase<GameInfoView>.Instance.Show(MapManager.Instance.currentMap.BestMinute, MapManager.Instance.currentMap.BestSecond, MapManager.Instance.currentMap.BestMillisecond, 1, cars.Count, MapManager.Instance.currentMap.lap);
        InputSystem.Instance.carController = playerCarControll;
        RCC_Camera.Instance.playerCar = playerCarControll.transform;
         RCC_Camera.Instance.GetPlayerCar();
		
        PanelBase<GameInfoView>.Instance.imgFuel.fillAmount = GameMgr.Instance.gameControll.fullTime / CarManager.Instance.currentCar.CurrentFuel; ;
        PanelBase<GameView>.Instance.InitInGameScene();
    }
	public virtual void GameRacing()
	{
        RCC_Camera.Instance.cam.enabled = true;//相机使能
		// Turns on every AI driver and physics controller, the player's included. The player's AI
		// driver is then turned back off so input drives the car.
		for (int i = 0; i < cars.Count; i++) 
		{
            cars[i].enabled = true;//RCC_AICarController ai控制类使能
			cars[i].carController.enabled = true;//RCC_CarControllerV3 车管理类使能
		}
		playerAICarControll.enabled = false;

                 playerCarControll.rigid.isKinematic = false;
		    	PanelBase<GameInfoView>.Instance.Show();
	
		PanelBase<GameView>.Instance.ShowPanel();
		
	}
    
	
	public virtual void GameOver()
    {
        if (!start)
            return;
        // Cleared before ranking because CalcuCarsDisAndRank can call GameOver again through the
        // lap check, and the guard then returns at once.
        start = false;
        CalcuCarsDisAndRank();
        CalculateStar(playerAICarControll.rank);
        CalculateCoins();
        MapManager.Instance.currentMap.KeepBestTime(minute, second, millisecond);
        // After the finish the player's car is driven by AI toward the waypoint one past endRank
        // in the race direction, wrapping at either end. For example, with 40 waypoints and
        // endRank 39 going forward, it heads to 0.
        playerCarControll.AIController = true;
        playerAICarControll.enabled = true;
        if (isForward)
        {
            int ind = GamePlay.Instance.currentLevel.endRank + 1;
            if (ind >= GamePlay.Instance.rankWay.waypoints.Count)
            {
                ind = 0;
			}
			playerAICarControll.nextWaypoint = ind;
		} else {
			int ind = GamePlay.Instance.currentLevel.endRank - 1;
			if(ind < 0)
			{
				ind = GamePlay.Instance.rankWay.waypoints.Count-1;
			}
			playerAICarControll.nextWaypoint = ind;
		}
        PanelBase<GameInfoView>.Instance.UIGameObject.SetActive(false);
        PanelBase<GameView>.Instance.Hide();
        InputSystem.Instance.enabled = false;
    }
	public virtual void LateUpdate()
	{
        // Ranks are refreshed every frame before the wrong-way check.
        CalcuCarsDisAndRank();
        CheckDir();
	}
    public virtual void AddFull(int ft)
    {
        // Adds fuel and clamps it to CurrentFuel, so the bar never goes past full.
        fullTime += ft;
        if (fullTime > CarManager.Instance.currentCar.CurrentFuel) {
            fullTime = CarManager.Instance.currentCar.CurrentFuel;
        }
        PanelBase<GameInfoView>.Instance.imgFuel.fillAmount = fullTime / CarManager.Instance.currentCar.CurrentFuel;
    }
	
    public void CalcuCarsDisAndRank(){
        if (isForward) {
            // Every car's distance is computed before any rank, so each ranking compares distances
            // from the same frame.
            for (int i = 0; i < cars.Count; i++) {
                cars[i].CalculateForwardDis();
            }
            for (int i = 0; i < cars.Count; i++) {
                cars[i].CalculateRankForward(cars);
            }
        }
        else {
            for (int i = 0; i < cars.Count; i++) {
                cars[i].CalculateBackDis();
            }
			
            for (int i = 0; i < cars.Count; i++) {
                cars[i].CalculateRankBack(cars);
            }
        }
        UpdateRankAndLapView();
    }
    private void UpdateRankAndLapView()
    {
        if (rankTemp != playerAICarControll.rank) {
            rankTemp = playerAICarControll.rank;
            PanelBase<GameInfoView>.Instance.txtRank.text = rankTemp+"";
        }
        if (lapTemp != playerAICarControll.lap) {
            lapTemp = playerAICarControll.lap;
            // lap is zero-based, so lap 0 shows as 1. Reaching the map's lap count ends the race.
            PanelBase<GameInfoView>.Instance.txtLap.text = (lapTemp + 1) + "";
            if (lapTemp >= MapManager.Instance.currentMap.lap) {
                GameOver();
            }
        }
        // On the final lap, the finish effect turns on when the player's next rank waypoint is two
        // before the end waypoint, counted in the race direction.
        if (playerAICarControll.lap == MapManager.Instance.currentMap.lap - 1) {
            if (isForward) {
                if (playerAICarControll.nextRankWaypoint == playerAICarControll.endRankWaypoint - 2) {
                    GamePlay.Instance.currentLevel.fireEndPos.SetActive(true);
                }
            }
            else {
                if (playerAICarControll.nextRankWaypoint == playerAICarControll.endRankWaypoint + 2) {
                    GamePlay.Instance.currentLevel.fireEndPos.SetActive(true);
                }
            }
        }
    }
	
    public void CalculateCoins()
    {
        OverArgs oa = new OverArgs() ;
        oa.minute = minute;
        oa.second = second;
        oa.millisecond = millisecond;
        oa.rank = playerAICarControll.rank;
        oa.star = star;
        // Each star is worth 100 coins.
        oa.starCoins = star * 100;
        //飘逸成绩*5
        oa.flyTime = flyAllTime;
        // Air time is multiplied before truncating, so 3.7 s gives 18.
        oa.flyCoins = (int)(flyAllTime * 5);
        //NOS成绩*5
        oa.NosTime = useFullAllTime;
        // Boost and safe times are truncated first: 3.7 s of boost gives 15, and 3.7 s of safe
        // driving gives 30.
        oa.NosCoins = (int)useFullAllTime *5;
        //安全驾驶成绩 每秒10金币
        oa.safeTime = safeAllTime;
        oa.safeCoins = (int)safeAllTime * 10;
        PlayerManager.Instance.AddCoins(oa.allCoins);
        PanelBase<OverView>.Instance.ShowFinish();
        // GameControll is not a MonoBehaviour, so the coroutine runs on the OverView panel.
        PanelBase<OverView>.Instance.StartCoroutine(ShowOverPanel(oa));
    }
	
	IEnumerator ShowOverPanel(OverArgs oa)
    {
        // Leaves the finish banner up for two seconds before the results screen.
        yield return new WaitForSeconds(2f);
        GameManager.GameOver(() => {
            PanelBase<OverView>.Instance.Show(oa);
        });
    }

    /// <summary>
    /// Each mode sets star here; the base leaves it at 0.
    /// </summary>
    protected virtual void CalculateStar(int rank)
    {
    
    }


    /// <summary>
    /// 改变星星能解锁的东西
    /// </summary>
	protected void StarChange()
	{
		 // Compares the player's total stars with thresholds at indices 4 to 1 of
		 // GameData.unLcokedStars and unlocks each category that is still locked. Nothing is
		 // relocked here.
		 int pstar = PlayerManager.Instance.Star;
        
            if (pstar >= GameData.unLcokedStars[4] && PlayerManager.Instance.ClassicLocked)
            {
                PlayerManager.Instance.ClassicLocked = false;
				
            }
            if (pstar >= GameData.unLcokedStars[3] && PlayerManager.Instance.ProfessionalLocked)
            {
                PlayerManager.Instance.ProfessionalLocked = false;
				
            }
            if (pstar >= GameData.unLcokedStars[2] && PlayerManager.Instance.ClubLocked)
            {
                PlayerManager.Instance.ClubLocked = false;
				
            }
            if (pstar >= GameData.unLcokedStars[1] && PlayerManager.Instance.UrbanLocked)
            {
                PlayerManager.Instance.UrbanLocked = false;
			}

        // Each locked map whose StarLocked is at most the total is unlocked.
        for (int i = 0; i < MapManager.Instance.mapList.Count; i++)
        {
            if (pstar >= MapManager.Instance.mapList[i].StarLocked && MapManager.Instance.mapList[i].Locked)
            {
                MapManager.Instance.mapList[i].Locked = false;
            }
        }
	}

    /// <summary>
    /// 计算和刷新UI 时间
    /// </summary>
	public virtual void CalculateAndUpdateTime()
	{
        if (start) {
            // Adds the frame time to the fractional second and carries at most one second per
            // call.
            millisecond += Time.deltaTime;
            if (millisecond >= 1) {
                millisecond--;
                second++;
                // The minute label changes only on rollover; the second label changes every
                // second.
                if (second >= 60) {
                    minute++;
                    second = 0;
                    PanelBase<GameInfoView>.Instance.txtMinute.text = minute.ToString(mm) + m;
                    if (mapFrist) {
                        PanelBase<GameInfoView>.Instance.txtBestMinute.text = minute.ToString(mm) + m;
                    }
                }
                PanelBase<GameInfoView>.Instance.txtSecond.text = second.ToString(mm) + m;
                if (mapFrist) {
                    PanelBase<GameInfoView>.Instance.txtBestSecond.text = second.ToString(mm) + m;
                }
            }
            txtUpdateTimer += Time.deltaTime;
            // The fraction and speed labels refresh at most every 0.1 s. A fraction of 0.456 shows
            // as 46, and a speed of 85 shows as 085.
            if (txtUpdateTimer > 0.1f) {
                PanelBase<GameInfoView>.Instance.txtMilliSecond.text = (millisecond * 100).ToString(mm);
                if (mapFrist) {
                    PanelBase<GameInfoView>.Instance.txtBestMilliSecond.text = (millisecond * 100).ToString(mm);
                }
                txtUpdateTimer = 0;

                PanelBase<GameInfoView>.Instance.txtCurrentSpeed.text = playerCarControll.CurrentSpeed.ToString(mmm);
            }
        }
    }
    string s="0.0";
    public void PlayerUseFull()
    {
        // While boosting, drains fuel and widens the view. When fuel runs out, it restores the
        // car's base stats. Otherwise it eases the view back and refills fuel from drifting.
        if (useFull)
        {
            if (fullTime > 0)
            {
                //相机震动控制
                if (playerCarControll.RearLeftWheelCollider.isGrounded && playerCarControll.CurrentSpeed > 100)
                {
                    if (RCC_Camera.Instance.cameraMode == RCC_Camera.CameraMode.TPS)
                    {
                        // t reaches 1 after half a second. Shake pitch ranges from -0.3 to 0.1
                        // degrees per stage, scaled by t and by speed over max speed.
                        t += Time.deltaTime * 2;
                        t = Mathf.Clamp01(t);
                        shakeAngles.x = UnityEngine.Random.Range(-0.3f * decliningrate, 0.1f * decliningrate) * t;
                        RCC_Camera.Instance.cam.transform.localEulerAngles = shakeAngles * playerCarControll.CurrentSpeed / playerCarControll.maxspeed;
                    }
                }
                useFullTime += Time.deltaTime;
                useFullAllTime += Time.deltaTime;
                // Drain is 1.5 per second at stage 1 and 3 at stage 2, so a tank of 30 lasts 20 s
                // at stage 1.
                fullTime -= Time.deltaTime * decliningrate * 1.5f;
                PanelBase<GameInfoView>.Instance.imgFuel.fillAmount = fullTime / CarManager.Instance.currentCar.CurrentFuel;
                // The FOV eases toward cameraMaxFov, which is 75 or 90 depending on the stage.
                RCC_Camera.Instance.maximumFOV = Mathf.Lerp(RCC_Camera.Instance.maximumFOV, cameraMaxFov , Time.deltaTime * 5) ;
                if (!PanelBase<GameInfoView>.Instance.txtFullTime.gameObject.activeSelf) {
                    PanelBase<GameInfoView>.Instance.txtFullTime.gameObject.SetActive(true);
                }
                PanelBase<GameInfoView>.Instance.txtFullTime.text = useFullTime.ToString(s);
            }
            else
            {
                // Fuel is gone, so the boost stats are reset from the car's base values and the
                // saved RPM. Setting decliningrate back to 0 lets the next press start at stage 1.
                t = 0;
                useFull = false;
                rbe.enabled = false;
                decliningrate = 0;

                playerCarControll.maxspeed = CarManager.Instance.currentCar.CurrentMaxSpeed;

                playerCarControll.engineTorque = CarManager.Instance.currentCar.CurrentAcc;
                playerCarControll.maxEngineRPM = maxEngingeRPM;
                RCC_Camera.Instance.speedf = 150;

                
                    playerCarControll.Flame1.SetActive(false);
                    playerCarControll.Flame2.SetActive(false);
                useFullTime = 0;
                PanelBase<GameInfoView>.Instance.txtFullTime.gameObject.SetActive(false);
             
                    playerCarControll.NOSSound.Stop();
				
            }
        }	
		else 
        {
            RCC_Camera.Instance.maximumFOV = Mathf.Lerp(RCC_Camera.Instance.maximumFOV,60 , Time.deltaTime * 5);//相机的FOV回复
            // Drifting refills one unit per second, but only while fuel is under 30, whatever the
            // tank size.
            if (playerCarControll.driftingNow && fullTime < 30 )//漂移可以获得fullTime
            {
                fullTime += Time.deltaTime;

                txtSafeTimeUpdateTimer += Time.deltaTime;
                PanelBase<GameInfoView>.Instance.imgFuel.fillAmount = fullTime /CarManager.Instance.currentCar.CurrentFuel ;
            }

        }
    }

    public void PlayerFly()
    {
        // Counts air time only when all four wheels are off the ground above speed 60. Landing
        // resets the current run but keeps the total for coins.
        if (!playerCarControll.FrontLeftWheelCollider.isGrounded && !playerCarControll.FrontRightWheelCollider.isGrounded &&
            !playerCarControll.RearLeftWheelCollider.isGrounded && !playerCarControll.RearRightWheelCollider.isGrounded && playerCarControll.CurrentSpeed > 60) {
            flyTime += Time.deltaTime;
            flyAllTime += Time.deltaTime;
            if (!PanelBase<GameInfoView>.Instance.txtFlyTime.gameObject.activeSelf) {
                PanelBase<GameInfoView>.Instance.txtFlyTime.gameObject.SetActive(true);
            }
            PanelBase<GameInfoView>.Instance.txtFlyTime.text = flyTime.ToString(s);
        }
        else {
            flyTime = 0;
            if (PanelBase<GameInfoView>.Instance.txtFlyTime.gameObject.activeSelf) {
                PanelBase<GameInfoView>.Instance.txtFlyTime.gameObject.SetActive(false);
            }
        }
    }

    public void PlayerSafeDrive()
    {
        safeTimer += Time.deltaTime;
        // After the first 30 s, every second above speed 50 counts; the label refreshes every 0.1
        // s.
        if (safeTimer > 30 && playerCarControll.CurrentSpeed > 50) {
            safeTime += Time.deltaTime;
            safeAllTime += Time.deltaTime;
            if (!PanelBase<GameInfoView>.Instance.txtSafeTime.gameObject.activeSelf) {
                PanelBase<GameInfoView>.Instance.txtSafeTime.gameObject.SetActive(true);
            }
            txtSafeTimeUpdateTimer += Time.deltaTime;
            if (txtSafeTimeUpdateTimer > 0.1f) {
                txtSafeTimeUpdateTimer = 0;
                PanelBase<GameInfoView>.Instance.txtSafeTime.text = safeTime.ToString(s);
            }
        }
    }

	public  void UseFullInGuide()
	{
		// Needs at least 2 fuel, with no NOS item to fall back on.
		if(fullTime < 2)
		{
			return;
		}
		PanelBase<GameInfoView>.Instance.full2Animation();
		useFull = true;
		if(SetManager.Instance.Blur && !rbe.enabled)//开关
		{
			rbe.enabled = true;
		}

		playerCarControll.NOSSound.volume = SetManager.Instance.SoundVolume;
		playerCarControll.NOSSound.Play();

		// The first press reaches stage 1, adding 20 max speed, 1000 RPM and 3000 torque. A second
		// press stacks the same again with a wider view. At stage 2, further presses only replay
		// the effects.
		if(decliningrate == 0)//判断使用的blane个数
		{
			decliningrate++;
			playerCarControll.maxspeed += 20;
			playerCarControll.maxEngineRPM += 1000;
			playerCarControll.engineTorque += 3000;
		
			playerCarControll.Flame2.SetActive(true);
			cameraMaxFov = 75;
			RCC_Camera.Instance.speedf = 100;
			
					SoundManager.Instance.PlayAudio("Nos1");
		}	else if(decliningrate == 1)
		{
			decliningrate++;
			playerCarControll.maxspeed += 20;
			playerCarControll.maxEngineRPM += 1000;
			playerCarControll.engineTorque += 3000f;
			playerCarControll.Flame1.SetActive(true);
			cameraMaxFov = 90f;
			SoundManager.Instance.PlayAudio("Nos2");
		}
	}

    public void UseFullInGame(bool showGetNos, bool showfullAnimation)
    {
		// With no NOS items and no boost running, the panel for getting more is offered when
		// showGetNos is set.
		if(PlayerManager.Instance.Nos < 1 && decliningrate == 0)
		{
			if (showGetNos)
			{
				PanelBase<PauseView>.Instance.ShowGetNos();
			}
		}
		// Continues if there is at least 2 fuel or a NOS item to spend.
		if (fullTime < 2 && PlayerManager.Instance.Nos<1)
        {
            return;
        }
		
        if (decliningrate == 0)
        {
			
			if (showfullAnimation)
			{
				PanelBase<GameInfoView>.Instance.full2Animation();
			}
            useFull = true;
            if (SetManager.Instance.Blur && !rbe.enabled)
            {
                rbe.enabled = true;//开关
            }
            playerCarControll.NOSSound.volume = SetManager.Instance.SoundVolume;
            playerCarControll.NOSSound.Play();

			// Starting a boost spends one item whenever one is held and refills the tank to
			// CurrentFuel, even if fuel was already enough.
			if(PlayerManager.Instance.Nos >= 1)
			{
				PlayerManager.Instance.Nos --;
				fullTime = CarManager.Instance.currentCar.CurrentFuel;
			}
			PanelBase<GameInfoView>.Instance.txtNos.text = "X"+PlayerManager.Instance.Nos;
			
            decliningrate++;
            playerCarControll.maxspeed += 20;
            playerCarControll.maxEngineRPM += 1000;
            playerCarControll.engineTorque += 3000;

                playerCarControll.Flame2.SetActive(true);

            cameraMaxFov = 75;
            RCC_Camera.Instance.speedf = 100;
            {
                SoundManager.Instance.PlayAudio("Nos1");
            }

        }
        else if (decliningrate == 1)
        {
            // The second stage stacks on the first without touching NOS items or fuel; at stage 2
            // neither branch runs.
            playerCarControll.NOSSound.volume = SetManager.Instance.SoundVolume;
            playerCarControll.NOSSound.Play();
            decliningrate++;
            playerCarControll.maxspeed += 20;
            playerCarControll.maxEngineRPM += 1000;
            playerCarControll.engineTorque += 3000f;

                playerCarControll.Flame1.SetActive(true);

            cameraMaxFov = 90f;
            SoundManager.Instance.PlayAudio("Nos2");
        }
    }
    public void CheckDir() {
        // Facing more than 130 degrees away from currentDir for 2 s shows the wrong-way warning,
        // and 2 more seconds of it calls RestPos. Turning back at any point clears both timers and
        // the warning.
        if (Vector3.Angle(playerAICarControll.currentDir, playerAICarControll.transform.forward) > 130) {
            checkDirTime += Time.deltaTime;

        }
        else {
            checkDirTime = 0;
            nixingTimer = 0;
            if (nixing) {
                PanelBase<GameInfoView>.Instance.HideNiXing();
            }
            nixing = false;
        }
        if (checkDirTime >= 2 && !nixing) {
            nixing = true;
            PanelBase<GameInfoView>.Instance.ShowNiXing();
            checkDirTime = 0;
        }
        if (nixing) {
            nixingTimer += Time.deltaTime;
            if (nixingTimer > 2) {
                playerAICarControll.RestPos();
                nixing = false;
                nixingTimer = 0;
                checkDirTime = 0;
                PanelBase<GameInfoView>.Instance.HideNiXing();
            }
           
        }
   
    }
}
