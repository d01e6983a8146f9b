/*
 * The main menu panel. Awake registers its buttons and initialises the message window and the
 * sign, and Start shows the panel. ShowPanel resets time scale to 1 and, depending on GameMgr.bp,
 * either shows the menu or opens a car screen one frame later. It then starts the pulsing "tap to
 * play" text, which HidePanel stops by name.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MenuView : PanelBase<MenuView>
{
    public Image bg;
    public Button btnMore;
    public Button btnPlay;
    public Button btnExit;
    public Button btnGame1;
    public Button btnGame2;
    public Button btnOpenWeb;
    public Text txtTapToPlay;
    public MessageWindow messageWindow;
    public Sign sign;

    public override void Awake()
    {
        base.Awake();
        RegisterBtn(btnMore, OnBtnMoreClick);
        RegisterBtn(btnPlay, OnBtnPlayClick);
        RegisterBtn(btnExit, OnBtnExitClick);
        RegisterBtn(btnOpenWeb, () => Application.OpenURL("https://studio.example/"));
        RegisterBtn(btnGame1, OnBtnGameClick, 1);
        RegisterBtn(btnGame2, OnBtnGameClick, 2);
        // Init assigns MessageWindow.Instance, so ShowMessage calls from other panels depend on
        // this Awake having run.
        messageWindow.Init();
        sign.Init();
    }

    void Start()
    {
        ShowPanel();
    }


    void OnBtnPlayClick()
    {
        Debug.Log("+++ OnBtnPlayClick");
        SoundManager.Instance.PlayAudio("menu_play");

        // A full-screen ad is shown only when PlayNum or StartNum is above zero, and the menu
        // hides in the ad's callback. CarsView is opened straight away in both branches without
        // waiting for the ad.
        if (PlayerManager.Instance.PlayNum > 0 || PlayerManager.Instance.StartNum > 0)
        {
            
           AdsManager.ShowFullAds(() => 
           {
               HidePanel();   
               
           });
        }
        else
        {
            HidePanel();
        }

        CarsView.Instance.ShowPanel();
        AdVedioCallBack.Instance.DoDelay("10");
    }

    void OnBtnMoreClick()
    {
        Debug.Log("+++ OnBtnMoreClick");
    }

    void OnBtnExitClick()
    {
        AdVedioCallBack.Instance.DoDelay("13");
        SoundManager.Instance.PlayAudio("click");
        Adunion4Unity.Instance.ExitGame();
    }

    void OnBtnGameClick(int i)
    {
        Debug.Log("+++ OnBtnGameClick_1");
        switch (i)
        {
            case 1:
                GameManager.OpenDownload("com.racing.car.driving.city.obdelin");
                break;

            case 2:
                GameManager.OpenDownload("com.racing.car.city.traffic.obdelin");
                break;
        }
    }

    public void ShowPanel()
    {
        Time.timeScale = 1;
        // NextCar advances currentCar before opening the car screen. Gift opens the special shop
        // page unless Gift2 is set. Any other value shows nothing, but GameStart still runs.
        switch (GameMgr.bp)
        {

            case BackPanel.Normal:
                UIGameObject.SetActive(true);
                break;
            case BackPanel.Cars:
                StartCoroutine(ShowCars());
                break;
            case BackPanel.NextCar:
                CarManager.Instance.currentCar = CarManager.Instance.GetNextCar();
                StartCoroutine(ShowCars());
                break;
            case BackPanel.CarUP:
                StartCoroutine(ShowCarsUp());
                break;
            case BackPanel.Gift:
                if (!PlayerManager.Instance.Gift2)
                {
                    PanelBase<ShopView>.Instance.ShowShopimgSpecialPanel();
                }
                else
                {
                    StartCoroutine(ShowCars());
                }
                break;
        }
        GameManager.GameStart();
        // Started by name so that HidePanel's StopCoroutine("TextAni") can stop it.
        StartCoroutine("TextAni");
    }

    IEnumerator ShowCarsUp()
    {
        // Waits one frame before opening CarsView and its upgrade view.
        yield return 1;
        CarsView.Instance.ShowPanel();
        CarsView.Instance.OnBtnShowUpClick();
    }

    IEnumerator ShowCars()
    {
        yield return 1;
        CarsView.Instance.ShowPanel();
    }


    public void HidePanel()
    {
        UIGameObject.SetActive(false);
        StopCoroutine("TextAni");
    }

    /// <summary>
    /// The text size moves between 25 and 35, taking 0.5 s each way. time rises until Lerp reaches
    /// 35, then falls until it reaches 25. Integer truncation means 35 appears only once time / 0.5
    /// reaches 1.
    /// </summary>
    IEnumerator TextAni()
    {
        float time = 0;
        bool add = false;

        txtTapToPlay.fontSize = 25;
        while (true)
        {
            if (txtTapToPlay.fontSize == 25)
            {
                add = true;
            }
            else if (txtTapToPlay.fontSize == 35)
            {
                add = false;
            }
            if (add)
            {
                time += Time.deltaTime;
            }
            else
            {
                time -= Time.deltaTime;
            }


            txtTapToPlay.fontSize = (int)Mathf.Lerp(25, 35, time / 0.5f);
            yield return 1;

        }
    }
}
