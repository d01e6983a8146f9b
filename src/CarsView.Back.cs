using UnityEngine;

public partial class CarsView
{
    #region 返回菜单
    private void OnBtnBackClick()
    {
        SoundManager.Instance.PlayAudio("TapLightly");
        HidePanel();
        PanelBase<MenuView>.Instance.ShowPanel();
    }
    #endregion

    #region 移除广告回调
    public void PayCallback_1(string payStr)
    {
        Adunion4Unity.Instance.PayCallback_3(payStr);
        btnRemoveAds.gameObject.SetActive(!Adunion4Unity.RemoveAd());
    }
    #endregion
}
