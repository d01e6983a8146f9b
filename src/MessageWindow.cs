/*
 * A shared pop-up message. Init registers the instance and hides it at zero scale. ShowMessage
 * sets the text and restarts the Show coroutine, which scales the window up over timeA, holds for
 * wait, scales it down over timerV, then deactivates it.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using System.Collections;
using UnityEngine;
public class MessageWindow : MonoBehaviour
{
    public static MessageWindow Instance;
    public Text txt;
    public float timeA = 0.3f;
    public float wait = 0.6f;
    public float timerV = 0.3f;
    public void Init()
    {
        Instance = this;
        gameObject.SetActive(false);
        transform.localScale = Vector3.zero;
    }

    public void ShowMessage(string mes)
    {
        txt.text = mes;
        // Stopping by name first lets a new message interrupt the current animation, which then
        // grows again from its present scale.
        StopCoroutine("Show");
        gameObject.SetActive(true);
        StartCoroutine("Show");
    }

    IEnumerator Show()
    {
        float t = 0;
        while (t < timeA)
        {
            t += TimeWJ.DeltaTime;
            // This lerps from the current scale with a rising fraction, so it reaches full size
            // once t reaches timeA.
            transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one, t / timeA);
            yield return 1;
        }

        // The hold uses WaitForSeconds, which runs on Unity's scaled time, while the scale steps
        // use TimeWJ.DeltaTime.
        yield return new WaitForSeconds(wait);

        float t1 = 0;
        while (t1 < timerV)
        {
            t1 += TimeWJ.DeltaTime;
            transform.localScale = Vector3.Lerp(transform.localScale, Vector3.zero, t1 / timerV);
            yield return 1;
        }
        gameObject.SetActive(false);
    }
}
