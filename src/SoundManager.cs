using UnityEngine;

/// <summary>
/// The AudioSourceManager of the game context: its sources take the saved mute and volumes, and the
/// music source holds BGM0 from Init on.
/// </summary>
public class SoundManager : AudioSourceManager {

    public static new SoundManager Instance;

    public AudioSource musicAudioCSource
    {
        get { return BgmAudioSource; }
    }

    public AudioSource btnAudioSource
    {
        get { return ButtonAudioSoure; }
    }

    public float BGMVolume
    {
        set { BgmAudioSource.volume = value; }
    }

    public void Init()
    {
        Instance = this;
        Init(SetManager.Instance.SoundMute, SetManager.Instance.SoundMute);
        BgmAudioSource.volume = SetManager.Instance.MusicVolume;
        ButtonAudioSoure.volume = SetManager.Instance.SoundVolume;
        PlayBGM("BGM0");
    }

    public void PlayAudio(string clipName)
    {
        PlayAudio(ButtonAudioSoure, clipName);
    }

    /// <summary>
    /// The clip is taken even while muted, so the music source always names the current music.
    /// </summary>
    public void PlayBGM(string bgm)
    {
        BgmAudioSource.clip = SoundsDict[bgm];
        PlayBackGroundMusic(bgm);
    }

    /// <summary>
    /// Applies the mute setting to every source and plays the current music when sound is on.
    /// </summary>
    public void PlayBGM()
    {
        BgmAudioSource.mute = SetManager.Instance.SoundMute;
        ButtonAudioSoure.mute = SetManager.Instance.SoundMute;
        GameSoundSource.mute = SetManager.Instance.SoundMute;
        if (BgmAudioSource.mute)
        {
            BgmAudioSource.Stop();
        }
        else
        {
            BgmAudioSource.Play();
        }
    }
}
