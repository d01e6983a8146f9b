/*
 * Builds the host's scenes in code, with one builder for the garage and one for every race scene.
 * Register maps scene names to these builders. Garage first fills a static prefab cache through
 * Prefabs, which runs only once. It then creates a context object and a canvas while both are
 * inactive, wires fields, moves placeholder boxes with Under and Into, hides panels, and activates
 * the context before the canvas. Race lays waypoints on a circle, adds two levels, input, camera
 * and race UI in the same way, and activates the world before its canvas.
 */
using System;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;
using StandIn;

/// <summary>
/// The host's scenes, as the editor would hold them: roots, the scripts on them, arrays, values and a
/// few placements; every reference left unset is a blank placeholder named after its field.
/// "Garage" is the menu and garage; a number names a race scene; "Guide" is the tutorial race.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Radius of the circular track, used by TrackPoint and by Pose for spawn and camera positions
    /// (97, 100, 103 or 120 units).
    /// </summary>
    public const float TrackRadius = 100f;
    /// <summary>
    /// Number of waypoints around the circle, 360/36 = 10 degrees apart; Level also derives the
    /// backward start rank from it (35).
    /// </summary>
    public const int TrackPoints = 36;
    /// <summary>
    /// Race scenes are named "0" to "4". The per-scene sprite arrays (map pictures, loading
    /// pictures, minimaps) and map.sceneName all have this many entries.
    /// </summary>
    public const int SceneCount = 5;

    /// <summary>
    /// Static cache filled by the first Prefabs call and kept across scene builds, so every later
    /// Garage build hands the same prefab objects to GameContext.
    /// </summary>
    static PlayShare[] cars;
    static GameObject[] rivals;
    static GameObject mapItem;

    /// <summary>
    /// Thirteen names, one player car each, matching the 13 car ids of the GameData tables; the
    /// index here becomes the car's index in game.prefabs.
    /// </summary>
    static string[] CarNames = { "Sparrow", "Lynx", "Falcon", "Hornet", "Cobra", "Panther", "Raven", "Mamba", "Phantom", "Tempest", "Vortex", "Zenith", "Nova" };
    /// <summary>
    /// Each name becomes an AudioClip asset in SoundManager.allClips in this order; views play
    /// clips by these names, e.g. "TapLightly" on the garage back button.
    /// </summary>
    static string[] Clips = { "menu_play", "click", "TapOK", "TapLightly", "TapList", "CarUnlock", "Painting", "UpSucced", "lap_count", "RaceStart", "Nos1", "Nos2", "BGM0", "BGM1", "BGM2", "BGM3", "BGM4" };

    public static void Register()
    {
        // Only the exact name "Garage" builds the garage.
        Host.RegisterScene(n => n == "Garage", Garage);
        // && binds tighter than ||, so this reads as "Guide" or a number 0..4: "3" builds a race,
        // while "5", "-1" and "abc" match neither predicate.
        Host.RegisterScene(n => n == "Guide" || int.TryParse(n, out int id) && id >= 0 && id < SceneCount, Race);
    }

    // ---- building blocks ----

    static GameObject Obj(string name, Transform parent)
    {
        // A null parent leaves the object at the scene root.
        GameObject go = new GameObject(name);
        // worldPositionStays is false, so the new object keeps its zero local position inside the
        // parent.
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>
    /// Each component gets its own new object named after it.
    /// </summary>
    static T Add<T>(string name, Transform parent) where T : Component { return Obj(name, parent).AddComponent<T>(); }

    /// <summary>
    /// Objects are named name0 to name(count-1); a count of 0 gives an empty array and creates
    /// nothing.
    /// </summary>
    static T[] Many<T>(string name, int count, Transform parent) where T : Component
    {
        T[] all = new T[count];
        for (int i = 0; i < count; i++) all[i] = Add<T>(name + i, parent);
        return all;
    }

    /// <summary>
    /// Only the name is set; the asset otherwise holds its type's defaults.
    /// </summary>
    static T Asset<T>(string name) where T : UnityEngine.Object, new() { return new T { name = name }; }

    static Sprite[] Sprites(string name, int count)
    {
        Sprite[] all = new Sprite[count];
        for (int i = 0; i < count; i++) all[i] = Asset<Sprite>(name + i);
        return all;
    }

    /// <summary>Moves a placeholder, with the box it sits in, under another object.</summary>
    static void Under(Component placeholder, Component parent) { Under(placeholder.gameObject, parent.gameObject); }
    /// <summary>
    /// Reparents the placeholder's own parent, the box it sits in, not the placeholder, so the
    /// placeholder must have a parent; on a root object transform.parent is null and the call
    /// throws.
    /// </summary>
    static void Under(GameObject placeholder, GameObject parent) { placeholder.transform.parent.SetParent(parent.transform, false); }
    /// <summary>
    /// Boxes are moved in argument order, so each one becomes the last child at that moment and
    /// later arguments sit after earlier ones.
    /// </summary>
    static void Into(Component parent, params Component[] placeholders)
    {
        foreach (Component c in placeholders) Under(c, parent);
    }

    /// <summary>
    /// Deactivates each component's whole object, so callers pass a transform to hide a view's
    /// UIGameObject.
    /// </summary>
    static void Hide(params Component[] all)
    {
        foreach (Component c in all) c.gameObject.SetActive(false);
    }

    /// <summary>
    /// Appends to the existing option list, so option index 0 is the first text given here.
    /// </summary>
    static void Options(Dropdown d, params string[] texts)
    {
        foreach (string t in texts) d.options.Add(new Dropdown.OptionData(t));
    }

    // ---- prefabs ----

    static PlayShare Car(string name, Color color, bool player)
    {
        // Player cars are tagged "Player"; rivals are left untagged.
        GameObject go = Host.Prefab(name);
        go.tag = player ? "Player" : "Untagged";
        PlayShare paint = go.AddComponent<PlayShare>();
        // One shader, whose main colour property is "_DiffuseColor", is shared by both materials;
        // it is assigned before SetColor writes that property.
        Shader diffuse = new Shader { name = "Diffuse", mainColor = "_DiffuseColor" };
        paint.bodyMaterial.shader = paint.spoilerMaterial.shader = diffuse;
        // The body renderer shares bodyMaterial, so recolouring the material repaints the body.
        Add<MeshRenderer>("body", go.transform).sharedMaterial = paint.bodyMaterial;
        paint.bodyMaterial.SetColor("_DiffuseColor", color);
        paint.spoilerMaterial.SetColor("_DiffuseColor", color);
        RCC_CarControllerV3 car = go.AddComponent<RCC_CarControllerV3>();
        // Both flames start off.
        car.Flame1.SetActive(false);
        car.Flame2.SetActive(false);
        car.engineSoundOn.loop = true;
        go.AddComponent<RCC_AICarController>();
        go.AddComponent<Rigidbody>();
        go.AddComponent<MapMarker>();
        return paint;
    }

    static void Prefabs()
    {
        // Later calls return here and keep the first cars, rivals and map item.
        if (cars != null) return;
        cars = new PlayShare[CarNames.Length];
        for (int i = 0; i < cars.Length; i++)
            cars[i] = Car(CarNames[i], Color.Lerp(Color.red, Color.blue, i / (float)cars.Length), true);
        // Seven grey rivals named "Rival 1" to "Rival 7".
        rivals = new GameObject[7];
        for (int i = 0; i < rivals.Length; i++) rivals[i] = Car("Rival " + (i + 1), Color.gray, false).gameObject;

        mapItem = Host.Prefab("MapItem");
        mapItem.AddComponent<Image>();
        Button button = mapItem.AddComponent<Button>();
        MapSelelct item = mapItem.AddComponent<MapSelelct>();
        // Three grey stars under the map item prefab, as in the race result view.
        item.stars = Many<Image>("star", 3, mapItem.transform);
        foreach (Image star in item.stars)
        {
            star.sprite = Asset<Sprite>("star");
            star.color = Color.gray;
        }
        // The unlocked mark and the box of the needed-stars text both start hidden.
        item.UnLocked.SetActive(false);
        item.txtNeedStar.transform.parent.gameObject.SetActive(false);
        // A persistent listener is stored with the button, so a click on an item calls that item's
        // OnBtnClick.
        UnityEventTools.AddPersistentListener(button.onClick, item.OnBtnClick);
    }

    // ---- the garage ----

    static void Garage(string scene)
    {
        Prefabs();
        // The receiver string matches the name of the context object created below.
        Adunion4Unity.Instance.messageReceiver = "GameContext";
        Adunion4Unity.Instance.purchaseMethod = "GetDia";

        GameObject context = new GameObject("GameContext");
        context.SetActive(false);
        GameContext game = context.AddComponent<GameContext>();
        game.prefabs = cars;
        game.AICars = rivals;
        SoundManager sound = context.AddComponent<SoundManager>();
        // Clip assets follow the order of Clips.
        sound.allClips = Array.ConvertAll(Clips, n => Asset<AudioClip>(n));
        context.AddComponent<TimeWJ>();
        context.AddComponent<Ads>();
        context.AddComponent<AdmobAds>();
        context.AddComponent<ChartboostAds>();
        context.AddComponent<UnityAds>();
        context.AddComponent<StoreClass>();
        context.AddComponent<RALMEVELAds>();
        context.AddComponent<SocialAndroid>();

        GameObject canvas = new GameObject("Canvas");
        canvas.SetActive(false);
        canvas.AddComponent<CanvasScaler>();
        Transform root = canvas.transform;
        Add<UIAnimation>("UIAnimation", root);

        MenuView menu = Add<MenuView>("MenuView", root);
        menu.txtTapToPlay.text = "Tap to play";
        // Both boxes move directly under the canvas root, beside the views rather than inside
        // MenuView.
        Under(menu.messageWindow, canvas.transform.GetComponent<CanvasScaler>());
        Under(menu.sign, canvas.transform.GetComponent<CanvasScaler>());
        // Seven sign-in buttons and seven claimed marks, each placed under the sign object.
        menu.sign.btnSigns = Many<Button>("btnSign", 7, menu.sign.transform);
        menu.sign.Geteds = Many<Image>("imgGeted", 7, menu.sign.transform);
        foreach (Image claimed in menu.sign.Geteds) claimed.sprite = Asset<Sprite>("claimed");
        Hide(menu.UIGameObject.transform);

        CarsView garage = Add<CarsView>("CarsView", root);
        // Indexed by the CarLevel code of GameData: 0 C, 1 B, 2 A, 3 S.
        garage.carLevel = new[] { Asset<Sprite>("C"), Asset<Sprite>("B"), Asset<Sprite>("A"), Asset<Sprite>("S") };
        garage.ConisOrDia = Many<Image>("imgPriceIcon", 2, garage.objLock);
        // The loop below indexes btnColors by paints, so both counts must stay at six.
        garage.btnColors = Many<Button>("btnColor", 6, garage.imgColor.transform);
        Color[] paints = { Color.red, Color.blue, Color.green, Color.yellow, Color.white, Color.black };
        for (int i = 0; i < paints.Length; i++)
        {
            garage.btnColors[i].image.sprite = Asset<Sprite>("paint");
            garage.btnColors[i].image.color = paints[i];
        }
        Into(garage.imgColor, garage.btnApplyColor);
        Into(garage.objLock, garage.btnBuyCar, garage.txtCarCoin);
        Into(garage.imgCarInfo, garage.txtCarName, garage.txtMaxSpeed, garage.txtAcc, garage.txtBrake, garage.txtMaxFuel, garage.imgLevel,
            garage.imgSpeed, garage.imgBrake, garage.imgFuel, garage.imgAcc);
        Into(garage.imgUp, garage.btnUpSpeed, garage.btnUpBrake, garage.btnUpFuel, garage.btnUpAcc,
            garage.txtLevelSpeed, garage.txtCurrentSpeed, garage.txtNextSpeed, garage.txtSpeedUpCoins,
            garage.txtLevelBrake, garage.txtCurrentBrake, garage.txtNextBrake, garage.txtBrakeUpCoins,
            garage.txtLevelFuel, garage.txtCurrentFuel, garage.txtNextFuel, garage.txtFuelUpCoins,
            garage.txtLevelAcc, garage.txtCurrentAcc, garage.txtNextAcc, garage.txtAccUpCoins);
        Bonus(garage);
        Hide(garage.UIGameObject.transform, garage.imgUp, garage.imgColor, garage.imgBonus, garage.imgSign);

        MapView map = Add<MapView>("MapView", root);
        // sceneName and sceneSprite are indexed by scene 0..4, cardes by the limitcar code (0 C to
        // 4 any car), and modename and modedes by the gamemode code of GameData.
        map.sceneName = new[] { "Harbour Loop", "Desert Ring", "Forest Circuit", "Snow Oval", "Night City" };
        map.sceneSprite = Sprites("scene", SceneCount);
        map.cardes = new[] { "Class C", "Class B", "Class A", "Class S", "Any car" };
        map.modename = new[] { "Classics", "Weed out", "Limit time", "Test drive", "One vs one" };
        map.modedes = new[] { "Finish first over the laps", "The last car leaves every 20 seconds", "Beat the clock", "The last car leaves every 20 seconds", "Beat one rival" };
        // Starts empty.
        map.mapList = new System.Collections.Generic.List<GameObject>();
        // The map item prefab built in Prefabs.
        map.selectMap = mapItem;
        // ColorAni recolours the Text on this object.
        map.txtLimitCar.gameObject.AddComponent<ColorAni>();
        Into(map.imgSelectGameLevel, map.btnAmateur, map.btnUrban, map.btnClub, map.btnProfessional, map.btnClassic,
            map.txtstarAmateur, map.txtstarUrban, map.txtstarClub, map.txtstarProfessional, map.txtstarClassic,
            map.txtUnLockedAmateur, map.txtUnLockedUrban, map.txtUnLockedClub, map.txtUnLockedProfe, map.txtUnLockedClassic);
        // each cup's lock lies over the cup's button, drawn after it
        Under(map.btnUnLockedAmateur, map.btnAmateur);
        Under(map.btnUnLockedUrban, map.btnUrban);
        Under(map.btnUnLockedClub, map.btnClub);
        Under(map.btnUnLockedProfe, map.btnProfessional);
        Under(map.btnUnLockedClassic, map.btnClassic);
        Into(map.imgSelectGameMap, map.mapContainer, map.txtLimitCar, map.txtBestTime, map.txtMapDes, map.btnPlay, map.imgBtnPlayFrom, map.imgCurrentMap);
        Into(map.imgShowAdGetNos, map.btnOk, map.btnCancel, map.btnClose);
        // Load is a GameObject, so the GameObject overload moves its box to the canvas root.
        Under(map.Load, canvas);
        map.Load.AddComponent<Image>();
        // One loading picture per race scene.
        map.Load.AddComponent<LoadImg>().mapSprite = Sprites("loading", SceneCount);
        Hide(map.UIGameObject.transform, map.imgSelectGameMap, map.imgShowAdGetNos, map.imgMask, map.Load.transform);

        ShopView shop = Add<ShopView>("ShopView", root);
        // Three special pictures and descriptions, one for each of btnSpecial0..2 and each of the
        // three gift prices in GameData.
        shop.specials = Sprites("special", 3);
        shop.specialDes = Sprites("specialDes", 3);
        Into(shop.imgShopDiamond, shop.btnShopItem0, shop.btnShopItem1, shop.btnShopItem2, shop.btnShopItem3, shop.btnShopItem4,
            shop.btnShopItem5, shop.btnShopItem6, shop.btnShopItem7, shop.btnShopItem8, shop.btnShopItem9);
        Into(shop.imgShopGift, shop.btnGift0, shop.btnGift1, shop.btnGift2, shop.imgGift0, shop.imgGift1, shop.imgGift2);
        Into(shop.imgNomal, shop.btnShowGift, shop.btnShowDiamond, shop.imgShopGift, shop.imgShopDiamond);
        Into(shop.imgNos, shop.btnNos0, shop.btnNos1, shop.btnNos2, shop.btnGetFreeNos);
        Into(shop.imgSpecial, shop.btnSpecial0, shop.btnSpecial1, shop.btnSpecial2, shop.btnBuy, shop.txtPrice, shop.imgSpecialItem, shop.imgDes, shop.btnClose);
        Hide(shop.UIGameObject.transform, shop.imgNomal, shop.imgShopGift, shop.imgShopDiamond, shop.imgNos, shop.imgSpecial);

        SetView settings = Add<SetView>("SetView", root);
        // The same option order as the pause view's dropdowns in a race, so an option index means
        // the same choice in both.
        Options(settings.dropCamera, "Behind", "Driver", "Wheel");
        Options(settings.dropControl, "Tilt", "Arrows", "Wheel");
        Hide(settings.UIGameObject.transform);
        // These two views are only created and hidden.
        Hide(Add<ShareView>("ShareView", root).UIGameObject.transform);
        Hide(Add<PopularizeView>("PopularizeView", root).UIGameObject.transform);

        context.SetActive(true);
        canvas.SetActive(true);
    }

    /// <summary>The prize roll on the garage's bonus panel: seven cards in a row and the check marker.</summary>
    static void Bonus(CarsView garage)
    {
        // The bonus panel is the garage's own imgBonus object.
        GameObject panel = garage.imgBonus.gameObject;
        Bonus bonus = panel.AddComponent<Bonus>();
        bonus.btnBack.name = "btnBonusBack";
        // Removes the box of the component's own start-button placeholder and uses the garage's
        // start button in its place, moved into the panel.
        UnityEngine.Object.DestroyImmediate(bonus.btnStart.transform.parent.gameObject);
        bonus.btnStart = garage.btnBonusStart;
        Under(garage.btnBonusStart, garage.imgBonus);
        // The replacement check sits directly on the panel with no box, so Under must not be used
        // on it: it would move the panel.
        UnityEngine.Object.DestroyImmediate(bonus.check.transform.parent.gameObject);
        bonus.check = Add<Image>("check", panel.transform);
        Transform strip = Obj("cards", panel.transform).transform;
        // Seven cards under one strip object.
        bonus.imgBonus = Many<Image>("card", 7, strip);
        // Seven prizes, one per card; the lengths must match or prizes[i] overruns.
        string[] prizes = { "500 coins", "100 coins", "1 diamond", "5000 coins", "1000 coins", "2 diamonds", "500 coins" };
        for (int i = 0; i < bonus.imgBonus.Length; i++)
        {
            // Cards are 100 apart around x = 0: card 0 at -300, card 3 at 0, card 6 at 300.
            bonus.imgBonus[i].rectTransform.localPosition = new Vector3(-300 + 100 * i, 0, 0);
            bonus.imgBonus[i].sprite = Asset<Sprite>(prizes[i]);
        }
        // ac rises from 0 to 1 by 0.15, holds 1 until 0.7 and falls back to 0 at 1; ac2 swings
        // from 0.5 up to 1 at mid-time and back to 0.5.
        bonus.ac = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.15f, 1), new Keyframe(0.7f, 1), new Keyframe(1, 0));
        bonus.ac2 = new AnimationCurve(new Keyframe(0, 0.5f), new Keyframe(0.5f, 1), new Keyframe(1, 0.5f));
        // Two persistent listeners on the back button, added in this order: the bonus game's own
        // back, then the garage's ActiveDown.
        UnityEventTools.AddPersistentListener(bonus.btnBack.onClick, bonus.BackBonusGame);
        UnityEventTools.AddPersistentListener(bonus.btnBack.onClick, garage.ActiveDown);
    }

    // ---- a race: a round track with a jump, two levels (forward and backward) ----

    public static Vector3 TrackPoint(int i)
    {
        // Waypoint i lies at i*10 degrees: i=0 gives (0, 0, 100) and i=9 gives (100, 0, 0).
        float a = i * 360f / TrackPoints * Mathf.Deg2Rad;
        // Points 19 and 20 are raised to 1.2 and 2.5 to form the jump; every other point has y =
        // 0.
        float y = i == 19 ? 1.2f : (i == 20 ? 2.5f : 0);
        return new Vector3(TrackRadius * Mathf.Sin(a), y, TrackRadius * Mathf.Cos(a));
    }

    static Transform Pose(Transform t, float degrees, float radius, bool forward)
    {
        float a = degrees * Mathf.Deg2Rad;
        // The position lies on a circle of the given radius in the ground plane, with no height.
        t.position = new Vector3(radius * Mathf.Sin(a), 0, radius * Mathf.Cos(a));
        // Tangent of the circle toward growing angle, i.e. toward higher waypoint numbers: at 0
        // degrees it is (1, 0, 0).
        Vector3 along = new Vector3(Mathf.Cos(a), 0, -Mathf.Sin(a));
        // A backward pose faces the opposite way round the circle.
        t.rotation = Quaternion.LookRotation(forward ? along : -along);
        return t;
    }

    static Level Level(Transform parent, bool forward)
    {
        Level level = Add<Level>(forward ? "LevelForward" : "LevelBackward", parent);
        // side mirrors every angle below, so the backward level is the forward one reflected
        // through angle 0.
        float side = forward ? 1 : -1;
        level.isForward = forward;
        // Backward races start at rank 35 and forward races at rank 1; both end at 0.
        level.startRank = forward ? 1 : TrackPoints - 1;
        level.endRank = 0;
        level.aiSpawnPoint = new Transform[6];
        for (int i = 0; i < 6; i++)
            level.aiSpawnPoint[i] = Pose(Obj("aiSpawn" + i, level.transform).transform, side * (3 + i), TrackRadius + (i % 2 == 0 ? 3 : -3), forward);
        // The player spawns at 1 degree on the centre line.
        Pose(level.playerSpawnPoint, side * 1, TrackRadius, forward);
        level.fonts = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // fonts[0] shows "3", fonts[1] "2" and fonts[2] "1"; all start hidden.
            Text count = Add<Text>("countdown" + (3 - i), level.transform);
            count.text = (3 - i).ToString();
            level.fonts[i] = count.gameObject;
            count.gameObject.SetActive(false);
        }
        Transform[] poses = { level.pos0start, level.pos0end, level.pos1start, level.pos1end, level.pos2start, level.pos2end };
        // Pose returns the transform, so the lift of 8 applies to it. The six points sit at
        // side*(-40, -20, 0, 20, 40, 60) degrees on radius 120.
        for (int i = 0; i < poses.Length; i++) Pose(poses[i], side * (i * 20 - 40), TrackRadius + 20, forward).position += Vector3.up * 8;
        // Both levels start inactive.
        level.gameObject.SetActive(false);
        return level;
    }

    static void Race(string scene)
    {
        bool guide = scene == "Guide";
        GameObject world = new GameObject("Track");
        world.SetActive(false);
        RankWaypointsContainer rank = Add<RankWaypointsContainer>("RankWaypoints", world.transform);
        RCC_AIWaypointsContainer path = Add<RCC_AIWaypointsContainer>("AIWaypoints", world.transform);
        for (int i = 0; i < TrackPoints; i++)
        {
            // The rank and AI lists share the same 36 points. Indexing by i assumes both lists
            // start empty.
            rank.waypoints.Add(Obj("rank" + i, rank.transform).transform);
            rank.waypoints[i].position = TrackPoint(i);
            path.waypoints.Add(Obj("way" + i, path.transform).transform);
            path.waypoints[i].position = TrackPoint(i);
        }
        GamePlay play = Add<GamePlay>("GamePlay", world.transform);
        play.guideScene = guide;
        play.rankWay = rank;
        play.aiways = new[] { path };
        // Index 0 is forward and 1 backward, matching the levelindex codes of GameData.
        play.levels = new[] { Level(world.transform, true), Level(world.transform, false) };
        Add<UIStart>("UIStart", world.transform);

        InputSystem input = Add<InputSystem>("InputSystem", world.transform);
        // Removes the box of the car-controller placeholder and clears the field; the track
        // creates no car of its own.
        UnityEngine.Object.DestroyImmediate(input.carController.transform.parent.gameObject);
        input.carController = null;

        RCC_Camera follow = Add<RCC_Camera>("RCC_Camera", world.transform);
        // The blur effect sits on the camera object but starts disabled.
        follow.cam.gameObject.AddComponent<RadialBlurEffect2>().enabled = false;

        GameObject canvas = new GameObject("Canvas");
        canvas.SetActive(false);
        canvas.AddComponent<CanvasScaler>();
        Transform root = canvas.transform;

        // The Image and the MiniMap share one object.
        MiniMap mini = Obj("MiniMap", root).AddComponent<Image>().gameObject.AddComponent<MiniMap>();
        mini.maps = Sprites("minimap", SceneCount);
        // One scale per race scene, all 0.5, plus the default f.
        mini.fs = new[] { 0.5f, 0.5f, 0.5f, 0.5f, 0.5f };
        mini.f = 0.5f;

        GameInfoView info = Add<GameInfoView>("GameInfoView", root);
        info.txtMinute.text = "00:";
        info.txtSecond.text = "00:";
        info.txtMilliSecond.text = "00";
        info.txtCurrentSpeed.text = "000";
        info.imgNixing.sprite = Asset<Sprite>("wrong way");
        // For the elimination time, its parent box is hidden rather than the text.
        Hide(info.txtNexteltminationTime.transform.parent, info.txtThreeStar, info.txtTwoStar, info.txtOneStar,
            info.txtFlyTime, info.txtSafeTime, info.txtFullTime, info.imgNixing);

        GameView view = Add<GameView>("GameView", root);
        // The three control groups move under the game view's UI; each group then takes its
        // buttons' boxes: two, six and two, plus the steering wheel on the wheel group.
        Under(input.gControll, view.UIGameObject);
        Under(input.aControll, view.UIGameObject);
        Under(input.wControll, view.UIGameObject);
        foreach (Button b in new[] { view.btnFullG, view.btnBrakeG }) Under(b.gameObject, input.gControll);
        foreach (Button b in new[] { view.btnSteerLeft, view.btnSteerRight, view.btnFullA1, view.btnFullA2, view.btnBrakeA1, view.btnBrakeA2 }) Under(b.gameObject, input.aControll);
        foreach (Button b in new[] { view.btnFullW, view.btnBrakeW }) Under(b.gameObject, input.wControll);
        Under(input.steeringWheel.gameObject, input.wControll);
        input.steeringWheel.gameObject.AddComponent<Image>();

        PauseView pause = Add<PauseView>("PauseView", root);
        Options(pause.dropCamera, "Behind", "Driver", "Wheel");
        Options(pause.dropControl, "Tilt", "Arrows", "Wheel");
        Into(pause.imgPause, pause.btnResume, pause.btnMenu, pause.btnRestart, pause.btnShowSet, pause.btnGame1, pause.btnGame2,
            pause.btnGetFreeCoins, pause.btnGetFreeNosP);
        Into(pause.imgSet, pause.btnSound, pause.btnBlur, pause.btnCloseSet, pause.dropCamera, pause.dropControl,
            pause.musicSlider, pause.soundSlider, pause.txtSound, pause.txtBlur, pause.imgSound, pause.imgBlur);
        Into(pause.imgNos, pause.btnGetFreeNos, pause.btnNosResume, pause.btnNos0, pause.btnNos1, pause.btnNos2);
        Hide(pause.UIGameObject.transform, pause.imgSet, pause.imgNos, pause.Load.transform);

        OverView over = Add<OverView>("OverView", root);
        // The result view's message window moves to the canvas root, as the menu's does in the
        // garage.
        Under(over.messageWindow, canvas.GetComponent<CanvasScaler>());
        over.stars = Many<Image>("star", 3, over.imgOverSettle.transform);
        foreach (Image star in over.stars)
        {
            star.sprite = Asset<Sprite>("star");
            star.color = Color.gray;
        }
        Into(over.imgOverSettle, over.btnRestart, over.btnNext, over.btnRank, over.btnLevel, over.btnShare, over.btnGetFreeNos,
            over.btnGetFreeCoins, over.btnRate2, over.btnGame1, over.btnGame2, over.txtRank, over.txtTime, over.txtFlyTime,
            over.txtFlyCoins, over.txtNitroTime, over.txtNitroCoins, over.txtSafeTime, over.txtSafeCoins, over.txtCoins);
        Into(over.imgRate, over.btnRate, over.btnClose);
        Into(over.imgUP, over.btnGarageGift, over.btnGarageNextCar, over.btnGarageUpCar, over.btnCloseUp);
        // Created directly on imgUP with no box.
        Add<Text>("txtFinish", over.imgUP.transform).text = "Finish";
        Hide(over.UIGameObject.transform, over.imgOverSettle, over.imgRate, over.imgUP);

        GuideView tutorial = Add<GuideView>("GuideView", root);
        Into(tutorial.imgSelectControll, tutorial.btnG, tutorial.btnA);
        // The tutorial parts start hidden in every race scene, the guide race included.
        Hide(tutorial.UIGameObject.transform, tutorial.imgSelectControll, tutorial.txtDes.transform.parent, tutorial.imgHandLeft, tutorial.imgHandRight);

        // World first, then canvas, as in the garage.
        world.SetActive(true);
        canvas.SetActive(true);
    }
}
