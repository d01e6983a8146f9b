/*
 * Shows a promotion panel whose close button hides it and whose single download button opens one
 * of three store pages, chosen by the index field.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopularizeView : PanelBase<PopularizeView>
{
    public Button btnClose;
    public Button btnGame3;  
    public int index;
    public Sprite[] icons;
    public Sprite[] xcs;    
    public string[] tgNane;

    public Text txtTgName;
    public Image TGIcon;
    public Image TGXc;

    public override void Awake()
    {
        base.Awake();

        RegisterBtn(btnClose, Hide);
        RegisterBtn(btnGame3, OnBtnGame3Click);
    }


    /// <summary>
    /// An index other than 0, 1 or 2 opens nothing.
    /// </summary>
    void OnBtnGame3Click()
    {
        Debug.Log("+++ PopularizeView.Click");
        switch (index)
        {
            case 0: GameManager.OpenDownload("com.racing.car.driving.city.iracing"); break;
            case 1: GameManager.OpenDownload("com.traffic.moto.d.mar.iracing"); break;
            case 2: GameManager.OpenDownload("com.racing.moto.mar.iracing"); break;
        }
    }

    public void ShowPanel()
    {        
        Debug.Log("+++ show个屁");
    }
}
