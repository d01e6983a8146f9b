/*
 * Runs the in-race pause overlay, which holds three sub-panels on one root: the pause menu
 * (imgPause), settings (imgSet) and the nitro offer (imgNos). ShowPanel and ShowGetNos choose
 * which one is visible, and HidePanel or the resume buttons close the overlay. Settings edits go
 * straight to SetManager, except the volume sliders, which are read only when the settings panel
 * closes. ShowGetNos switches all audio off and HidePanel or a scene change switches it back on,
 * so those paths must stay paired.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using UnityEngine.SceneManagement;

public class PauseView : PanelBase<PauseView>
{
    public Button btnResume;
    public Button btnMenu;
    public Button btnShowSet;
    public Button btnRestart;
    public Button btnSound;
    public Button btnCloseSet;
    public Button btnGame1;
    public Button btnGame2;   

    public Button btnGetFreeNos;
    public Button btnNosResume;
    public Button btnNos0;
    public Button btnNos1;
    public Button btnNos2;

    public Button btnGetFreeCoins;
    public Button btnGetFreeNosP;

    public Button btnBlur;

    public Image imgSound;
    public Image imgBlur;
    public Image imgSet;
    public Image imgNos;
    public Image imgPause;      

 
    public Text txtSound;
    public Text txtBlur;  


    public GameObject Load;

    public Dropdown dropCamera;
    public Dropdown dropControl;
    public Slider musicSlider;
    public Slider soundSlider;

    public override void Awake()
    {
        base.Awake();

        // Assigning fresh DropdownEvent objects replaces whatever listeners onValueChanged held
        // before, so only these two handlers react to the dropdowns.
        Dropdown.DropdownEvent cameraChanged = new Dropdown.DropdownEvent();
        cameraChanged.AddListener(DropCameraChange);
        dropCamera.onValueChanged = cameraChanged;
        Dropdown.DropdownEvent controlChanged = new Dropdown.DropdownEvent();
        controlChanged.AddListener(DropControlChange);
        dropControl.onValueChanged = controlChanged;

        RegisterBtn(btnResume, OnBtnResumeClick);        
        RegisterBtn(btnMenu, OnBtnLoadScen, true);
        RegisterBtn(btnRestart, OnBtnLoadScen, false);       
        RegisterBtn(btnShowSet, OnBtnShwoSetClick);      
        RegisterBtn(btnSound, OnBtnSoundClick);
        RegisterBtn(btnCloseSet, OnBtnCloseSet);
        RegisterBtn(btnGame1, OnBtnOpenGame, 1);
        RegisterBtn(btnGame2, OnBtnOpenGame, 2);
        RegisterBtn(btnBlur, OnBtnBlurClick);

        RegisterBtn(btnGetFreeNos, OnBtnGetFreeNosClick);
        RegisterBtn(btnGetFreeNosP, OnBtnGetFreeNosClick);
        RegisterBtn(btnNos0, OnBtnNosClick, 0);
        RegisterBtn(btnNos1, OnBtnNosClick, 1);
        RegisterBtn(btnNos2, OnBtnNosClick, 2);
        RegisterBtn(btnNosResume, OnBtnResumeClick);

        RegisterBtn(btnGetFreeCoins, OnBtnGetFreeCoinsClick);

        // Chooses the CanvasScaler match mode by comparing the screen with an 854x480 design. A
        // 4:3 screen (aspect 1.33, below 1.78) gives narrowRatio about 1.33 and matches width (0),
        // while 16:9 or wider leaves narrowRatio at 0 and matches height (1). The parent transform
        // must carry a CanvasScaler, or the final step throws.
        float designWidth = Convert.ToSingle(854);
        float designHeight = Convert.ToSingle(480);
        float screenWidth = 0;
        float screenHeight = 0;
        float narrowRatio = 0;
        screenWidth = Screen.width;
        screenHeight = Screen.height;
        float designAspect = designWidth / designHeight;
        float screenAspect = screenWidth / screenHeight;
        if (screenAspect < designAspect)
        {
            narrowRatio = designAspect / screenAspect;
        }
        var canvasScaler = transform.parent.GetComponent<CanvasScaler>();
        if (narrowRatio == 0)
        {
            canvasScaler.matchWidthOrHeight = 1;
        }
        else
        {
            canvasScaler.matchWidthOrHeight = 0;
        }
    }

    /// <summary>
    /// Like the nitro handler below, this only sets the static video type and reward kind and then
    /// calls GetFreeCoint; the two differ only in these values.
    /// </summary>
    void OnBtnGetFreeCoinsClick()
    {
        Debug.Log("+++ Coin_3");
        AdVedioCallBack.videoType = 3;
        GameMgr.gt = AdGetType.Coins;
        GameManager.GetFreeCoint();
    }

    void OnBtnGetFreeNosClick()
    {
        Debug.Log("+++ Nos_3");
        AdVedioCallBack.videoType = 8;
        GameMgr.gt = AdGetType.Nos;
        GameManager.GetFreeCoint();        
    }

    /// <summary>
    /// Buys one of three fixed nitro packs by product id; it does nothing when no StoreClass
    /// instance exists or when i is outside 0 to 2.
    /// </summary>
    void OnBtnNosClick(int i)
    {
        if (StoreClass.storeClass == null)
            return;
        switch (i)
        {
            case 0:
                StoreClass.storeClass.DoIapPurchase("30.nos");
                break;
            case 1:
                StoreClass.storeClass.DoIapPurchase("75.nos");
                break;
            case 2:
                StoreClass.storeClass.DoIapPurchase("150.nos");
                break;
        }
    }
    /// <summary>
    /// Volumes reach SetManager only here, so closing is what commits the slider positions; the
    /// pause menu then replaces the settings panel.
    /// </summary>
    void OnBtnCloseSet()
    {
        imgSet.gameObject.SetActive(false);
        imgPause.gameObject.SetActive(true);
        SetManager.Instance.SoundVolume = soundSlider.value;
        SetManager.Instance.MusicVolume = musicSlider.value;
    }

    /// <summary>
    /// HidePanel restores audio first, then the game view returns and GamePause receives true, the
    /// opposite flag from the one ShowPanel and ShowGetNos pass.
    /// </summary>
    void OnBtnResumeClick()
    {
        HidePanel();
        GameView.Instance.ShowPanel();
        GameMgr.Instance.GamePause(true);
    }

    /// <summary>
    /// Time.timeScale is global and survives scene loads, so it is reset to 1 here. All audio
    /// sources are re-enabled, since ShowGetNos may have disabled them, but the engine loop is
    /// turned off. A true argument exits through GameManager.ExitMenu with the Garage load as its
    /// callback; false shows the Load overlay and reloads the active scene.
    /// </summary>
    void OnBtnLoadScen(bool b)
    {
        Time.timeScale = 1;
        foreach (var a in FindObjectsOfType<AudioSource>())
        {
            a.enabled = true;
        }
        GameMgr.Instance.gameControll.playerCarControll.engineSoundOn.enabled = false;
        if (b)
        {
            GameManager.ExitMenu(() =>
            {
                SceneManager.LoadScene("Garage");
                AdVedioCallBack.Instance.DoDelay("10");
            });
        }
        else
        {
            Load.SetActive(true);
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }

    void OnBtnShwoSetClick()
    {
        ShowSet( SetManager.Instance.MusicVolume, SetManager.Instance.SoundVolume);
    }

    /// <summary>
    /// Keeps the label and icon in step with the mute flag: the icon is visible and the label reads
    /// "On" exactly when sound is not muted.
    /// </summary>
    void OnBtnSoundClick()
    {
        SetManager.Instance.SoundMute = !SetManager.Instance.SoundMute;
        txtSound.text = !SetManager.Instance.SoundMute ? "On" : "Off";
        imgSound.gameObject.SetActive(!SetManager.Instance.SoundMute);
    }

    /// <summary>
    /// Unlike sound, the icon and the "On" label follow the Blur flag directly.
    /// </summary>
    void OnBtnBlurClick()
    {
        SetManager.Instance.Blur = !SetManager.Instance.Blur;
        txtBlur.text = !SetManager.Instance.Blur ? "Off" : "On";
        imgBlur.gameObject.SetActive(SetManager.Instance.Blur);
    }

    void OnBtnOpenGame(int i)
    {
        Debug.Log("+++ OnBtnOpenGame");
        switch (i)
        {
            case 1: GameManager.OpenDownload("com.racing.car.driving.city.iracing"); break;
            case 2: GameManager.OpenDownload("com.racing.car.city.traffic.iracing"); break;
        }
    }


    public void ShowPanel()
    {
        UIGameObject.SetActive(true);

        imgPause.gameObject.SetActive(true);
        imgSet.gameObject.SetActive(false);
        imgNos.gameObject.SetActive(false);

        GameMgr.Instance.GamePause(false);

        // The icon images are optional; Unity's null test skips them when they are not assigned.
        if (imgSound)
        {
            imgSound.gameObject.SetActive(!SetManager.Instance.SoundMute);
        }
        if (imgBlur)
        {
            imgBlur.gameObject.SetActive(SetManager.Instance.Blur);
        }

    }

    /// <summary>
    /// Disables every active AudioSource before showing the nitro offer; HidePanel is what enables
    /// them again.
    /// </summary>
    public void ShowGetNos()
    {
        UIGameObject.SetActive(true);

        foreach (var a in FindObjectsOfType<AudioSource>())
        {
            a.enabled = false;
        }

        imgPause.gameObject.SetActive(false);
        imgSet.gameObject.SetActive(false);
        imgNos.gameObject.SetActive(true);

        GameMgr.Instance.GamePause(false);
    }

    public void HidePanel()
    {
        UIGameObject.SetActive(false);
        SoundManager.Instance.BGMVolume = SetManager.Instance.MusicVolume;
        GameMgr.Instance.gameControll.playerCarControll.engineSoundOn.enabled = true;
        // Every source is enabled again and each looping one gets Play, which restarts it from the
        // beginning; non-looping sources are not restarted here.
        var au = FindObjectsOfType<AudioSource>();
        for (int i = 0; i < au.Length; i++)
        {
            au[i].enabled = true;
            if (au[i].loop)
            {
                au[i].Play();
            }
        }

    }


    /// <summary>
    /// After storing the choice, SetController writes it back to the dropdown; the value already
    /// matches, so the dropdown raises no second change event.
    /// </summary>
    void DropControlChange(int i)
    {
        SetManager.Instance.ControlType = i;
        SetController();
    }
    void DropCameraChange(int i)
    {
        SetManager.Instance.CameraType = i;
        SetCamera();
    }

    void ShowSet(float mv, float sv)
    {
        imgSet.gameObject.SetActive(true);
        imgPause.gameObject.SetActive(false);

        musicSlider.value = mv;
        soundSlider.value = sv;
    }

    /// <summary>
    /// Syncs the dropdown with the stored camera type and maps 0, 1 and 2 to TPS, FPS and WHEEL;
    /// any other value leaves the camera mode unchanged.
    /// </summary>
    public void SetCamera()
    {
        dropCamera.value = SetManager.Instance.CameraType;
        switch (SetManager.Instance.CameraType)
        {
            case 0:
                RCC_Camera.Instance.cameraMode = RCC_Camera.CameraMode.TPS;
                break;
            case 1:
                RCC_Camera.Instance.cameraMode = RCC_Camera.CameraMode.FPS;
                break;
            case 2:
                RCC_Camera.Instance.cameraMode = RCC_Camera.CameraMode.WHEEL;
                break;
        }
    }
    /// <summary>
    /// Forwards control types 0 to 2 to InputSystem.SwitchController; other values switch nothing.
    /// </summary>
    public void SetController()
    {
        dropControl.value = SetManager.Instance.ControlType;
        switch (SetManager.Instance.ControlType)
        {
            case 0:
                InputSystem.Instance.SwitchController(0);
                break;
            case 1:
                InputSystem.Instance.SwitchController(1);
                break;
            case 2:
                InputSystem.Instance.SwitchController(2);
                break;
        }
    }
    

    static void _ToGarage()
    {
        SceneManager.LoadScene("Garage");
        AdVedioCallBack.Instance.DoDelay("10");
    }

    static void _ToRestart()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }


}
