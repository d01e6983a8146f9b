/*
 * Keeps one car's state in PreviewLabs PlayerPrefs under keys made of a constant prefix plus the
 * car id, and reads its fixed data from GameData tables indexed by that id. The constructor loads
 * the lock flag, four upgrade levels and colour, and each setter writes its value back to the same
 * key. The cost and stat properties index the per-car GameData rows by the current level, and the
 * Next ones read one level further.
 */
using UnityEngine;
using PreviewLabs;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class Car{
	/// <summary>
	/// A prefix with the id appended, e.g. "C.active" + 3 gives "C.active3", so each car has its
	/// own saved entry.
	/// </summary>
	public const string STR_CARACTIVE = "C.active";
	public const string INT_SPEEDLEVEL = "INT_SPEEDLEVEL";
	public const string INT_BRAKELEVEL = "INT_BRAKELEVEL";
	public const string INT_FUELLEVEL = "INT_FUELLEVEL";
	public const string INT_ACCLEVEL = "INT_ACCLEVEL";
	public const string STR_COLOR = "STR_COLOR";
	public CarLevel carLevel;
	public float currentFuel;//当前油量
	public float brakePower;//刹车力度
	public float enginePower;//为小车提供动力的因素
	public int id;
	private bool locked;
	private int fuelLevel;//油量等级
	private int speedLevel;//速度等级
	private int brakeLevel;//刹车等级
	private int accLevel;//加速等级
	public float maxSteerAngle;//大于maxSteerAngle转弯角度越大 
	public Color color;
	public string name;
	private bool coinsOrDia;
	public int price;

	/// <summary>
	/// id must be a valid index into GameContext prefabs and into every per-car GameData table used
	/// here. A car with nothing saved starts locked (default true), at level 0 in all four stats,
	/// with colour c.
	/// </summary>
	public Car(int id,Color c){
		this.id = id;
		this.name = GameContext.gameContext.prefabs[id].name;
		this.carLevel = (CarLevel)GameData.CarLevel[id];
		this.locked = PlayerPrefs.GetBool (STR_CARACTIVE + id, true);
		this.speedLevel = PlayerPrefs.GetInt (INT_SPEEDLEVEL + id, 0);
		this.brakeLevel = PlayerPrefs.GetInt (INT_BRAKELEVEL + id, 0);
		this.fuelLevel = PlayerPrefs.GetInt (INT_FUELLEVEL + id, 0);
		this.accLevel = PlayerPrefs.GetInt (INT_ACCLEVEL + id, 0);
		this.color = PlayerPrefs.GetColor (STR_COLOR + id, c);
		// True only when this car's GameData entry is 0.
		this.coinsOrDia = GameData.coinsOrDia [id]== 0;
		this.price = GameData.price [id];
	}

	public bool Locked{
		set{
			this.locked = value;

			// Only this setter flushes at once; the level setters below set the value without
			// calling Flush.
			PlayerPrefs.SetBool (Car.STR_CARACTIVE + id, value);
			PlayerPrefs.Flush ();
		}
		get{ 
			return this.locked;
		}
	}

	public int SpeedLevel{
		get{ 
			return this.speedLevel;
		}

		set{
			this.speedLevel = value;
			PlayerPrefs.SetInt (Car.INT_SPEEDLEVEL + id, value);
		}
	}

	public int BrakeLevel{
		get{
			return this.brakeLevel;
		}
		set{ 
			this.brakeLevel = value;
			PlayerPrefs.SetInt (Car.INT_BRAKELEVEL + id, value);
		}
	}

	public int FuelLevel{
		get{
			return this.fuelLevel;
		}
		set{ 
			this.fuelLevel = value;
			PlayerPrefs.SetInt (Car.INT_FUELLEVEL + id, value);
		}
	}

	public int AccLevel{
		get{ 
			return this.accLevel;
		}
		set{ 
			this.accLevel = value;
			PlayerPrefs.SetInt (Car.INT_ACCLEVEL + id, value);
		}
	}

	/// <summary>
	/// Level 4 counts as the top, and &gt;= makes any higher saved level read as maxed too.
	/// </summary>
	public bool SpeedMax{
		get{ 
			return this.speedLevel >= 4;
		}
	}

	public bool FuelMax{
		get{ 
			return this.fuelLevel >= 4;
		}
	}

	public bool BrakeMax{
		get{ 
			return this.brakeLevel >= 4;
		}
	}

	public bool AccMax{
		get{ 
			return (this.accLevel >= 4);
		}
	}

	/// <summary>
	/// The cost is the table entry at the current level, e.g. speedLevel 0 reads upMaxSpeed[id][0].
	/// </summary>
	public int NextSpeedCoins{
		get{ 
			return GameData.upMaxSpeed [id] [this.speedLevel];
		}
	}

	public int NextBrakeCoins{
		get{ 
			return GameData.upBrake [id] [this.brakeLevel];
		}
	}

	public int NextFuelCoins{
		get{ 
			return GameData.upFuel [id] [this.fuelLevel];
		}
	}

	public int NextAccCoins{
		get{ 
			return GameData.upAcc [id] [this.accLevel];
		}
	}

	public float CurrentMaxSpeed{
		get{ 
			return GameData.carSpeed [id] [this.speedLevel];
		}
	}

	/// <summary>
	/// Reads the entry one past the current level, e.g. speedLevel 2 reads carSpeed[id][3].
	/// </summary>
	public float NextMaxSpeed{
		get{ 
			return GameData.carSpeed [id] [this.speedLevel + 1];
		}
	}

	public float CurrentBrake{
		get{ 
			return GameData.carBrake [id] [this.brakeLevel];
		}
	}

	public float NextBrake{
		get{ 
			return GameData.carBrake [id] [this.brakeLevel + 1];
		}
	}

	public float CurrentFuel{
		get{ 
			return GameData.carFuel [id] [this.fuelLevel];
		}
	}

	public float NextFuel{
		get{ 
			return GameData.carFuel [id] [this.fuelLevel + 1];
		}
	}

	public float CurrentAcc{
		get{ 
			return GameData.carAcc [id][this.accLevel];
		}
	}

	public float NextAcc{
		get{ 
			return GameData.carAcc [id][this.accLevel + 1];
		}
	}

	public bool CoinsOrDia{
		get{
			return this.coinsOrDia;
		}
	}
}
