/*
 * Creates three 2D audio sources on its own GameObject at Init, indexes every clip in allClips by
 * its name, and plays named clips through those sources. Init must run before any play method,
 * because it creates the sources and the dictionary they read, and it also sets the static
 * Instance. Each play method returns without playing when the source it checks is muted. Clips are
 * looked up by name, so an unknown name throws KeyNotFoundException.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioSourceManager : MonoBehaviour {

    public static AudioSourceManager Instance;

    public AudioClip[] allClips;


    public AudioSource BgmAudioSource;
    public AudioSource ButtonAudioSoure;
    public AudioSource GameSoundSource;

    public List<AudioSource> audioSources;
    public Dictionary<string, AudioClip> SoundsDict;

    public void Init( bool musicMute, bool soundMute)
    {
        Instance = this;
        BgmAudioSource = gameObject.AddComponent<AudioSource>();
        BgmAudioSource.spatialBlend = 0;
        BgmAudioSource.mute = musicMute;
        BgmAudioSource.loop = true;

        ButtonAudioSoure = gameObject.AddComponent<AudioSource>();
        ButtonAudioSoure.spatialBlend = 0;
        ButtonAudioSoure.mute = soundMute;
        ButtonAudioSoure.loop = false;

        GameSoundSource = gameObject.AddComponent<AudioSource>();
        GameSoundSource.spatialBlend = 0;
        GameSoundSource.mute = soundMute;
        GameSoundSource.loop = false;
        SoundsDict = new Dictionary<string, AudioClip>();
        // Dictionary.Add throws ArgumentException if two clips share a name, and a null entry in
        // allClips throws when its name is read.
        for (int i = 0; i < allClips.Length; i++)
            SoundsDict.Add(allClips[i].name, allClips[i]);

        audioSources = new List<AudioSource>();

        AddSource(ButtonAudioSoure);
        AddSource(GameSoundSource);
    }
    #region Sound
    public void PlayBackGroundMusic(string bgmClicp)
    {
        if (BgmAudioSource.mute) return;
        BgmAudioSource.clip = SoundsDict[bgmClicp];
        BgmAudioSource.Play();
    }
    public void PlayButtonSound(string clip)
    {
        if (GameSoundSource.mute) return;
        GameSoundSource.clip = SoundsDict[clip];
        GameSoundSource.Play();    
    }
    public void PlayGameSound (string clip)
    {
        if (ButtonAudioSoure.mute) return;
        ButtonAudioSoure.clip = SoundsDict[clip];
        ButtonAudioSoure.Play();  
    }

    /// <summary>
    /// Keeps audioSources free of duplicates; Init registers the button and game-sound sources
    /// here.
    /// </summary>
    public void AddSource(AudioSource aud)
    {
        if (audioSources.Contains(aud))
        {
            return;
        }
        audioSources.Add(aud);

    }

    public void PlayAudio(AudioSource aud,string clipName)
    {
        // The mute check reads GameSoundSource, not aud, so muting sounds silences any source
        // passed in.
        if (GameSoundSource.mute) return;
        aud.clip = SoundsDict[clipName];
        aud.Play();
    }
    #endregion
}
