/*
 * Persistent bootstrap component. The first instance survives scene loads and keeps the screen
 * awake. It creates the managers, whose constructors register their static Instance. In test mode
 * it unlocks every car, map and tier, and it initialises sound. GetDia turns a purchased product
 * id into rewards and then refreshes the car and shop views.
 */
using UnityEngine;
using UnityEngine.Advertisements;

using GalroZa.Store;
using LtInspector;

public class GameContext : MonoBehaviour
{

	public static GameContext gameContext;

	public bool isTest;
	public PlayShare[] prefabs;
	public GameObject[] AICars;

	private void Awake()
	{
		// A later copy, for example from reloading a scene that contains this object, destroys
		// itself and returns. This stops the managers from being built again and their static
		// Instance fields from being replaced.
		if (gameContext)
		{
			Destroy (this.gameObject);
			return;
		}
		DontDestroyOnLoad (this.gameObject);
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		gameContext = this;


		GameManager.SetPackage ("com.speedcar.highwaydrifting");

		var gt = new GameInterfaceImp();
		gt.SetInterface(gt);

		// Each manager constructor shown sets its class's static Instance, so other code reaches
		// them through Instance rather than these locals. CarManager indexes cars[0] during Init,
		// so prefabs must not be empty.
		var cm = new CarManager (prefabs);
		var pm = new PlayerManager ();
		var sm = new SetManager ();
		var mm = new MapManager ();
		var gmg = new GameMgr ();
		var rm = new ResManager ();

	
		// Runs after the constructors, so it overrides any locked state they set up.
		if (isTest)
		{
			for (int i = 0; i < cm.cars.Count; i++)
			{
				cm.cars [i].Locked = false;
			}
			for(int i=0;i<mm.mapList.Count;i++){
				mm.mapList [i].Locked = false;
			}

			pm.AmaterueLocked = false;
			pm.UrbanLocked = false;
			pm.ClubLocked = false;
			pm.ProfessionalLocked = false;
			pm.ClassicLocked = false;
		}

		// SoundManager must sit on this same GameObject, or GetComponent returns null here.
		gameObject.GetComponent<SoundManager>().Init();
	}

	/// <summary>
	/// Each diamonds case shows and adds the amount stored at the matching position of
	/// GameData.diamonds, not the number written in the id. For example, "210.diamonds" uses
	/// diamonds[1]. An unmatched id only refreshes the views.
	/// </summary>
	public void GetDia(string str)
	{
		var a = "Get ";
		var b = " Diamonds";
		switch (str)
		{
		case "100.diamonds":
			MessageWindow.Instance.ShowMessage(a+ GameData.diamonds[0] + b);
			PlayerManager.Instance.AddTickets(GameData.diamonds[0]);
			break;
		case "210.diamonds":
			MessageWindow.Instance.ShowMessage(a+ GameData.diamonds[1] + b);
			PlayerManager.Instance.AddTickets(GameData.diamonds[1]);
			break;
		case "340.diamonds":
			MessageWindow.Instance.ShowMessage(a+ GameData.diamonds[2] + b);
			PlayerManager.Instance.AddTickets(GameData.diamonds[2]);
			break;
		case "600.diamonds":
			MessageWindow.Instance.ShowMessage(a+ GameData.diamonds[3] + b);
			PlayerManager.Instance.AddTickets(GameData.diamonds[3]);
			break;
		case "950.diamonds":
			MessageWindow.Instance.ShowMessage(a+ GameData.diamonds[4] + b);
			PlayerManager.Instance.AddTickets(GameData.diamonds[4]);
			break;
		case "2000.diamonds":
			MessageWindow.Instance.ShowMessage(a+ GameData.diamonds[5] + b);
			PlayerManager.Instance.AddTickets(GameData.diamonds[5]);
			break;
		case "3500.diamonds":
			MessageWindow.Instance.ShowMessage(a+ GameData.diamonds[6] + b);
			PlayerManager.Instance.AddTickets(GameData.diamonds[6]);
			break;
		case "7500.diamonds":
			MessageWindow.Instance.ShowMessage(a+ GameData.diamonds[7] + b);
			PlayerManager.Instance.AddTickets(GameData.diamonds[7]);
			break;
		case "removeads":
			PlayerManager.Instance.RemoveAds = true;
			MessageWindow.Instance.ShowMessage("RemoveAds Successfully");
			PanelBase<CarsView>.Instance.btnRemoveAds.gameObject.SetActive(false);
			break;
		// The gift cases unlock fixed car positions, so gift2 needs at least 13 cars. Each gift
		// case also makes one of the unlocked cars current.
		case "gift1":
			CarManager.Instance.cars[4].Locked = false;
			CarManager.Instance.cars[6].Locked = false;
			CarManager.Instance.currentCar = CarManager.Instance.cars[6];
			PlayerManager.Instance.Gift0 = true;
			MessageWindow.Instance.ShowMessage("Get Gift");
			break;
		case "gift2":
			CarManager.Instance.cars[8].Locked = false;
			CarManager.Instance.cars[10].Locked = false;
			CarManager.Instance.cars[12].Locked = false;
			CarManager.Instance.currentCar = CarManager.Instance.cars[12];
			PlayerManager.Instance.Gift1 = true;
			MessageWindow.Instance.ShowMessage("Get Gift");
			break;
		case "gift3":
			// Unlocks every car, selects the last one and sets all three gift flags.
			for (int i = 0; i < CarManager.Instance.cars.Count; i++)
			{
				CarManager.Instance.cars[i].Locked = false;
			}
			CarManager.Instance.currentCar = CarManager.Instance.cars[CarManager.Instance.cars.Count-1];
			PlayerManager.Instance.Gift0 = true;
			PlayerManager.Instance.Gift1 = true;
			PlayerManager.Instance.Gift2 = true;
			MessageWindow.Instance.ShowMessage("Get All Car And Gift");
			break;
		case "30.nos":
			PlayerManager.Instance.AddNos(30);
			// Only the nos cases check MessageWindow for null. The other cases assume it exists.
			if (MessageWindow.Instance != null)
			{
				MessageWindow.Instance.ShowMessage("Get 30 Nos");
			}

			break;
		case "75.nos":
			PlayerManager.Instance.AddNos(75);
			if (MessageWindow.Instance != null)
			{
				MessageWindow.Instance.ShowMessage("Get 75 Nos");
			}
			break;
		case "150.nos":
			PlayerManager.Instance.AddNos(150);
			if (MessageWindow.Instance != null)
			{
				MessageWindow.Instance.ShowMessage("Get 150 Nos");
			}
			break;
		}
        // Runs after every case, including unmatched ids, so both views' Instance must exist.
        PanelBase<CarsView>.Instance.UpdateTickets();
        PanelBase<ShopView>.Instance.UpdateShopInfo();


    }

}
