/*
 * Drives the end-of-race screen. Show fills the results panel from an OverArgs: stars, rank, lap
 * time, per-category time and coin figures, and total coins. ShowFinish switches the same panel to
 * the upgrade view. Awake wires every button, and most of them forward to GameManager or
 * MapManager. The garage buttons first record a BackPanel in GameMgr.bp, then reuse the Next
 * button's handler to reach the Garage scene, while the free-reward buttons only set static ad
 * state before calling GameManager.GetFreeCoint.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class OverView : PanelBase<OverView>
{
    public MessageWindow messageWindow;

    public Button btnRank;
    public Button btnLevel;
    public Button btnShare;

    public Button btnRestart;
    public Button btnNext;
    public Button btnGetFreeNos;
    public Button btnGetFreeCoins;
    public Button btnRate;
    public Button btnRate2;

    public Button btnGame1;
    public Button btnGame2;
    public Button btnClose;
    public Button btnCloseUp;
    public Button btnGarageGift;
    public Button btnGarageNextCar;
    public Button btnGarageUpCar;

    public Text txtRank;
    public Text txtTime;
    public Text txtFlyTime;
    public Text txtFlyCoins;
    public Text txtNitroTime;
    public Text txtNitroCoins;
    public Text txtSafeTime;
    public Text txtSafeCoins;
    public Text txtCoins;

    public Image imgRate;
    public Image imgOverSettle;
    public Image imgUP;
    public Image[] stars;

    public override void Awake()
    {
        base.Awake();

        RegisterBtn(btnRank, () => { GameManager.ShowLeaderboardsRequested(PlayerManager.Instance.Star, 1); });
        RegisterBtn(btnLevel, () => { GameManager.ShowAchievementsRequested(PlayerManager.Instance.Star); });
        RegisterBtn(btnRate, GameManager.RateGame);
        RegisterBtn(btnRate2, GameManager.RateGame);
        RegisterBtn(btnShare, GameManager.ShareOther);

        // Restart reloads the active scene by its name.
        RegisterBtn(btnRestart, () => { SceneManager.LoadScene(SceneManager.GetActiveScene().name); });
        // Next refreshes the map list before the scene change, then loads Garage and calls
        // DoDelay; the three garage buttons also end up here through OnBtnGarageClick.
        RegisterBtn(btnNext, () => {
            MapManager.Instance.UpdateCurrentMapList();
            SceneManager.LoadScene("Garage");
            AdVedioCallBack.Instance.DoDelay("10");
        });
        RegisterBtn(btnClose, () => { imgRate.gameObject.SetActive(false); });
        RegisterBtn(btnGarageGift, OnBtnGarageClick, (int)BackPanel.Gift);
        RegisterBtn(btnGarageNextCar, OnBtnGarageClick, (int)BackPanel.NextCar);
        RegisterBtn(btnGarageUpCar, OnBtnGarageClick, (int)BackPanel.CarUP);
        RegisterBtn(btnCloseUp, () => { imgUP.gameObject.SetActive(false); });
        RegisterBtn(btnGame1, OnBtnGameClick, 1);
        RegisterBtn(btnGame2, OnBtnGameClick, 2);


        RegisterBtn(btnGetFreeNos, OnBtnGetFreeNosClick, 0);
        RegisterBtn(btnGetFreeCoins, OnBtnGetFreeNosClick, 1);

        messageWindow.Init();

    }

    /// <summary>
    /// Stores which garage panel to open in the static GameMgr.bp, then fires btnNext's click
    /// event, so it depends on Awake having registered that listener and shares its map refresh and
    /// Garage load.
    /// </summary>
    void OnBtnGarageClick(int bp)
    {
        GameMgr.bp = (BackPanel)bp;
        btnNext.onClick.Invoke();
    }
     
    void OnBtnGameClick(int i)
    {
        Debug.Log("+++ OnBtnGameClick_2");
        switch (i)
        {
            case 1: GameManager.OpenDownload("com.racing.car.driving.city.iracing"); break;
            case 2: GameManager.OpenDownload("com.racing.car.city.traffic.iracing"); break;
        }
    }

    /// <summary>
    /// Only records the reward kind in GameMgr.gt and a video type in AdVedioCallBack.videoType
    /// before the shared GetFreeCoint call; an adtype other than 0 or 1 leaves both statics as an
    /// earlier click set them.
    /// </summary>
    void OnBtnGetFreeNosClick(int adtype)
    {
        Debug.Log("+++ Nos_2");
        switch (adtype)
        {
            case 0:                     
                GameMgr.gt = AdGetType.Nos;
                AdVedioCallBack.videoType = 7;    
                break;
            case 1:
                GameMgr.gt = AdGetType.Coins;
                AdVedioCallBack.videoType = 5;    
                break;
            default: break;
        }

        GameManager.GetFreeCoint();
    }

    public void Show(OverArgs oa)
    {        
        Debug.Log("+++ OverView.Show()");

        UIGameObject.SetActive(true);

        string cmh = ":";
        string cmm = "00";
        string cms = "0.0";

        //rank
        for (int i = 0; i < oa.star; i++)
            stars[i].color = Color.white;
        txtRank.text = oa.rank.ToString();

        //time
        txtTime.text = oa.minute.ToString(cmm) + cmh + oa.second.ToString(cmm) + cmh + ((int)(oa.millisecond * 100)).ToString(cmm);

        //other
        txtFlyTime.text = oa.flyTime.ToString(cmm);
        txtFlyCoins.text = oa.flyCoins.ToString();
        txtNitroTime.text = oa.NosTime.ToString(cmm);
        txtNitroCoins.text = oa.NosCoins.ToString();
        txtSafeTime.text = oa.safeTime.ToString(cmm);
        txtSafeCoins.text = oa.safeCoins.ToString();

        txtCoins.text = oa.allCoins.ToString();

        //ui wigth
        imgOverSettle.gameObject.SetActive(true);
        imgUP.gameObject.SetActive(false);
    }

    /// <summary>
    /// The reverse of Show on the same panel: results and rate images are hidden and imgUP is
    /// shown.
    /// </summary>
    public void ShowFinish()
    {
        Debug.Log("+++ ShowFinish");
        Adunion4Unity.Instance.PrintChild(UIGameObject.transform);
        UIGameObject.SetActive(true);
        imgOverSettle.gameObject.SetActive(false);
        imgRate.gameObject.SetActive(false);
        imgUP.gameObject.SetActive(true);
    }
}
