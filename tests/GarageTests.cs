/*
 * Drives the game's garage, shop, cup list and settings through a Play session, checking both the
 * printed screen text and the state of PlayerManager, CarManager, MapManager, SetManager and
 * SoundManager. Garage taps Play on the start menu to reach the car screen, and Cups goes one step
 * further to the cup list; both hand the open session to the caller, whose using var disposes it.
 * Facts about saved data give the names of their step methods to Fresh.Restarts, so each later
 * step starts a new session on what the earlier ones saved. The figures below start from the first
 * purse of 1000 coins, 5 diamonds (kept as Tickets) and 3 Nos.
 */
using System;
using UnityEngine;
using Xunit;

public class GarageTests
{
    static Play Garage()
    {
        Play game = new Play();
        game.Tap("btnPlay", 1);
        return game;
    }

    static Play Cups()
    {
        Play game = Garage();
        game.Tap("btnNext", 1);
        return game;
    }

    [Fact]
    public void FirstStartOpensTheFirstMapOfEachCupAndShowsTheMenu()
    {
        if (Fresh.Run(this)) return;
        using var game = new Play();
        Assert.Equal(1000, PlayerManager.Instance.Coins);
        Assert.Equal(5, PlayerManager.Instance.Tickets);
        Assert.Equal(3, PlayerManager.Instance.Nos);
        // GetRange(1, 12) covers indexes 1 to 12, so every car but the first must be locked.
        Assert.False(CarManager.Instance.cars[0].Locked);
        Assert.All(CarManager.Instance.cars.GetRange(1, 12), c => Assert.True(c.Locked));
        // These five indexes are the cups' first maps; with them open and 140 others locked, the
        // list holds at least 145 maps.
        foreach (int first in new[] { 0, 10, 36, 66, 95 }) Assert.False(MapManager.Instance.mapList[first].Locked);
        Assert.Equal(140, MapManager.Instance.mapList.FindAll(m => m.Locked).Count);
        Assert.Contains("txtTapToPlay: Tap to play", game.Screen);
    }

    [Fact]
    public void PlayOpensTheGarageAndBackReturnsToTheMenu()
    {
        if (Fresh.Run(this)) return;
        using var game = Garage();
        // The garage header shows the first purse and opens on car 0, Sparrow, and the menu view
        // is gone.
        string garage = game.Screen;
        Assert.Contains("txtPlayerCoins: 1000 | txtPlayerTickets: 5 | txtPlayerNos: 3 | txtPlayerStars: 0", garage);
        Assert.Contains("txtCarName: Sparrow", garage);
        Assert.DoesNotContain("[MenuView]", garage);
        game.Tap("btnBack", 1);
        Assert.Contains("[MenuView]", game.Screen);
        Assert.DoesNotContain("[CarsView]", game.Screen);
    }

    [Fact]
    public void NextAndPreviousShowEachCarsCard()
    {
        if (Fresh.Run(this)) return;
        using var game = Garage();
        // Next from car 0 shows car 1, Lynx, which is locked, so btnNext is off and btnBuyCar
        // offers it for 3000 coins.
        game.Tap("btnNextCar", 1);
        string lynx = game.Screen;
        Assert.Contains("txtCarName: Lynx | txtMaxSpeed: 157 | txtAcc: 2700 | txtBrake: 1650 | txtMaxFuel: 11 | imgLevel: [C]", lynx);
        Assert.Contains("txtCarCoin: 3000", lynx);
        Assert.Contains("imgPriceIcon0: [coin]", lynx);
        Assert.Contains("btnNext(off)", lynx);
        Assert.Contains("btnBuyCar", lynx);
        // Two steps back from car 1 pass car 0 and wrap to the last car, index 12 (Nova), priced
        // at 350 in diamonds.
        game.Tap("btnPreCar", 1);
        game.Tap("btnPreCar", 1);
        string nova = game.Screen;
        Assert.Contains("txtCarName: Nova", nova);
        Assert.Contains("imgLevel: [S]", nova);
        Assert.Contains("txtCarCoin: 350", nova);
        Assert.Contains("imgPriceIcon0: [dia]", nova);
        Assert.Equal(12, CarManager.Instance.currentCar.id);
    }

    [Fact]
    public void ABoughtCarStaysBoughtAfterARestart()
    {
        // The step methods are public but carry no [Fact], so xUnit never runs them on their own;
        // they run only when named here, in this order.
        Fresh.Restarts(this, nameof(BuyTheSecondCar), nameof(SeeTheSecondCarBought));
    }

    public void BuyTheSecondCar()
    {
        using var game = Garage();
        game.Tap("btnNextCar", 1);
        // 1000 coins fall short of the 3000 price, so the shop opens and the car stays locked; two
        // free videos add 1500 each (1000 + 3000 = 4000), and the purchase leaves 1000.
        game.Tap("btnBuyCar");
        Assert.Contains("txt: NOT Enough Coins", game.Screen);
        Assert.Contains("[ShopView]", game.Screen);
        Assert.True(CarManager.Instance.cars[1].Locked);
        game.Tap("btnBack", 1);
        game.Tap("btnGetFree");
        game.Tap("btnGetFree");
        Assert.Equal(4000, PlayerManager.Instance.Coins);
        game.Tap("btnBuyCar");
        Assert.Contains("txt: Unlock Success", game.Screen);
        Assert.Contains("txtPlayerCoins: 1000", game.Screen);
        // btnNext turns on once the car shown is open.
        Assert.DoesNotContain("btnNext(off)", game.Screen);
    }

    public void SeeTheSecondCarBought()
    {
        using var game = Garage();
        // After the restart the garage opens on Lynx, the car shown when the last step ended, and
        // the 1000 coins are kept.
        Assert.False(CarManager.Instance.cars[1].Locked);
        Assert.Contains("txtCarName: Lynx", game.Screen);
        Assert.Equal(1000, PlayerManager.Instance.Coins);
    }

    [Fact]
    public void UpgradesCostTheNextLevelsPriceUntilTheHighestLevel()
    {
        if (Fresh.Run(this)) return;
        using var game = Garage();
        // The speed upgrade on car 0 raises top speed from 150 to 160 for 800 coins, leaving 200;
        // the next level would cost 1450.
        game.Tap("btnUp", 0.5f);
        Assert.Contains("txtLevelSpeed: Lv.1 | txtCurrentSpeed: 150 | txtNextSpeed: 160 | txtSpeedUpCoins: 800", game.Screen);
        game.Tap("btnUpSpeed");
        Assert.Equal(200, PlayerManager.Instance.Coins);
        Assert.Contains("txtLevelSpeed: Lv.2 | txtCurrentSpeed: 160 | txtNextSpeed: 170 | txtSpeedUpCoins: 1450", game.Screen);
        Assert.Equal(160f, CarManager.Instance.currentCar.CurrentMaxSpeed);
        game.Tap("btnBack", 0.5f);
        game.Tap("btnNextCar", 1);
        Assert.Contains("txtCarName: Lynx", game.Screen);
        game.Tap("btnPreCar", 1);
        game.Tap("btnUp", 0.5f);
        game.Tap("btnUpSpeed");
        Assert.Contains("txt: NOT Enough Coins", game.Screen);
        // SpeedLevel reads 1 while the panel shows Lv.2, so the panel shows the stored level plus
        // one; 200 coins are short of 1450, so nothing changes and the shop opens instead.
        Assert.Equal(1, CarManager.Instance.currentCar.SpeedLevel);
        Assert.Equal(200, PlayerManager.Instance.Coins);
        Assert.Contains("[ShopView]", game.Screen);
        game.Tap("btnBack", 1);
        Assert.Contains("btnGetFree", game.Screen);
        game.Tap("btnNextCar", 1);
        Assert.Contains("txtCarName: Lynx", game.Screen);
    }

    [Fact]
    public void UpgradeRefusesALockedCarMissingDiamondsAndTheTopLevel()
    {
        if (Fresh.Run(this)) return;
        using var game = Garage();
        // btnPreCar from car 0 wraps to car 12, which is locked and refuses any upgrade.
        game.Tap("btnPreCar", 1);
        game.Tap("btnUp", 0.5f);
        game.Tap("btnUpAcc");
        Assert.Contains("txt: Locked", game.Screen);

        // Once unlocked by hand, car 12 asks for diamonds; 5 are not enough, so the shop opens and
        // neither AccLevel nor Tickets changes.
        CarManager.Instance.cars[12].Locked = false;
        game.Tap("btnUpAcc");
        Assert.Contains("txt: NOT Enough Diamond", game.Screen);
        Assert.Contains("[ShopView]", game.Screen);
        Assert.Equal(0, CarManager.Instance.cars[12].AccLevel);
        Assert.Equal(5, PlayerManager.Instance.Tickets);

        // BrakeLevel 4 is the top level; the upgrade panel is closed and reopened after setting it
        // by hand, and the refusal costs no diamonds.
        CarManager.Instance.cars[12].BrakeLevel = 4;
        game.Tap("btnBack", 0.5f);
        game.Tap("btnUp", 0.5f);
        game.Tap("btnUpBrake");
        Assert.Contains("txt: Highest Level", game.Screen);
        Assert.Equal(4, CarManager.Instance.cars[12].BrakeLevel);
        Assert.Equal(5, PlayerManager.Instance.Tickets);
    }

    [Fact]
    public void PaintIsAppliedForFiveHundredCoinsAndKeptAfterARestart()
    {
        Fresh.Restarts(this, nameof(PaintTheCarBlue), nameof(SeeTheCarBlue));
    }

    public void PaintTheCarBlue()
    {
        using var game = Garage();
        game.Tap("btnColor", 0.5f);
        Assert.Contains("btnApplyColor(off)", game.Screen);
        Assert.Contains("btnColor1: [paint] (blue)", game.Screen);
        Assert.Contains("body: [bodyMaterial] (red)", game.Screen);
        game.Tap("btnColor1");
        game.Tap("btnApplyColor");
        Assert.Contains("txt: Success", game.Screen);
        Assert.Contains("body: [bodyMaterial] (blue)", game.Screen);
        // Painting costs 500: 1000 - 500 = 500 left.
        Assert.Equal(500, PlayerManager.Instance.Coins);
        Assert.Equal(Color.blue, CarManager.Instance.cars[0].color);
    }

    public void SeeTheCarBlue()
    {
        using var game = Garage();
        Assert.Equal(Color.blue, CarManager.Instance.cars[0].color);
        // Besides the saved colour, the car model placed under CarPos has blue in its body
        // material's _DiffuseColor after the restart.
        Assert.Equal(Color.blue, UnityEngine.Object.FindObjectOfType<CarsView>().CarPos.GetComponentInChildren<PlayShare>().bodyMaterial.GetColor("_DiffuseColor"));
        Assert.Contains("body: [bodyMaterial] (blue)", game.Screen);
        Assert.Equal(500, PlayerManager.Instance.Coins);
    }

    [Fact]
    public void ThePrizeRollTakesItsCoinsFirstAndPaysTheCardAtTheMarker() // the seeded roll stops on "2 diamonds"
    {
        if (Fresh.Run(this)) return;
        using var game = Garage();
        game.Tap("btnBonus");
        // Starting the roll takes the 1000 coins at once, leaving 0, and turns off Back and Start
        // while it spins.
        game.Tap("btnBonusStart", 1);
        Assert.Contains("txtPlayerCoins: 0", game.Screen);
        Assert.Contains("btnBonusBack(off) btnBonusStart(off)", game.Screen);
        Bonus bonus = UnityEngine.Object.FindObjectOfType<Bonus>();
        Assert.True(bonus.isStart);
        while (bonus.isStart) game.Wait(0.1f);
        Assert.Equal(0, PlayerManager.Instance.Coins);
        Assert.Equal(7, PlayerManager.Instance.Tickets);
        Assert.Contains("txtPlayerCoins: 0 | txtPlayerTickets: 7", game.Screen);
        game.Tap("btnBonusBack");
        Assert.DoesNotContain("btnBonusStart", game.Screen);
        Assert.Contains("[CarsView]", game.Screen);
    }

    [Fact]
    public void ThePrizeRollNeedsAThousandCoins()
    {
        if (Fresh.Run(this)) return;
        using var game = Garage();
        // The speed upgrade spends 800 first, leaving 200 coins, below the 1000 the roll needs, so
        // the roll neither starts nor charges.
        game.Tap("btnUp", 0.5f);
        game.Tap("btnUpSpeed");
        game.Tap("btnBonus");
        game.Tap("btnBonusStart");
        Assert.Contains("txt: NOT Enough Coins", game.Screen);
        Assert.False(UnityEngine.Object.FindObjectOfType<Bonus>().isStart);
        Assert.Equal(200, PlayerManager.Instance.Coins);
    }

    [Fact]
    public void EachSignInDayOpensOneDayAfterTheLastClaim()
    {
        // Four steps over one save: claim day 1, find nothing to claim later the same day, then
        // two claims each made after the last claim has been moved a day back.
        Fresh.Restarts(this, nameof(ClaimTheFirstDay), nameof(FindNoClaimTheSameDay), nameof(ClaimTheSecondDayADayLater), nameof(ClaimTheSeventhDayADayAfterTheSixth));
    }

    public void ClaimTheFirstDay()
    {
        using var game = Garage();
        // On a fresh save only the first day's button is offered.
        game.Tap("btnShowSign", 1.5f);
        Assert.Contains("buttons: btnClose btnSign0", game.Screen);
        // Day 1 pays 1 diamond (5 to 6) and no coins; two seconds later no sign button remains.
        game.Tap("btnSign0");
        Assert.Contains("txt: Get 1 diamond", game.Screen);
        Assert.Contains("imgGeted0: [claimed]", game.Screen);
        Assert.Equal(6, PlayerManager.Instance.Tickets);
        Assert.Equal(1000, PlayerManager.Instance.Coins);
        game.Wait(2);
        Assert.DoesNotContain("btnSign", game.Screen);
    }

    public void FindNoClaimTheSameDay()
    {
        using var game = Garage();
        game.Tap("btnShowSign", 1.5f);
        Assert.Contains("[sign]", game.Screen);
        Assert.DoesNotContain("btnSign", game.Screen);
    }

    /// <summary>
    /// Moves the stored last-claim moment 25 hours back, written as separate year, month, day and
    /// hour keys; the steps call it before the game starts.
    /// </summary>
    static void LastClaimADayAgo()
    {
        DateTime dayBefore = DateTime.Now.AddHours(-25);
        UnityEngine.PlayerPrefs.SetInt("Year_STR", dayBefore.Year);
        UnityEngine.PlayerPrefs.SetInt("Month_STR", dayBefore.Month);
        UnityEngine.PlayerPrefs.SetInt("Day_STR", dayBefore.Day);
        UnityEngine.PlayerPrefs.SetInt("Hour_STR", dayBefore.Hour);
    }

    public void ClaimTheSecondDayADayLater()
    {
        LastClaimADayAgo();
        using var game = Garage();
        game.Tap("btnShowSign", 1.5f);
        Assert.Contains("btnSign1", game.Screen);
        // Day 2 pays 2000 coins and 1 diamond: 6 to 7 diamonds and 1000 to 3000 coins.
        game.Tap("btnSign1");
        Assert.Contains("txt: Get 2000 coins and 1 diamond", game.Screen);
        Assert.Equal(7, PlayerManager.Instance.Tickets);
        Assert.Equal(3000, PlayerManager.Instance.Coins);
    }

    public void ClaimTheSeventhDayADayAfterTheSixth()
    {
        // With SIGNNUM set to 6, btnSign6, the seventh day's button, can be claimed; it pays 15000
        // coins, so 3000 + 15000 = 18000.
        UnityEngine.PlayerPrefs.SetInt("SIGNNUM", 6);
        LastClaimADayAgo();
        using var game = Garage();
        game.Tap("btnShowSign", 1.5f);
        game.Tap("btnSign6");
        Assert.Contains("txt: Get 15000 coins and 2 diamond", game.Screen);
        Assert.Equal(18000, PlayerManager.Instance.Coins);
    }

    [Fact]
    public void SettingsAreKeptAfterARestart()
    {
        Fresh.Restarts(this, nameof(ChangeEverySetting), nameof(SeeTheSettingsKept));
    }

    public void ChangeEverySetting()
    {
        using var game = Garage();
        game.Tap("btnSet");
        Assert.Contains("txtSound: On | txtBlur: On | dropCamera: Behind | dropControl: Tilt | musicSlider: 1.00 | soundSlider: 1.00", game.Screen);
        game.Tap("btnSound");
        game.Tap("btnBlur");
        // Host.Set hands values straight to the dropdowns and sliders and answers null each time
        // here; the sound slider at 0.25 sets the button audio source's volume, and the earlier
        // btnSound tap muted the music.
        Assert.Null(StandIn.Host.Set("dropCamera", 2));
        Assert.Null(StandIn.Host.Set("dropControl", 1));
        Assert.Null(StandIn.Host.Set("musicSlider", 0.5f));
        Assert.Null(StandIn.Host.Set("soundSlider", 0.25f));
        Assert.Equal(0.25f, SoundManager.Instance.btnAudioSource.volume);
        Assert.True(SoundManager.Instance.musicAudioCSource.mute);
        game.Tap("btnClose");
        Assert.DoesNotContain("[SetView]", game.Screen);
    }

    public void SeeTheSettingsKept()
    {
        using var game = Garage();
        // After the restart, camera index 2 shows as Wheel and control index 1 as Arrows; the
        // muted music does not play and keeps its 0.5 volume.
        Assert.True(SetManager.Instance.SoundMute);
        Assert.False(SetManager.Instance.Blur);
        Assert.Equal(2, SetManager.Instance.CameraType);
        Assert.Equal(1, SetManager.Instance.ControlType);
        Assert.True(SoundManager.Instance.musicAudioCSource.mute);
        Assert.False(SoundManager.Instance.musicAudioCSource.isPlaying);
        Assert.Equal(0.5f, SoundManager.Instance.musicAudioCSource.volume);
        game.Tap("btnSet");
        Assert.Contains("txtSound: Off | txtBlur: Off | dropCamera: Wheel | dropControl: Arrows | musicSlider: 0.50 | soundSlider: 0.25", game.Screen);
    }

    [Fact]
    public void TheShopTradesDiamondsForCoinsAndItsPurchasesAnswerUnpaid()
    {
        if (Fresh.Run(this)) return;
        using var game = Garage();
        game.Tap("btnOpenShop");
        // Item 0 turns all 5 diamonds into 2500 coins (1000 + 2500 = 3500); item 4 then finds too
        // few diamonds and changes nothing.
        game.Tap("btnShopItem0");
        Assert.Contains("txtPlayerTickets: 0 | txtPlayerCoins: 3500", game.Screen);
        game.Tap("btnShopItem4");
        Assert.Contains("txt: NOT Enough Tickets", game.Screen);
        Assert.Equal(3500, PlayerManager.Instance.Coins);

        // Six purchase paths follow: items 1 and 9, the gift, btnRemoveAds, btnNos2 and
        // btnSpecial2 with btnBuy. Each prints a not-paid line for its product, and the purse,
        // gifts, cars and the ad setting stay as they were.
        foreach (string item in new[] { "btnShopItem1", "btnShopItem9", "btnShowGift", "btnGift0" }) game.Tap(item);
        game.Tap("btnBack", 0.5f);
        game.Tap("btnRemoveAds");
        game.Tap("btnGetNos");
        game.Tap("btnNos2");
        game.Tap("btnBack", 0.5f);
        // The special panel is opened by a direct call rather than by a tap.
        PanelBase<ShopView>.Instance.ShowShopimgSpecialPanel();
        game.Tap("btnSpecial2");
        Assert.Contains("txtPrice: 9.99$", game.Screen);
        game.Tap("btnBuy");
        string output = game.Output.ToString();
        foreach (string product in new[] { "100.diamonds", "7500.diamonds", "gift1", "0", "150.nos", "gift3" })
            Assert.Contains("[pay " + product + "] not paid", output);
        Assert.Equal(0, PlayerManager.Instance.Tickets);
        Assert.Equal(3, PlayerManager.Instance.Nos);
        Assert.Equal(3500, PlayerManager.Instance.Coins);
        Assert.False(PlayerManager.Instance.Gift2);
        Assert.True(CarManager.Instance.cars[12].Locked);
        Assert.False(Adunion4Unity.RemoveAd());
    }

    [Fact]
    public void APaidDiamondPackReachesTheGame()
    {
        if (Fresh.Run(this)) return;
        using var game = Garage();
        // With Paid set, the same pack pays out: 5 + 100 = 105 diamonds.
        Adunion4Unity.Instance.Paid = true;
        game.Tap("btnOpenShop");
        game.Tap("btnShopItem1");
        Assert.Equal(105, PlayerManager.Instance.Tickets);
        Assert.Contains("txt: Get 100 Diamonds", game.Screen);
        Assert.Contains("txtPlayerTickets: 105", game.Screen);
    }

    [Fact]
    public void TheShopsVideoIconPaysTenDiamonds()
    {
        if (Fresh.Run(this)) return;
        using var game = Garage();
        game.Tap("btnOpenShop");
        // The video icon pays 10 diamonds (5 to 15) and is gone once the shop is left.
        game.Tap("diamond_icon");
        Assert.Contains("txt: Got 10 Diamond.", game.Screen);
        Assert.Contains("txtPlayerTickets: 15", game.Screen);
        game.Tap("btnBack");
        Assert.DoesNotContain("diamond_icon", game.Screen);
        Assert.Equal(15, PlayerManager.Instance.Tickets);
    }

    [Fact]
    public void RewardVideosInTheGaragePayCoinsAndNos()
    {
        if (Fresh.Run(this)) return;
        using var game = Garage();
        game.Tap("btnOpenShop");
        // Free videos in the shop and in the cup list each pay 1500 coins: 1000, then 2500, then
        // 4000.
        game.Tap("btnGetFree");
        Assert.Contains("txt: Got 1500 Coins.", game.Screen);
        Assert.Contains("txtPlayerTickets: 5 | txtPlayerCoins: 2500", game.Screen);
        game.Tap("btnBack", 0.5f);
        game.Tap("btnNext", 1);
        game.Tap("btnGetFree");
        Assert.Contains("txtPlayerCoins: 4000", game.Screen);
        game.Tap("btnAmateur", 1);
        // btnOk on the offer before a race takes the Nos video: 3 + 3 = 6, and no race loads, so
        // the scene stays Garage.
        game.Tap("btnPlay");
        game.Tap("btnOk");
        Assert.Contains("txt: Got 3 Nos.", game.Screen);
        Assert.Contains("txtPlayerNos: 6", game.Screen);
        Assert.Equal(6, PlayerManager.Instance.Nos);
        Assert.Equal("Garage", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void RewardVideosInARacePayByPlaceAndVideoType()
    {
        if (Fresh.Run(this)) return;
        using var game = Cups();
        PlayerManager.Instance.GuideEd = true;
        game.Tap("btnAmateur", 1);
        game.Tap("btnPlay");
        game.Tap("btnCancel", 13);
        StandIn.Host.Tilt(0.1f);
        game.Tap("btnPause", 0.5f);
        // In the pause the coin video pays 3000 and the Nos video 3: 1000 + 3000 = 4000 coins and
        // 3 + 3 = 6 Nos, shown as X6 in the race display.
        game.Tap("btnGetFreeCoins");
        game.Tap("btnGetFreeNosP");
        string paused = game.Output.ToString();
        Assert.Contains("[reward] 3000 coins", paused);
        Assert.Contains("[reward] 3 nos", paused);
        Assert.Equal(4000, PlayerManager.Instance.Coins);
        Assert.Equal(6, PlayerManager.Instance.Nos);
        Assert.Equal("X6", PanelBase<GameInfoView>.Instance.txtNos.text);
        game.Tap("btnResume", 50);
        Assert.Contains("btnGetFreeCoins", game.Screen);
        // Coins are read just before the video so that only its 3000 is checked, whatever the race
        // itself paid; Nos go from 6 to 9.
        int coins = PlayerManager.Instance.Coins;
        game.Tap("btnGetFreeCoins");
        Assert.Contains("txt: Got 3000 Coins.", game.Screen);
        game.Tap("btnGetFreeNos");
        Assert.Contains("txt: Got 3 Nos.", game.Screen);
        Assert.Equal(coins + 3000, PlayerManager.Instance.Coins);
        Assert.Equal(9, PlayerManager.Instance.Nos);
    }

    [Fact]
    public void CupsShowTheirStarsAndOpenForDiamonds()
    {
        if (Fresh.Run(this)) return;
        using var game = Cups();
        // No stars yet; opening Urban costs 15 diamonds and Club 60.
        Assert.Contains("txtstarAmateur: 0/30 | txtstarUrban: 0/78 | txtstarClub: 0/90 | txtstarProfessional: 0/87 | txtstarClassic: 0/150", game.Screen);
        Assert.Contains("txtUnLockedUrban: 15 | txtUnLockedClub: 60", game.Screen);
        Assert.Contains("btnUrban(off) btnUnLockedUrban", game.Screen);
        // The locked cup's button is off and lies under its unlock button, so a tap on it is
        // refused with this message.
        Assert.Equal("btnUrban lies under another button", StandIn.Host.Tap("btnUrban"));
        game.Tap("btnUnLockedUrban");
        Assert.Contains("txt: NOT Enough Diamond", game.Screen);
        Assert.True(PlayerManager.Instance.UrbanLocked);
        // The starting 5 diamonds are short, so the video icon is used twice, and back and next
        // return to the cup list before Urban is opened.
        game.Tap("diamond_icon");
        game.Tap("diamond_icon");
        game.Tap("btnBack", 0.5f);
        game.Tap("btnNext", 1);
        game.Tap("btnUnLockedUrban", 1);
        Assert.False(PlayerManager.Instance.UrbanLocked);
        Assert.Equal(5, PlayerManager.Instance.Tickets);
        Assert.Contains("txt: Unlocked successfully", game.Screen);
        Assert.Contains("txtPlayerTickets: 5", game.Screen);
        Assert.Contains("mapName: Harbour Loop | modeName: Classics", game.Screen);
        Assert.Contains("MapItem(Clone)#26(off)", game.Screen);
        game.Tap("btnBack", 1);
        // Back in the cup list, Urban's unlock button is gone, Club's remains, and btnUrban can
        // now be tapped.
        Assert.DoesNotContain("btnUnLockedUrban", game.Screen);
        Assert.Contains("btnUnLockedClub", game.Screen);
        game.Tap("btnUrban");
    }

    [Fact]
    public void AMapShowsItsRecordClassAndModeAndPlayNeedsAnOpenMapAndTheRightClass()
    {
        if (Fresh.Run(this)) return;
        using var game = Cups();
        MapManager.Instance.mapList[5].Locked = false;
        MapManager.Instance.mapList[8].Locked = false;
        // BestSecond 42 shows as 00:42:00.
        MapManager.Instance.mapList[5].BestSecond = 42;
        game.Tap("btnAmateur", 1);
        Assert.Contains("txtLimitCar: Any car | txtBestTime: 00:00:00 | txtMapDes: Finish first over the laps", game.Screen);
        // At first only the first item is a button; items count from 1, so MapItem(Clone)#6 is map
        // index 5 and #9 is index 8.
        Assert.Contains("buttons: MapItem(Clone)#1", game.Screen);
        Assert.Contains("MapItem(Clone)#2(off)", game.Screen);
        Assert.Contains("btnPlay", game.Screen);
        Assert.DoesNotContain("btnPlay(off)", game.Screen);

        game.Tap("MapItem(Clone)#6");
        // Map 5 wants Class C and Play stays on with car 0; map 8 wants Class B and turns Play
        // off, yet it still becomes currentMap.
        Assert.Contains("txtLimitCar: Class C | txtBestTime: 00:42:00", game.Screen);
        Assert.DoesNotContain("btnPlay(off)", game.Screen);
        game.Tap("MapItem(Clone)#9");
        Assert.Contains("txtLimitCar: Class B", game.Screen);
        Assert.Contains("txtMapDes: Beat one rival", game.Screen);
        Assert.Contains("btnPlay(off)", game.Screen);
        Assert.Equal(8, MapManager.Instance.currentMap.Id);
    }

    [Fact]
    public void PlayOffersNosThenLoadsTheTutorialForAFirstTimePlayer()
    {
        if (Fresh.Run(this)) return;
        using var game = Cups();
        game.Tap("btnAmateur", 1);
        // A first-time player is offered Nos first; cancelling starts the load, and after 5 the
        // Guide scene is active rather than the map.
        game.Tap("btnPlay");
        Assert.Contains("btnOk btnCancel btnClose", game.Screen);
        game.Tap("btnCancel", 0.5f);
        Assert.Contains("RALMEVEL++LoadGame", game.Output.ToString());
        Assert.Contains("Load: [loading0]", game.Screen);
        game.Wait(5);
        Assert.Equal("Guide", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PlayLoadsTheMapsSceneOnceTheTutorialWasSeen()
    {
        if (Fresh.Run(this)) return;
        using var game = Cups();
        PlayerManager.Instance.GuideEd = true;
        // With the tutorial seen, the third item (map index 2) loads the scene named 2 once the
        // offer is closed.
        MapManager.Instance.mapList[2].Locked = false;
        game.Tap("btnAmateur", 1);
        game.Tap("MapItem(Clone)#3");
        game.Tap("btnPlay");
        game.Tap("btnClose", 5);
        Assert.Equal("2", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheBoardsShowTheStarsAndTheLinksOpenStorePages()
    {
        if (Fresh.Run(this)) return;
        using var game = Garage();
        MapManager.Instance.mapList[0].StarNum = 3;
        MapManager.Instance.mapList[1].StarNum = 3;
        foreach (string button in new[] { "btnRank", "btnLevel", "btnRate", "btnShare" }) game.Tap(button);
        game.Tap("btnBack", 1);
        game.Tap("btnGame1");
        // Maps 0 and 1 give 3 + 3 = 6 stars, which are reported as the leaderboard score; removing
        // carriage returns lets the checks hold whatever line ending the printed output uses.
        string output = game.Output.ToString();
        Assert.Contains("Leaderboard:\n  YOUR_LEADERBOARD_ID_HIGHEST_SCORE: Player 6", output.Replace("\r", ""));
        Assert.Contains("Achievements:\n  YOUR_ACHIEVEMENT_ID_LEVEL_1: 100\n", output.Replace("\r", "")); // six stars pass the first level
        Assert.DoesNotContain("LEVEL_2", output);
        Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=com.speedcar.highwaydrifting", output);
        Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=com.racing.car.driving.city.obdelin", output);
        game.Tap("btnExit");
        Assert.True(StandIn.Host.QuitRequested);
    }
}
