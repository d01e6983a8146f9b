/*
 * Wraps one Player behind the static Instance. The constructor sets Instance, so the last manager
 * built is the one reached through it. Building one loads the saved data and adds 1 to the saved
 * start count.
 */
using UnityEngine;

//单例主角管理器
public class PlayerManager{
	public static PlayerManager Instance;
	private Player player;
	public bool showGift;
	public bool showAds;

	public PlayerManager(){
		Instance = this;
		player = new Player ();
		// Goes through the property so the new count is saved, not only held in memory.
		StartNum++;
		showGift = true;
		showAds = true;
	}

	/// <summary>
	/// Adds without a check, so a negative num lowers the count.
	/// </summary>
	public void AddNos(int num){
		player.Nos += num;
	}

	public void AddCoins(int num){
		player.Coins += num;
	}

	/// <summary>
	/// Spends only when the balance covers num: 300 coins with num 500 returns false and leaves
	/// 300, while num 300 returns true and leaves 0.
	/// </summary>
	public bool GetCoins(int num){
		if (num <= player.Coins) {
			player.Coins -= num;
			return true;
		} else
			return false;
	}

	public int Coins{
		get{
			return player.Coins;
		}
	}

	public int Tickets{
		get{
			return player.Tickets;
		}
	}

	public int Nos{
		get{ 
			return player.Nos;
		}
		set{ 
			player.Nos = value;
		}
	}

	public void AddTickets(int num){
		player.Tickets += num;
	}

	public bool GetTickets(int num){
		if (num <= player.Tickets) {
			player.Tickets -= num;
			return true;
		} else
			return false;
	}

	/// <summary>
	/// Recomputed on every read by summing StarNum over all maps in MapManager, so
	/// MapManager.Instance must already exist; an empty map list gives 0.
	/// </summary>
	public int Star{
		get{
			int stars = 0;
			for (int i = 0; i < MapManager.Instance.mapList.Count; i++) {
				stars += MapManager.Instance.mapList [i].StarNum;
			}
			return stars;
		}
	}

	public bool AmaterueLocked {
		get{ 
			return player.AmaterueLocked;
		}
		set{ 
			player.AmaterueLocked = value;
		}
	}
	
	public bool ClassicLocked {
		get{ 
			return player.ClassicLocked;
		}
		set{ 
			player.ClassicLocked = value;
		}
	}
	
	public bool ProfessionalLocked {
		get{ 
			return player.ProfessionalLocked;
		}
		set{ 
			player.ProfessionalLocked = value;
		}
	}
	
	public bool ClubLocked {
		get{ 
			return player.ClubLocked;
		}
		set{ 
			player.ClubLocked = value;
		}
	}
	
	public bool UrbanLocked {
		get{ 
			return player.UrbanLocked;
		}
		set{ 
			player.UrbanLocked = value;
		}
	}

	public bool RemoveAds{
		get{
			return true;
		}
		set{ 
			player.RemoveAds = value;
		}
	}

	public bool GuideEd{
		get{ 
			return player.Guideed;
		}
		set{ 
			player.Guideed = value;
		}
	}

	public bool Gift0 {
		get{ 
			return player.Gift0;
		}
		set{ 
			player.Gift0 = value;
		}
	}

	public bool Gift1 {
		get{ 
			return player.Gift1;
		}
		set{ 
			player.Gift1 = value;
		}
	}

	public bool Gift2 {
		get{ 
			return player.Gift2;
		}
		set{ 
			player.Gift2 = value;
		}
	}

	public int PlayNum {
		get{ 
			return player.Playnum;
		}
		set{ 
			player.Playnum = value;
		}
	}
	public int StartNum {
		get{ 
			return player.Startnum;
		}
		set{ 
			player.Startnum = value;
		}
	}
}
