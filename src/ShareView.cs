/*
 * Shows one panel in two modes. ShowPanel asks whether to quit, with the title "QUIT" and yes/no
 * buttons where yes calls Application.Quit. ShowPanelAndMore hides those buttons and retitles the
 * panel "MORE", leaving the two download buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShareView : PanelBase<ShareView>
{
    public Button btnGame1;
    public Button btnGame2;
    public Button btnClose;
    public Button btnYes;
    public Button btnNo;
    public Text txtTitle;

    public override void Awake()
    {
        base.Awake();

        RegisterBtn(btnGame1, OnBtnGameClick, 1);
        RegisterBtn(btnGame2, OnBtnGameClick, 2);
        // Close and No both just hide the panel.
        RegisterBtn(btnClose, HidePanel);
        RegisterBtn(btnNo, HidePanel);
        RegisterBtn(btnYes, Application.Quit);
    }

    void OnBtnGameClick(int i)
    {
        Debug.Log("+++ ShareView.Click");
        switch (i)
        {
            case 1: GameManager.OpenDownload("com.racing.car.driving.city.iracing"); break;
            case 2: GameManager.OpenDownload("com.racing.car.city.traffic.iracing"); break;
        }
    }

    public void ShowPanel()
    {
        UIGameObject.SetActive(true);
        ShowYesNo();
    }

    public void HidePanel()
    {
        UIGameObject.SetActive(false);
    }

    /// <summary>
    /// The order matters: ShowPanel sets quit mode first, and HideYesNo then overrides it.
    /// </summary>
    public void ShowPanelAndMore()
    {
        ShowPanel();
        HideYesNo();
    }

    public void ShowYesNo()
    {
        btnYes.gameObject.SetActive(true);
        btnNo.gameObject.SetActive(true);
        txtTitle.text = "QUIT";
    }

    public void HideYesNo()
    {
        btnYes.gameObject.SetActive(false);
        btnNo.gameObject.SetActive(false);
        txtTitle.text = "MORE";
    }
}
