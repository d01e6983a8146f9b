/*
 * Drives the standalone settings window. ShowSeting copies every stored setting from SetManager
 * into the controls, and the toggles and dropdowns write back to SetManager at once. The sliders
 * change the SoundManager audio sources live, but their values reach SetManager only in
 * CloseApply, when the window closes. Each toggle has a string overload for its label and a bool
 * overload for its icon, and the two are called as a pair.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetView : PanelBase<SetView>
{
    public Button btnSound;
    public Button btnBlur;
    public Button btnClose;

    public Text txtSound;
    public Text txtBlur;

    public Image imgSet;
    public Image imgSound;
    public Image imgBlur;

    public Dropdown dropCamera;
    public Dropdown dropControl;
    public Slider musicSlider;
    public Slider soundSlider;

    public override void Awake()
    {
        base.Awake();       

        // New event objects replace any listeners set earlier on these controls, leaving only the
        // handlers below.
        Dropdown.DropdownEvent cameraEvent = new Dropdown.DropdownEvent();
        cameraEvent.AddListener(DropCameraChange);
        dropCamera.onValueChanged = cameraEvent;
        Dropdown.DropdownEvent controlEvent = new Dropdown.DropdownEvent();
        controlEvent.AddListener(DropControlChange);
        dropControl.onValueChanged = controlEvent;

        Slider.SliderEvent musicEvent = new Slider.SliderEvent();
        musicEvent.AddListener(MusicSliderValueChange);
        musicSlider.onValueChanged = musicEvent;
        Slider.SliderEvent soundEvent = new Slider.SliderEvent();
        soundEvent.AddListener(SoundSliderValueChange);
        soundSlider.onValueChanged = soundEvent;

        RegisterBtn(btnSound, OnBtnSoundClick);
        RegisterBtn(btnBlur, OnBtnBlurClick);
        RegisterBtn(btnClose, OnBtnCloseClick);     
    }

    void OnBtnSoundClick()
    {
        // PlayBGM is called after the mute flag flips, on every toggle in either direction.
        SetManager.Instance.SoundMute = !SetManager.Instance.SoundMute;        
        UpdateSound(!SetManager.Instance.SoundMute ? "On" : "Off");
        UpdateSound(!SetManager.Instance.SoundMute);
        SoundManager.Instance.PlayBGM();
    }

    void OnBtnBlurClick()
    {
        SetManager.Instance.Blur = !SetManager.Instance.Blur;        
        UpdateBulr(!SetManager.Instance.Blur ? "Off" : "On");
        UpdateBulr(SetManager.Instance.Blur);
    }

    void OnBtnCloseClick()
    {
        UIGameObject.SetActive(false);
        CloseApply();
    }

    public void ShowSeting()
    {
        ShowSetWindow();
        UpdateSound(!SetManager.Instance.SoundMute ? "On" : "Off");
        UpdateBulr(!SetManager.Instance.Blur ? "Off" : "On");
        UpdateSound(!SetManager.Instance.SoundMute);
        UpdateBulr(SetManager.Instance.Blur);
        // Assigning these values fires the change handlers when they differ from the current ones,
        // so the sliders push the stored volumes onto the audio sources and the dropdowns write
        // the same types back.
        dropCamera.value = SetManager.Instance.CameraType;
        dropControl.value = SetManager.Instance.ControlType;
        musicSlider.value = SetManager.Instance.MusicVolume;
        soundSlider.value = SetManager.Instance.SoundVolume;
    }

    /// <summary>
    /// Only stores the choice; unlike the pause screen's handler, this one does not apply it to the
    /// camera or input.
    /// </summary>
    public void DropControlChange(int i)
    {
        SetManager.Instance.ControlType = i;
    }
    public void DropCameraChange(int i)
    {
        SetManager.Instance.CameraType = i;
    }

    public void CloseApply()
    {
        SetManager.Instance.SoundVolume = soundSlider.value;
        SetManager.Instance.MusicVolume = musicSlider.value;

    }
    public void UpdateSound(string str)
    {
        txtSound.text = str;
    }
    public void UpdateSound(bool b)
    {
        // The icon is optional and is skipped when not assigned.
        if (imgSound)
        {
            imgSound.gameObject.SetActive(b);
        }
    }
    public void UpdateBulr(string str)
    {
        txtBlur.text = str;
    }
    public void UpdateBulr(bool b)
    {
        if (imgBlur)
        {
            imgBlur.gameObject.SetActive(b);
        }
    }   

    public void ShowSetWindow()
    {
        UIGameObject.SetActive(true);
        imgSet.gameObject.SetActive(true);
    }

    void MusicSliderValueChange(float f)
    {
        SoundManager.Instance.musicAudioCSource.volume = f;
    }

    void SoundSliderValueChange(float f)
    {
        SoundManager.Instance.btnAudioSource.volume = f;
    }

}
