/*
 * Runs the pre-race countdown. It hides the game panels and starts the level's intro camera. For
 * each of three digits it shows the matching fonts entry, plays a count sound and a start sound,
 * fades image to black and then clears it. After the third round it calls GameMgr.GameStart and
 * destroys itself and the font objects. GamePlay.Instance and its currentLevel must be set by the
 * time the first yield ends.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UIStart : MonoBehaviour {

    public Image image;
	void Start () {
        PanelBase<GameInfoView>.Instance.UIGameObject.SetActive(false);
        PanelBase<GameView>.Instance.Hide();
        StartCoroutine(StartGame());
    }

    IEnumerator StartGame()
    {
        // Yielding a number waits one frame.
        yield return 1f;
        Color transparent = new Color(1, 1, 1, 0);
        GamePlay.Instance.StartCoroutine(GamePlay.Instance.StarGame());
        SoundManager.Instance.PlayAudio("lap_count");
        GamePlay.Instance.currentLevel.fonts[0].gameObject.SetActive(true);
        GamePlay.Instance.currentLevel.fonts[1].gameObject.SetActive(false);
        GamePlay.Instance.currentLevel.fonts[2].gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        SoundManager.Instance.PlayAudio("RaceStart");
        yield return new WaitForSeconds(1);
        // The fade runs for half a second alongside this coroutine; the following 0.5 s wait lets
        // it finish before the image is made fully transparent.
        StartCoroutine(ImageAlpha());
        yield return new WaitForSeconds(0.5f);
        image.color = transparent;

        SoundManager.Instance.PlayAudio("lap_count");
        GamePlay.Instance.currentLevel.fonts[0].gameObject.SetActive(false);
        GamePlay.Instance.currentLevel.fonts[1].gameObject.SetActive(true);
        GamePlay.Instance.currentLevel.fonts[2].gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        SoundManager.Instance.PlayAudio("RaceStart");
        yield return new WaitForSeconds(1);
        StartCoroutine(ImageAlpha());
        yield return new WaitForSeconds(0.5f);
        image.color = transparent;
        SoundManager.Instance.PlayAudio("lap_count");
        GamePlay.Instance.currentLevel.fonts[0].gameObject.SetActive(false);
        GamePlay.Instance.currentLevel.fonts[1].gameObject.SetActive(false);
        GamePlay.Instance.currentLevel.fonts[2].gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);

        SoundManager.Instance.PlayAudio("RaceStart");
        yield return new WaitForSeconds(1);
        StartCoroutine(ImageAlpha());
        yield return new WaitForSeconds(0.5f);
        image.color = transparent;

        GameMgr.Instance.GameStart();
        Destroy(gameObject);
        // Destroy(gameObject) takes effect at the end of the frame, so this loop still runs.
        for (int i = 0; i < GamePlay.Instance.currentLevel.fonts.Length; i++)
        {
            Destroy(GamePlay.Instance.currentLevel.fonts[i]);
        }
    }
    IEnumerator ImageAlpha()
    {
        float time = 0;
        Color from = new Color(0, 0, 0, 0);
        Color to = new Color(0, 0, 0, 1);
        while (time <0.5f)
        {
            yield return 1f;
            time += Time.deltaTime;
            image.color = Color.Lerp(from, to, time / 0.5f);
        }
    }
}
