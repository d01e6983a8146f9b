/*
 * Fills the race HUD with the best lap time, car and lap totals and three star time limits, and
 * runs two small effects on it. Show binds the nitro button, so it must run before that button is
 * used. One coroutine blinks imgNixing every half second while show stays set. Another drains
 * imgfull2 over about one second, and aniing keeps a second drain from starting while one runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameInfoView : PanelBase<GameInfoView>
{
    private Vector3 propPos;
    private Vector3 propScale;
    /// <summary>
    /// True while FullAni runs; full2Animation checks it, so a call made during the drain is
    /// ignored.
    /// </summary>
    private bool aniing;

    public Image imgFuel;
    public Image imgNixing;
    public Image imgfull2;
    public Text txtNos;
    public Text txtCurrentSpeed;
    public Text txtCarsNum;
    public Text txtRank;
    public Text txtLap;
    public Text txtNexteltminationTime;
    public Text txtMinute;
    public Text txtSecond;
    public Text txtMilliSecond;
    public Text txtBestMinute;
    public Text txtBestSecond;
    public Text txtBestMilliSecond;
    public Text txtFlyTime;
    public Text txtSafeTime;
    public Text txtFullTime;
    public Text txtLapNum;
    public Text txtThreeStar;
    public Text txtTwoStar;
    public Text txtOneStar;

    public Button btnUseFull;
    bool show;

    //传入最好时间和圈数,剩余一个圈数
    public void Show(float min,float second,float millisecond,int lap,int carNum,int lapNum)
    {
        RegisterBtn(btnUseFull, new RegisterTwoBool(GameMgr.Instance.gameControll.UseFullInGame), true, true);
        txtBestMinute.text = min.ToString("00") + ":";
        txtBestSecond.text = second.ToString("00")+":";
        // millisecond is a fraction of a second scaled to two digits, so 0.5 is shown as 50.
        txtBestMilliSecond.text = ((int)(millisecond * 100)).ToString("00");
        txtCarsNum.text = "/" + carNum;
        txtLapNum.text = "/" + lapNum;
        txtLap.text = lap.ToString();
    }

    public void ShowLimitTime(float time)
    {
        // Star limits step down by ten seconds each: for time 95.5, three stars need 75.5, two
        // stars 85.5 and one star 95.5.
        ShowLimitTime(time - 20, 3);
        ShowLimitTime(time - 10, 2);
        ShowLimitTime(time, 1);
    }

    void ShowLimitTime(float time,int index)
    {
        // The cast applies before the division, so minutes come from the truncated time: 75.5
        // gives min 1, sec 15.5, second 15 and millisecond 0.5, shown as 01:15:50. An index
        // outside 1 to 3 changes nothing.
        int min = (int)time / 60;
        float sec = time - min * 60;
        int second = (int)sec;
        float millisecond = sec - second;
        switch (index)
        {
            case 3:
                txtThreeStar.text = min.ToString("00") + ":" + second.ToString("00") + ":" + ((int)(millisecond * 100)).ToString("00");
                txtThreeStar.gameObject.SetActive(true);
                break;
            case 2:
                txtTwoStar.text = min.ToString("00") + ":" + second.ToString("00") + ":" + ((int)(millisecond * 100)).ToString("00");
                txtTwoStar.gameObject.SetActive(true);
                break;
            case 1:
                txtOneStar.text = min.ToString("00") + ":" + second.ToString("00") + ":" + ((int)(millisecond * 100)).ToString("00");
                txtOneStar.gameObject.SetActive(true);
                break;
        }
    }

    public void ShowNiXing()
    {
        show = true;
        StartCoroutine("Nixing");
    }

    public void HideNiXing()
    {
        show = false;
    }

    IEnumerator Nixing()
    {
        // HideNiXing only clears show, so the loop stops at its next check, after the current
        // on-off cycle of up to one second.
        while (show)
        {
            imgNixing.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            imgNixing.gameObject.SetActive(false);
            yield return new WaitForSeconds(0.5f);
        }
    }

    public void full2Animation()
    {
        if(!aniing)
        StartCoroutine(FullAni());
    }

    IEnumerator FullAni()
    {
        aniing = true;
        float t = 1;
        while (t>0)
        {
            yield return 1;
            t -= Time.deltaTime;
            imgfull2.fillAmount = t;
        }
        imgfull2.fillAmount = 1;
        aniing = false;

    }
}
