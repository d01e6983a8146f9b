/*
 * Holds the player's saved currencies, tier lock flags, gift flags and counters, each under its
 * own global PreviewLabs PlayerPrefs key. The constructor loads every value with a default, and
 * each setter stores the new value in the field and in PlayerPrefs without calling Flush.
 * PlayerManager owns one instance and adds the balance checks.
 */
using UnityEngine;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class Player{
	/// <summary>
	/// These strings are the keys themselves, so changing one leaves data saved under the old key
	/// unread. None includes an id, so one save holds one player.
	/// </summary>
	public const string STR_COINS = "STR_COINS";
	public const string STR_SGIN = "STR_SGIN";
	public const string STR_TICKETS = "STR_TICKETS";
	public const string STR_NOS = "STR_NOS";
	public const string STR_START = "STR_START";
	public const string STR_AMATERUR_LOCKED = "STR_AMATERUR_LOCKED";
	public const string STR_URBAN_LOCKED = "STR_URBAN_LOCKED";
	public const string STR_CLUB_LOCKED = "STR_CLUB_LOCKED";
	public const string STR_PROFESSIONAL_LOCKED = "STR_PROFESSIONAL_LOCKED";
	public const string STR_CLASSIC_LOCKED = "STR_CLASSIC_LOCKED";
	public const string STR_REMOVE_ADS = "STR_REMOVE_ADS";
	public const string STR_GUIDE_ED = "STR_GUIDE_ED";//是否进入过新手指导页面
	public const string STR_GIFT0 = "STR_GIFT0";
	public const string STR_GIFT1 = "STR_GIFT1";
	public const string STR_GIFT2 = "STR_GIFT2";
	public const string STR_PLAYNUM = "STR_PLAYNUM";

	private int coins;//金币
	private int diamond;//钻石
	private int nos;//氮

	private bool removeAds;//移除广告

	private bool guideed;//指导标记

	private bool gift0;
	private bool gift1;
	private bool gift2;

	private bool amaterueLocked;
	private bool urbanLocked;
	private bool clubLocked;
	private bool professionalLocked;
	private bool classicLocked;

	private int playnum;
	private int startnum;

	/// <summary>
	/// Defaults for a fresh save are 1000 coins, 5 tickets and 3 nos, with zero plays and starts.
	/// </summary>
	public Player(){
		this.coins = PlayerPrefs.GetInt (STR_COINS, 1000);
		// The tickets count is held in the diamond field but saved under STR_TICKETS.
		this.diamond = PlayerPrefs.GetInt (STR_TICKETS, 5);
		this.nos = PlayerPrefs.GetInt (STR_NOS, 3);
		this.playnum = PlayerPrefs.GetInt (STR_PLAYNUM, 0);
		this.startnum = PlayerPrefs.GetInt (STR_START, 0);
		this.guideed = PlayerPrefs.GetBool (STR_GUIDE_ED, false);
		this.gift0 = PlayerPrefs.GetBool (STR_GIFT0, false);
		this.gift1 = PlayerPrefs.GetBool (STR_GIFT1, false);
		this.gift2 = PlayerPrefs.GetBool (STR_GIFT2, false);
		this.removeAds = PlayerPrefs.GetBool (STR_REMOVE_ADS, false);
		this.amaterueLocked = PlayerPrefs.GetBool (STR_AMATERUR_LOCKED, false);//业余赛  初始不锁定
		// Urban, club, professional and classic default to locked until a setter saves false.
		this.urbanLocked = PlayerPrefs.GetBool (STR_URBAN_LOCKED, true);
		this.clubLocked = PlayerPrefs.GetBool (STR_CLUB_LOCKED, true);
		this.professionalLocked = PlayerPrefs.GetBool (STR_PROFESSIONAL_LOCKED, true);
		this.classicLocked = PlayerPrefs.GetBool (STR_CLASSIC_LOCKED, true);
	}

	/// <summary>
	/// Setters store whatever they are given, negatives included; spending checks are made in
	/// PlayerManager.GetCoins and GetTickets.
	/// </summary>
	public int Tickets{
		get{ 
			return this.diamond;
		}
		set{ 
			this.diamond = value;
			PlayerPrefs.SetInt (STR_TICKETS, diamond);
		}
	}
	
	public int Nos{
		get{ 
			return this.nos;
		}
		set{ 
			this.nos = value;
			PlayerPrefs.SetInt (STR_NOS, value);
		}
	}
	
	public int Coins{
		get{ 
			return this.coins;
		}
		set{ 
			this.coins = value;
			PlayerPrefs.SetInt (STR_COINS, value);
		}
	}
	public bool AmaterueLocked {
		get{ 
			return amaterueLocked;
		}
		set{ 
			amaterueLocked = value;
			PlayerPrefs.SetBool (STR_AMATERUR_LOCKED, value);
		}
	}
	
	public bool UrbanLocked {
		get{ 
			return urbanLocked;
		}
		set{ 
			urbanLocked = value;
			PlayerPrefs.SetBool (STR_URBAN_LOCKED, value);
		}
	}
	
	public bool ClubLocked {
		get{ 
			return clubLocked;
		}
		set{ 
			clubLocked = value;
			PlayerPrefs.SetBool (STR_CLUB_LOCKED, value);
		}
	}
	
	public bool ProfessionalLocked {
		get{ 
			return professionalLocked;
		}
		set{ 
			professionalLocked = value;
			PlayerPrefs.SetBool (STR_PROFESSIONAL_LOCKED, value);
		}
	}
	
	public bool ClassicLocked {
		get{ 
			return classicLocked;
		}
		set{ 
			classicLocked = value;
			PlayerPrefs.SetBool (STR_CLASSIC_LOCKED, value);
		}
	}

	public bool RemoveAds {
		get{ 
			return removeAds;
		}
		set{ 
			removeAds = value;
			PlayerPrefs.SetBool (STR_REMOVE_ADS, value);
		}
	}

	public bool Guideed {
		get{ 
			return guideed;
		}
		set{ 
			guideed = value;
			PlayerPrefs.SetBool (STR_GUIDE_ED, value);
		}
	}

	public bool Gift0 {
		get{ 
			return gift0;
		}
		set{ 
			gift0 = value;
			PlayerPrefs.SetBool (STR_GIFT0, value);
		}
	}

	public bool Gift1 {
		get{ 
			return gift1;
		}
		set{ 
			gift1 = value;
			PlayerPrefs.SetBool (STR_GIFT1, value);
		}
	}

	public bool Gift2 {
		get{ 
			return gift2;
		}
		set{ 
			gift2 = value;
			PlayerPrefs.SetBool (STR_GIFT2, value);
		}
	}

	public int Playnum {
		get{ 
			return this.playnum;
		}
		set{ 
			playnum = value;
			PlayerPrefs.SetInt (STR_PLAYNUM, value);
		}
	}
	/// <summary>
	/// PlayerManager's constructor adds 1 to this on every run, so it counts how many times the
	/// manager was created.
	/// </summary>
	public int Startnum {
		get{ 
			return this.startnum;
		}
		set{ 
			startnum = value;
			PlayerPrefs.SetInt (STR_START, value);
		}
	}
}
