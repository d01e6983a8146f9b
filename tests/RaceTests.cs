/*
 * Races played through the game's own screens, checking what a player sees and what the game
 * keeps. Each [Fact] first calls Fresh.Run, which in the default load context runs the same method
 * again in a fresh load and answers true, so the outer call returns at once. In the fresh load
 * Fresh.Run answers false and the body drives the game. The helpers shape every test: Player
 * starts a returning player, Enter walks the menus into a race, Go and Finish wait on Gc.start,
 * and Until steps frames at 30 per simulated second. Texts and Result read values back from the
 * screen text. Within one Play the manager singletons carry coins, stars, locks and best times
 * from race to race; the tutorial test uses Fresh.Restarts so a second run reads the first run's
 * save.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Races played as a player plays them, and the rules they rest on.</summary>
public class RaceTests
{
    // ---- helpers ----

    static GameControll Gc { get { return GameMgr.Instance.gameControll; } }

    /// <summary>A returning player (the tutorial done) with the given Amateur maps opened.</summary>
    static Play Player(params int[] open)
    {
        // The flags are set after Play has begun the game in the Garage, directly on the loaded
        // singletons.
        Play game = new Play();
        PlayerManager.Instance.GuideEd = true;
        // Each index unlocks mapList[i]; with no indices the open maps stay as the fresh save has
        // them.
        foreach (int i in open) MapManager.Instance.mapList[i].Locked = false;
        return game;
    }

    /// <summary>From the menu or the garage into the race of Amateur map `map`, up to its first frame.</summary>
    static void Enter(Play game, int map)
    {
        // Enter works from the shop, the menu or the garage: each optional step runs only if its
        // panel is on screen, then the fixed path of taps follows.
        if (game.Screen.Contains("[ShopView]")) game.Tap("btnClose", 0.5f);
        if (game.Screen.Contains("[MenuView]")) game.Tap("btnPlay", 1);
        game.Tap("btnNext", 1);
        game.Tap("btnAmateur", 1);
        // Map items are numbered from 1 in their names, so map 5 taps MapItem(Clone)#6.
        game.Tap("MapItem(Clone)#" + (map + 1));
        game.Tap("btnPlay", 0.5f);
        game.Tap("btnCancel");
        // The scene change is awaited for up to 6 s (180 frames) rather than for a fixed time; the
        // assert fails if the active scene is still Garage.
        Assert.True(Until(() => SceneManager.GetActiveScene().name != "Garage", 6));
        // The extra 0.1 s lets the race scene run its first frames, so callers find the countdown
        // panel up.
        game.Wait(0.1f);
    }

    /// <summary>
    /// Gc.start turns true when the countdown ends; the 8 s bound covers the countdown and the
    /// camera sweep.
    /// </summary>
    static void Go() { Assert.True(Until(() => Gc.start, 8)); }
    /// <summary>
    /// The race has ended once start drops back to false; the 150 s bound leaves room for the
    /// slowest runs, such as one held on the brake.
    /// </summary>
    static void Finish() { Assert.True(Until(() => !Gc.start, 150)); }

    static bool Until(Func<bool> done, float seconds)
    {
        // Every simulated second is 30 frames, so 2.5 s allows 75 frames. done is checked before
        // each frame and once after the loop, so a condition that already holds costs no frame.
        for (int f = 0; f < seconds * 30 && !done(); f++) Host.Frame();
        return done();
    }

    static void Hold(Play game, string button, float seconds)
    {
        // Press and Release each run one frame of their own, so the hold lasts slightly longer
        // than seconds.
        game.Press(button);
        game.Wait(seconds);
        game.Release(button);
    }

    /// <summary>The texts of a panel on screen, e.g. "txtNos: X3 | ...".</summary>
    static string Texts(Play game, string panel)
    {
        // The pattern matches the bracketed panel name, a newline and two spaces, then the rest of
        // that line unless it begins with "buttons". A panel showing only buttons, or a panel not
        // on screen, gives an empty string.
        Match m = Regex.Match(game.Screen, Regex.Escape("[" + panel + "]") + "\n  (?!buttons)([^\n]*)");
        return m.Success ? m.Groups[1].Value : "";
    }

    /// <summary>The result panel, 2 s after the finish panel: the number of white stars, the rank and the time.</summary>
    static (int stars, string rank, string time) Result(Play game)
    {
        // txtCoins is on the result panel only, so this waits up to 3 s (90 frames) for that
        // panel.
        Assert.True(Until(() => game.Screen.Contains("txtCoins"), 3));
        string s = Texts(game, "OverView");
        // Every dim star counts against three, so two dim stars give 1. Rank and time are the
        // first captures after txtRank and txtTime, and empty strings when those fields are
        // missing.
        return (3 - Regex.Matches(s, @"\[star\] \(dim\)").Count, Regex.Match(s, @"txtRank: (\d+)").Groups[1].Value,
            Regex.Match(s, @"txtTime: (\S+)").Groups[1].Value);
    }

    /// <summary>
    /// Distance from the vertical axis through the world origin, ignoring height; the driving tests
    /// use it to check that the car stays on a round track of radius about 100.
    /// </summary>
    static float Radius(Component c) { Vector3 p = c.transform.position; return new Vector2(p.x, p.z).magnitude; }

    // ---- race start ----

    [Fact]
    public void RaceStartChoosesTheLevelPlacesTheCarsCountsDownAndShowsTheRaceInfo()
    {
        if (Fresh.Run(this)) return;
        using var game = Player(5);
        Enter(game, 5);
        // A returning player races in the scene named "0"; a first-time player gets the Guide
        // scene instead (see TutorialPlayed).
        Assert.Equal("0", SceneManager.GetActiveScene().name);
        // Before start the backward countdown shows 3, with neither LevelForward nor the race info
        // up; a restart shows LevelForward instead.
        Assert.Contains("[LevelBackward]\n  countdown3: 3", game.Screen);
        Assert.DoesNotContain("LevelForward", game.Screen);
        Assert.DoesNotContain("[GameInfoView]", game.Screen);
        Level level = GamePlay.Instance.currentLevel;
        Assert.Equal(7, Gc.cars.Count);
        // cars holds seven entries: the first six stand on the AI spawn points in order, and the
        // player's car stands on its own point.
        for (int i = 0; i < 6; i++) Assert.Equal(level.aiSpawnPoint[i].position, Gc.cars[i].transform.position);
        Assert.Equal(level.playerSpawnPoint.position, Gc.playerCarControll.transform.position);
        Assert.Matches("^BGM[1-4]$", SoundManager.Instance.musicAudioCSource.clip.name);

        // level.camera sweeps before the race. The lambda watches it every frame until the object
        // is destroyed; Unity's null check makes !sweep true then, which ends the wait. It notes
        // whether the camera passed exactly through the first two end points, and keeps its last
        // position for the third.
        Transform sweep = level.camera;
        Vector3[] ends = { level.pos0end.position, level.pos1end.position, level.pos2end.position };
        bool[] reached = new bool[2];
        Vector3 last = sweep.position;
        string counted = "3", info = null;
        Assert.True(Until(() =>
        {
            // The race info is taken on the first frame that start is true, before the clock
            // moves, so it shows the opening values.
            if (Gc.start && info == null) info = Texts(game, "GameInfoView");
            Match m = Regex.Match(game.Screen, @"countdown(\d)");
            // A digit is added only when it differs from the last one kept, so a countdown seen
            // over many frames collapses: 3,3,2,2,1 gives "321".
            if (m.Success && !counted.EndsWith(m.Groups[1].Value)) counted += m.Groups[1].Value;
            if (!sweep) return true;
            for (int k = 0; k < 2; k++) reached[k] |= sweep.position == ends[k];
            last = sweep.position;
            return false;
        }, 8));
        Assert.Equal("321", counted);
        Assert.Equal(new[] { true, true }, reached);
        // The sweep need not land exactly on its third end point, only within 1 unit of it.
        Assert.InRange((last - ends[2]).magnitude, 0, 1);
        Assert.True(Gc.start);
        Assert.True(RCC_Camera.Instance.cam.enabled);
        // The opening values are three nos, speed 000, seven cars, rank 7, lap 1 of 2, and the
        // clock and best time at zero.
        Assert.Equal("txtNos: X3 | txtCurrentSpeed: 000 | txtCarsNum: /7 | txtRank: 7 | txtLap: 1 | txtMinute: 00: | txtSecond: 00: | txtMilliSecond: 00 | "
            + "txtBestMinute: 00: | txtBestSecond: 00: | txtBestMilliSecond: 00 | txtLapNum: /2", info);
        Assert.Contains("[GameView]\n  buttons: btnCamera btnPause btnFullG btnBrakeG", game.Screen);
        // After two seconds with no input given, the clock reads 02 and the speed has left 000.
        game.Wait(2);
        Assert.Contains("txtSecond: 02:", game.Screen);
        Assert.DoesNotContain("txtCurrentSpeed: 000", game.Screen);
    }

    // ---- driving ----

    [Fact]
    public void DrivingSteersBrakesBoostsFliesDriftsAndPutsAWrongWayCarBack()
    {
        if (Fresh.Run(this)) return;
        using var game = Player();
        Enter(game, 0);
        Go();
        RCC_CarControllerV3 car = Gc.playerCarControll;
        // These tests rely on a steady tilt of 0.1 to keep the car on the round track.
        Host.Tilt(0.1f);
        game.Wait(2);
        // held brake at low speed: the car stops and backs up; let go, it drives on
        game.Press("btnBrakeG");
        // A direction of -1 marks the car reversing; up to 2 s (60 frames) of held brake must
        // bring it there, and letting go must bring back 1 within 3 s.
        Assert.True(Until(() => car.direction == -1, 2));
        game.Release("btnBrakeG");
        Assert.True(Until(() => car.direction == 1, 3));
        game.Wait(10);
        // tilt steering keeps it on the round track
        Assert.InRange(Radius(car), 99, 101);
        Assert.InRange(car.CurrentSpeed, 70, 150);

        // A press and a release one frame apart act as a tap. It spends one nos (X3 to X2) and
        // shows the fuel timer.
        game.Press("btnFullG");
        game.Release("btnFullG");
        Assert.Contains("txtNos: X2", game.Screen);
        Assert.Contains("txtFullTime: ", game.Screen);
        // Under nitro the speed passes 155, above the 150 held before. txtFlyTime then shows,
        // useFull ends, and the speed falls back under 150.1.
        Assert.True(Until(() => car.CurrentSpeed > 155, 6));
        Assert.True(Until(() => game.Screen.Contains("txtFlyTime: "), 15));
        Assert.True(Until(() => !Gc.useFull, 10));
        Assert.True(Until(() => car.CurrentSpeed < 150.1f, 10));

        // brake while steering at speed: a drift, which refills the fuel bar
        float fuel = Gc.fullTime;
        // Braking while the tilt steers at speed makes the car drift. Two seconds of drift add
        // about 2 to fullTime; the check allows 1.8 to 2.1.
        game.Press("btnBrakeG");
        game.Wait(2);
        Assert.True(car.driftingNow);
        game.Release("btnBrakeG");
        Assert.InRange(Gc.fullTime - fuel, 1.8f, 2.1f);
        // txtSafeTime must show within 15 s, with safeTimer between 30 and 31 at that moment.
        Assert.True(Until(() => game.Screen.Contains("txtSafeTime: "), 15));
        Assert.InRange(Gc.safeTimer, 30, 31);

        // a U-turn and straight on the wrong way: the warning after 2 s, the car put back 2 s later
        Host.Tilt(0.7f);
        // Tilt 0.7 turns the car until its heading is more than 160 degrees from currentDir, the
        // direction held by the player's AI controller. Tilt 0 then keeps it going straight the
        // wrong way.
        Assert.True(Until(() => Vector3.Angle(car.transform.forward, Gc.playerAICarControll.currentDir) > 160, 3));
        Host.Tilt(0);
        GameObject warning = PanelBase<GameInfoView>.Instance.imgNixing.gameObject;
        // The warning must come within 2.5 s. Within a further 2.5 s the car must stand still,
        // within 1 degree of currentDir and back on the track radius; a second later the warning
        // is gone.
        Assert.True(Until(() => warning.activeSelf, 2.5f));
        Assert.True(Until(() => car.CurrentSpeed < 1, 2.5f));
        Assert.InRange(Vector3.Angle(car.transform.forward, Gc.playerAICarControll.currentDir), 0, 1);
        Assert.InRange(Radius(car), 99, 101);
        game.Wait(1);
        Assert.False(warning.activeSelf);
    }

    [Fact]
    public void TheWheelSchemeSteersWhileTheWheelIsDraggedAndSpringsBack()
    {
        if (Fresh.Run(this)) return;
        using var game = Player();
        Enter(game, 0);
        Go();
        game.Tap("btnPause", 0.5f);
        game.Tap("btnShowSet");
        // Host.Set answers null on success, as Tap does. dropControl 2 selects the wheel, which
        // swaps in btnFullW and btnBrakeW.
        Assert.Null(Host.Set("dropControl", 2));
        game.Tap("btnCloseSet");
        game.Tap("btnResume", 0.5f);
        Assert.Contains("buttons: btnCamera btnPause btnFullW btnBrakeW", game.Screen);
        Assert.Equal(2, SetManager.Instance.ControlType);
        RCC_CarControllerV3 car = Gc.playerCarControll;
        float heading = car.transform.eulerAngles.y;
        // Dragging the wheel by 100 holds steerInput at exactly 0.5 while the drag lasts. Three
        // seconds of that must turn the heading between 20 and 180 degrees, with DeltaAngle giving
        // the signed shortest turn.
        Assert.Null(Host.Drag("steeringWheel", 100));
        game.Wait(3);
        Assert.Equal(0.5f, car.steerInput);
        Assert.InRange(Mathf.DeltaAngle(heading, car.transform.eulerAngles.y), 20, 180);
        // Letting go of the wheel must reset steerInput to exactly 0 within a second.
        game.Release("steeringWheel");
        game.Wait(1);
        Assert.Equal(0f, car.steerInput);
    }

    // ---- modes (with the stars that open the next maps and cups) ----

    [Fact]
    public void EachAmateurModeRunsAndEndsByItsRuleAndStarsOpenTheNextMapsAndTheUrbanCup()
    {
        if (Fresh.Run(this)) return;
        using var game = Player();
        // The number of unlocked Amateur maps after three stars on each map in turn. For example,
        // it is 2 after map 0 and 4 after map 1, so one win can open two maps.
        int[] openAfter = { 2, 4, 5, 7, 8 };
        // The opening race info for each map. Maps 0, 3 and 4 race seven cars, map 1 races two and
        // map 2 one. Maps 0 to 2 show a lap; maps 3 and 4 show the clock next.
        string[] start = { "txtCarsNum: /7 | txtRank: 7 | txtLap: 1", "txtCarsNum: /2 | txtRank: 2 | txtLap: 1", "txtCarsNum: /1 | txtRank: 1 | txtLap: 1",
            "txtCarsNum: /7 | txtRank: 7 | txtMinute", "txtCarsNum: /7 | txtRank: 7 | txtMinute" };
        for (int map = 0; map < 5; map++)
        {
            // From the second map on, btnNext on the result panel leads back to where Enter
            // starts.
            if (map > 0) game.Tap("btnNext", 1);
            Enter(game, map);
            Go();
            Host.Tilt(0.1f);
            Assert.Contains(start[map], game.Screen);
            // Map 0 is a lap race, and the second lap must show within 40 s.
            if (map == 0) Assert.True(Until(() => game.Screen.Contains("txtLap: 2 |"), 40));
            // Map 2 shows its star times of 30, 40 and 50 s, which
            // StarsFollowTheRankOrTheTimeLeftOfEachMode exercises.
            if (map == 2) Assert.Contains("txtThreeStar: 00:30:00 | txtTwoStar: 00:40:00 | txtOneStar: 00:50:00", game.Screen);
            // Maps 3 and 4 end by elimination, which WeedOutToTheEnd follows round by round.
            if (map >= 3) WeedOutToTheEnd(game);
            Finish();
            var result = Result(game);
            Assert.Equal((3, "1"), (result.stars, result.rank));
            // Six 20 s rounds make these races end at two minutes, so the time reads 02:00 plus
            // hundredths.
            if (map >= 3) Assert.Matches(@"^02:00:\d\d$", result.time);
            Assert.Equal(openAfter[map], MapManager.Instance.Amateur.Count(m => !m.Locked));
            // The Urban cup opens only once map 4 is won.
            Assert.Equal(map < 4, PlayerManager.Instance.UrbanLocked);
        }
        // Five maps at three stars each give 15.
        Assert.Equal(15, PlayerManager.Instance.Star);
    }

    /// <summary>Every 20 s the last car leaves (marker and all) until the player is alone.</summary>
    static void WeedOutToTheEnd(Play game)
    {
        // left is the number of cars still racing after each elimination, from six down to one,
        // the player.
        for (int left = 6; left >= 1; left--)
        {
            RCC_AICarController last = null;
            Assert.True(Until(() =>
            {
                // While waiting, last records the lowest-ranked car on each frame, so when the
                // count drops it names the car just removed.
                if (Gc.cars.Count == left) return true;
                last = Gc.cars.OrderBy(c => c.rank).Last();
                return false;
            }, 21));
            // Eliminations fall on 20 s marks of the race clock: left = 6 at 20 s, and left = 1 at
            // 7 - 1 = 6 rounds, which is 120 s.
            Assert.Equal(20 * (7 - left), Gc.minute * 60 + Gc.second);
            // The removed car is not the player's. Unity's null check makes the destroyed object
            // read false, and its minimap marker is gone with it.
            Assert.NotEqual(Gc.playerAICarControll, last);
            Assert.False(last);
            Assert.Equal(left, MiniMap.Instance.markers.Count);
            // Until the last round, the info shows the cars left, rank 1 and the elimination timer
            // back at 0.
            if (left > 1) Assert.Contains("txtCarsNum: /" + left + " | txtRank: 1 | txtNexteltminationTime: 0 |", game.Screen);
        }
    }

    // ---- race end ----

    [Fact]
    public void RaceEndShowsFinishThenResultPaysCoinsKeepsTheTimeAndRestartsOrGoesOn()
    {
        if (Fresh.Run(this)) return;
        using var game = Player();
        Enter(game, 0);
        Go();
        Host.Tilt(0.1f);
        Finish();
        // At the finish only the finish panel is up; the race info and the controls are gone.
        Assert.Contains("[OverView]\n  txtFinish: Finish", game.Screen);
        Assert.DoesNotContain("[GameInfoView]", game.Screen);
        Assert.DoesNotContain("[GameView]", game.Screen);
        // btnCloseUp hides the finish text at once. The result comes about 2 s after the finish,
        // so at 1.8 s it is not shown yet.
        game.Tap("btnCloseUp", 0);
        Assert.DoesNotContain("txtFinish", game.Screen);
        game.Wait(1.8f);
        Assert.DoesNotContain("txtCoins", game.Screen);
        var result = Result(game);
        Assert.Equal((3, "1"), (result.stars, result.rank));
        string s = Texts(game, "OverView");
        // Reads one number from the result texts; int.Parse throws if the field is absent.
        int Coins(string name) => int.Parse(Regex.Match(s, name + @": (\d+)").Groups[1].Value);
        // The coins are 300 plus the fly, nitro and safe coins. For example, 40 fly, 20 nitro and
        // 0 safe coins give 360.
        Assert.Equal(300 + Coins("txtFlyCoins") + Coins("txtNitroCoins") + Coins("txtSafeCoins"), Coins("txtCoins"));
        // The balance grows by exactly the race's coins from a starting 1000.
        Assert.Equal(1000 + Coins("txtCoins"), PlayerManager.Instance.Coins);
        Map map = MapManager.Instance.mapList[0];
        Assert.Equal(3, map.StarNum);
        // The best time uses the result's format: two-digit minute and second, then the
        // millisecond field times 100 as two digits. For example, 0, 34 and 0.56 give 00:34:56.
        Assert.Equal(result.time, $"{map.BestMinute:00}:{map.BestSecond:00}:{(int)(map.BestMillisecond * 100):00}");
        Assert.Matches(@"^00:3\d:\d\d$", result.time);
        // Three stars on map 0 open map 1 but not map 2.
        Assert.False(MapManager.Instance.mapList[1].Locked);
        Assert.True(MapManager.Instance.mapList[2].Locked);
        // Host writes the link that btnGame1 opens to Output, where the next line finds it.
        game.Tap("btnGame1");
        Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=com.racing.car.driving.city.iracing", game.Output.ToString());

        // Restart runs the same race again, now with the kept best time; the finish panel goes to the garage's upgrade view
        game.Tap("btnRestart", 0.5f);
        // A restart shows LevelForward and keeps GC_Classics as the controller for map 0.
        Assert.Contains("[LevelForward]\n  countdown3: 3", game.Screen);
        Go();
        Assert.IsType<GC_Classics>(Gc);
        Assert.Contains("txtCarsNum: /7 | txtRank: 7 | txtLap: 1", game.Screen);
        string[] best = result.time.Split(':');
        // The race info of the rerun shows the kept best time from the first race.
        Assert.Contains($"txtBestMinute: {best[0]}: | txtBestSecond: {best[1]}: | txtBestMilliSecond: {best[2]} | txtLapNum: /2", game.Screen);
        Host.Tilt(0.1f);
        Finish();
        // From the finish, btnGarageUpCar loads the garage on its upgrade view, with the menu
        // music BGM0 back.
        game.Tap("btnGarageUpCar", 1);
        Assert.Equal("Garage", SceneManager.GetActiveScene().name);
        Assert.Contains("btnUpSpeed", game.Screen);
        Assert.Equal("BGM0", SoundManager.Instance.musicAudioCSource.clip.name);
        game.Tap("btnBack", 0.5f);
        game.Tap("btnNext", 1);
        game.Tap("btnAmateur", 1);
        Assert.Contains("txtMapDes: Beat one rival", game.Screen);
    }

    // ---- pause ----

    [Fact]
    public void PauseFreezesTheRaceWithResumeSettingsNosPanelRestartAndGarage()
    {
        if (Fresh.Run(this)) return;
        using var game = Player();
        // Setting Nos to 0 before Enter makes the race start without nos, so nitro later opens the
        // nos panel.
        PlayerManager.Instance.Nos = 0; // a player who has used up the nos
        Enter(game, 0);
        Go();
        Host.Tilt(0.1f);
        game.Wait(3);
        RCC_CarControllerV3 car = Gc.playerCarControll;
        game.Tap("btnPause");
        Assert.Contains("[PauseView]\n  buttons: btnResume btnMenu btnRestart btnShowSet", game.Screen);
        Assert.DoesNotContain("[GameView]", game.Screen);
        Vector3 at = car.transform.position;
        // The sum of the clock fields stays the same over 2 s of pause, which shows the clock
        // stopped; it changes again after resume.
        float clock = Gc.second + Gc.millisecond;
        game.Wait(2);
        Assert.Equal(at, car.transform.position);
        Assert.Equal(clock, Gc.second + Gc.millisecond);

        game.Tap("btnShowSet");
        // A fresh save starts with the Behind camera, tilt control and full volume.
        Assert.Contains("dropCamera: Behind | dropControl: Tilt | musicSlider: 1.00 | soundSlider: 1.00", game.Screen);
        // Control type 1 is the arrow scheme, which shows btnSteerLeft and btnSteerRight with the
        // A1 and A2 button pairs after resume.
        Assert.Null(Host.Set("dropControl", 1));
        Assert.Null(Host.Set("musicSlider", 0.3f));
        game.Tap("btnSound");
        Assert.Contains("txtSound: Off", game.Screen);
        game.Tap("btnCloseSet");
        // After closing the settings, SetManager holds control 1, music at 0.3 and sound muted by
        // the btnSound tap.
        Assert.Equal((1, 0.3f, true), (SetManager.Instance.ControlType, SetManager.Instance.MusicVolume, SetManager.Instance.SoundMute));
        game.Tap("btnResume");
        Assert.Contains("buttons: btnCamera btnPause btnSteerLeft btnSteerRight btnFullA1 btnFullA2 btnBrakeA1 btnBrakeA2", game.Screen);
        Assert.DoesNotContain("[PauseView]", game.Screen);
        game.Press("btnSteerRight");
        game.Wait(0.5f);
        // Half a second of a held arrow drives steerInput at least 0.5 toward that side.
        Assert.InRange(car.steerInput, 0.5f, 1);
        game.Release("btnSteerRight");
        game.Press("btnSteerLeft");
        game.Wait(0.5f);
        Assert.InRange(car.steerInput, -1, -0.5f);
        game.Release("btnSteerLeft");
        Assert.NotEqual(clock, Gc.second + Gc.millisecond);

        // out of nos, nitro opens the nos panel: purchases answer unpaid, the free video pays 3
        game.Tap("btnUseFull");
        Assert.Contains("buttons: btnGetFreeNos btnNosResume btnNos0 btnNos1 btnNos2", game.Screen);
        // Tapping the three purchase buttons leaves Nos at 0; the free video then adds 3.
        foreach (string buy in new[] { "btnNos0", "btnNos1", "btnNos2" }) game.Tap(buy);
        Assert.Equal(0, PlayerManager.Instance.Nos);
        game.Tap("btnGetFreeNos");
        Assert.Equal(3, PlayerManager.Instance.Nos);
        game.Tap("btnNosResume");
        Assert.Contains("txtNos: X3", game.Screen);

        game.Tap("btnPause");
        game.Tap("btnRestart", 0.5f);
        // A restart from pause begins again at the countdown and brings the clock back to 00:00.
        Assert.Contains("[LevelForward]\n  countdown3: 3", game.Screen);
        Go();
        Assert.Contains("txtMinute: 00: | txtSecond: 00: ", game.Screen);
        game.Tap("btnPause");
        // btnMenu leaves the race for the garage's car view.
        game.Tap("btnMenu", 1);
        Assert.Equal("Garage", SceneManager.GetActiveScene().name);
        Assert.Contains("[CarsView]", game.Screen);
    }

    // ---- tutorial ----

    [Fact]
    public void TutorialHintsFollowThePlayerAndItsEndIsKeptAfterARestart()
    {
        // Restarts runs the two methods one after the other in fresh loads that share one save
        // folder. TutorialKept then reads what TutorialPlayed saved when its Play was disposed.
        Fresh.Restarts(this, nameof(TutorialPlayed), nameof(TutorialKept));
    }

    /// <summary>
    /// Not a [Fact]: this runs only through Restarts, on a new save where the tutorial is not done.
    /// </summary>
    public void TutorialPlayed()
    {
        using var game = new Play();
        Enter(game, 0);
        // A first-time player races in the Guide scene.
        Assert.Equal("Guide", SceneManager.GetActiveScene().name);
        Go();
        Assert.Contains("[GuideView]\n  buttons: btnG btnA", game.Screen);
        // While a hint is up, Time.timeScale is 0.
        Assert.Equal(0, Time.timeScale);
        game.Tap("btnG");
        Hint(game, "Tilt device to control direction");
        Host.Tilt(0.1f);
        Hint(game, "Tap to brake or reserver");
        game.Tap("btnBrakeG");
        Hint(game, "Tap to use Nitro sprint");
        // At the nitro hint, fullTime holds the current car's full fuel.
        Assert.Equal(CarManager.Instance.currentCar.CurrentFuel, Gc.fullTime);
        game.Tap("btnFullG");
        Hint(game, "Tap again to use");
        game.Tap("btnFullG");
        Hint(game, "Tilt device and brake gently to complete drift");
        game.Press("btnBrakeG");
        // Pressing the brake at the drift hint closes the hint, and within 0.6 s time runs at
        // scale 1 with the car drifting.
        Assert.DoesNotContain("[GuideView]", game.Screen);
        game.Wait(0.6f);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Gc.playerCarControll.driftingNow);
        game.Release("btnBrakeG");
        // GuideEd turns true only once the race has ended.
        Assert.False(PlayerManager.Instance.GuideEd);
        Finish();
        Assert.True(PlayerManager.Instance.GuideEd);
        game.Tap("btnGarageNextCar", 1);
        Assert.Contains("txtCarName: Lynx", game.Screen);
    }

    /// <summary>The hint shows with the race stopped and stays until the player acts.</summary>
    static void Hint(Play game, string text)
    {
        // Hint waits up to 3 s for the text. It then checks that the text stays 3 s more while the
        // car does not move, with time frozen.
        Assert.True(Until(() => game.Screen.Contains("txtDes: " + text), 3));
        Vector3 at = Gc.playerCarControll.transform.position;
        game.Wait(3);
        Assert.Contains("[GuideView]\n  txtDes: " + text, game.Screen);
        Assert.Equal(at, Gc.playerCarControll.transform.position);
    }

    /// <summary>
    /// This is the second run on the same save. GuideEd is read back true, so Enter reaches scene
    /// "0" and not Guide.
    /// </summary>
    public void TutorialKept()
    {
        using var game = new Play();
        Assert.True(PlayerManager.Instance.GuideEd);
        Enter(game, 0);
        Assert.Equal("0", SceneManager.GetActiveScene().name);
    }

    // ---- minimap ----

    [Fact]
    public void MiniMapShowsAMarkerPerCarThePlayersInRedPlacedByItsXAndZ()
    {
        if (Fresh.Run(this)) return;
        using var game = Player();
        Enter(game, 0);
        // Before the race there are seven markers, the last one the player's in red.
        Assert.Contains("[MiniMap]\n  " + string.Join(" | ", Enumerable.Repeat("Marker: [arrow]", 6)) + " | Marker: [arrow] (red)", game.Screen);
        AssertMarkers();
        Go();
        Host.Tilt(0.1f);
        game.Wait(12);
        game.Tap("btnPause");
        AssertMarkers();
        MapMarker mine = Gc.playerCarControll.GetComponent<MapMarker>();
        Assert.Equal(Color.red, mine.markerImage.color);
        // The marker image's z rotation equals 360 minus the y rotation of the marker's transform,
        // to three decimal places. DeltaAngle compares around the circle, so 359 and -1 match.
        Assert.Equal(0, Mathf.DeltaAngle(360 - mine.transform.localEulerAngles.y, mine.markerImage.rectTransform.localEulerAngles.z), 3);
    }

    static void AssertMarkers()
    {
        Assert.Equal(7, MiniMap.Instance.markers.Count);
        foreach (RCC_AICarController car in Gc.cars)
        {
            // Each marker sits at half the car's x and z offset from the minimap centre, mapped x
            // to x and z to y. For example, a car 40 along x and 20 along z from Centre is drawn
            // at (20, 10, 0).
            Vector3 p = car.transform.position - MiniMap.Instance.Centre.position;
            Assert.Equal(new Vector3(p.x * 0.5f, p.z * 0.5f, 0), car.GetComponent<MapMarker>().markerImage.rectTransform.localPosition);
        }
    }

    // ---- rules ----

    [Fact]
    public void StarsFollowTheRankOrTheTimeLeftOfEachMode()
    {
        if (Fresh.Run(this)) return;
        using var game = Player(1, 2, 3);
        // Classics and WeedOut: 3rd and 2nd place (the race ended by the mode's GameOver when the player
        // reaches it, as a race cannot stop a player there reliably), and last after a late start.
        foreach (int map in new[] { 0, 3 })
        {
            Enter(game, map);
            foreach (int rank in new[] { 3, 2 })
            {
                Go();
                Host.Tilt(0.1f);
                Assert.True(Until(() => Gc.playerAICarControll.rank == rank, 30));
                // GameOver is called as soon as the player holds the wanted rank. Stars are 4 -
                // rank, so 3rd gives 1 and 2nd gives 2.
                Gc.GameOver();
                Assert.Equal((4 - rank, rank.ToString()), Stars(game));
                game.Tap("btnRestart", 0.5f);
            }
            Go();
            // Holding the brake for 25 s from the start leaves the player 7th with no stars; on
            // map 3 that run ends at 20 s, the first elimination.
            Hold(game, "btnBrakeG", 25);
            Finish();
            Assert.Equal((0, "7"), Stars(game));
            if (map == 3) Assert.Matches(@"^00:20:\d\d$", Result(game).time);
            game.Tap("btnNext", 1);
        }
        // OneVsOne: second after a late start.
        Enter(game, 1);
        Go();
        // In OneVsOne, 15 s of brake from the start leaves the player second with no stars.
        Hold(game, "btnBrakeG", 15);
        Finish();
        Assert.Equal((0, "2"), Stars(game));
        // LimitTime (50 s): 20 s or more left, 10 or more, 0 or more, none.
        game.Tap("btnNext", 1);
        Enter(game, 2);
        // Map 2 gives 50 s; its star marks are at 30, 40 and 50 s. Holding the brake 0, 7, 15 or
        // 30 s must give 3, 2, 1 and 0 stars. For example, losing 7 s moves the finish past 30 s
        // but not past 40 s.
        foreach (var (wait, stars) in new[] { (0f, 3), (7f, 2), (15f, 1), (30f, 0) })
        {
            Go();
            if (wait > 0) Hold(game, "btnBrakeG", wait);
            Finish();
            Assert.Equal(stars, Stars(game).stars);
            game.Tap("btnRestart", 0.5f);
        }
        // Each map keeps its best star count, not its last. For example, map 0 ran with 1, 2 and 0
        // stars and keeps 2; map 3 ran with 1, 2 and 0 and keeps 2.
        Assert.Equal(new[] { 2, 0, 3, 2 }, MapManager.Instance.Amateur.Take(4).Select(m => m.StarNum));
    }

    static (int stars, string rank) Stars(Play game)
    {
        var r = Result(game);
        return (r.stars, r.rank);
    }

    [Fact]
    public void NitroSpendsANosElseTheFuelBarThatDriftingRefillsAndOffersNosWhenThereIsNone()
    {
        if (Fresh.Run(this)) return;
        using var game = Player();
        Enter(game, 0);
        Go();
        Host.Tilt(0.1f);
        game.Wait(3);
        RCC_CarControllerV3 car = Gc.playerCarControll;
        // tank is the current car's full fuel, the top of the bar.
        float tank = CarManager.Instance.currentCar.CurrentFuel;
        // with nos in hand: one nos, the bar filled to the tank; a second tap adds the second stage only
        for (int nos = 2; nos >= 0; nos--)
        {
            // In each round the first tap spends one nos, fills fullTime to the tank and sets
            // maxspeed to 170. The second tap raises it to 190 without spending a nos, and
            // maxspeed returns to 150 once useFull ends.
            game.Tap("btnUseFull", 0);
            Assert.Equal(nos, PlayerManager.Instance.Nos);
            Assert.Contains("txtNos: X" + nos, game.Screen);
            Assert.InRange(Gc.fullTime, tank - 0.1f, tank);
            Assert.Equal(170, car.maxspeed);
            game.Tap("btnUseFull", 0);
            Assert.Equal((nos, 190f), (PlayerManager.Instance.Nos, car.maxspeed));
            Assert.True(Until(() => !Gc.useFull, 8));
            Assert.Equal(150, car.maxspeed);
        }
        // no nos and an empty bar: the tap only offers nos
        Assert.True(Gc.fullTime <= 0);
        game.Tap("btnUseFull");
        Assert.Contains("buttons: btnGetFreeNos btnNosResume btnNos0 btnNos1 btnNos2", game.Screen);
        // A tap with nothing to spend starts no nitro and leaves maxspeed at 150.
        Assert.Equal((false, 150f, 0), (Gc.useFull, car.maxspeed, PlayerManager.Instance.Nos));
        game.Tap("btnNosResume");

        // drifting (on the circle) refills the bar; then the bar is spent, and nos offered again
        Host.Tilt(0.048f);
        game.Press("btnBrakeG");
        game.Wait(12);
        Assert.True(car.driftingNow);
        game.Release("btnBrakeG");
        Assert.True(Gc.fullTime >= tank);
        // Nitro now runs from the bar alone: maxspeed is 170 with nos still 0, and the nos offer
        // shows again.
        game.Tap("btnUseFull", 0);
        Assert.Equal((true, 170f, 0), (Gc.useFull, car.maxspeed, PlayerManager.Instance.Nos));
        Assert.Contains("buttons: btnGetFreeNos btnNosResume", game.Screen);
    }

    [Fact]
    public void BestTimeIsTheLowestWholeRaceTime()
    {
        if (Fresh.Run(this)) return;
        using var game = Player();
        Map map = MapManager.Instance.mapList[0];
        string Best() => $"{map.BestMinute:00}:{map.BestSecond:00}:{(int)(map.BestMillisecond * 100):00}";
        // A record of 01:05:20 is kept before racing; the first race, under a minute, beats it.
        map.KeepBestTime(1, 5, 0.2f); // an earlier 01:05:20, beaten by the first race as a whole only
        Enter(game, 0);
        Go();
        Host.Tilt(0.1f);
        Finish();
        string first = Result(game).time;
        Assert.Equal(first, Best());
        // slower, over a minute: the record stays
        game.Tap("btnRestart", 0.5f);
        Go();
        // Holding the brake for 25 s pushes this run past a minute, so the record from the first
        // race stays.
        Hold(game, "btnBrakeG", 25);
        Finish();
        Assert.StartsWith("01:", Result(game).time);
        Assert.Equal(first, Best());
        // faster with the three nos: it replaces the record
        game.Tap("btnRestart", 0.5f);
        Go();
        for (int i = 0; i < 3; i++)
        {
            game.Tap("btnUseFull", 0);
            Assert.True(Until(() => !Gc.useFull, 8));
        }
        Finish();
        string third = Result(game).time;
        // Every time has the fixed MM:SS:CC form, so ordinal string order is time order; for
        // example, "00:29:40" sorts before "00:33:10".
        Assert.True(string.CompareOrdinal(third, first) < 0, third + " < " + first);
        Assert.Equal(third, Best());
        game.Tap("btnNext", 1);
        Enter(game, 0);
        Go();
        string[] t = third.Split(':');
        // A new entry into map 0 shows the replaced record in the race info.
        Assert.Contains($"txtBestMinute: {t[0]}: | txtBestSecond: {t[1]}: | txtBestMilliSecond: {t[2]}", game.Screen);
    }
}
