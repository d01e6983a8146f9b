/*
 * Holds the game's settings, each loaded in the constructor from its own PreviewLabs PlayerPrefs
 * key and saved again by its setter. A fresh save is not muted, has blur on, uses control and
 * camera 0, a rate count of 0, and both volumes at 1.
 */
using UnityEngine;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class Set{
	/// <summary>
	/// Not loaded or saved here, so it starts false for each new Set and keeps only what is
	/// assigned during the session.
	/// </summary>
	public bool isFrist;
	public const string STR_MUTE = "Mute";
	public const string STR_CONTROL = "STR_CONTROL";//操作模式
	public const string STR_CAMERA = "STR_CAMERA";
	public const string STR_BLUR = "STR_BLUR";
	public const string STR_MUSIC_VOLUME="STR_MUSIC_VOLUME";
	public const string STR_SOUND_VOLUME="STR_SOUND_VOLUME";
	public const string STR_RATENUM="STR_RATENUM";
	private bool mute;
	private bool blur;
	private int rateNum;	
	private int controlType;//操作模式
	private int cameraPoint;
	private float musicVolume;
	private float soundVolume;
	
	public Set(){
		this.mute = PlayerPrefs.GetBool (STR_MUTE,false);//初始化时是否静音
		this.blur = PlayerPrefs.GetBool (STR_BLUR, true);
		this.rateNum = PlayerPrefs.GetInt (STR_RATENUM,0);
		this.controlType = PlayerPrefs.GetInt (STR_CONTROL,0);
		this.cameraPoint = PlayerPrefs.GetInt (STR_CAMERA,0);//相机焦点
		this.musicVolume = PlayerPrefs.GetFloat (STR_MUSIC_VOLUME,1);//玩家记录的背景音乐大小
		this.soundVolume = PlayerPrefs.GetFloat (STR_SOUND_VOLUME,1);//汽车音效音量
	}

	public bool Mute {
		get {
			return this.mute;
		}
		set {
			this.mute = value;
			PlayerPrefs.SetBool (STR_MUTE, value);
			// Mute, ControlType and CameraPoint flush after each change; the volume, rate and blur
			// setters set the value without calling Flush.
			PlayerPrefs.Flush ();
		}
	}

	public int ControlType {
		get {
			return controlType;
		}
		set {
			controlType = value;
			PlayerPrefs.SetInt (STR_CONTROL, value);
			PlayerPrefs.Flush ();
		}
	}

	public int CameraPoint {
		get {
			return cameraPoint;
		}
		set {
			cameraPoint = value;
			PlayerPrefs.SetInt (STR_CAMERA, value);
			PlayerPrefs.Flush ();
		}
	}

	/// <summary>
	/// No range check is made, so any float given is stored and saved as is.
	/// </summary>
	public float MusicVolume {
		get {
			return musicVolume;
		}
		set {
			musicVolume = value;
			PlayerPrefs.SetFloat (STR_MUSIC_VOLUME,value);
		}
	}

	public float SoundVolume {
		get {
			return soundVolume;
		}
		set {
			soundVolume = value;
			PlayerPrefs.SetFloat (STR_SOUND_VOLUME,value);
		}
	}

	public int RateNum {
		get {
			return rateNum;
		}
		set {
			rateNum = value;
			PlayerPrefs.SetInt (STR_RATENUM, value);
		}
	}

	public bool Blur {
		get {
			return blur;
		}
		set {
			blur = value;
			PlayerPrefs.SetBool (STR_BLUR, value);
		}
	}
}
