/*
 * Connects the race screen's touch buttons to InputSystem and the game controller, in two modes.
 * In a normal race, InitInGameScene binds each button once. In the guide, handlers are swapped
 * step by step: brake first, then steering, then steering plus brake for a drift, then nitro, and
 * each step tells GuideView when the player has done it. AddEventAlways and AddEventDown clear a
 * button's listener delegates before adding, so each rebinding replaces the earlier handler.
 * Handlers choose their action from the pressed object's name, so scene object names must match
 * the case labels.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏界面
/// </summary>
public class GameView : PanelBase<GameView>
{
    public Button btnSteerLeft;
    public Button btnSteerRight;
    public Button btnFullG;
    public Button btnFullA1;
    public Button btnFullA2;
    public Button btnFullW;
    public Button btnBrakeW;
    public Button btnBrakeG;
    public Button btnBrakeA1;
    public Button btnBrakeA2;
    public Button btnCamera;
    public Button btnPause;

    /// <summary>
    /// Set while the left steer button is held during the second steering step; the guide brake
    /// handlers pass it to Brake, and it decides when that step is complete.
    /// </summary>
    [HideInInspector]
    public bool canDift;
    /// <summary>
    /// Tracks whether the G brake button is held during the second steering step.
    /// </summary>
    [HideInInspector]
    public bool btnBrakeGDown;
    /// <summary>
    /// Counts nitro presses in the guide; only the first two trigger guide callbacks.
    /// </summary>
    private int isDownNum;

    //绑定正常状态的游戏事件
    public void InitInGameScene()
    {
        RegisterBtn(btnPause, new RegisterNull(OnBtnPauseClick));
        RegisterBtn(btnCamera, new RegisterNull(OnBtnCameraClick));
        // Nitro buttons react only to a press, while the brake and steer buttons also need the
        // release to clear their input.
        AddEventDown(btnFullG, OnDownOnlyInGameScene);
        AddEventDown(btnFullA1, OnDownOnlyInGameScene);
        AddEventDown(btnFullA2, OnDownOnlyInGameScene);
        AddEventDown(btnFullW, OnDownOnlyInGameScene);
        AddEventAlways(btnBrakeW, OnDownAlwaysInGameScene, OnUpAlwaysInGameScene);
        AddEventAlways(btnBrakeG, OnDownAlwaysInGameScene, OnUpAlwaysInGameScene);
        AddEventAlways(btnBrakeA1, OnDownAlwaysInGameScene, OnUpAlwaysInGameScene);
        AddEventAlways(btnBrakeA2, OnDownAlwaysInGameScene, OnUpAlwaysInGameScene);
        AddEventAlways(btnSteerLeft, OnDownAlwaysInGameScene, OnUpAlwaysInGameScene);
        AddEventAlways(btnSteerRight, OnDownAlwaysInGameScene, OnUpAlwaysInGameScene);
    }

    public void InitInGuideScene()
    {
        // Brake buttons get their first-press handlers, but with raycastTarget off on every steer,
        // brake and nitro image, no touch reaches them until a later step turns it back on.
        AddEventForBrakeFristInGuideScene();
        btnBrakeW.image.raycastTarget = false;
        btnBrakeG.image.raycastTarget = false;
        btnBrakeA1.image.raycastTarget = false;
        btnBrakeA2.image.raycastTarget = false;
        btnSteerLeft.image.raycastTarget = false;
        btnSteerRight.image.raycastTarget = false;
        btnFullG.image.raycastTarget = false;
        btnFullA1.image.raycastTarget = false;
        btnFullA2.image.raycastTarget = false;
        btnFullW.image.raycastTarget = false;
    }

    /// <summary>
    /// Turns on only the nitro buttons and binds them to the guide nitro handler.
    /// </summary>
    public void InitFullGuideScene()
    {
        AddEventDown(btnFullG, OnDownOnlyInGuideScene);
        AddEventDown(btnFullA1, OnDownOnlyInGuideScene);
        AddEventDown(btnFullA2, OnDownOnlyInGuideScene);
        AddEventDown(btnFullW, OnDownOnlyInGuideScene);
        btnFullG.image.raycastTarget = true;
        btnFullA1.image.raycastTarget = true;
        btnFullA2.image.raycastTarget = true;
        btnFullW.image.raycastTarget = true;
    }

    void OnBtnPauseClick()
    {
        // Mutes sound by disabling each AudioSource found at this moment, before GameManager
        // pauses; the callback then hides this panel and shows the pause view.
        AudioSource[] audios = FindObjectsOfType<AudioSource>();
        foreach (AudioSource item in audios)
        {
            item.enabled = false;
        }
        GameManager.GamePause(() =>
        {
            UIGameObject.SetActive(false);
            PauseView.Instance.ShowPanel();
        });
    }

    void OnBtnCameraClick()
    {
        GameMgr.Instance.SetCamera();
    }

    void AddEventAlways(Button btn, VoidDelegate OnDown, VoidDelegate OnUp)
    {
        // Clearing onDown and onUp first makes this a replace rather than an add, so repeated
        // calls never stack handlers on one button.
        EventTriggerListener listener = EventTriggerListener.Get(btn.gameObject);
        listener.onDown = null;
        listener.onUp = null;
        listener.onDown += OnDown;
        listener.onUp += OnUp;
    }

    void AddEventDown(Button btn, VoidDelegate OnDown)
    {
        EventTriggerListener listener = EventTriggerListener.Get(btn.gameObject);
        listener.onDown = null;
        listener.onDown += OnDown;
    }

    public void ShowPanel()
    {
        UIGameObject.SetActive(true);
        // Showing the panel also sets timeScale to 1, so the game runs at normal speed.
        Time.timeScale = 1;
    }

    void OnUpAlwaysInGameScene(GameObject go)
    {
        BtnAlwaysInGameScene(go, false);
    }

    void OnDownAlwaysInGameScene(GameObject go)
    {
        BtnAlwaysInGameScene(go, true);
    }

    void BtnAlwaysInGameScene(GameObject go, bool b)
    {
        // Names other than the six listed are ignored, and all four brake buttons make the same
        // Brake call.
        switch (go.name)
        {
            case "btnSteerLeft":
                InputSystem.Instance.left = b;
                break;
            case "btnSteerRight":
                InputSystem.Instance.right = b;
                break;
            case "btnBrakeW":
                InputSystem.Instance.Brake(b);
                break;
            case "btnBrakeG":
                InputSystem.Instance.Brake(b);
                break;
            case "btnBrakeA1":
                InputSystem.Instance.Brake(b);
                break;
            case "btnBrakeA2":
                InputSystem.Instance.Brake(b);
                break;
        }
    }

    void OnDownAlwaysInGuideScene(GameObject go)
    {
        BtnAlwaysInGuideScene(go, true);
    }

    void BtnAlwaysInGuideScene(GameObject go, bool b)
    {
        switch (go.name)
        {
            case "btnSteerLeft":
                InputSystem.Instance.left = b;
                break;
            case "btnSteerRight":
                InputSystem.Instance.right = b;
                break;
            case "btnBrakeW":
                // Unlike the game-scene path, guide presses pass canDift to Brake along with the
                // press state.
                InputSystem.Instance.Brake(b, canDift);
                break;
            case "btnBrakeG":
                InputSystem.Instance.Brake(b, canDift);
                break;
            case "btnBrakeA1":
                InputSystem.Instance.Brake(b, canDift);
                break;
            case "btnBrakeA2":
                InputSystem.Instance.Brake(b, canDift);
                break;
        }
    }

    public void AddEventForSteerFristInGuideScene()
    {
        AddEventAlways(btnSteerLeft, BtnSteerFristDown, BtnSteerFristUp);
        AddEventAlways(btnSteerRight, BtnSteerFristDown, BtnSteerFristUp);
    }

    void BtnSteerFristDown(GameObject go)
    {
        BtnSteerInGuideSceneFrist(go, true);
    }

    void BtnSteerFristUp(GameObject go)
    {
        BtnSteerInGuideSceneFrist(go, false);
    }

    /// <summary>
    /// Runs on the first press: it sets the direction, tells GuideView, then rebinds both steer
    /// buttons, so the matching release already goes to OnUpAlwaysInGameScene and this handler does
    /// not run again.
    /// </summary>
    void BtnSteerInGuideSceneFrist(GameObject go, bool b)
    {
        switch (go.name)
        {
            case "btnSteerLeft":
                InputSystem.Instance.left = b;
                break;
            case "btnSteerRight":
                InputSystem.Instance.right = b;
                break;
        }


        GuideView.Instance.OnBtnStreeClick();
        // Presses now take the guide path with canDift, while releases take the game-scene path,
        // which calls Brake without canDift.
        AddEventAlways(btnSteerLeft, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
        AddEventAlways(btnSteerRight, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);

    }

    void AddEventForBrakeFristInGuideScene()
    {
        AddEventAlways(btnBrakeA1, BtnBrakeFristDown, BtnBrakeFristUp);
        AddEventAlways(btnBrakeA2, BtnBrakeFristDown, BtnBrakeFristUp);
        AddEventAlways(btnBrakeG, BtnBrakeFristDown, BtnBrakeFristUp);
        AddEventAlways(btnBrakeW, BtnBrakeFristDown, BtnBrakeFristUp);
    }

    void BtnBrakeFristDown(GameObject go)
    {
        BtnBrakeInGuideSceneFrist(go, true);
    }

    void BtnBrakeFristUp(GameObject go)
    {
        BtnBrakeInGuideSceneFrist(go, false);
    }

    /// <summary>
    /// Follows the same one-shot pattern as the first steering step: the first brake press reports
    /// to GuideView and rebinds all four brakes to the guide press handler and the game-scene
    /// release handler.
    /// </summary>
    public void BtnBrakeInGuideSceneFrist(GameObject go, bool b)
    {
        switch (go.name)
        {
            case "btnBrakeW":
                InputSystem.Instance.Brake(b, canDift);
                break;
            case "btnBrakeG":
                InputSystem.Instance.Brake(b, canDift);
                break;
            case "btnBrakeA1":
                InputSystem.Instance.Brake(b, canDift);
                break;
            case "btnBrakeA2":
                InputSystem.Instance.Brake(b, canDift);
                break;
        }

        GuideView.Instance.OnBtnBrakeClick();
        AddEventAlways(btnBrakeW, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
        AddEventAlways(btnBrakeA2, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
        AddEventAlways(btnBrakeG, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
        AddEventAlways(btnBrakeA1, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
    }

    /// <summary>
    /// Only the left steer button and the G and A1 brakes respond in this step; it ends when one of
    /// those brakes is pressed while left is held.
    /// </summary>
    public void AddEventForSteerSecondInGuideScene()
    {
        AddEventAlways(btnSteerLeft, BtnSteerSecondDown, BtnSteerSecondUp);
        AddEventAlways(btnBrakeG, BtnBrakeSceondDown, BtnBrakeSceondUp);
        AddEventAlways(btnBrakeA1, BtnBrakeSceondDown, BtnBrakeSceondUp);
    }

    void BtnSteerSecondDown(GameObject go)
    {
        BtnSteerInGuideSceneSecond(go, true);
    }

    void BtnSteerSecondUp(GameObject go)
    {
        BtnSteerInGuideSceneSecond(go, false);
    }

    void BtnSteerInGuideSceneSecond(GameObject go, bool b)
    {
        switch (go.name)
        {
            case "btnSteerLeft":
                InputSystem.Instance.left = b;
                // canDift follows the left button: true while held, false on release.
                canDift = b;
                break;
        }
    }

    void BtnBrakeSceondDown(GameObject go)
    {
        BtnBrakeInGuideSceneSecond(go, true);
    }

    void BtnBrakeSceondUp(GameObject go)
    {
        BtnBrakeInGuideSceneSecond(go, false);
    }

    void BtnBrakeInGuideSceneSecond(GameObject go, bool b)
    {
        switch (go.name)
        {
            case "btnBrakeG":
                InputSystem.Instance.Brake(b, canDift);
                btnBrakeGDown = b;
                break;
            case "btnBrakeA1":
                InputSystem.Instance.Brake(b, canDift);
                break;
        }

        // Brake runs before this check, so the press itself is sent with canDift. For example,
        // holding left and then pressing A1 ends the hint and rebinds all six buttons, while
        // pressing A1 without left only brakes.
        if (canDift)
        {
            if (b)
            {
                GuideView.Instance.HintOver();
                AddEventAlways(btnSteerRight, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
                AddEventAlways(btnSteerLeft, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
                AddEventAlways(btnBrakeW, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
                AddEventAlways(btnBrakeA2, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
                AddEventAlways(btnBrakeG, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
                AddEventAlways(btnBrakeA1, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
            }
        }
    }

    /// <summary>
    /// In a race, every nitro press calls UseFullInGame with both flags false.
    /// </summary>
    void OnDownOnlyInGameScene(GameObject go)
    {
        GameMgr.Instance.gameControll.UseFullInGame(false, false);
    }

    //引导时使用氮气的方法
    void OnDownOnlyInGuideScene(GameObject go)
    {
        GameMgr.Instance.gameControll.UseFullInGuide();
        // Third and later presses only use nitro; isDownNum is not reset in this class.
        isDownNum++;
        if (isDownNum == 1)
        {
            GuideView.Instance.OnFullClickOnce();
        }
        if (isDownNum == 2)
        {
            GuideView.Instance.OnFullClickTwice();
        }
    }
}
