/*
 * Forwards every setting to the one Set the constructor makes, adding no checks or clamping of its
 * own, and CameraType reads and writes the Set's CameraPoint.
 */
using UnityEngine;

//单例设置管理器
public class SetManager{
	/// <summary>
	/// Set by the constructor, as PlayerManager does.
	/// </summary>
	public static SetManager Instance;
	private Set set;

	/// <summary>
	/// A second construction points Instance at a new SetManager with a new Set, so the first
	/// SetManager's Set is no longer reached through Instance.
	/// </summary>
	public SetManager(){
		Instance = this;
		set = new Set ();
	}

	public bool SoundMute{
		get{ 
			return set.Mute;
		}
		set{ 
			set.Mute = value;
		}
	}

	public bool Blur{
		get{ 
			return set.Blur;
		}
		set{ 
			set.Blur = value;
		}
	}

	public int CameraType{
		get{ 
			return set.CameraPoint;
		}
		set{ 
			set.CameraPoint = value;
		}
	}

	public int ControlType{
		get{ 
			return set.ControlType;
		}
		set{ 
			set.ControlType = value;
		}
	}

	public float MusicVolume{
		get{ 
			return set.MusicVolume;
		}
		set{ 
			set.MusicVolume = value;
		}
	}

	public float SoundVolume{
		get{ 
			return set.SoundVolume;
		}
		set{ 
			set.SoundVolume = value;
		}
	}
}
