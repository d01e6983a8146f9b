/*
 * Checks the game's advertising flow from outside: each fact opens a Play session, drives the game
 * with taps, waits and direct calls to Ads, AdmobAds, GameManager and the promotion list, and then
 * reads game state and the text the session printed. Requests counts ad requests by searching only
 * the output written during one action, so earlier requests never leak into a count. Png puts a
 * picture header of a chosen size where GameWLManager.loadTextures looks for promotion files.
 * ToRace goes from the garage through the cup list and the Amateur cup into a race.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class AdsTests
{
    /// <summary>Ad requests that reached the last network: every path of the stand-ins ends at Unity Ads.</summary>
    static int Requests(Play game, Action act)
    {
        // Everything printed before this mark is ignored: with 800 characters already printed,
        // only the text act adds from offset 800 on is searched, and \b keeps longer words that
        // begin with ShowAds from matching.
        int mark = game.Output.ToString().Length;
        act();
        return Regex.Matches(game.Output.ToString().Substring(mark), @"\+\+\+ ShowAds\b").Count;
    }

    /// <summary>A PNG header (signature and IHDR) of the given size, in the save folder.</summary>
    static void Png(string name, int width, int height)
    {
        byte[] d = new byte[24];
        new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82 }.CopyTo(d, 0);
        // Width fills bytes 16 to 19 and height bytes 20 to 23, most significant byte first: for
        // width 200 the shifts 24, 16, 8 and 0 give 0, 0, 0 and 200.
        for (int i = 0; i < 4; i++)
        {
            d[16 + i] = (byte)(width >> (24 - 8 * i));
            d[20 + i] = (byte)(height >> (24 - 8 * i));
        }
        File.WriteAllBytes(Path.Combine(Application.persistentDataPath, name), d);
    }

    static void ToRace(Play game)
    {
        game.Tap("btnNext", 1);
        game.Tap("btnAmateur", 1);
        game.Tap("btnPlay", 1);
        // Cancelling the offer that comes up on Play lets the race load.
        game.Tap("btnCancel", 0.1f);
    }

    // The game's load and pause go on at once (RemoveAds), the banner is shown and hidden.
    [Fact]
    public void LoadAndPauseGoOnAtOnceWithoutAnAdAndLoadingHidesTheBanner()
    {
        if (Fresh.Run(this)) return;
        using var game = new Play();
        // GuideEd marks the tutorial as seen, so Play loads a race rather than the Guide scene.
        PlayerManager.Instance.GuideEd = true;
        // Startup has already printed the banner as closed; only after showBanner and ShowBanner
        // must an AdMob banner show line appear.
        Assert.Contains("[banner] closed", game.Output.ToString());
        AdmobAds.admobAds.showBanner();
        AdsManager.ShowBanner();
        Assert.Matches(@"\[admob banner [^\]]*\] show", game.Output.ToString());

        // Loading the race has to hide that banner while the map view's Load object is still
        // active and the state is already GAMEPLAY.
        game.Tap("btnPlay", 1);
        Assert.DoesNotContain("[MenuView]", game.Screen);
        ToRace(game);
        Assert.Equal(GameStateRALMEVEL.GAMEPLAY, GameR.gameState);
        Assert.True(PanelBase<MapView>.Instance.Load.activeSelf);
        Assert.Matches(@"\[admob banner [^\]]*\] hide", game.Output.ToString());

        game.Wait(10);
        game.Tap("btnPause");
        Assert.Equal(GameStateRALMEVEL.PAUSE, GameR.gameState);
        Assert.Contains("btnResume", game.Screen);
        Assert.DoesNotContain("+++ ShowAllAds", game.Output.ToString());
    }

    [Fact]
    public void TheFirstAdGoesToAdMobAndEveryPathRunsTheCallbackOnce()
    {
        if (Fresh.Run(this)) return;
        using var game = new Play();
        Ads ads = Ads.ads;
        int runs = 0;
        Action counted = () => runs++;
        bool admobFirst = false, chartboostFirst = false;
        // Up to 30 calls, stopping once both orders have been seen; every call must run the
        // callback once, raise showAdsCount by one, try both AdMob and Chartboost and log ShowAds
        // after both, and the first call must try AdMob first.
        for (int i = 0; i < 30 && !(admobFirst && chartboostFirst); i++)
        {
            int mark = game.Output.ToString().Length;
            ads.showAllAds(counted);
            Assert.Equal(i + 1, runs);
            Assert.Equal(i + 1, Ads.showAdsCount);
            Assert.False(AdmobAds.bShowAdmobIng);
            string log = game.Output.ToString().Substring(mark);
            int admob = log.IndexOf("+++ showAdMobInterstital"), chartboost = log.IndexOf("+++ showChartboost");
            Assert.True(admob >= 0 && chartboost >= 0, log);
            Assert.True(log.IndexOf("+++ ShowAds") > Math.Max(admob, chartboost), log);
            if (i == 0) Assert.True(admob < chartboost, log);
            admobFirst |= admob < chartboost;
            chartboostFirst |= chartboost < admob;
        }
        // The AdMob-first order is already forced on the first call, so only the Chartboost-first
        // order needs the extra calls to show up.
        Assert.True(chartboostFirst);

        // The two direct calls answer false but still run the callback, and pause, game over and
        // exit run it once each: 2 + 3 = 5.
        runs = 0;
        Assert.False(ads.showChartboost2(counted));
        Assert.Equal(1, runs);
        Assert.False(ads.showUnityAds(counted));
        Assert.Equal(2, runs);
        GameManager.GamePause(counted);
        GameManager.GameOver(counted);
        Assert.Equal(GameStateRALMEVEL.GAMEOVER, GameR.gameState);
        GameManager.ExitGame(counted);
        Assert.Equal(GameStateRALMEVEL.EXIT, GameR.gameState);
        Assert.Equal(5, runs);
    }

    [Fact]
    public void FocusAdsWaitTwoSecondsAfterTheLastAttempt()
    {
        if (Fresh.Run(this)) return;
        using var game = new Play();
        Ads ads = Ads.ads;
        // Timeline: showAllAds at 0 s, then focus calls at 0 s and 1.8 s leave showAdsCount
        // unchanged, and the call at 2.1 s adds one.
        ads.showAllAds(null);
        int count = Ads.showAdsCount;
        ads.showAllAdsFromFocus();
        game.Wait(1.8f);
        ads.showAllAdsFromFocus();
        Assert.Equal(count, Ads.showAdsCount);
        game.Wait(0.3f);
        ads.showAllAdsFromFocus();
        Assert.Equal(count + 1, Ads.showAdsCount);
        Assert.False(AdmobAds.bShowAdmobIng);

        // The focus and focus2 calls share one spacing: focus2 right after the 2.1 s request makes
        // none, 2.1 s later it makes one, and a focus call at that same moment makes none even
        // though its own last request was 2.1 s earlier.
        Assert.Equal(0, Requests(game, ads.showAllAdsFromFocus2));
        game.Wait(2.1f);
        Assert.Equal(1, Requests(game, ads.showAllAdsFromFocus2));
        Assert.Equal(0, Requests(game, ads.showAllAdsFromFocus));

        // Returning to the app: RemoveAds answers true, so both messages return at once.
        game.Wait(2.1f);
        Assert.Equal(0, Requests(game, () =>
        {
            ads.SendMessage("OnApplicationPause", false);
            ads.SendMessage("OnApplicationFocus", true);
        }));
        Assert.DoesNotContain("OnApplication", game.Output.ToString());
    }

    [Fact]
    public void FocusAdsSkipTheOpenShopAndTheOpenNosOfferOnly()
    {
        if (Fresh.Run(this)) return;
        using var game = new Play();
        PlayerManager.Instance.GuideEd = true;
        Ads ads = Ads.ads;
        game.Tap("btnPlay", 1);
        // Waiting 2.1 after opening the shop puts the call past the two-second spacing, so the
        // zero count comes from the open shop alone.
        game.Tap("btnOpenShop", 2.1f);
        Assert.Equal(0, Requests(game, ads.showAllAdsFromFocus2));
        game.Tap("btnCloseShop");
        Assert.Equal(1, Requests(game, ads.showAllAdsFromFocus2));

        ToRace(game);
        game.Wait(10);
        // With no Nos left, btnUseFull brings up the btnNosResume offer; while it is shown focus2
        // makes no request, and once it is gone one request goes out.
        PlayerManager.Instance.Nos = 0;
        game.Tap("btnUseFull");
        Assert.Contains("btnNosResume", game.Screen);
        Assert.Equal(0, Requests(game, ads.showAllAdsFromFocus2));
        game.Tap("btnNosResume");
        Assert.DoesNotContain("btnNosResume", game.Screen);
        Assert.Equal(1, Requests(game, ads.showAllAdsFromFocus2));
    }

    // The cross-promotion list of the running game, its pictures and RALMEVELAds.OnGUI.
    [Fact]
    public void PromotionPicturesLoadScaledAndOnGuiCountsNoShowWithoutAPageSwitch()
    {
        if (Fresh.Run(this)) return;
        using var game = new Play();
        Png("promo.png", 200, 100);
        // Loaded pictures are scaled by these factors: the 200 by 100 file becomes 200 × 1.5 = 300
        // wide and 100 × 2 = 200 high.
        RALMEVELAds.xScale = 1.5f;
        RALMEVELAds.yScale = 2f;
        GameWL full = new GameWL { package = "com.a", adtype = 1, filename = "promo.png", showcount = 5 };
        GameWL banner = new GameWL { package = "com.b", adtype = 0, bMenuShow = true, filename = "promo.png" };
        AdsWL.gameWLManager.addGameWL(full);
        AdsWL.gameWLManager.addGameWL(banner);
        AdsWL.gameWLManager.loadTextures();
        Assert.Equal(300, full.texture.width);
        Assert.Equal(200, full.texture.height);

        // Frames run in the menu and then in a pause, and neither entry's hasShowCount rises, even
        // though the full entry allows 5 shows and the banner entry is marked for the menu.
        game.Wait(1);
        game.Tap("btnPlay", 1);
        GameManager.GamePause(() => { });
        game.Wait(1);
        Assert.Equal(0, full.hasShowCount);
        Assert.Equal(0, banner.hasShowCount);
    }

    [Fact]
    public void AnEntryReplacesItsPackageAndAMissingFileLeavesOnlyItsPictureNull()
    {
        if (Fresh.Run(this)) return;
        using var game = new Play();
        Png("b.png", 40, 30);
        RALMEVELAds.xScale = RALMEVELAds.yScale = 1;
        GameWL a1 = new GameWL { package = "com.a", adtype = 1, filename = "b.png", showcount = 1 };
        GameWL b = new GameWL { package = "com.b", adtype = 1, filename = "b.png", showcount = 1 };
        GameWL a2 = new GameWL { package = "com.a", adtype = 1, filename = "missing.png", showcount = 1 };
        GameWLManager list = AdsWL.gameWLManager;
        list.addGameWL(a1);
        list.addGameWL(b);
        list.addGameWL(a2);
        // Adding a2 with the package com.a drops a1 and appends a2 at the end, so the list reads
        // b, then a2.
        Assert.Equal(new object[] { b, a2 }, list.gameWLS.ToArray());

        // The file names are swapped after adding, so loadTextures uses the names current at load
        // time: b's missing file leaves only b's texture null, and a2 still loads 40 by 30 at
        // scale 1.
        b.filename = "missing.png";
        a2.filename = "b.png";
        list.loadTextures();
        Assert.Null(b.texture);
        Assert.Equal(40, a2.texture.width);
        Assert.Equal(30, a2.texture.height);
        game.Wait(0.5f);
    }
}
