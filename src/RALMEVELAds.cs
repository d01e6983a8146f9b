/*
 * Draws ads through Unity's immediate-mode GUI: on each OnGUI pass it walks every entry in
 * AdsWL.gameWLManager.gameWLS and branches on its adtype. Banner entries (0) go to ShowAdsBtn when
 * the entry's flag for the current GameR.gameState is set. Fullscreen entries (1) are considered
 * only outside GAMEPLAY and only with a texture, and are gated by a page-switch flag, a minimum
 * interval and a per-entry show limit before ShowAdsFullads is called.
 */
using UnityEngine;

public class RALMEVELAds : MonoBehaviour {
	public static RALMEVELAds ralmevelAds;
	public static AdsWL adsWL;
	//广告图片地址
	public Texture2D gameImg;
	private Texture2D gameImgTmp;
	//广告关闭按钮地址
	public Texture2D gameClose;
	private Texture2D gameCloseTmp;
	
	public static float xScale;
	public static float yScale;
	private float startx;
	private float starty;
	private float space;
	//切换页面了，在加载新页面的 30或者N 秒后才展示 全屏广告，这个是最佳展示时机。
	private bool bSwitchPage;
	/// <summary>
	/// Time.time of the last trigger; 0 means none yet, which skips the interval check the first
	/// time.
	/// </summary>
	private float preShowTime;
	/// <summary>
	/// Nothing in this class resets this, so once set, ShowAdsFullads runs on every later pass for
	/// each eligible fullscreen entry.
	/// </summary>
	private bool bShowFullAds;
	void Start () {
	    
	}

    void OnGUI()
    {
        foreach(GameWL gameWL in AdsWL.gameWLManager.gameWLS)
        {
            //banner
            if (gameWL.adtype == 0)
            {
                switch (GameR.gameState)
                {
                    case GameStateRALMEVEL.MENU:
                        if (gameWL.bMenuShow)
                        {
                            ShowAdsBtn(gameWL);
                        }
                        break;
                    case GameStateRALMEVEL.EXIT:
                        if (gameWL.bExitShow)
                        {
                            ShowAdsBtn(gameWL);
                        }
                        break;
                    // PAUSE, GAMEPLAY and GAMEOVER share bPlayShow; any other state falls to
                    // bStoreShow.
                    case GameStateRALMEVEL.PAUSE:
                    case GameStateRALMEVEL.GAMEPLAY:
                    case GameStateRALMEVEL.GAMEOVER:
                        if (gameWL.bPlayShow)
                        {
                            ShowAdsBtn(gameWL);
                        }
                        break;
                    default:
                        if (gameWL.bStoreShow)
                        {
                            ShowAdsBtn(gameWL);
                        }
                        break;
                }
            }
            else if (gameWL.adtype == 1)
            {
                //fullscreen
                switch (GameR.gameState)
                {
                    case GameStateRALMEVEL.GAMEPLAY:
                        break;
                    default:
                        if (gameWL.texture != null)
                        {
                            if (bSwitchPage)
                            {
                                // With showinterval 30 and a trigger at 100, Time.time 125 gives
                                // 25 and is skipped; 131 gives 31 and passes.
                                if (preShowTime == 0 || Time.time - preShowTime > gameWL.showinterval)
                                {
                                    // With showcount 3 the trigger is allowed while hasShowCount
                                    // is 0, 1 or 2, so the entry triggers three times at most.
                                    if (gameWL.hasShowCount < gameWL.showcount)
                                    {
                                        bShowFullAds = true;
                                        bSwitchPage = false;
                                        preShowTime = Time.time;
                                        gameWL.hasShowCount++;
                                    }
                                }
                            }
                            if (bShowFullAds)
                            {
                                ShowAdsFullads(gameWL);
                            }
                        }
                        break;
                }
            }
        }
    }

    private void ShowAdsFullads(GameWL gamewl)
    {
        
    }

    private void ShowAdsBtn(GameWL gamewl)
    {
        
    }

    public void DownloadImg(GameWL gamewl)
    {
        
    }

    public void DownloadImg()
    {
        
    }
}
