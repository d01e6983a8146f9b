using UnityEngine;
using PreviewLabs;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class Map{
	public const string STR_MAPLOCKED = "STR_MAPLOCKED";
	public const string STR_BESTMIN = "STR_BESTMIN";
	public const string STR_BESTSECOND = "STR_BESTSECOND";
	public const string STR_BESTMILLISECOND = "STR_BESTMILLISECOND";
	public const string STR_STAR = "STR_STAR";
	private int id;
	private bool locked;
	private int starLocked;	//解锁该地图的必须分数
	public int aiNum;
	public int aiAcc;
	public int aiMaxSpeed;
	public GameMode gameMode;
	public CarLevel limitCar;
	private float passTime;//限时模式通关时间
	private int bestMinute;
	private int bestSecond;
	private float bestMillisecond;
	private int starNum;//关卡星星个数
	public int sceneId;
	public int sceneLevel;
	public int lap;//该地图跑几圈
	
	/// <summary>
	/// The LimitTime case takes the next pass time from MapManager's shared counter and advances
	/// it. That means the order in which maps are built decides which time each one gets, and
	/// building a map again moves the counter on.
	/// </summary>
	public Map(int id){
		this.id = id;
		this.locked = PlayerPrefs.GetBool(STR_MAPLOCKED + id, true);
		this.starNum = PlayerPrefs.GetInt(STR_STAR + id, 0);
		this.bestMinute = PlayerPrefs.GetInt(STR_BESTMIN + id, 0);
		this.bestSecond = PlayerPrefs.GetInt(STR_BESTSECOND + id, 0);
		this.bestMillisecond = PlayerPrefs.GetFloat(STR_BESTMILLISECOND + id, 0);
		this.gameMode = (GameMode)GameData.gamemode [id];
		this.limitCar = (CarLevel)GameData.limitcar [id];
		this.sceneId = GameData.sceneID [id];
		this.sceneLevel = GameData.levelindex [id];
		this.lap = GameData.lap [id];
		this.starLocked = GameData.unLockedMapStars [id];//第一版有分数限制
		// Modes not listed here leave aiNum at 0.
		switch (this.gameMode) {
		//经典模式时有六个ai车
		case GameMode.Classics:
			this.aiNum = 6;
			break;
		//限时模式时从策划的限时数新创建一个Map 没有ai
		case GameMode.LimitTime:
			this.passTime = GameData.limitTimePassTime [MapManager.Instance.limitTimeIndex];
			MapManager.Instance.limitTimeIndex++;
			this.aiNum = 0;
			break;
		//1v1模式时只有一个ai 和 一个玩家
		case GameMode.OneVsOne:
			this.aiNum = 1;
			break;
		//试驾模式时有六个ai车
		case GameMode.TestDrive:
			this.aiNum = 6;
			break;
		//淘汰赛时有六个ai车
		case GameMode.WeedOut:
			this.aiNum = 6;
			break;
		}
	}

	//是否锁定
	public bool Locked{
		set{
			this.locked = value;
			PlayerPrefs.SetBool (Map.STR_MAPLOCKED + Id, value);
		}
		get{ 
			return this.locked;
		}
	}

	public int Id{
		get{
			return this.id;
		}
	}
	/// <summary>
	/// One part of the best time, stored as given. KeepBestTime decides whether a run is a record
	/// and writes its three parts together.
	/// </summary>
	public int BestMinute{
		get{ 
			return this.bestMinute;
		}
		set{ 
			this.bestMinute = value;
			PlayerPrefs.SetInt(STR_BESTMIN+id,value);
		}
	}

	public int BestSecond{
		get{ 
			return this.bestSecond;
		}
		set{ 
			this.bestSecond = value;
			PlayerPrefs.SetInt(STR_BESTSECOND+id,value);
		}
	}

	public float BestMillisecond{
		get{ 
			return this.bestMillisecond;
		}
		set{ 
			this.bestMillisecond = value;
			PlayerPrefs.SetFloat(STR_BESTMILLISECOND+id,value);
		}
	}

	/// <summary>
	/// Stars only ever go up. A worse run never lowers the saved count.
	/// </summary>
	public int StarNum{
		get{
			return this.starNum;
		}
		set{ 
			if (value > this.starNum) {
				this.starNum = value;
				PlayerPrefs.SetInt(STR_STAR + id,value);
			}
		}
	}

	/// <summary>
	/// Keeps a race time as the map's best when none is kept yet (all three 0) or when it is lower
	/// as a whole; the three parts are always written together.
	/// </summary>
	public void KeepBestTime(int minute, int second, float millisecond){
		bool unset = bestMinute == 0 && bestSecond == 0 && bestMillisecond == 0;
		if (!unset && minute * 60 + second + millisecond >= bestMinute * 60 + bestSecond + bestMillisecond)
			return;
		BestMinute = minute;
		BestSecond = second;
		BestMillisecond = millisecond;
	}

	public float PassTime{
		get{ 
			return passTime;
		}
	}

	public int StarLocked{
		get{ 
			return starLocked;
		}
	}
}
