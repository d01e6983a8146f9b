/*
 * Shows a loading screen for the chosen map and loads the next scene in the background. That scene
 * is "Guide" until PlayerManager reports the tutorial done, otherwise the scene named by the map's
 * id. A bar creeps toward the reported progress one percent per frame, and the scene is activated
 * only after the bar reaches 100.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadImg : MonoBehaviour {
    AsyncOperation asyncOperation;

    public Image imgload;
    public Sprite[] mapSprite;//按地图ID存放的地图图片
    private int mProgress;
    private int mCur;
    bool loading = false;
    void Start()
    {
        Debug.Log("+++ LoadImg.Start");

        // mapSprite needs an entry for every map sceneId.
        GetComponent<Image>().sprite = mapSprite[MapManager.Instance.currentMap.sceneId];//根据地图ID显示不同的地图图片描述。
        StartCoroutine(Load());
    }

    IEnumerator Load()
    {
        //开启协程防止主线程卡顿
        yield return new WaitForSeconds(.5f);
        asyncOperation = SceneManager.LoadSceneAsync(PlayerManager.Instance.GuideEd ? MapManager.Instance.currentMap.sceneId.ToString() : "Guide");
        // While activation is held, Unity reports progress of at most 0.9.
        asyncOperation.allowSceneActivation = false;
        loading = true;
    }
    void Update()
    {
        if (loading)
        {
            mCur = System.Convert.ToInt32(asyncOperation.progress * 100);
            // Convert.ToInt32 rounds, so a held 0.9 reads as 90 and is mapped to 100 so the bar
            // can finish.
            if (mCur == 90)
                mCur = 100;
            if (mProgress == 100)
                asyncOperation.allowSceneActivation = true;
            else if (mProgress < mCur)
            {
                // The bar moves one step per frame, so it needs at least 100 frames to fill,
                // however fast the load is.
                mProgress = mProgress + 1;
                imgload.fillAmount = mProgress / 100F;
            }
        }
    }
}
