/*
 * Handles the garage's back button. With the upgrade panel open, it closes only that panel,
 * restores the garage buttons and slides the car info back over 0.3 s. Otherwise it hides the
 * garage and shows the menu. PayCallback_1 passes a purchase result on and refreshes the
 * remove-ads button.
 */
using UnityEngine;

public partial class CarsView
{
    #region 返回菜单
    private void OnBtnBackClick()
    {
        SoundManager.Instance.PlayAudio("TapLightly");
        if (imgUp.gameObject.activeSelf)
        {
            // The button shows only while RemoveAd returns false.
            btnRemoveAds.gameObject.SetActive(!Adunion4Unity.RemoveAd());
            btnGetFree.gameObject.SetActive(true);
            btnPreCar.gameObject.SetActive(true);
            btnNextCar.gameObject.SetActive(true);
            imgUp.gameObject.SetActive(false);
            Lock = CarManager.Instance.currentCar.Locked;
            UIAnimation.Instance.TransfromPosition(imgCarInfoRct, imgCarInfoToUpPos.localPosition, imgCarInfoPos.localPosition, 0.3f);
            // Leaves here, so the menu is shown only on a second press.
            return;
        }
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
