/*
 * Runs a paid bonus reel: starting it spends 1000 coins, then scrolls a row of prize images
 * leftward under a speed curve for a random duration, picks the image nearest the check marker and
 * grants that image's prize. isStart locks the back and start buttons from the moment coins are
 * taken until the award animation ends, and IsOK exposes the opposite of that flag. Control passes
 * from StartBonusGame to StartBounsX, CheckX, AwardAnimation and GetAward, and the prize index is
 * the image's position in imgBonus. StartBounsRotate and CheckAngle form a spinning-wheel variant
 * that chooses by angle instead of distance.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Bonus : MonoBehaviour {

    public static Bonus Instance;

    public Button btnBack, btnStart;

    public Image[] imgBonus;

    public Image check;

    public AnimationCurve ac,ac2;

    /// <summary>
    /// Left x limit in local units; an image whose x reaches it is moved to the right end of the
    /// row.
    /// </summary>
    float minx;

    public bool isStart;

    public bool IsOK
    {
        get
        {
            return !isStart;
        }
    }

    private void Awake()
    {
        btnStart.onClick.AddListener(() =>
        {
            StartBonusGame();
        });
    }

    public void StartBonusGame()
    {
        if (!isStart)
        {
          
            // Only a true result from GetCoins(1000) starts the game; otherwise a message is shown
            // and no state changes.
            if (PlayerManager.Instance.GetCoins(1000))
            {
                isStart = true;
                btnBack.interactable = false;
                btnStart.interactable = false;
                StartCoroutine(StartBounsX());
                PanelBase<CarsView>.Instance.UpdateCoins();
            }
            else
            {
                MessageWindow.Instance.ShowMessage("NOT Enough Coins");
            }
        }
     }

    public void BackBonusGame()
    {
        // While a spin runs, back does nothing, so the panel holding the marker cannot be hidden
        // mid-animation.
        if (isStart)
        {
            
        }
        else
        {
            check.transform.parent.gameObject.SetActive(false);
        }
    }
    IEnumerator StartBounsX()
    {
        minx = -477;

        float timer = 0;
        // Gives a peak speed of 400 to 599 and a duration of 7 to 10 seconds, since integer
        // Random.Range excludes the maximum.
        int peakSpeed = Random.Range(400, 600);
        float speed = 0;
        int duration = Random.Range(7, 11);
        while (timer <= duration)
        {
            yield return 1;
            timer += Time.deltaTime;
            // ac maps progress 0..1 to a speed factor; with duration 8 and peakSpeed 500, at timer
            // 4 the speed is ac(0.5) times 500.
            speed = ac.Evaluate(timer / duration) * peakSpeed;
            for (int i = 0; i < imgBonus.Length; i++)
            {
                imgBonus[i].rectTransform.Translate(Vector3.left * Time.deltaTime * speed);
            }
            // This handles wrap-around. An image that passes minx is placed one width to the right
            // of its left neighbour in the array, or right of the last image for index 0, which
            // keeps the row continuous. The spacing uses imgBonus[0]'s width for every image.
            for (int i = 0; i < imgBonus.Length; i++)
            {
                Vector3 cardPos = imgBonus[i].rectTransform.localPosition;
                if (cardPos.x <= minx)
                {
                    if (i == 0)
                    {
                        imgBonus[0].rectTransform.localPosition = new Vector3(imgBonus[imgBonus.Length - 1].rectTransform.localPosition.x + imgBonus[0].rectTransform.sizeDelta.x, imgBonus[0].rectTransform.localPosition.y, imgBonus[0].rectTransform.localPosition.z);
                    }
                    else
                    {
                        imgBonus[i].rectTransform.localPosition = new Vector3(imgBonus[i - 1].rectTransform.localPosition.x + imgBonus[0].rectTransform.sizeDelta.x, imgBonus[i - 1].rectTransform.localPosition.y, imgBonus[i - 1].rectTransform.localPosition.z);
                    }
                }
            }
        }
        CheckX();
    }
    void CheckX()
    {
        // Linear search for the image closest to the marker in world space; on a tie the lower
        // index wins because the comparison is strict.
        int id = 0;
        for (int i = 0; i < imgBonus.Length; i++)
        {
            if (Vector3.Distance(check.transform.position, imgBonus[i].transform.position) < Vector3.Distance(check.transform.position, imgBonus[id].transform.position))
            {
                id = i;
            }
        }
        StartCoroutine(AwardAnimation(imgBonus[id].rectTransform, id));
    }

    IEnumerator StartBounsRotate()
    {
        float timer = 0;
        int peakSpeed = Random.Range(400, 600);
        float speed = 0;
        int duration = Random.Range(7, 11);
        while (timer <= duration)
        {
            yield return 1;
            timer += Time.deltaTime;
            speed = ac.Evaluate(timer / duration) * peakSpeed;
            imgBonus[0].transform.parent.transform.Rotate(Vector3.forward, speed * Time.deltaTime);
        }
        CheckAngle();
    }

    void CheckAngle()
    {
        int id = 0;
        for (int i = 0; i < imgBonus.Length; i++)
        {
            // Chooses the image whose direction from the marker makes the smallest angle with the
            // marker's up vector.
            if (Vector3.Angle(check.transform.up, imgBonus[i].transform.position - check.transform.position) < Vector3.Angle(check.transform.up, imgBonus[id].transform.position - check.transform.position))
            {
                id = i;
            }
        }
        StartCoroutine(AwardAnimation(imgBonus[id].rectTransform,id));
    }

    IEnumerator AwardAnimation(RectTransform rct,int id)
    {
        // The image is reparented under the marker and set as last sibling so it draws above the
        // row while scaled; the original parent is restored at the end.
        Transform parentTemp = rct.transform.parent;
        rct.transform.parent = check.transform;
        rct.SetAsLastSibling();

        Vector3 oldPos = rct.position;

        Vector3 markerPos = check.transform.position;

        Vector3 tempScale=Vector3.one;

        float timer = 0;

        // Runs for two seconds. During the first half second the image moves to the marker, since
        // timer*2 reaches 1 at 0.5. Over the whole span its scale follows ac2 times 2.
        while (timer <= 2)
        {
            yield return 1;
            timer += Time.deltaTime;
            if (timer<0.5f)
            {
                rct.position = Vector3.Lerp(oldPos, markerPos, timer*2);
            }
            tempScale.x = ac2.Evaluate(timer / 2) * 2;
            tempScale.y= ac2.Evaluate(timer / 2) * 2;
            rct.localScale = tempScale;
        }
        timer = 0;
        yield return 1.5f;
        while (timer <= 0.5f)
        {
            yield return 1;
            timer += Time.deltaTime;
            rct.position = Vector3.Lerp(markerPos, oldPos, timer * 2);
            // Lerping from the current scale each frame eases it toward 1 rather than moving at a
            // constant rate.
            rct.localScale = Vector3.Lerp(rct.localScale, Vector3.one, timer * 2);
        }
        // The flag and buttons are reset only after the return animation, just before the prize is
        // granted.
        isStart = false;
        rct.transform.parent = parentTemp;
        btnBack.interactable = true;
        btnStart.interactable = true;
        GetAward(id);
    }

    void GetAward(int awardId)
    {
        // The index matches the position in imgBonus, so reordering the images changes which prize
        // each pays. Indices past 6 grant nothing but still refresh the displays.
        switch (awardId)
        {
            case 0:
                PlayerManager.Instance.AddCoins(500);
                break;
            case 1:
                PlayerManager.Instance.AddCoins(100);
                break;
            case 2:
                PlayerManager.Instance.AddTickets(1);
                break;
            case 3:
                PlayerManager.Instance.AddCoins(5000);
                break;
            case 4:
                PlayerManager.Instance.AddCoins(1000);
                break;
            case 5:
                PlayerManager.Instance.AddTickets(2);
                break;
            case 6:
                PlayerManager.Instance.AddCoins(500);
                break;
            default:
                break;
        }
        PanelBase<CarsView>.Instance.UpdateTickets();
        PanelBase<CarsView>.Instance.UpdateCoins();
    }
}
