using UnityEngine;
using System.Collections;

/// <summary>
/// Moves UI elements of the garage: from one local position to another over a time, after a delay.
/// The element is shown as it starts to move, unless it is to be hidden at the end.
/// </summary>
public class UIAnimation : MonoBehaviour
{
    public static UIAnimation Instance;

    void Awake()
    {
        Instance = this;
    }

    public void TransfromPosition(RectTransform rect, Vector3 from, Vector3 to, float time, float delay = 0, bool hide = false)
    {
        StartCoroutine(Move(rect, from, to, time, delay, hide));
    }

    IEnumerator Move(RectTransform rect, Vector3 from, Vector3 to, float time, float delay, bool hide)
    {
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }
        float timer = 0;
        if (!hide)
        {
            rect.gameObject.SetActive(true);
        }
        rect.localPosition = from;
        while (timer < time)
        {
            yield return 1;
            timer += Time.deltaTime;
            rect.localPosition = Vector3.Lerp(from, to, timer / time);
        }
        rect.localPosition = to;
        if (hide)
        {
            rect.gameObject.SetActive(false);
        }
    }
}
