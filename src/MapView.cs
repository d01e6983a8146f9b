/*
 * A Unity UI panel for picking a difficulty tier, browsing that tier's maps and starting a race.
 * Awake wires each tier button and each lock overlay to a handler, passing a tier index from 0 to
 * 4. Start caches the resting positions that the slide animations return to. Choosing a tier
 * copies that tier's Map objects from MapManager into MapArgs, rebuilds the instantiated item list
 * in mapContainer, then parents the marker to the current map's item and centres the container on
 * it one frame later. MapManager.Instance.currentMap is the shared selection read by every detail
 * and play-button update.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class MapView : PanelBase<MapView>
{

    public Button btnBack;
    public Button btnPlay;
    public Button btnAmateur;
    public Button btnUnLockedAmateur;
    public Button btnUrban;
    public Button btnUnLockedUrban;
    public Button btnClub;
    public Button btnUnLockedClub;
    public Button btnProfessional;
    public Button btnUnLockedProfe;
    public Button btnClassic;
    public Button btnUnLockedClassic;
    public Button btnOpenShop;
    public Button btnGetNos;
    public Button btnOk;
    public Button btnCancel;
    public Button btnClose;
    public Button btnGetFree;

    public Text txtstarAmateur;
    public Text txtUnLockedAmateur;

    public Text txtstarUrban;
    public Text txtUnLockedUrban;

    public Text txtstarClub;
    public Text txtUnLockedClub;

    public Text txtstarProfessional;
    public Text txtUnLockedProfe;

    public Text txtstarClassic;
    public Text txtUnLockedClassic;

    public Text txtLimitCar;
    public Text txtBestTime;
    public Text txtMapDes;
    public Text txtPlayerTickets;
    public Text txtPlayerCoins;
    public Text txtPlayerNos;
    public Text txtPlayerStars;

    public Image imgShowAdGetNos;
    public Image imgSelectGameLevel;
    public Image imgSelectGameMap;
    public Image imgCurrentMap;
    public Image imgBtnPlayFrom;
    public Image imgMask;

    public GameObject carContatiner;
    public GameObject Load;
    public RectTransform mapContainer;
    public GameObject selectMap;

    /// <summary>
    /// The arrays are looked up by map fields: sceneName and sceneSprite by sceneId, modename and
    /// modedes by gameMode, and cardes by limitCar cast to int. Each array must cover every value
    /// those fields take, or building items or showing details throws IndexOutOfRangeException.
    /// </summary>
    public string[] sceneName;
    public Sprite[] sceneSprite;
    public string[] cardes;
    public string[] modedes;
    public string[] modename;

    /// <summary>
    /// Holds the items built for the shown tier, in the same order as that tier's map list. An
    /// index from IndexOf or from an item's click therefore addresses the matching item.
    /// </summary>
    public List<GameObject> mapList;

    private RectTransform imgSelectGameLevelRct;
    private Vector3 imgSelectGameLevelPos;
    private RectTransform imgSelectGameMapRct;
    private Vector3 imgSelectGameMapPos;
    private RectTransform BtnPlayRct;
    private Vector3 imgBtnPlayFromPos;
    private Vector3 imgBtnPlayToPos;


    /// <summary>
    /// Set in ShowSelectGameMapList as the container's new width.
    /// </summary>
    private float width;
    /// <summary>
    /// World x of the panel root, captured in Start. SetMapContainerPos shifts the container so the
    /// selected item lands on this x.
    /// </summary>
    private float centrePosX;


    public override void Awake()
    {
        base.Awake();
        RegisterBtn(btnPlay, OnBtnPlayClick);
        RegisterBtn(btnBack, OnBtnBackClick);
        RegisterBtn(btnOpenShop, OnOpenShowPanel);
        RegisterBtn(btnGetNos, () => ShopView.Instance.ShowShopNosPanel());
        // The trailing number is the tier index. 0 to 4 mean Amateur, Urban, Club, Professional
        // and Classic, both here and in ShowSelectGameMaps and OnBtnUnMapLockedClick.
        RegisterBtn(btnAmateur, SelectedLevel, 0);
        RegisterBtn(btnUrban, SelectedLevel, 1);
        RegisterBtn(btnClub, SelectedLevel, 2);
        RegisterBtn(btnProfessional, SelectedLevel, 3);
        RegisterBtn(btnClassic, SelectedLevel, 4);
        RegisterBtn(btnUnLockedAmateur, OnBtnUnMapLockedClick, 0);
        RegisterBtn(btnUnLockedUrban, OnBtnUnMapLockedClick, 1);
        RegisterBtn(btnUnLockedClub, OnBtnUnMapLockedClick, 2);
        RegisterBtn(btnUnLockedProfe, OnBtnUnMapLockedClick, 3);
        RegisterBtn(btnUnLockedClassic, OnBtnUnMapLockedClick, 4);
        // Cancel and close on the ad prompt both go to LoadGame, so dismissing the prompt still
        // starts the race. Only btnOk takes the rewarded-video path.
        RegisterBtn(btnCancel, LoadGame);
        RegisterBtn(btnClose, LoadGame);
        RegisterBtn(btnOk, OnBtnGetFreeNosClick);
        RegisterBtn(btnGetFree, OnBtnGetFreeCoinsClick);
    }

    void Start()
    {
        // These cached local positions are the targets of the later slide-in animations. They must
        // be read before ShowSelectGameLevel or ShowSelectGameMapList uses them.
        imgSelectGameLevelRct = imgSelectGameLevel.GetComponent<RectTransform>();
        imgSelectGameLevelPos = imgSelectGameLevelRct.localPosition;

        BtnPlayRct = btnPlay.GetComponent<RectTransform>();
        imgBtnPlayToPos = BtnPlayRct.localPosition;

        imgSelectGameMapRct = imgSelectGameMap.GetComponent<RectTransform>();
        imgSelectGameMapPos = imgSelectGameMapRct.localPosition;

        centrePosX = UIGameObject.transform.position.x;

        Debug.Log(mapContainer.transform.localPosition);
    }

    void OnBtnGetFreeCoinsClick()
    {
        Debug.Log("+++ Coin_2");
        // Before the video call starts, the reward kind is recorded: type 2 with AdGetType.Coins
        // here, and type 6 with AdGetType.Nos in OnBtnGetFreeNosClick.
        AdVedioCallBack.videoType = 2;
        GameMgr.gt = AdGetType.Coins;
        GameManager.GetFreeCoint();
    }

    void OnBtnGetFreeNosClick()
    {
        Debug.Log("+++ Nos_1");
        AdVedioCallBack.videoType = 6;
        GameMgr.gt = AdGetType.Nos;
        GameManager.GetFreeCoint();
    }

    void OnBtnUnMapLockedClick(int i)
    {
        // The unlock cost comes from GameData.unLockedDiamond by tier index. When GetTickets
        // returns false, the player sees the message, the shop opens on page 0 and the tier stays
        // locked.
        int mp = GameData.unLockedDiamond[i];

        if (!PlayerManager.Instance.GetTickets(mp))
        {
            MessageWindow.Instance.ShowMessage("NOT Enough Diamond");
            ShopView.Instance.ShowShopNomalPanel(0);
            return;
        }
        // An index outside 0 to 4 clears no flag. It still reaches ShowSelectGameMaps, which then
        // works on an empty list.
        switch (i)
        {
            case 0:
                PlayerManager.Instance.AmaterueLocked = false;
                break;
            case 1:
                PlayerManager.Instance.UrbanLocked = false;
                break;
            case 2:
                PlayerManager.Instance.ClubLocked = false;
                break;
            case 3:
                PlayerManager.Instance.ProfessionalLocked = false;
                break;
            case 4:
                PlayerManager.Instance.ClassicLocked = false;
                break;
        }

        // The lock flag is cleared first so the tier's maps open at once. UpdateTopText then shows
        // the reduced balance, and the overlays are re-synced so the bought tier's overlay
        // disappears.
        ShowSelectGameMaps(i);
        UpdateTopText();
        btnUnLockedAmateur.gameObject.SetActive(PlayerManager.Instance.AmaterueLocked);
        btnUnLockedUrban.gameObject.SetActive(PlayerManager.Instance.UrbanLocked);
        btnUnLockedClub.gameObject.SetActive(PlayerManager.Instance.ClubLocked);
        btnUnLockedProfe.gameObject.SetActive(PlayerManager.Instance.ProfessionalLocked);
        btnUnLockedClassic.gameObject.SetActive(PlayerManager.Instance.ClassicLocked);
        MessageWindow.Instance.ShowMessage("Unlocked successfully");
    }

    void OnOpenShowPanel()
    {
        ShopView.Instance.ShowShopNomalPanel(0);
    }

    void OnBtnPlayClick()
    {
        // Play only opens the ad prompt. The game is loaded from that prompt's buttons through
        // LoadGame or LoadGameByVideo.
        imgShowAdGetNos.gameObject.SetActive(true);
    }

    public void LoadGameByVideo()
    {
        // Unlike LoadGame, this shows the mask and loading object directly, with no sound and no
        // GameManager.LoadGame call.
        imgMask.gameObject.SetActive(true);
        Load.SetActive(true);
    }

    public void LoadGame()
    {
        imgMask.gameObject.SetActive(true);
        SoundManager.Instance.PlayAudio("TapOK");
        // The mask turns on at once. The Load object turns on only when GameManager.LoadGame
        // invokes the callback.
        GameManager.LoadGame(() => Load.SetActive(true));
    }

    void OnBtnBackClick()
    {
        SoundManager.Instance.PlayAudio("TapLightly");
        // Back has two levels: from the map list it returns to the tier view, and from the tier
        // view it hides the panel and reopens CarsView.
        if (imgSelectGameMap.gameObject.activeSelf)
        {
            ShowSelectGameLevel();
        }
        else
        {
            HidePanel();
            CarsView.Instance.ShowPanel();
            AdVedioCallBack.Instance.DoDelay("10");
        }
    }

    void SelectedLevel(int i)
    {
        ShowSelectGameMaps(i);
        SoundManager.Instance.PlayAudio("TapList");
    }

    public void ShowPanel()
    {
        UIGameObject.SetActive(true);
        // ShowPanel hides carContatiner and HidePanel restores it, so the two are never shown
        // together by these methods.
        carContatiner.SetActive(false);
        UpdateTopText();
    }

    public void HidePanel()
    {
        UIGameObject.SetActive(false);
        carContatiner.SetActive(true);
    }

    public void UpdateTopText()
    {
        txtPlayerCoins.text = PlayerManager.Instance.Coins.ToString();
        txtPlayerTickets.text = PlayerManager.Instance.Tickets.ToString();
        txtPlayerStars.text = PlayerManager.Instance.Star.ToString();
        txtPlayerNos.text = PlayerManager.Instance.Nos.ToString();
    }

    public void ShowSelectGameLevel()
    {
        ShowPanel();
        // The marker is moved back under the map panel. Otherwise it would be destroyed along with
        // its parent item when ShowSelectGameMapList destroys the old items.
        imgCurrentMap.transform.SetParent(imgSelectGameMap.transform);
        imgSelectGameMap.gameObject.SetActive(false);

        btnUnLockedAmateur.gameObject.SetActive(PlayerManager.Instance.AmaterueLocked);
        btnUnLockedUrban.gameObject.SetActive(PlayerManager.Instance.UrbanLocked);
        btnUnLockedClub.gameObject.SetActive(PlayerManager.Instance.ClubLocked);
        btnUnLockedProfe.gameObject.SetActive(PlayerManager.Instance.ProfessionalLocked);
        btnUnLockedClassic.gameObject.SetActive(PlayerManager.Instance.ClassicLocked);

        txtUnLockedAmateur.text = GameData.unLcokedStars[0].ToString();
        txtUnLockedUrban.text = GameData.unLcokedStars[1].ToString();
        txtUnLockedClub.text = GameData.unLcokedStars[2].ToString();
        txtUnLockedProfe.text = GameData.unLcokedStars[3].ToString();
        txtUnLockedClassic.text = GameData.unLcokedStars[4].ToString();

        // Each label shows earned stars over the maximum of 3 per map. For example, a tier of 12
        // maps with 20 stars earned shows "20/36".
        txtstarAmateur.text = MapManager.Instance.AmateurStar + "/" + MapManager.Instance.Amateur.Count * 3;
        txtstarUrban.text = MapManager.Instance.UrbanStar + "/" + MapManager.Instance.Urban.Count * 3;
        txtstarClub.text = MapManager.Instance.ClubStar + "/" + MapManager.Instance.Club.Count * 3;
        txtstarProfessional.text = MapManager.Instance.ProfessionalStar + "/" + MapManager.Instance.Professional.Count * 3;
        txtstarClassic.text = MapManager.Instance.ClassicStar + "/" + MapManager.Instance.Classic.Count * 3;

        // The tier panel slides in over 0.3 s, from one screen width to the right back to its
        // cached position.
        Vector3 laghtePose = new Vector3(imgSelectGameLevelPos.x + Screen.width, imgSelectGameLevelPos.y, imgSelectGameLevelPos.z);
        UIAnimation.Instance.TransfromPosition(imgSelectGameLevelRct, laghtePose, imgSelectGameLevelPos, 0.3f, 0, false);
    }

    void ShowSelectGameMaps(int level)
    {
        int defaultindex = 0;
        // maps receives a copy of each Map's fields, in list order, so item index i matches
        // mapobjs[i].
        List<MapArgs> maps = new List<MapArgs>();

        List<Map> mapobjs = new List<Map>();
        // A level outside 0 to 4 leaves mapobjs as the empty list created above.
        switch (level)
        {
            case 0:
                mapobjs = MapManager.Instance.Amateur;
                break;
            case 1:
                mapobjs = MapManager.Instance.Urban;
                break;
            case 2:
                mapobjs = MapManager.Instance.Club;
                break;
            case 3:
                mapobjs = MapManager.Instance.Professional;
                break;
            case 4:
                mapobjs = MapManager.Instance.Classic;
                break;
        }



        for (int i = 0; i < mapobjs.Count; i++)
        {
            MapArgs arg = new MapArgs();
            arg.id = mapobjs[i].Id;
            arg.sceneId = mapobjs[i].sceneId;
            arg.gameMode = (int)mapobjs[i].gameMode;
            arg.limitCar = (int)mapobjs[i].limitCar;
            arg.locked = mapobjs[i].Locked;
            arg.star = mapobjs[i].StarNum;
            arg.bestMin = mapobjs[i].BestMinute;
            arg.bestSecond = mapobjs[i].BestSecond;
            arg.bestMillisecond = mapobjs[i].BestMillisecond;
            arg.lockedStarNum = mapobjs[i].StarLocked;
            maps.Add(arg);
        }

        ShowSelectGameMapList(maps);

        // The IndexOf below needs currentMap to be in this tier's list after OtherListMap. An
        // index of -1 would make mapList[index] in ShowSelectMap throw.
        if (!mapobjs.Contains(MapManager.Instance.currentMap))
        {
            MapManager.Instance.OtherListMap(level);
        }
        defaultindex = mapobjs.IndexOf(MapManager.Instance.currentMap);
        // isOneList is false here, so the container is recentred on the marker after the list is
        // rebuilt.
        ShowSelectMap(MapManager.Instance.currentMap.Id, defaultindex, false);
    }


    private void ShowSelectGameMapList(List<MapArgs> args)
    {
        // The previous tier's items are destroyed and the list is replaced before new items are
        // added.
        for (int i = 0; i < mapList.Count; i++)
        {
            Destroy(mapList[i]);
        }

        mapList = new List<GameObject>();

        // The tier panel slides out to the right from wherever it is now. The map panel slides in
        // from one screen width to the left, starting 0.1 s later.
        Vector3 lightPos = new Vector3(imgSelectGameMapPos.x - Screen.width, imgSelectGameMapPos.y, imgSelectGameMapPos.z);
        Vector3 laghtePos = new Vector3(imgSelectGameLevelPos.x + Screen.width, imgSelectGameLevelPos.y, imgSelectGameLevelPos.z);
        UIAnimation.Instance.TransfromPosition(imgSelectGameLevelRct, imgSelectGameLevelRct.localPosition, laghtePos, 0.3f, 0, true);
        UIAnimation.Instance.TransfromPosition(imgSelectGameMapRct, lightPos, imgSelectGameMapPos, 0.3f, 0.1f, false);
        imgSelectGameLevel.gameObject.SetActive(false);
        imgSelectGameMap.gameObject.SetActive(true);

        float itemHeight = 295;

        // The width is the item count divided by two, rounded up, times 295. For example, 7 maps
        // give (int)3.5 + 1 = 4, so the width is 1180, and 6 maps give 3, so 885. Only the x size
        // changes.
        if (args.Count % 2 == 0)
        {
            width = args.Count * 0.5f;
        }
        else
        {
            width = (int)(args.Count * 0.5f) + 1;
        }
        width = width * itemHeight;
        mapContainer.sizeDelta = new Vector2(width, mapContainer.sizeDelta.y);

        for (int i = 0; i < args.Count; i++)
        {
            GameObject item = Instantiate(selectMap);
            // After parenting, scale and local position are set explicitly. Item i is placed at y
            // = -i × (item height + 10), so items stack downward.
            item.transform.parent = mapContainer;
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = new Vector3(0, -(i * (item.GetComponent<RectTransform>().sizeDelta.y + 10)), 0);
            MapSelelct map = item.GetComponent<MapSelelct>();
            // The position index i goes to the item along with the map id. MapClick later receives
            // both and uses the index to find the item in mapList.
            map.Init(args[i].id, i, sceneName[args[i].sceneId], sceneSprite[args[i].sceneId], modename[args[i].gameMode], args[i].star, args[i].lockedStarNum, args[i].locked);
            map.Click += MapClick;
            mapList.Add(item);
        }

        imgSelectGameLevel.gameObject.SetActive(false);
        imgSelectGameMap.gameObject.SetActive(true);
    }

    /// <summary>
    /// id selects from MapManager.mapList, and index selects from this panel's mapList. The
    /// clicked-map path passes isOneList true so the container is not moved.
    /// </summary>
    void ShowSelectMap(int id, int index, bool isOneList)
    {

        txtLimitCar.gameObject.GetComponent<ColorAni>().StartShow(CarManager.Instance.currentCar.Locked);
        MapManager.Instance.currentMap = MapManager.Instance.mapList[id];
        MapManager.Instance.ContinerMap();
        // The marker is parented to the chosen item and zeroed, so it sits on that item.
        // SetMapContainerPos later measures that item's position through this parent.
        imgCurrentMap.transform.SetParent(mapList[index].transform);
        imgCurrentMap.transform.localPosition = Vector3.zero;
        ShowSelectMap();
        if (!isOneList)
        {
            StartCoroutine(SetMapContainerPos());
        }
    }

    IEnumerator SetMapContainerPos()
    {

        // Yields one frame before reading positions, after the items and the marker have been
        // reparented.
        yield return 1;
        // For example, with centre x 540 and the item at x 900, distance is -360 and the container
        // moves left by 360.
        float distance = centrePosX - imgCurrentMap.transform.parent.transform.position.x;
        mapContainer.transform.position += new Vector3(distance, 0, 0);

    }

    void ShowSelectMap()
    {
        // The time is shown as minutes:seconds:hundredths, with BestMillisecond multiplied by 100
        // and truncated. For example, 1, 5 and 0.456 display as "01:05:45".
        txtBestTime.text = MapManager.Instance.currentMap.BestMinute.ToString("00") + ":" + MapManager.Instance.currentMap.BestSecond.ToString("00") + ":" + ((int)(MapManager.Instance.currentMap.BestMillisecond * 100)).ToString("00");
        txtLimitCar.text = cardes[(int)MapManager.Instance.currentMap.limitCar];
        txtMapDes.text = modedes[(int)MapManager.Instance.currentMap.gameMode];

        // Play is enabled only when the map is unlocked and either it allows any car or the
        // current car's level matches the map's limit exactly.
        if (MapManager.Instance.currentMap.limitCar == CarLevel.AnyCar || MapManager.Instance.currentMap.limitCar == CarManager.Instance.currentCar.carLevel)
        {
            btnPlay.interactable = !MapManager.Instance.currentMap.Locked;
        }
        else
        {
            btnPlay.interactable = false;
        }

        // The play button slides over 0.2 s from imgBtnPlayFrom's position to the button's own
        // local position as read now.
        imgBtnPlayFromPos = imgBtnPlayFrom.GetComponent<RectTransform>().localPosition;
        imgBtnPlayToPos = BtnPlayRct.localPosition;

        UIAnimation.Instance.TransfromPosition(BtnPlayRct, imgBtnPlayFromPos, imgBtnPlayToPos, 0.2f, 0);

    }

    public void MapClick(int id, int index)
    {
        // Called from an item's Click event. It selects the map without recentring the container.
        ShowSelectMap(id, index, true);
        SoundManager.Instance.PlayAudio("TapList");
    }
}
