/*
 * Daily sign-in reward panel that keeps a claim count and a last-claim time in PlayerPrefs. Init
 * loads that state, hooks the buttons and hides the panel, so it must run before ShowSign.
 * ShowSign marks the claimed slots and starts the UpdateTime poller, which reveals the next claim
 * button after a full day. Clicking that button grants the slot's reward, saves the new count and
 * time, and redraws.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using UnityEngine.Advertisements;

public class Sign : MonoBehaviour
{
    private int signNum;
    private DateTime lastSign;

    public Button btnClose;
    public Button[]btnSigns;
    public Image[] Geteds;

    string SIGNNUM = "SIGNNUM";

    string Year = "Year_STR";
    string Month = "Month_STR";
    string Day = "Day_STR";

    string Hour = "Hour_STR";
    string Minute = "Minute_STR";
    string Second = "Second_STR";

    public void Init()
    {
        // The last claim time is stored under six separate int keys; the literal arguments are
        // only fallbacks for keys never saved.
        lastSign = new DateTime(PlayerPrefs.GetInt(Year,2017),PlayerPrefs.GetInt(Month,12),PlayerPrefs.GetInt(Day,2),PlayerPrefs.GetInt(Hour,10),PlayerPrefs.GetInt(Minute,30),PlayerPrefs.GetInt(Second,5));
        signNum = PlayerPrefs.GetInt(SIGNNUM, 0);

        btnClose.onClick.AddListener(OnBtnCloseClick);
        gameObject.SetActive(false);

        for (int i = 0; i < btnSigns.Length; i++) {
            btnSigns[i].onClick.AddListener(OnBtnSignClick);
        }
    }

    void OnBtnSignClick()
    {
        GetArardAndUplastSign();
    }

    void OnBtnCloseClick()
    {
        Adunion4Unity.Instance.HiddenVideoIcon();
        // Stopping by string name matches how the coroutine is started, so the poller halts while
        // the panel is closed.
        StopCoroutine("UpdateTime");
        gameObject.SetActive(false);
    }

    public void ShowSign()
    {
        gameObject.SetActive(true);
        StopCoroutine("UpdateTime");
        // Every sign button is hidden first, and only the poller re-shows one; btnSigns needs at
        // least as many entries as Geteds. With signNum 2, markers 0 and 1 show and the rest hide.
        for (int i = 0; i < Geteds.Length; i++) {
            btnSigns[i].gameObject.SetActive(false);
            if (i < signNum) {
                Geteds[i].gameObject.SetActive(true);
                PlayerPrefs.SetInt("SignDays",signNum);
                Adunion4Unity.Instance.ShowSignIcon();
                AdVedioCallBack.callbackType = 1;
            } else {
                Geteds[i].gameObject.SetActive(false);
            }
        }

        // This guard keeps the poller from indexing btnSigns[signNum] past the end once every slot
        // is claimed.
        if (signNum < btnSigns.Length)
            StartCoroutine("UpdateTime");
    }

    IEnumerator UpdateTime()
    {
        while (true) {
            TimeSpan ts = DateTime.Now - lastSign;
            // Days counts whole 24-hour spans, not calendar days: a claim at 10:00 unlocks the
            // next one at 10:00 the following day, checked once per second.
            if (ts.Days >= 1) {
                btnSigns[signNum].gameObject.SetActive(true);
                yield break;
            }
            yield return new WaitForSeconds(1);
        }
    }

    void GetArardAndUplastSign()
    {
        // signNum picks the reward for the slot being claimed; values above 6 match no case and
        // grant nothing, yet still advance the count.
        switch (signNum)
        {
            case 0:
                PlayerManager.Instance.AddTickets(1);
                MessageWindow.Instance.ShowMessage("Get 1 diamond");
                break;
            case 1:
                PlayerManager.Instance.AddTickets(1);
                PlayerManager.Instance.AddCoins(2000);
                MessageWindow.Instance.ShowMessage("Get 2000 coins and 1 diamond");
                break;
            case 2:
                PlayerManager.Instance.AddTickets(2);
                PlayerManager.Instance.AddCoins(5000);
                MessageWindow.Instance.ShowMessage("Get 5000 coins and 2 diamond");
                break;
            case 3:
                PlayerManager.Instance.AddTickets(2);
                PlayerManager.Instance.AddCoins(7000);
                MessageWindow.Instance.ShowMessage("Get 7000 coins and 2 diamond");
                break;
            case 4:
                PlayerManager.Instance.AddTickets(2);
                PlayerManager.Instance.AddCoins(10000);
                MessageWindow.Instance.ShowMessage("Get 10000 coins and 2 diamond");
                break;
            case 5:
                PlayerManager.Instance.AddTickets(2);
                PlayerManager.Instance.AddCoins(12000);
                MessageWindow.Instance.ShowMessage("Get 12000 coins and 2 diamond");
                break;
            case 6:
                PlayerManager.Instance.AddTickets(2);
                PlayerManager.Instance.AddCoins(15000);
                MessageWindow.Instance.ShowMessage("Get 15000 coins and 2 diamond");
                break;
        }
        PanelBase<CarsView>.Instance.txtPlayerCoins.text = PlayerManager.Instance.Coins.ToString();
        PanelBase<CarsView>.Instance.txtPlayerTickets.text = PlayerManager.Instance.Tickets.ToString();
        // Saved at whole-second resolution through the six keys that Init reads back.
        lastSign = DateTime.Now;
        signNum++;
        PlayerPrefs.SetInt(SIGNNUM, signNum);

        PlayerPrefs.SetInt(Year, lastSign.Year);
        PlayerPrefs.SetInt(Month, lastSign.Month);
        PlayerPrefs.SetInt(Day, lastSign.Day);

        PlayerPrefs.SetInt(Hour, lastSign.Hour);
        PlayerPrefs.SetInt(Minute, lastSign.Minute);
        PlayerPrefs.SetInt(Second, lastSign.Second);

        ShowSign();
        // ShowSign has just restarted the poller; stopping it here means the next button appears
        // only after ShowSign runs again.
        StopCoroutine("UpdateTime");
    }

    public void Update()
    {
        // The flag is set outside this class; clearing it first means each time it is set triggers
        // one label refresh.
        if(AdVedioCallBack.signFlag)
        {
            AdVedioCallBack.signFlag=false;
            PanelBase<CarsView>.Instance.txtPlayerCoins.text = PlayerManager.Instance.Coins.ToString();
            PanelBase<CarsView>.Instance.txtPlayerTickets.text = PlayerManager.Instance.Tickets.ToString();
        }
    }
}
