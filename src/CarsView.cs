/*
 * Runs the garage screen, where the player browses cars, buys them, upgrades four stats and
 * repaints them. Awake wires every button to a handler and picks the canvas scaling mode, and
 * Start records the resting positions of the animated panels. ShowPanel fills the counters and
 * spawns the current car under CarPos. Switching cars slides the old model out and the new one in
 * through TransfromPos, and moveOK blocks further switches until the slide ends. Purchases and
 * upgrades charge coins or tickets according to the car's CoinsOrDia flag, then refresh the texts
 * through UpdateTextCarInfo or UpdateInfo, and UpdateInfo ends by applying the Lock setter.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public partial class CarsView : PanelBase<CarsView>
{
    #region UI框架元素

    //返回
    public Button btnBack;
    //选择车
    public Button btnNextCar, btnPreCar;
    //购买车辆
    public Button btnBuyCar, btnShowSign;
    //购买车辆的位置
    public RectTransform btnBuyCarPos;
    //升级车辆
    public Button btnUpSpeed, btnUpBrake, btnUpFuel, btnUpAcc;
    //改变车辆的颜色
    public Button btnColor;
    //显示车辆升级部分
    public Button btnUp;
    #endregion

    #region 分享，评论

    //评论
    public Button btnShare, btnRank, btnLevel, btnSet;
    public Button btnBonus, btnBonusStart, btnApplyColor, btnRate;
    public Button btnNext, btnGetNos, btnGetFree, btnOpenShop, btnRemoveAds;
    //显示奖励
    public Button btnShowSpecial;
    //颜色动画
    public Button[] btnColors;
    /// <summary>
    /// Text put into the current, next and cost fields of a stat once that stat is maxed.
    /// </summary>
    private string Max;
    //显示车辆信息
    public Text txtPlayerCoins;
    public Text txtPlayerTickets;
    public Text txtPlayerNos;
    public Text txtPlayerStars;

    //金币数字
    public Text txtCarCoin;
    //车名..
    public Text txtCarName;
    //对应属性数值
    public Text txtMaxSpeed;
    //加速性能
    public Text txtAcc;
    //刹车性能
    public Text txtBrake;
    //续航
    public Text txtMaxFuel;

    //显示属性均分
    public Text txtAccUpCoins;
    public Text txtLevelAcc;
    public Text txtCurrentAcc;
    public Text txtNextAcc;

    public Text txtLevelFuel;
    public Text txtNextFuel;
    public Text txtCurrentFuel;
    public Text txtFuelUpCoins;

    public Text txtLevelBrake;
    public Text txtCurrentBrake;
    public Text txtNextBrake;
    public Text txtBrakeUpCoins;

    public Text txtCurrentSpeed;
    public Text txtNextSpeed;
    public Text txtLevelSpeed;
    public Text txtSpeedUpCoins;

    //显示属性均分的图片
    public Image imgSpeed;
    public Image imgBrake;
    public Image imgFuel;
    public Image imgAcc;
    public Image imgBonus;
    public Image imgUp;
    //显示车辆信息
    public Image imgCarInfo;
    //显示颜色选择
    public Image imgColor;
    //车，改车等级
    public Image imgLevel;
    public Image imgCarInfoToPos;
    public Image imgSign;
    #endregion

    #region  Lock元素
    //未解锁
    public RectTransform objLock;
    //已解锁
    public RectTransform objUnLocked;
    //车模型位于
    public Transform CarPos;
    //车辆级别
    public Sprite[] carLevel;
    //切换金币与钻石
    public Image[] ConisOrDia;
    /// <summary>
    /// Currency icons: coin for cars bought with coins, dia for cars bought with tickets, which are
    /// shown as diamonds.
    /// </summary>
    public Sprite coin, dia;
    #endregion

    #region 预览车元素
    /// <summary>
    /// Off-stage anchors. Moving forward, a new car enters from Pos2 and the old one leaves to
    /// Pos1; moving back, the roles are swapped.
    /// </summary>
    public Transform Pos1, Pos2;
    #endregion

    #region 当前车模型
    /// <summary>
    /// The car model now on display. ShowCar replaces it directly, and the end of each incoming
    /// slide in TransfromPos replaces it too.
    /// </summary>
    private GameObject CurrCarObj;
    #endregion

    #region 显示当前车信息
    /// <summary>
    /// Rest position of the car info panel, and the position it moves to while the upgrade panel is
    /// open.
    /// </summary>
    public RectTransform imgCarInfoToUpPos, imgCarInfoPos;
    #endregion

    #region Unity Hook
    /// <summary>
    /// Material holder of the shown model, fetched again each time a car is spawned; ColorChange
    /// and ShowCarColor tint its materials.
    /// </summary>
    PlayShare playShare;
    /// <summary>
    /// Rest positions captured in Start; the animations start from an offset of these and end on
    /// them.
    /// </summary>
    private Vector3 objUnLockedPos;
    RectTransform btnBuyCarRct;
    private Vector3 imgUpPos;
    RectTransform imgUpRct;

    RectTransform imgCarInfoRct;

    RectTransform btnNextRct;
    /// <summary>
    /// Rest position that btnNext slides to in ShowPanel.
    /// </summary>
    public RectTransform btnNextPos;

    RectTransform imgLevelRct;
    private Vector3 imgLevelPos;

    RectTransform txtCarNameRct;
    private Vector3 txtCarNamePos;

    /// <summary>
    /// False while a car switch is sliding. OnBtnNextCarClick ignores clicks until the incoming
    /// car's TransfromPos run sets it back to true.
    /// </summary>
    private bool moveOK = true;
    private bool isGetPos;

    #endregion

    public override void Awake()
    {
        // Runs the base panel setup before any buttons are registered.
        base.Awake();

        // The number after each upgrade button is the index OnUpClick switches on: 0 speed, 1
        // brake, 2 fuel, 3 acceleration.
        RegisterBtn(btnUpSpeed, OnUpClick, 0);
        RegisterBtn(btnUpBrake, OnUpClick, 1);
        RegisterBtn(btnUpFuel, OnUpClick, 2);
        RegisterBtn(btnUpAcc, OnUpClick, 3);

        RegisterBtn(btnBonus, OnBtnBonusClick);
        RegisterBtn(btnBack, OnBtnBackClick);
        RegisterBtn(btnNext, OnBtnNextClick);
        // Both arrows share one handler; true moves forward through the cars, false moves
        // backward.
        RegisterBtn(btnNextCar, OnBtnNextCarClick, true);
        RegisterBtn(btnPreCar, OnBtnNextCarClick, false);
        RegisterBtn(btnBuyCar, OnBtnBuyCar);
        RegisterBtn(btnGetFree, OnBtnGetFreeClick);
        RegisterBtn(btnOpenShop, OnOpenShowPanel);
        RegisterBtn(btnGetNos, () =>
            {
                SoundManager.Instance.PlayAudio("click");
                PanelBase<ShopView>.Instance.ShowShopNosPanel();
            });
        RegisterBtn(btnColor, OnBtnColorClick);
        RegisterBtn(btnUp, OnBtnShowUpClick);
        RegisterBtn(btnApplyColor, OnBtnApplyColorClick);
        RegisterBtn(btnRate, OnBtnRateClick);
        RegisterBtn(btnShare, OnBtnShareClick);
        RegisterBtn(btnRank, OnBtnRankClick);
        RegisterBtn(btnLevel, OnBtnLevelClick);
        RegisterBtn(btnSet, OnBtnSetClick);
        RegisterBtn(btnShowSign, OnBtnShowSignClick);
        RegisterBtn(btnRemoveAds, OnBtnRemoveAdsClick);
        RegisterBtn(btnShowSpecial, () =>
        {
            PanelBase<ShopView>.Instance.ShowShopNomalPanel(1);
        });

        // Every palette button goes to ColorChange, which receives the clicked Button and uses its
        // image color.
        for (int i = 0; i < btnColors.Length; i++)
        {
            RegisterBtn(btnColors[i], ColorChange);
        }

        // Reference aspect ratio of 854 by 480, about 1.779.
        float fixedAspectRatio = 854f / 480f;
        float curZoomInValue;

        float screenW = 0;
        float screenH = 0;
        screenW = Screen.width;
        screenH = Screen.height;
        float curAspectRatio = screenW / screenH;

        // A screen narrower than the reference gets a nonzero zoom value. For 4:3, 1.779 / 1.333
        // gives about 1.33. For 1920 by 1080 the ratio is 1.778, just under the reference, so it
        // also counts as narrower. For 2340 by 1080 the ratio is 2.17 and the zoom is 0.
        if (curAspectRatio < fixedAspectRatio)
        {
            curZoomInValue = fixedAspectRatio / curAspectRatio;
        }
        else
        {
            curZoomInValue = 0;
        }

        // Wider screens (zoom 0) match the parent CanvasScaler to height, and narrower ones match
        // it to width, so narrow displays keep the full reference width on screen.
        CanvasScaler canvasScaler = transform.parent.GetComponent<CanvasScaler>();
        if (curZoomInValue == 0)
            canvasScaler.matchWidthOrHeight = 1;
        else
            canvasScaler.matchWidthOrHeight = 0;

    }

    void Start()
    {
        // Caches the RectTransforms that the slide animations move.
        imgUpRct = imgUp.GetComponent<RectTransform>();
        btnBuyCarRct = btnBuyCar.GetComponent<RectTransform>();
        imgCarInfoRct = imgCarInfo.GetComponent<RectTransform>();
        imgLevelRct = imgLevel.GetComponent<RectTransform>();
        txtCarNameRct = txtCarName.GetComponent<RectTransform>();
        btnNextRct = btnNext.GetComponent<RectTransform>();

        //获取初始位置
        imgUpPos = imgUpRct.localPosition;
        // ShowPanel, UpdateInfo and OnBtnShowUpClick read these rest positions, so they rely on
        // Start having run first.
        txtCarNamePos = txtCarNameRct.localPosition;
        objUnLockedPos = objUnLocked.localPosition;
        imgLevelPos = imgLevelRct.localPosition;

        Debug.Log(btnNext.transform.localPosition);

    }

    #region 锁住时候的UI
    /// <summary>
    /// Write-only switch between the locked and unlocked controls. btnNext is always made visible,
    /// but it is clickable only for an unlocked car. For a locked car, the buy button is placed 200
    /// units below btnBuyCarPos and slides up to it over 0.3 seconds, so each locked car plays the
    /// rise again.
    /// </summary>
    public bool Lock
    {
        set
        {
            btnNext.gameObject.SetActive(true);
            btnNext.interactable = !value;
            if (value)
            {
                //未解锁
                btnBuyCarRct.localPosition = new Vector3(btnBuyCarPos.localPosition.x, btnBuyCarPos.localPosition.y - 200, btnBuyCarPos.localPosition.z);

                UIAnimation.Instance.TransfromPosition(btnBuyCarRct, btnBuyCarRct.localPosition, btnBuyCarPos.localPosition, 0.3f);
                objLock.gameObject.SetActive(true);
                objUnLocked.gameObject.SetActive(false);
            }
            else
            {
                //已解锁
                objUnLocked.gameObject.SetActive(true);
                objLock.gameObject.SetActive(false);
            }
        }
    }
    #endregion

    #region 打开汽车面板
    /// <summary>
    /// Opens the garage: shows the navigation buttons, refreshes the counters, plays the entry
    /// slides and spawns the selected car. The remove-ads button is shown only while
    /// Adunion4Unity.RemoveAd() is false.
    /// </summary>
    public void ShowPanel()
    {
        btnRemoveAds.gameObject.SetActive(!Adunion4Unity.RemoveAd());
        btnGetFree.gameObject.SetActive(true);
        btnPreCar.gameObject.SetActive(true);
        btnNextCar.gameObject.SetActive(true);

        // Once all three gifts are set, the special offer button is hidden; otherwise its active
        // state is left as it was.
        if (PlayerManager.Instance.Gift0 && PlayerManager.Instance.Gift1 && PlayerManager.Instance.Gift2)
        {
            btnShowSpecial.gameObject.SetActive(false);
        }
        UIGameObject.SetActive(true);
        UpdateCoins();
        UpdateTickets();
        UpdateNos();

        txtPlayerStars.text = PlayerManager.Instance.Star.ToString();
        // Reactivates CarPos in case HidePanel or the bonus view turned it off, then closes the
        // side panels.
        ActiveDown();
        imgColor.gameObject.SetActive(false);
        imgBonus.gameObject.SetActive(false);
        imgSign.gameObject.SetActive(false);

        // btnNext slides in from 100 units to the right of its rest position.
        Vector3 endPos = btnNextPos.localPosition;
        Vector3 starPos = new Vector3(endPos.x + 100, endPos.y, endPos.z);
        UIAnimation.Instance.TransfromPosition(btnNextRct, starPos, endPos, 0.2f);

        // The unlocked group rises from 100 units below its rest position.
        Vector3 beginUnlock = new Vector3(objUnLockedPos.x, objUnLockedPos.y - 100, objUnLockedPos.z);
        UIAnimation.Instance.TransfromPosition(objUnLocked, beginUnlock, objUnLockedPos, 0.2f);

        // The info panel comes in from 100 units left and overshoots to 50 units right; a second
        // move then brings it back to rest.
        Vector3 starPos2 = new Vector3(imgCarInfoPos.localPosition.x - 100, imgCarInfoPos.localPosition.y, imgCarInfoPos.localPosition.z);
        Vector3 endPos2 = new Vector3(imgCarInfoPos.localPosition.x + 50, imgCarInfoPos.localPosition.y, imgCarInfoPos.localPosition.z);
        UIAnimation.Instance.TransfromPosition(imgCarInfoRct, starPos2, endPos2, 0.2f);
        UIAnimation.Instance.TransfromPosition(imgCarInfoRct, endPos2, imgCarInfoPos.localPosition, 0.2f, 0.3f);

        // Spawns the selected car. This overload also sets playShare, applies the saved color and
        // fills the info through UpdateInfo.
        ShowCar(CarManager.Instance.currentCar.id, CarManager.Instance.currentCar);

        // Switches music only when another clip is playing, so reopening the panel does not
        // restart BGM0.
        if (SoundManager.Instance != null
            && SoundManager.Instance.musicAudioCSource.clip.name != "BGM0")
        {
            SoundManager.Instance.PlayBGM("BGM0");
        }

        GameMgr.bp = BackPanel.Normal;
    }

    /// <summary>
    /// Closing destroys the displayed model, so the next ShowPanel must spawn a fresh one.
    /// </summary>
    public void HidePanel()
    {
        UIGameObject.SetActive(false);
        DestroyCar();
        DisActiveDown();
    }
    private void OnBtnRemoveAdsClick()
    {
        // Starts the purchase, then registers PayCallback_1 as the handler for its result.
        Adunion4Unity.Instance.Pay("0");
        AdPayCallback.Instance.SetCallback(PayCallback_1);
    }
    #endregion


    #region 奖励按钮监听
    //奖励按钮监听
    private void OnBtnBonusClick()
    {
        SoundManager.Instance.PlayAudio("TapOK");
        // The 3D car is hidden while the bonus panel is open; ActiveDown in ShowPanel turns it
        // back on.
        CarPos.gameObject.SetActive(false);
        imgBonus.gameObject.SetActive(true);
    }
    #endregion

    #region 打开前往商店页面
    private void OnOpenShowPanel()
    {
        SoundManager.Instance.PlayAudio("TapOK");
        PanelBase<ShopView>.Instance.ShowShopNomalPanel(0);
    }
    #endregion

    #region 继续游戏Button
    private void OnBtnNextClick()
    {
        // Leaves for level selection. HidePanel runs first, so the model is gone before the map
        // opens.
        HidePanel();
        PanelBase<MapView>.Instance.ShowSelectGameLevel();

        SoundManager.Instance.PlayAudio("TapOK");

        // After at least one play, the PopularizeView panel also opens on top of the map.
        if (PlayerManager.Instance.PlayNum > 0)
        {
            PanelBase<PopularizeView>.Instance.ShowPanel();
        }

    }
    #endregion

    #region 选择汽车Button

    private void OnBtnNextCarClick(bool isNext)
    {
        // Ignores clicks while a previous switch is still sliding.
        if (moveOK)
        {
            if (isNext)
            {
                ShowNextCar();
            }
            else
            {
                ShowPreCar();
            }
            SoundManager.Instance.PlayAudio("TapLightly");
        }
    }
    #endregion

    #region 购买车辆
    /// <summary>
    /// Unlocks the selected car. When CoinsOrDia is true the price is charged in coins, otherwise
    /// in tickets. If the charge returns false, a message shows, the shop opens on page 0 and the
    /// car stays locked. On success the car is unlocked, and Lock rebuilds the controls so btnNext
    /// becomes clickable.
    /// </summary>
    private void OnBtnBuyCar()
    {
        if (CarManager.Instance.currentCar.CoinsOrDia)
        {
            if (!PlayerManager.Instance.GetCoins(CarManager.Instance.currentCar.price))
            {
                MessageWindow.Instance.ShowMessage("NOT Enough Coins");
                PanelBase<ShopView>.Instance.ShowShopNomalPanel(0);
                return;
            }

            UpdateCoins();
        }
        else
        {
            if (!PlayerManager.Instance.GetTickets(CarManager.Instance.currentCar.price))
            {
                MessageWindow.Instance.ShowMessage("NOT Enough Diamond");
                PanelBase<ShopView>.Instance.ShowShopNomalPanel(0);
                return;
            }

            UpdateTickets();
        }
        CarManager.Instance.currentCar.Locked = false;
        Lock = CarManager.Instance.currentCar.Locked;
        MessageWindow.Instance.ShowMessage("Unlock Success");
        SoundManager.Instance.PlayAudio("CarUnlock");

    }
    #endregion

    #region 观看视频可以获得金币
    //观看视频可以获得金币
    private void OnBtnGetFreeClick()
    {
        Debug.Log("+++ Coin_1");
        // Both values are set before GetFreeCoint, so the ad flow it starts already sees video
        // type 1 and a coin reward type.
        AdVedioCallBack.videoType = 1;
        GameMgr.gt = AdGetType.Coins;
        GameManager.GetFreeCoint();
    }
    #endregion

    #region 升级按钮
    /// <summary>
    /// The index comes from the number registered in Awake; any other value does nothing.
    /// </summary>
    private void OnUpClick(int i)
    {
        switch (i)
        {
            case 0:
                UpSpeed();
                break;
            case 1:
                UpBrake();
                break;
            case 2:
                UpFuel();
                break;
            case 3:
                UpAcc();
                break;
        }
    }
    #endregion

    #region 切换车辆颜色
    /// <summary>
    /// Hides the info panel and the unlocked group, and disables Apply until a color is picked. For
    /// a locked car only a message shows, and both stay hidden until UpdateInfo runs again.
    /// </summary>
    private void OnBtnColorClick()
    {
        imgCarInfo.gameObject.SetActive(false);
        objUnLocked.gameObject.SetActive(false);
        btnApplyColor.interactable = false;
        if (CarManager.Instance.currentCar.Locked)
        {
            MessageWindow.Instance.ShowMessage("Locked");
        }
        else
        {
            OnBtnShowColor();
        }
        SoundManager.Instance.PlayAudio("TapOK");

    }
    #endregion

    #region 查看车辆升级信息
    /// <summary>
    /// Switches to the upgrade view. It hides the navigation and buy controls, slides imgUp 200
    /// units up into place and moves the info panel to imgCarInfoToUpPos. UpdateInfo closes this
    /// view by hiding imgUp and showing the info panel. btnNext returns through Lock and the other
    /// buttons through ShowPanel.
    /// </summary>
    public void OnBtnShowUpClick()
    {
        btnRemoveAds.gameObject.SetActive(false);
        btnGetFree.gameObject.SetActive(false);
        objUnLocked.gameObject.SetActive(false);
        btnNext.gameObject.SetActive(false);
        btnPreCar.gameObject.SetActive(false);
        btnNextCar.gameObject.SetActive(false);
        imgUp.gameObject.SetActive(true);
        imgUpRct.localPosition = new Vector3(imgUpPos.x, imgUpPos.y - 200, imgUpPos.z);
        UIAnimation.Instance.TransfromPosition(imgUpRct, imgUpRct.localPosition, imgUpPos, 0.3f);
        UIAnimation.Instance.TransfromPosition(imgCarInfoRct, imgCarInfoPos.localPosition, imgCarInfoToUpPos.localPosition, 0.3f);
    }
    #endregion

    #region 切换车辆颜色
    /// <summary>
    /// Previews a color only: it tints the body and spoiler materials and stores the color in
    /// currentColor, without saving or charging. Either material may be absent, hence the checks.
    /// Apply is enabled here, so it stays disabled until a swatch is clicked.
    /// </summary>
    private void ColorChange(Button currentBtn)
    {
        btnApplyColor.interactable = true;
        if (playShare.bodyMaterial)
        {
            playShare.bodyMaterial.SetColor("_DiffuseColor", currentBtn.image.color);
        }
        if (playShare.spoilerMaterial)
        {
            playShare.spoilerMaterial.SetColor("_DiffuseColor", currentBtn.image.color);
        }
        CarManager.Instance.currentColor = currentBtn.image.color;
        SoundManager.Instance.PlayAudio("TapList");
    }
    #endregion

    #region 更换车辆颜色
    /// <summary>
    /// Makes the previewed color permanent for 500 coins. The color is saved under STR_COLOR plus
    /// the car id (STR_COLOR3 for car 3), copied to the car, and UpdateInfo closes the palette.
    /// Without enough coins the color remains only a preview and the shop opens.
    /// </summary>
    private void OnBtnApplyColorClick()
    {
        if (PlayerManager.Instance.GetCoins(500))
        {
            PreviewLabs.PlayerPrefs.SetColor("STR_COLOR" + CarManager.Instance.currentCar.id, CarManager.Instance.currentColor);
            UpdateCoins();

            CarManager.Instance.currentCar.color = CarManager.Instance.currentColor;
            UpdateInfo(CarManager.Instance.currentCar);

            SoundManager.Instance.PlayAudio("Painting");
            MessageWindow.Instance.ShowMessage("Success");
        }
        else
        {
            MessageWindow.Instance.ShowMessage("NOT Enough Coins");
            PanelBase<ShopView>.Instance.ShowShopNomalPanel(0);
        }
    }
    #endregion

    #region 给我们评分
    private void OnBtnRateClick()
    {
        GameManager.RateGame();
    }
    #endregion

    #region 分享按钮
    private void OnBtnShareClick()
    {
        GameManager.ShareOther();
    }
    #endregion

    #region 显示最高分
    private void OnBtnRankClick()
    {
        GameManager.ShowLeaderboardsRequested(PlayerManager.Instance.Star, 1);
    }
    #endregion

    #region  显示成就
    private void OnBtnLevelClick()
    {
        GameManager.ShowAchievementsRequested(PlayerManager.Instance.Star);
    }
    #endregion

    #region 查看设置
    private void OnBtnSetClick()
    {
        PanelBase<SetView>.Instance.ShowSeting();
        SoundManager.Instance.PlayAudio("click");
    }
    #endregion

    #region 签到
    private void OnBtnShowSignClick()
    {
        PanelBase<MenuView>.Instance.sign.ShowSign();
        SoundManager.Instance.PlayAudio("click");
    }
    #endregion

    #region 更新金币数量
    /// <summary>
    /// Each counter refresh reads the current value from PlayerManager, so call it after that value
    /// changes.
    /// </summary>
    public void UpdateCoins()
    {
        txtPlayerCoins.text = PlayerManager.Instance.Coins.ToString();
    }

    public void UpdateNos()
    {
        txtPlayerNos.text = PlayerManager.Instance.Nos.ToString();
    }

    public void UpdateTickets()
    {
        txtPlayerTickets.text = PlayerManager.Instance.Tickets.ToString();
    }
    #endregion

    #region 显示新车
    /// <summary>
    /// Replaces the displayed model with prefab id, with no animation. The RCC_AICarController is
    /// disabled and the rigidbody made kinematic so physics does not move the showroom car.
    /// SetParent with false keeps the local values, which are then reset so the car sits exactly on
    /// CarPos at unit scale.
    /// </summary>
    public void ShowCar(int id)
    {
        DestroyCar();
        GameObject go = Instantiate(GameContext.gameContext.prefabs[id].gameObject);
        go.GetComponent<RCC_AICarController>().enabled = false;
        CurrCarObj = go;

        Rigidbody rigidbody = CurrCarObj.GetComponent<Rigidbody>();
        rigidbody.isKinematic = true;
        CurrCarObj.transform.SetParent(CarPos, false);
        CurrCarObj.transform.localScale = Vector3.one;
        CurrCarObj.transform.localPosition = Vector3.zero;
    }
    /// <summary>
    /// Moves obj in world space from from to to over time seconds, one step per frame. Lerp clamps
    /// its factor, so the last frame lands on to even when timer passes time: with time 0.3 and 0.1
    /// second frames, the factors are about 0.33, 0.67 and 1.0. With hide, the model held in
    /// CurrCarObj is destroyed at the end. With setParent, obj becomes CurrCarObj under CarPos and
    /// moveOK is released.
    /// </summary>
    IEnumerator TransfromPos(Transform obj, Vector3 from, Vector3 to, float time, bool hide, bool setParent)
    {
        float timer = 0;
        while (timer < time)
        {
            // Waits one frame before each step, so even the first step includes one frame's
            // deltaTime.
            yield return 1;
            timer += Time.deltaTime;
            // Skips the move when obj has been destroyed mid-slide.
            if (obj != null)
                obj.position = Vector3.Lerp(from, to, timer / time);
        }

        if (hide)
        {
            Destroy(CurrCarObj);
        }
        if (setParent)
        {
            CurrCarObj = obj.gameObject;
            CurrCarObj.transform.parent = CarPos;

            moveOK = true;
        }
    }

    /// <summary>
    /// ActiveDown and DisActiveDown call SetActive on the car holder only when its state would
    /// change.
    /// </summary>
    public void ActiveDown()
    {
        if (!CarPos.gameObject.activeSelf)
        {
            CarPos.gameObject.SetActive(true);
        }
    }

    public void DisActiveDown()
    {
        if (CarPos.gameObject.activeSelf)
        {
            CarPos.gameObject.SetActive(false);
        }
    }
    #endregion

    #region 更新车辆信息
    /// <summary>
    /// Shows a car's full info. Over 0.3 seconds, the level badge slides in from one screen width
    /// to the left and the name from one screen width to the right. The texts and bars are then
    /// filled, the side panels closed, and the lock state applied last.
    /// </summary>
    public void UpdateInfo(Car car)
    {
        imgLevelRct.localPosition = new Vector3(imgLevelPos.x - Screen.width, imgLevelPos.y, imgLevelPos.z);

        txtCarNameRct.localPosition = new Vector3(txtCarNamePos.x + Screen.width, txtCarNamePos.y, txtCarNamePos.z);
        txtCarName.text = car.name;

        txtCarCoin.text = car.price.ToString();

        UIAnimation.Instance.TransfromPosition(imgLevelRct, imgLevelRct.localPosition, imgLevelPos, 0.3f);
        UIAnimation.Instance.TransfromPosition(txtCarNameRct, txtCarNameRct.localPosition, txtCarNamePos, 0.3f);


        UpdateTextCarInfo(car);

        // Each bar scales its stat against a fixed top value: speed 300, brake 5000, fuel 30,
        // acceleration 8000. A speed of 150 fills half the bar; Image clamps fillAmount to 0..1,
        // so any larger stat shows as full.
        imgSpeed.fillAmount = car.CurrentMaxSpeed / 300f;
        imgBrake.fillAmount = car.CurrentBrake / 5000f;
        imgFuel.fillAmount = car.CurrentFuel / 30f;
        imgAcc.fillAmount = car.CurrentAcc / 8000f;

        // carLevel sprites are indexed by the numeric value of the car's level enum.
        imgLevel.sprite = carLevel[(int)car.carLevel];
        imgUp.gameObject.SetActive(false);
        imgColor.gameObject.SetActive(false);
        imgCarInfo.gameObject.SetActive(true);

        // Every price icon shows coin for coin cars and dia for ticket cars.
        Sprite changeImg = car.CoinsOrDia ? coin : dia;

        for (int i = 0; i < ConisOrDia.Length; i++)
        {
            ConisOrDia[i].sprite = changeImg;
        }

        Lock = car.Locked;
    }

    /// <summary>
    /// Refreshes only the texts, not the bars. Levels are stored from 0, so level 0 shows Lv.1 and
    /// the cap of 4 shows Lv.5. A maxed stat shows Max in its current, next and cost fields.
    /// </summary>
    public void UpdateTextCarInfo(Car car)
    {
        txtMaxSpeed.text = car.CurrentMaxSpeed.ToString();
        txtMaxFuel.text = car.CurrentFuel.ToString();
        txtBrake.text = car.CurrentBrake.ToString();
        txtAcc.text = car.CurrentAcc.ToString();

        txtLevelSpeed.text = "Lv." + (car.SpeedLevel + 1);
        txtLevelBrake.text = "Lv." + (car.BrakeLevel + 1);
        txtLevelFuel.text = "Lv." + (car.FuelLevel + 1);
        txtLevelAcc.text = "Lv." + (car.AccLevel + 1);


        if (!car.SpeedMax)
        {
            txtCurrentSpeed.text = car.CurrentMaxSpeed.ToString();
            txtNextSpeed.text = car.NextMaxSpeed.ToString();
            txtSpeedUpCoins.text = car.NextSpeedCoins.ToString();
        }
        else
        {
            txtCurrentSpeed.text = Max;
            txtNextSpeed.text = Max;
            txtSpeedUpCoins.text = Max;
        }

        if (!car.BrakeMax)
        {
            txtCurrentBrake.text = car.CurrentBrake.ToString();
            txtNextBrake.text = car.NextBrake.ToString();
            txtBrakeUpCoins.text = car.NextBrakeCoins.ToString();
        }
        else
        {
            txtCurrentBrake.text = Max;
            txtNextBrake.text = Max;
            txtBrakeUpCoins.text = Max;
        }

        if (!car.FuelMax)
        {
            txtCurrentFuel.text = car.CurrentFuel.ToString();
            txtNextFuel.text = car.NextFuel.ToString();
            txtFuelUpCoins.text = car.NextFuelCoins.ToString();
        }
        else
        {
            txtCurrentFuel.text = Max;
            txtNextFuel.text = Max;
            txtFuelUpCoins.text = Max;
        }

        if (!car.AccMax)
        {
            txtCurrentAcc.text = car.CurrentAcc.ToString();
            txtNextAcc.text = car.NextAcc.ToString();
            txtAccUpCoins.text = car.NextAccCoins.ToString();
        }
        else
        {
            txtCurrentAcc.text = Max;
            txtNextAcc.text = Max;
            txtAccUpCoins.text = Max;
        }
    }

    /// <summary>
    /// Does nothing when no model is shown, and clears the reference so later checks find no model.
    /// </summary>
    public void DestroyCar()
    {
        if (null != CurrCarObj)
        {
            Destroy(CurrCarObj);
            CurrCarObj = null;
        }
    }
    #endregion

    #region 颜色模块
    /// <summary>
    /// Toggles the palette, with btnNext always set to the opposite state, so continuing is blocked
    /// while a color is being chosen.
    /// </summary>
    public void OnBtnShowColor()
    {
        if (imgColor.gameObject.activeSelf)
        {
            imgColor.gameObject.SetActive(false);
            btnNext.gameObject.SetActive(true);
        }
        else
        {
            imgColor.gameObject.SetActive(true);
            btnNext.gameObject.SetActive(false);
        }
    }
    #endregion

    #region 更新签到
    /// <summary>
    /// Starts the UpdateSignTime coroutine by name on this component; the string form allows
    /// stopping it by the same name.
    /// </summary>
    public void StartUpdateSignTime()
    {
        StartCoroutine("UpdateSignTime");
    }
    #endregion  


    #region 升级属性
    /// <summary>
    /// Raises top speed by one level. Locked cars and level 4 are refused before any charge. The
    /// cost is GameData.upMaxSpeed[id][level], paid in coins or tickets according to CoinsOrDia. At
    /// level 2 the price is upMaxSpeed[id][2], and success moves to level 3, shown as Lv.4. Only
    /// the texts are refreshed, so the speed bar keeps its old value until UpdateInfo runs.
    /// </summary>
    void UpSpeed()
    {
        if (CarManager.Instance.currentCar.Locked)
        {
            MessageWindow.Instance.ShowMessage("Locked");
            return;
        }

        if (CarManager.Instance.currentCar.SpeedLevel == 4)
        {
            MessageWindow.Instance.ShowMessage("Highest Level");
            return;
        }

        if (CarManager.Instance.currentCar.CoinsOrDia)
        {
            if (PlayerManager.Instance.GetCoins(GameData.upMaxSpeed[CarManager.Instance.currentCar.id][CarManager.Instance.currentCar.SpeedLevel]))
            {
                CarManager.Instance.currentCar.SpeedLevel += 1;
                UpdateTextCarInfo(CarManager.Instance.currentCar);
                UpdateCoins();
                MessageWindow.Instance.ShowMessage("Upgrade Success");
                SoundManager.Instance.PlayAudio("UpSucced");

            }
            else
            {
                MessageWindow.Instance.ShowMessage("NOT Enough Coins");
                PanelBase<ShopView>.Instance.ShowShopNomalPanel(0);
            }
        }
        else
        {
            if (PlayerManager.Instance.GetTickets(GameData.upMaxSpeed[CarManager.Instance.currentCar.id][CarManager.Instance.currentCar.SpeedLevel]))
            {
                CarManager.Instance.currentCar.SpeedLevel += 1;
                UpdateTextCarInfo(CarManager.Instance.currentCar);
                UpdateTickets();
                MessageWindow.Instance.ShowMessage("Upgrade Success");
                SoundManager.Instance.PlayAudio("UpSucced");

            }
            else
            {
                MessageWindow.Instance.ShowMessage("NOT Diamond");
                PanelBase<ShopView>.Instance.ShowShopNomalPanel(0);
            }
        }
    }

    /// <summary>
    /// Same steps as UpSpeed, using BrakeLevel and the GameData.upBrake table.
    /// </summary>
    void UpBrake()
    {
        if (CarManager.Instance.currentCar.Locked)
        {
            MessageWindow.Instance.ShowMessage("Locked");
            return;
        }

        if (CarManager.Instance.currentCar.BrakeLevel == 4)
        {
            MessageWindow.Instance.ShowMessage("Highest Level");
            return;
        }
        if (CarManager.Instance.currentCar.CoinsOrDia)
        {
            if (PlayerManager.Instance.GetCoins(GameData.upBrake[CarManager.Instance.currentCar.id][CarManager.Instance.currentCar.BrakeLevel]))
            {
                CarManager.Instance.currentCar.BrakeLevel += 1;

                UpdateTextCarInfo(CarManager.Instance.currentCar);
                UpdateCoins();
                MessageWindow.Instance.ShowMessage("Upgrade Success");
                SoundManager.Instance.PlayAudio("UpSucced");

            }
            else
            {
                MessageWindow.Instance.ShowMessage("NOT Enough Coins");
                PanelBase<ShopView>.Instance.ShowShopNomalPanel(0);
            }
        }
        else
        {
            if (PlayerManager.Instance.GetTickets(GameData.upBrake[CarManager.Instance.currentCar.id][CarManager.Instance.currentCar.BrakeLevel]))
            {
                CarManager.Instance.currentCar.BrakeLevel += 1;

                UpdateTextCarInfo(CarManager.Instance.currentCar);
                UpdateTickets();
                MessageWindow.Instance.ShowMessage("Upgrade Success");
                SoundManager.Instance.PlayAudio("UpSucced");

            }
            else
            {
                MessageWindow.Instance.ShowMessage("NOT Enough Diamond");
                PanelBase<ShopView>.Instance.ShowShopNomalPanel(0);
            }
        }
    }

    /// <summary>
    /// Same steps as UpSpeed, using FuelLevel and the GameData.upFuel table.
    /// </summary>
    void UpFuel()
    {
        if (CarManager.Instance.currentCar.Locked)
        {
            MessageWindow.Instance.ShowMessage("Locked");
            return;
        }

        if (CarManager.Instance.currentCar.FuelLevel == 4)
        {
            MessageWindow.Instance.ShowMessage("Highest Level");
            return;
        }

        if (CarManager.Instance.currentCar.CoinsOrDia)
        {
            if (PlayerManager.Instance.GetCoins(GameData.upFuel[CarManager.Instance.currentCar.id][CarManager.Instance.currentCar.FuelLevel]))
            {
                CarManager.Instance.currentCar.FuelLevel += 1;
                UpdateTextCarInfo(CarManager.Instance.currentCar);
                UpdateCoins();
                MessageWindow.Instance.ShowMessage("Upgrade Success");
                SoundManager.Instance.PlayAudio("UpSucced");

            }
            else
            {
                MessageWindow.Instance.ShowMessage("NOT Enough Coins");
                PanelBase<ShopView>.Instance.ShowShopNomalPanel(0);
            }
        }
        else
        {
            if (PlayerManager.Instance.GetTickets(GameData.upFuel[CarManager.Instance.currentCar.id][CarManager.Instance.currentCar.FuelLevel]))
            {
                CarManager.Instance.currentCar.FuelLevel += 1;
                UpdateTextCarInfo(CarManager.Instance.currentCar);
                UpdateTickets();
                MessageWindow.Instance.ShowMessage("Upgrade Success");
                SoundManager.Instance.PlayAudio("UpSucced");

            }
            else
            {
                MessageWindow.Instance.ShowMessage("NOT Enough Diamond");
                PanelBase<ShopView>.Instance.ShowShopNomalPanel(0);
            }
        }
    }

    /// <summary>
    /// Same steps as UpSpeed, using AccLevel and the GameData.upAcc table.
    /// </summary>
    void UpAcc()
    {
        if (CarManager.Instance.currentCar.Locked)
        {
            MessageWindow.Instance.ShowMessage("Locked");
            return;
        }

        if (CarManager.Instance.currentCar.AccLevel == 4)
        {
            MessageWindow.Instance.ShowMessage("Highest Level");
            return;
        }
        if (CarManager.Instance.currentCar.CoinsOrDia)
        {
            if (PlayerManager.Instance.GetCoins(GameData.upAcc[CarManager.Instance.currentCar.id][CarManager.Instance.currentCar.AccLevel]))
            {
                CarManager.Instance.currentCar.AccLevel += 1;
                UpdateTextCarInfo(CarManager.Instance.currentCar);
                UpdateCoins();
                MessageWindow.Instance.ShowMessage("Upgrade Success");
                SoundManager.Instance.PlayAudio("UpSucced");

            }
            else
            {
                MessageWindow.Instance.ShowMessage("NOT Enough Coins");
                PanelBase<ShopView>.Instance.ShowShopNomalPanel(0);
            }
        }
        else
        {
            if (PlayerManager.Instance.GetTickets(GameData.upAcc[CarManager.Instance.currentCar.id][CarManager.Instance.currentCar.AccLevel]))
            {
                CarManager.Instance.currentCar.AccLevel += 1;
                UpdateTextCarInfo(CarManager.Instance.currentCar);
                UpdateTickets();
                MessageWindow.Instance.ShowMessage("Upgrade Success");
                SoundManager.Instance.PlayAudio("UpSucced");

            }
            else
            {
                MessageWindow.Instance.ShowMessage("NOT Enough Diamond");
                PanelBase<ShopView>.Instance.ShowShopNomalPanel(0);
            }
        }
    }
    #endregion
    #region 展示车辆
    /// <summary>
    /// Initial display with no slide. It spawns the car directly under CarPos, reads PlayShare from
    /// the new model, colors it and fills the info. currentColor is reset to the saved color, which
    /// drops any unapplied preview.
    /// </summary>
    private void ShowCar(int id, Car carInfo)
    {
        ShowCar(id);

        playShare = CurrCarObj.GetComponent<PlayShare>();
        ShowCarColor();
        UpdateInfo(carInfo);

        CarManager.Instance.currentColor = CarManager.Instance.currentCar.color;
    }

    /// <summary>
    /// Animated display used by the arrows. The slide assigns CurrCarObj only when it finishes, so
    /// PlayShare is read from the returned new model instead.
    /// </summary>
    private void ShowCar(int id, Car carInfo, bool next)
    {
        GameObject go = ShowCar(id, next);

        playShare = go.GetComponent<PlayShare>();
        ShowCarColor();
        UpdateInfo(carInfo);
    }

    /// <summary>
    /// Spawns the incoming car at one off-stage anchor and starts two 0.3 second slides. Forward,
    /// the new car moves from Pos2 to CarPos while the old car moves from CarPos to Pos1 and is
    /// then destroyed. Backward uses Pos1 and Pos2 the other way round. moveOK is cleared here and
    /// set again when the incoming slide finishes.
    /// </summary>
    private GameObject ShowCar(int id, bool NextCar)
    {
        moveOK = false;
        GameObject go = Instantiate(GameContext.gameContext.prefabs[id].gameObject);
        go.GetComponent<RCC_AICarController>().enabled = false;
        Rigidbody rigidbody = go.GetComponent<Rigidbody>();

        rigidbody.isKinematic = true;

        if (NextCar)
        {
            go.transform.position = Pos2.position;
            go.transform.rotation = Pos2.rotation;
            // The car stays parented to the anchor only until its slide ends, when TransfromPos
            // moves it under CarPos.
            go.transform.parent = Pos2;
            go.transform.localScale = Vector3.one;
            StartCoroutine(TransfromPos(CurrCarObj.transform, CarPos.position, Pos1.position, 0.3f, true, false));
            StartCoroutine(TransfromPos(go.transform, Pos2.position, CarPos.position, 0.3f, false, true));
        }
        else
        {
            go.transform.position = Pos1.position;
            go.transform.rotation = Pos1.rotation;
            go.transform.parent = Pos1;
            go.transform.localScale = Vector3.one;
            StartCoroutine(TransfromPos(CurrCarObj.transform, CarPos.position, Pos2.position, 0.3f, true, false));
            StartCoroutine(TransfromPos(go.transform, Pos1.position, CarPos.position, 0.3f, false, true));
        }

        return go;
    }

    private void ShowNextCar()
    {
        // C# evaluates arguments left to right, so GetNextCar runs before currentCar is read, and
        // UpdateInfo receives whatever currentCar holds after that call.
        ShowCar(CarManager.Instance.GetNextCar().id, CarManager.Instance.currentCar, true);
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.color;

    }

    private void ShowPreCar()
    {
        // As in ShowNextCar, GetPreCar runs before currentCar is read for UpdateInfo.
        ShowCar(CarManager.Instance.GetPreCar().id, CarManager.Instance.currentCar, false);
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.color;

    }

    /// <summary>
    /// Paints the shown model with the selected car's saved color and resets currentColor to match.
    /// </summary>
    public void ShowCarColor()
    {

        if (playShare.bodyMaterial)
        {
            playShare.bodyMaterial.SetColor("_DiffuseColor", CarManager.Instance.currentCar.color);
        }
        if (playShare.spoilerMaterial)
        {
            playShare.spoilerMaterial.SetColor("_DiffuseColor", CarManager.Instance.currentCar.color);
        }

        CarManager.Instance.currentColor = CarManager.Instance.currentCar.color;
    }
    #endregion
}
