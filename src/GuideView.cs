/*
 * Runs a step-by-step driving tutorial that exists only in the scene named "Guide". The player
 * first picks tilt or on-screen steering, then gets hints for steering, braking, nitro and
 * drifting. Each hint pauses the game with Time.timeScale = 0, shows a message and pointing hands
 * over GameView buttons, and unlocks only the buttons that step needs once ForbiddenBtn has locked
 * them all. A step ends either when a public handler such as OnBtnBrakeClick is called, or when a
 * check placed in guideAction and polled by Update is met. Finished steps resume time and queue
 * the next hint through NextHint after a two-second delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class GuideView : PanelBase<GuideView>
{
    /// <summary>
    /// Per-frame check that Update runs while a hint waits for tilt input; null means nothing is
    /// polled. It is set to CheckInputSteer or CheckInputSteerDift, and each check clears it once
    /// its condition is met.
    /// </summary>
    public System.Action guideAction;
    public Button btnG;
    public Button btnA;
    public Image imgSelectControll;
    public Image imgHandRight;
    public Image imgHandLeft;
    public Text txtDes;
    /// <summary>
    /// One-shot flag for CheckInputSteerDift, so that canDift is set and time is paused only on the
    /// first steering frame.
    /// </summary>
    bool isSet = false;
    /// <summary>
    /// Seconds of qualifying input collected from TimeWJ.DeltaTime, shared by both polled checks.
    /// </summary>
    float t = 0;
    public override void Awake()
    {
        base.Awake();
        // Outside the Guide scene the panel is destroyed and the buttons are never registered, so
        // every hint here applies only in that scene.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "Guide")
        {
            Destroy(UIGameObject);
            return;
        }
        RegisterBtn(btnG, OnBtnGClick);
        RegisterBtn(btnA, OnBtnAClick);
    }
    public void ShowSelectControll()
    {
        UIGameObject.SetActive(true);
        imgSelectControll.gameObject.SetActive(true);
        // The game stays paused until a control mode is picked.
        Time.timeScale = 0;
    }
    void OnBtnGClick()
    {
        //控制模式设置为重力感应
        SetManager.Instance.ControlType = 0;
        // The same index also goes to InputSystem, so the live controller matches the stored
        // setting. Then the selection box hides, the game panel shows and the tilt hint starts.
        InputSystem.Instance.SwitchController(0);
        imgSelectControll.gameObject.SetActive(false);
        GameView.Instance.ShowPanel();
        StartCoroutine(ShowGControll());
    }
    void OnBtnAClick()
    {
        //控制模式设置为虚拟摇杆
        SetManager.Instance.ControlType = 1;
        // As with the tilt button, the stored setting and the live controller both get 1, and then
        // the steering-button hint starts.
        InputSystem.Instance.SwitchController(1);
        imgSelectControll.gameObject.SetActive(false);
        GameView.Instance.ShowPanel();
        StartCoroutine(ShowAControl());
    }

    #region 跳转引导场景时才显示的提示内容
    /// <summary>
    /// 如果是重力感应，显示提示
    /// </summary>
    IEnumerator ShowGControll()
    {
        // All game buttons are locked during the two-second wait, so nothing can be pressed before
        // the hint appears.
        ForbiddenBtn();
        yield return new WaitForSeconds(2f);
        // Pausing freezes the car while the player tilts. CheckInputSteer then runs every frame
        // from Update and ends the step after 0.5 s of tilt.
        Time.timeScale = 0;
        ShowMessage("Tilt device to control direction");
        guideAction = CheckInputSteer;
    }
    //虚拟摇杆
    IEnumerator ShowAControl()
    {
        ForbiddenBtn();
        yield return new WaitForSeconds(2f);
        Time.timeScale = 0;
        ShowMessage("Top to control direction");
        // Only the two steering buttons are unlocked and marked by the hands. GameView then
        // attaches its guide handler for the first steer press.
        SetImgHandRight(true, GameView.Instance.btnSteerRight.transform);
        SetImgHandLeft(true, GameView.Instance.btnSteerLeft.transform);
        GameView.Instance.btnSteerRight.interactable=true;
        GameView.Instance.btnSteerLeft.interactable=true;
        GameView.Instance.btnSteerLeft.image.raycastTarget = true;
        GameView.Instance.btnSteerRight.image.raycastTarget = true;
        GameView.Instance.AddEventForSteerFristInGuideScene();
    }
    /// <summary>
    /// 显示提示文字
    /// </summary>
    void ShowMessage(string str)
    {
        txtDes.text = str;
        // Visibility is toggled on the text's parent, so the whole message box shows or hides;
        // every step-ending method hides it the same way.
        txtDes.transform.parent.gameObject.SetActive(true);
    }
    void SetImgHandRight(bool state,Transform tran=null)
    {
        // When state is true, tran must be non-null because its position is read. False only hides
        // the hand, so the default null is fine there.
        if (state)
        {
            imgHandRight.gameObject.SetActive(true);
            imgHandRight.transform.position = tran.position;
        }
        else
            imgHandRight.gameObject.SetActive(false);
    }
    void SetImgHandLeft(bool state, Transform tran = null)
    {
        if (state)
        {
            imgHandLeft.gameObject.SetActive(true);
            imgHandLeft.transform.position = tran.position;
        }
        else
            imgHandLeft.gameObject.SetActive(false);
    }
    /// <summary>
    /// 为全能量按钮显示提示
    /// </summary>
    public void ShowHintForBtnFull()
    {
        Time.timeScale = 0;
        ShowMessage("Tap to use Nitro sprint");
        // Exactly one branch runs, chosen by which controller object is active. In on-screen mode
        // the steering buttons are locked, so only the two nitro buttons respond.
        if (InputSystem.Instance.gControll.activeSelf)
        {
            GameView.Instance.btnFullG.interactable = true;
            GameView.Instance.btnFullG.image.raycastTarget = true;
            SetImgHandRight(true, GameView.Instance.btnFullG.transform);
        }
        else if (InputSystem.Instance.aControll.gameObject.activeSelf)
        {
            GameView.Instance.btnSteerLeft.image.raycastTarget = false;
            GameView.Instance.btnSteerRight.image.raycastTarget = false;
            GameView.Instance.btnSteerLeft.interactable = false;
            GameView.Instance.btnSteerRight.interactable = false;

            GameView.Instance.btnFullA1.image.raycastTarget = true;
            GameView.Instance.btnFullA2.image.raycastTarget = true;
            GameView.Instance.btnFullA1.interactable = true;
            GameView.Instance.btnFullA2.interactable = true;
            SetImgHandRight(true, GameView.Instance.btnFullA1.transform);
            SetImgHandLeft(true, GameView.Instance.btnFullA2.transform);
        }
    }
    /// <summary>
    /// 点击按钮后第一次
    /// </summary>
    public void OnFullClickOnce()
    {
        // Time resumes and every nitro button is locked at once, so the first press cannot count
        // twice while FullClick waits.
        Time.timeScale = 1;
        txtDes.transform.parent.gameObject.SetActive(false);
        SetImgHandLeft(false);
        SetImgHandRight(false);
        GameView.Instance.btnFullA1.image.raycastTarget = false;
        GameView.Instance.btnFullA2.image.raycastTarget = false;
        GameView.Instance.btnFullG.image.raycastTarget = false;

        GameView.Instance.btnFullA1.interactable = false;
        GameView.Instance.btnFullA2.interactable = false;
        GameView.Instance.btnFullG.interactable = false;
        StartCoroutine(FullClick());
    }
    /// <summary>
    /// 第一次点击后提示再次点击
    /// </summary>
    IEnumerator FullClick()
    {
        // WaitForSeconds counts scaled time, so this 0.8 s delay elapses only because timeScale
        // was set to 1 just before. After it, the game pauses again for the second press.
        yield return new WaitForSeconds(0.8f);
        Time.timeScale = 0;
        ShowMessage("Tap again to use");
        if (InputSystem.Instance.gControll.activeSelf)
        {
            GameView.Instance.btnFullG.interactable = true;
            SetImgHandRight(true, GameView.Instance.btnFullG.transform);


            GameView.Instance.btnFullG.image.raycastTarget = true;
            GameView.Instance.btnFullG.interactable = true;
        }
        else if (InputSystem.Instance.aControll.gameObject.activeSelf)
        {
            GameView.Instance.btnFullA1.image.raycastTarget = true;
            GameView.Instance.btnFullA2.image.raycastTarget = true;

            GameView.Instance.btnFullA1.interactable = true;
            GameView.Instance.btnFullA2.interactable = true;

            GameView.Instance.btnSteerLeft.image.raycastTarget = false;
            GameView.Instance.btnSteerRight.image.raycastTarget = false;
            GameView.Instance.btnSteerLeft.interactable = false;
            GameView.Instance.btnSteerRight.interactable = false;

            SetImgHandRight(true, GameView.Instance.btnFullA1.transform);
            SetImgHandLeft(true, GameView.Instance.btnFullA2.transform);
        }
    }
    public void OnFullClickTwice()
    {
        Time.timeScale = 1;
        txtDes.transform.parent.gameObject.SetActive(false);
        SetImgHandLeft(false);
        SetImgHandRight(false);
        // Everything is locked first, and then only the active mode's steering and nitro buttons
        // are unlocked. The brake buttons stay locked until the drift hint enables one.
        ForbiddenBtn();
        if (InputSystem.Instance.aControll.activeSelf)
        {
            GameView.Instance.btnSteerLeft.image.raycastTarget = true;
            GameView.Instance.btnSteerRight.image.raycastTarget = true;
            GameView.Instance.btnSteerLeft.interactable = true;
            GameView.Instance.btnSteerRight.interactable = true;

            GameView.Instance.btnFullA1.image.raycastTarget = true;
            GameView.Instance.btnFullA2.image.raycastTarget = true;
            GameView.Instance.btnFullA1.interactable = true;
            GameView.Instance.btnFullA2.interactable = true;
        }
        else if (InputSystem.Instance.gControll.activeSelf)
        {
            GameView.Instance.btnFullG.image.raycastTarget = true;
            GameView.Instance.btnFullG.interactable = true;
        }
        // After two seconds of play the drift hint is shown.
        StartCoroutine(NextHint(ShowHintForDift));
    }
    public void ShowHintForBtnBrake()
    {
        // All buttons are locked before the brake ones are unlocked, so only braking can end this
        // step.
        ForbiddenBtn();
        ShowMessage("Tap to brake or reserver");
        Time.timeScale = 0;
        if (InputSystem.Instance.aControll.activeSelf)
        {
            SetImgHandRight(true, GameView.Instance.btnBrakeA1.transform);
            SetImgHandLeft(true, GameView.Instance.btnBrakeA2.transform);
            GameView.Instance.btnBrakeA1.interactable = true;
            GameView.Instance.btnBrakeA2.interactable = true;

            GameView.Instance.btnBrakeA1.image.raycastTarget = true;
            GameView.Instance.btnBrakeA2.image.raycastTarget = true;
            
        }
        else if (InputSystem.Instance.gControll.activeSelf)
        {
            SetImgHandRight(true, GameView.Instance.btnBrakeG.transform);
            GameView.Instance.btnBrakeG.interactable = true;
            GameView.Instance.btnBrakeG.image.raycastTarget = true;
        }
    }
    public void OnBtnBrakeClick()
    {
        // Resumes play, restores steering and nitro, and locks the brake buttons that were just
        // used.
        Time.timeScale = 1;
        txtDes.transform.parent.gameObject.SetActive(false);
        SetImgHandRight(false);
        SetImgHandLeft(false);
        if (InputSystem.Instance.aControll.activeSelf)
        {
            GameView.Instance.btnSteerLeft.image.raycastTarget = true;
            GameView.Instance.btnSteerRight.image.raycastTarget = true;
            GameView.Instance.btnSteerLeft.interactable = true;
            GameView.Instance.btnSteerRight.interactable = true;

            GameView.Instance.btnFullA1.image.raycastTarget = true;
            GameView.Instance.btnFullA2.image.raycastTarget = true;
            GameView.Instance.btnFullA1.interactable = true;
            GameView.Instance.btnFullA2.interactable = true;

            GameView.Instance.btnBrakeA1.interactable = false;
            GameView.Instance.btnBrakeA2.interactable = false;

            GameView.Instance.btnBrakeA1.image.raycastTarget = false;
            GameView.Instance.btnBrakeA2.image.raycastTarget = false;
        }
        else if (InputSystem.Instance.gControll.activeSelf)
        {
            GameView.Instance.btnFullG.image.raycastTarget = true;
            GameView.Instance.btnFullG.interactable = true;
            GameView.Instance.btnBrakeG.interactable = false;
            GameView.Instance.btnBrakeG.image.raycastTarget = false;
        }
        // After two seconds the lambda calls AddFull with the current car's fuel cast to int,
        // which truncates, so 37.8 becomes 37.
        StartCoroutine(NextHint(() => GameMgr.Instance.gameControll.AddFull((int)CarManager.Instance.currentCar.CurrentFuel)));
    }
    /// <summary>
    /// 显示漂移提示
    /// </summary>
    public void ShowHintForDift()
    {
        Time.timeScale = 0;
        // Only one mode's drift controls are unlocked. On-screen mode gets the left steer button
        // and the first brake button; tilt mode gets the brake button plus a polled tilt check.
        if (InputSystem.Instance.aControll.activeSelf)
        {
            ShowMessage("Hold steering wheel and brake gently to complete drift");
            GameView.Instance.btnSteerLeft.image.raycastTarget = true;
            GameView.Instance.btnSteerLeft.interactable = true;
            GameView.Instance.btnBrakeA1.image.raycastTarget = true;
            GameView.Instance.btnBrakeA1.interactable = true;
            SetImgHandRight(true, GameView.Instance.btnSteerLeft.transform);
            SetImgHandLeft(true, GameView.Instance.btnBrakeA1.transform);
        }
        else if (InputSystem.Instance.gControll.activeSelf)
        {
            ShowMessage("Tilt device and brake gently to complete drift");
            GameView.Instance.btnBrakeG.image.raycastTarget = true;
            GameView.Instance.btnBrakeG.interactable = true;
            SetImgHandLeft(true, GameView.Instance.btnBrakeG.transform);

            guideAction = CheckInputSteerDift;
        }
        // The second-steer event is attached in both modes.
        GameView.Instance.AddEventForSteerSecondInGuideScene();
    }
    public void HintOver()
    {
        // Ends the tutorial: time resumes, the panel hides and every button of the active mode is
        // unlocked again.
        Time.timeScale = 1;
        UIGameObject.SetActive(false);
        if (InputSystem.Instance.aControll.activeSelf)
        {
            GameView.Instance.btnBrakeA1.image.raycastTarget = true;
            GameView.Instance.btnBrakeA2.image.raycastTarget = true;

            GameView.Instance.btnSteerLeft.image.raycastTarget = true;
            GameView.Instance.btnSteerRight.image.raycastTarget = true;

            GameView.Instance.btnFullA1.image.raycastTarget = true;
            GameView.Instance.btnFullA2.image.raycastTarget = true;


            GameView.Instance.btnBrakeA1.interactable = true;
            GameView.Instance.btnBrakeA2.interactable = true;

            GameView.Instance.btnSteerLeft.interactable = true;
            GameView.Instance.btnSteerRight.interactable = true;

            GameView.Instance.btnFullA1.interactable = true;
            GameView.Instance.btnFullA2.interactable = true;
        }
        else if (InputSystem.Instance.gControll.activeSelf)
        {
            GameView.Instance.btnBrakeG.image.raycastTarget = true;
            GameView.Instance.btnFullG.image.raycastTarget = true;

            GameView.Instance.btnBrakeG.interactable = true;
            GameView.Instance.btnFullG.interactable = true;
        }
    }
    void Update()
    {

        // Runs the current polled check, if there is one, once per frame.
        if (guideAction != null)
            guideAction();

    }
    void CheckInputSteerDift()
    {
        // 0.05 acts as a dead zone, so tiny controller readings do not count as steering.
        if (Mathf.Abs(InputSystem.Instance.carController.steerInput) > 0.05f)
        {
            // On the first qualifying frame, drift is allowed in GameView and time is paused;
            // isSet then stays true.
            if (!isSet)
            {
                GameView.Instance.canDift = true;
                Time.timeScale = 0;
                isSet = !isSet;
            }
            // While the brake is held, time is kept at 0 and t grows by TimeWJ.DeltaTime. If each
            // frame adds 0.016, the 32nd frame reaches 0.512, which passes 0.5, resumes play and
            // stops polling.
            if (GameView.Instance.btnBrakeGDown)
            {
                Time.timeScale = 0;
                t += TimeWJ.DeltaTime;
                if (t > .5f)
                {
                    Time.timeScale = 1;
                    guideAction = null;
                }
            }
        }

    }
    void CheckInputSteer()
    {
        if (Mathf.Abs(InputSystem.Instance.carController.steerInput) > 0.05f)
        {
            // t grows only while the tilt is past the dead zone, and letting go does not reset it,
            // so the 0.5 s can be collected over several tilts.
            t += TimeWJ.DeltaTime;
            if (t > 0.5f)
            {
                Time.timeScale = 1;
                txtDes.transform.parent.gameObject.SetActive(false);
                guideAction = null;
                // t goes back to 0, so CheckInputSteerDift later starts counting from zero.
                t = 0;
                StartCoroutine(NextHint(ShowHintForBtnBrake));
            }
        }
    }
    #endregion

    public void OnBtnStreeClick()
    {
        // Ends the first on-screen steering step. Everything is locked, only the steering buttons
        // come back, time resumes, and the brake hint follows two seconds later.
        ForbiddenBtn();
        Time.timeScale = 1;
        GameView.Instance.btnSteerLeft.image.raycastTarget = true;
        GameView.Instance.btnSteerRight.image.raycastTarget = true;
        GameView.Instance.btnSteerLeft.interactable = true;
        GameView.Instance.btnSteerRight.interactable = true;

        SetImgHandLeft(false);
        SetImgHandRight(false);
        txtDes.transform.parent.gameObject.SetActive(false);
        StartCoroutine(NextHint(ShowHintForBtnBrake));
    }

    /// <summary>
    /// 一步完成后,稍后显示下一步的提示
    /// </summary>
    IEnumerator NextHint(Action hint)
    {
        // The two seconds are scaled time, so callers set timeScale to 1 before starting this; at
        // 0 the delay would not elapse.
        yield return new WaitForSeconds(2f);
        hint();
    }

    void ForbiddenBtn()
    {
        // Locks every steering, brake and nitro button in all control variants, for both raycast
        // and interactable. Hint methods call this first and then unlock only what their step
        // needs.
        GameView.Instance.btnBrakeW.image.raycastTarget = false;
        GameView.Instance.btnBrakeG.image.raycastTarget = false;
        GameView.Instance.btnBrakeA1.image.raycastTarget = false;
        GameView.Instance.btnBrakeA2.image.raycastTarget = false;

        GameView.Instance.btnSteerLeft.image.raycastTarget = false;
        GameView.Instance.btnSteerRight.image.raycastTarget = false;

        GameView.Instance.btnFullG.image.raycastTarget = false;
        GameView.Instance.btnFullA1.image.raycastTarget = false;
        GameView.Instance.btnFullA2.image.raycastTarget = false;
        GameView.Instance.btnFullW.image.raycastTarget = false;

        GameView.Instance.btnBrakeW.interactable = false;
        GameView.Instance.btnBrakeG.interactable = false;
        GameView.Instance.btnBrakeA1.interactable = false;
        GameView.Instance.btnBrakeA2.interactable = false;

        GameView.Instance.btnSteerLeft.interactable = false;
        GameView.Instance.btnSteerRight.interactable = false;

        GameView.Instance.btnFullG.interactable = false;
        GameView.Instance.btnFullA1.interactable = false;
        GameView.Instance.btnFullA2.interactable = false;
        GameView.Instance.btnFullW.interactable = false;
    }
}
