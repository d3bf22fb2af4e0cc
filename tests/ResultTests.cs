/*
 * Plays parking levels to their result screens and checks scores, stars, unlocks, achievements,
 * analytics events, music and pause state. Lvl and Unlocker register what a level scene and the
 * Unlocker prefab build. Stars, Hit and Go prepare preferences, damage the bus and load a scene.
 * Each test then lets simulated seconds pass, so the level ends by parking, time-out or damage.
 * PlayerPrefs and MatchManager's static flags carry over from one Go to the next inside a test,
 * and the star, crash and unlock tests rely on that.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ResultTests : Play
{
    /// <summary>
    /// Order matters: index i pairs with the i-th star limit in the unlock test, and One-on-One's
    /// popup comes last.
    /// </summary>
    static readonly string[] Popups = { "Gabba", "Sydney", "Melbourne", "Napier", "Wellington", "OneOnOne" };

    // Level n as its scene holds it: the bus at rest over the bay (or 60 m short of it), the menu
    // buttons, the music and an obstacle off to the side.
    static void Lvl(int n, bool away = false)
    {
        Host.Scene("lvl" + n, () =>
        {
            // Over the bay the tests expect a win within 7 to 8 seconds; short of it the level can
            // end only by time-out or damage.
            Scenes.Level(n).transform.position = new Vector3(0, 1.5f, away ? -30 : 30);
            // Each button's action equals its name, so Tap(name) sends that action.
            foreach (string a in new[] { "pause", "resume", "retry", "nextlevel", "levelselect", "settingon", "close" })
                Scenes.Button<ButtonControl>(a, a);
            Scenes.Add<AudioSource>("SoundManager").gameObject.AddComponent<SoundController>();
            Scenes.Box("Rock", "Obstacles", new Vector3(50, 1, 50), Vector3.one);
        });
    }

    // The Unlocker prefab: one hidden popup per city in unlock order, then One-on-One's.
    static void Unlocker()
    {
        Host.RegisterPrefab("Unlocker", () =>
        {
            UnlockerScript u = Scenes.Add<UnlockerScript>("Unlocker");
            // The popups are built hidden, so GameObject.Find returns only the one the script
            // shows.
            u.unlocker = Popups.Select(c => Scenes.Obj(c, u.transform, false)).ToArray();
            foreach (string a in new[] { "ViewNow", "Skip" })
            {
                ButtonControl b = Scenes.Button<ButtonControl>(a, a);
                b.transform.parent = u.transform;
                // ViewNow and Skip send their actions to the Unlocker itself.
                b.target = u.gameObject;
            }
            return u.gameObject;
        });
    }

    // Stars already won on lvl2 and on, 3 a level.
    static void Stars(int total)
    {
        // Filling starts at lvl2 because lvl1 is the level being played. Stars(5) sets lvl2 to 3
        // and lvl3 to 2, and a 3-star win on lvl1 then makes 8.
        for (int l = 2; total > 0; l++, total -= 3) PlayerPrefs.SetInt("lvl" + l, System.Math.Min(3, total));
    }

    static void Go(string scene) { Application.LoadLevel(scene); Host.Frame(); }
    static void Tap(string name) { Host.Tap(GameObject.Find(name)); }
    static MatchManager M { get { return Find<MatchManager>(); } }
    static AudioSource Music { get { return GameObject.Find("SoundManager").audio; } }
    static bool Got(string id) { return PlayGameServices.UnlockedAchievements.Contains(id); }
    /// <summary>
    /// Expected score from the time left in carparkcontrol.time, halved by one hit and cut to a
    /// third by two. With 85 s left, no hits gives (600 - 5) * 10 = 5950 and one hit gives 2975.
    /// </summary>
    static int Score(int hits) { return (600 - (90 - carparkcontrol.time)) * 10 / (hits + 1); }

    // The obstacle strikes the bus, then the 3 s the bus takes no damage pass.
    static void Hit()
    {
        Transform rock = GameObject.Find("Rock").transform;
        // One frame of overlap registers a single strike before the rock goes back.
        rock.position = GameObject.Find("Bus").transform.position;
        Host.Frame();
        rock.position = new Vector3(50, 1, 50);
        // 3.1 s outlasts the damage-free window, so the next Hit counts again.
        Host.Seconds(3.1f);
    }

    [Fact]
    public void Lvl1TutorialStepsThroughItsBoardsAndTheScreenStaysUntilClosed()
    {
        Host.Scene("lvl1", () =>
        {
            MobileCarController car = Scenes.Level(1).carController;
            MatchManager m = Find<MatchManager>();
            // The car's tutorial fields are wired to the same marker, boards and screen that
            // MatchManager holds, so the asserts can reach them through either.
            car.pedalmark = m.pedalmarker;
            car.pedalboard = m.pedalboard;
            foreach (string f in new[] { "brakeboard", "brakemark", "steerboard", "steermark", "Damageboard" })
                typeof(MobileCarController).GetField(f).SetValue(car, Scenes.Obj(f, null, false));
            m.actTutorialScreen = Scenes.Obj("Tutorial", null, false);
            CloseTutorial close = Scenes.Add<CloseTutorial>("CloseTutorial");
            close.tutorialScreen = m.actTutorialScreen;
            Scenes.Button<ButtonControl>("CloseTut", "CloseTut").target = close.gameObject;
        });
        Go("lvl1");
        MobileCarController c = Find<MobileCarController>();
        Host.Seconds(0.2f);
        Assert.True(M.pedalmarker.activeSelf && M.pedalboard.activeSelf && M.actTutorialScreen.activeSelf);
        // The pedal marker starts at scale 1 and has grown past 1.1 by 1.8 s.
        Assert.Equal(1f, M.pedalmarker.transform.localScale.x);
        Host.Seconds(1.6f);
        Assert.True(M.pedalmarker.transform.localScale.x > 1.1f);
        GameObject[] boards = { c.pedalboard, c.brakeboard, c.steerboard, c.Damageboard };
        for (int step = 1; step <= 3; step++)
        {
            c.gameObject.SendMessage("Changetut", step);
            Host.Frame();
            // After step n only board n is active, index 0 being the pedal board; TutDone is
            // written only at step 3.
            Assert.Equal(boards.Select((b, i) => i == step), boards.Select(b => b.activeSelf));
            Assert.Equal(step == 3, PlayerPrefs.GetInt("TutDone") == 1);
        }
        // The damage board hides on its own within about 2 s, but the tutorial screen waits for
        // CloseTut.
        Host.Seconds(2.1f);
        Assert.False(c.Damageboard.activeSelf);
        Assert.True(M.actTutorialScreen.activeSelf);
        Tap("CloseTut");
        Assert.False(M.actTutorialScreen.activeSelf);
        // With TutDone now 1, a reload shows neither the tutorial screen nor the pedal marker.
        Go("lvl1");
        Host.Seconds(1);
        Assert.False(M.actTutorialScreen.activeSelf || M.pedalmarker.activeSelf);
    }

    [Fact]
    public void LevelDecorBlinksBobsSpinsHidesEasesCountsFacesAndLightsArrows()
    {
        LightsScript lights = null;
        GameObject arrow = null, temp = null;
        TimeCollider pickup = null;
        dropdownlist drop = null;
        highlight count = null;
        PointToEnd point = null;
        DirectionScript dir = null;
        Host.Build(() =>
        {
            lights = Scenes.Add<LightsScript>("Lights");
            lights.blinkList = new[] { Scenes.Obj("blink") };
            lights.flickerList = new[] { Scenes.Obj("flicker") };
            arrow = Scenes.Add<ArrowFloater>("Arrow").gameObject;
            pickup = Scenes.Add<TimeCollider>("Pickup");
            temp = Scenes.Add<Tempdisabledamage>("NoDamage").gameObject;
            drop = Scenes.Add<dropdownlist>("Drop");
            drop.endPoint = new Vector3(0, 0, 10);
            count = Scenes.Add<highlight>("Highlight");
            point = Scenes.Add<PointToEnd>("Point");
            point.end = Scenes.Obj("End").transform;
            point.end.localPosition = new Vector3(5, 0, 0);
            dir = Scenes.Add<DirectionScript>("Directions");
            dir.directionArrows = Enumerable.Range(0, 32).Select(i => Scenes.Obj("arrow" + i)).ToArray();
        });
        GameObject blink = lights.blinkList[0], flicker = lights.flickerList[0];
        // The checks run at 0.35, 1.0, 1.5, 1.8, 2.4, 3.25 and 12.25 s of simulated time.
        Host.Seconds(0.35f);
        Assert.False(blink.activeSelf || flicker.activeSelf);
        Assert.InRange(arrow.transform.position.y, 0.8f, 1.2f);
        Assert.InRange(pickup.transform.position.y, 0.25f, 0.45f);
        Assert.InRange(pickup.transform.eulerAngles.y, 90f, 160f);
        Assert.InRange(point.transform.forward.x, 0.99f, 1.01f);
        Host.Seconds(0.65f);
        Assert.True(blink.activeSelf && !flicker.activeSelf);
        Assert.InRange(arrow.transform.position.y, 0.9f, 1.4f);
        Host.Seconds(0.5f);
        Assert.True(flicker.activeSelf && temp.activeSelf);
        Host.Seconds(0.3f);
        Assert.False(blink.activeSelf);
        Host.Seconds(0.6f);
        Assert.False(temp.activeSelf);
        Host.Seconds(0.85f);
        Assert.Equal(5, count.count);
        Assert.InRange(drop.transform.position.z, 9f, 10f);
        Host.Seconds(9);
        // By 12.25 s the dropped object has been destroyed.
        Assert.False(drop);
        dir.gameObject.SendMessage("activateArrows", 2);
        // Direction 2 lights exactly these four of the 32 arrows.
        Assert.Equal(new[] { 1, 9, 11, 19 }, Enumerable.Range(0, 32).Where(i => dir.directionArrows[i].activeSelf));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ParkingWinScoresShowsStarsUnlocksNextLevelAndMutesMusic()
    {
        Lvl(1);
        // With these set, the win moves ratecounter from 3 to 4 and the interstitial counter to 1.
        PlayerPrefs.SetInt("InterstitFreq", 5);
        PlayerPrefs.SetInt("ratecounter", 3);
        Go("lvl1");
        Host.Seconds(8);
        MatchManager m = M;
        Assert.True(MatchManager.wingame && m.win.activeSelf && !m.hudcam.activeSelf);
        Assert.Equal("SCORE:" + Score(0), m.mobile.scoredisplay.text);
        Assert.True(m.mobile.star3.activeSelf);
        // Stars for lvl1, the best score, the unlock flag for level 2 and the star total.
        Assert.Equal(new[] { 3, Score(0), 1, 3 }, new[] { "lvl1", "level1", "l2", "totalStars" }.Select(k => PlayerPrefs.GetInt(k)));
        Assert.Contains("Perth - Win Level 1 {Stars Scored=3}", FlurryHelper.Events);
        Assert.True(Music.mute && MatchManager.inside);
        Assert.Equal(4, PlayerPrefs.GetInt("ratecounter"));
        Assert.Equal(1, MopubAds.interstitialCounter);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void StarsFollowTheLevelsThresholdsAndTheBestScoreAndStarsAreKept()
    {
        Lvl(1);
        int best = 0;
        // Hits before the win, stars shown, stars kept: 1 hit scores between percentage and
        // centpercentage, none above it, 2 below percentage.
        foreach (int[] c in new[] { new[] { 1, 2, 2 }, new[] { 0, 3, 3 }, new[] { 2, 1, 3 } })
        {
            Go("lvl1");
            for (int i = 0; i < c[0]; i++) Hit();
            Host.Seconds(7);
            ScoreManager s = M.mobile;
            Assert.Equal("SCORE:" + Score(c[0]), s.scoredisplay.text);
            Assert.Equal(new[] { true, c[1] > 1, c[1] > 2 }, new[] { s.star1.activeSelf, s.star2.activeSelf, s.star3.activeSelf });
            best = System.Math.Max(best, Score(c[0]));
            Assert.Equal(new[] { c[2], best }, new[] { PlayerPrefs.GetInt("lvl1"), PlayerPrefs.GetInt("level1") });
        }
    }

    [Fact]
    public void WinsGrantChampionOnACitysLastLevelUntouchableOnLvl40AndTimeKeeper()
    {
        Lvl(5);
        Lvl(40);
        // lvl2 starts short of the bay so the bus can be moved in late.
        Lvl(2, true);
        Go("lvl5");
        Host.Seconds(8);
        Assert.True(Got("ACHIEVEMENT_ID_CHAMPION_1") && !Got("ACHIEVEMENT_ID_UNTOUCHABLE") && !Got("ACHIEVEMENT_ID_TIME_KEEPER"));
        Go("lvl40");
        Host.Seconds(8);
        Assert.True(Got("ACHIEVEMENT_ID_UNTOUCHABLE") && !Got("ACHIEVEMENT_ID_TIME_KEEPER"));
        Go("lvl2");
        // The bus reaches the bay only 82 s in, late in the timer, and that win grants Time
        // Keeper.
        Host.Seconds(82);
        GameObject.Find("Bus").transform.position = new Vector3(0, 1.5f, 30);
        Host.Seconds(4);
        Assert.True(MatchManager.wingame && Got("ACHIEVEMENT_ID_TIME_KEEPER"));
        // Champion was granted once, on lvl5, and not again by the lvl40 or lvl2 wins.
        Assert.Single(PlayGameServices.UnlockedAchievements, "ACHIEVEMENT_ID_CHAMPION_1");
    }

    [Fact]
    public void TimeOutLosesWithItsReasonGrantsTimeIsFleetingAndMutesMusic()
    {
        Lvl(1, true);
        PlayerPrefs.SetInt("InterstitFreq", 5);
        Go("lvl1");
        // 93 s outlasts the 90 s timer that Score counts from.
        Host.Seconds(93);
        MatchManager m = M;
        Assert.True(MatchManager.lostgame && m.lost.activeSelf && !m.hudcam.activeSelf);
        Assert.Equal("Time Out", PlayerPrefs.GetString("ReasonToLose"));
        Assert.Contains("Perth - Lose Level 1 {Reason=Time Out}", FlurryHelper.Events);
        Assert.True(Got("ACHIEVEMENT_ID_TIME_IS_FLEETING"));
        // A time-out loss records no crash for the selected bus.
        Assert.False(PlayerPrefs.HasKey("CrashBus0"));
        Assert.True(Music.mute && MatchManager.inside);
        Assert.Equal(1, MopubAds.interstitialCounter);
    }

    [Fact]
    public void DamageLossesCountCrashesPerBusAndGrantTeamCrasherOnceAtTen()
    {
        Lvl(1, true);
        // Bus 3 starts at 9 crashes, so the first damage loss reaches 10 and the second 11. Team
        // Crasher's event must appear only once. ReasonToLose starts as Time Out to show that
        // damage overwrites it.
        PlayerPrefs.SetInt("SelectedBus", 3);
        PlayerPrefs.SetInt("CrashBus3", 9);
        PlayerPrefs.SetString("ReasonToLose", "Time Out");
        for (int i = 0; i < 2; i++)
        {
            Go("lvl1");
            // Three hits, each after the damage-free window, destroy the bus.
            Hit(); Hit(); Hit();
            Assert.True(M.lost.activeSelf);
        }
        Assert.Equal("Damage", PlayerPrefs.GetString("ReasonToLose"));
        Assert.Equal(2, FlurryHelper.Events.Count(e => e == "Perth - Lose Level 1 {Reason=Damage}"));
        Assert.Equal(11, PlayerPrefs.GetInt("CrashBus3"));
        Assert.Single(FlurryHelper.Events, "Achievement - Team Crasher");
        Assert.True(Got("ACHIEVEMENT_ID_TEAM_CRASHER") && !Got("ACHIEVEMENT_ID_TIME_IS_FLEETING"));
    }

    [Fact]
    public void PauseStopsTimeAndDucksMusicAndResumeRestoresThem()
    {
        Lvl(1, true);
        Go("lvl1");
        Host.Seconds(2);
        Tap("pause");
        int left = carparkcontrol.time;
        Host.Seconds(3);
        Assert.True(MatchManager.paused && M.pausepressed.activeSelf && !M.hudcam.activeSelf);
        // Pause stops time and ducks the music to volume 0.4 and pitch 0.95; resume puts all three
        // back to 1.
        Assert.Equal(new[] { 0f, 0.4f, 0.95f }, new[] { Time.timeScale, Music.volume, Music.pitch });
        // The timer must not count down while paused.
        Assert.Equal(left, carparkcontrol.time);
        Tap("resume");
        Assert.Equal(new[] { 1f, 1f, 1f }, new[] { Time.timeScale, Music.volume, Music.pitch });
        Assert.True(!MatchManager.paused && M.hudcam.activeSelf && !M.pausepressed.activeSelf);
        Host.Seconds(2);
        Assert.True(carparkcontrol.time < left);
    }

    [Fact]
    public void FocusLossPausesSettingsReturnToThePauseAndMenusLeaveIt()
    {
        Lvl(1, true);
        Go("lvl1");
        Host.Seconds(2);
        Host.Focus(false);
        Assert.True(MatchManager.paused && Time.timeScale == 0f && M.pausepressed.activeSelf);
        Tap("settingon");
        Assert.True(M.data.activeSelf && !M.pausepressed.activeSelf);
        Tap("close");
        // Closing settings returns to the pause panel, with time still stopped.
        Assert.True(!M.data.activeSelf && M.pausepressed.activeSelf && Time.timeScale == 0f);
        Tap("retry");
        Host.Frame();
        Assert.Equal("lvl1", Application.loadedLevelName);
        // Retry reloads lvl1 unpaused and at normal time.
        Assert.True(!MatchManager.paused && Time.timeScale == 1f && M.hudcam.activeSelf);
        Tap("pause");
        Tap("levelselect");
        Assert.Equal("LevelSelection", Application.loadedLevelName);
        Assert.True(!MatchManager.paused && Time.timeScale == 1f);
    }

    [Fact]
    public void ResultMenusRetryOrGoToTheNextLevelCityOrModeSelect()
    {
        Lvl(1);
        Lvl(5);
        Lvl(40);
        Unlocker();
        PlayerPrefs.SetInt("SelectedLevel", 1);
        Go("lvl1");
        Host.Seconds(8);
        Host.Focus(false);
        // Losing focus on the win screen does not pause.
        Assert.False(MatchManager.paused);
        Tap("retry");
        Host.Frame();
        Assert.True(Application.loadedLevelName == "lvl1" && !MatchManager.wingame);
        // The reload restarts the music unmuted.
        Assert.True(SoundController.isplayed && !Music.mute);
        Host.Seconds(8);
        Tap("nextlevel");
        Assert.Equal(6, Application.loadedLevel);
        // Next level also moves SelectedLevel from 1 to 2.
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedLevel"));
        // After a city's last level, SelectedCity2 moves on only once the next city is unlocked.
        foreach (string next in new[] { "Perth", "Gabba" })
        {
            // Perth's pass leaves SelectedCity2 at its default; Gabba's pass follows the unlock.
            if (next == "Gabba") PlayerPrefs.SetInt("Gabba", 1);
            Go("lvl5");
            Host.Seconds(8);
            Tap("nextlevel");
            Assert.Equal("CitySelection", Application.loadedLevelName);
            Assert.Equal(next, PlayerPrefs.GetString("SelectedCity2", "Perth"));
        }
        Go("lvl40");
        Host.Seconds(8);
        Tap("nextlevel");
        // lvl40's next button goes to ModeSelect rather than to another level.
        Assert.Equal("ModeSelect", Application.loadedLevelName);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void EightStarsShowGabbasPopupAndViewNowOpensCitySelection()
    {
        Lvl(1);
        Unlocker();
        // 5 stars on earlier levels plus lvl1's 3 reach Gabba's limit of 8.
        Stars(5);
        Go("lvl1");
        Host.Seconds(8);
        Assert.Equal("Gabba", Popups.Single(c => GameObject.Find(c) != null));
        // Gabba is marked unlocked and selected, and currentUnlock counts one city.
        Assert.Equal(new[] { 1, 1, 1 }, new[] { "UnlockedGabba", "Gabba", "currentUnlock" }.Select(k => PlayerPrefs.GetInt(k)));
        Assert.Equal("Gabba", PlayerPrefs.GetString("SelectedCity2"));
        Tap("ViewNow");
        Assert.Equal("CitySelection", Application.loadedLevelName);
        Assert.Equal("parkingMode", PlayerPrefs.GetString("Mode"));
    }

    [Fact]
    public void StarTotalsUnlockCitiesInTurnOneOnOneAt35AndItsAchievementAt75()
    {
        int[] limits = { 8, 20, 32, 45, 60 };
        int[] totals = { 7, 20, 32, 35, 45, 60, 75 };
        string[] shown = { null, "Sydney", "Melbourne", "OneOnOne", "Napier", "Wellington", null };
        for (int t = 0; t < totals.Length; t++)
        {
            Host.Reset();
            Lvl(1);
            Unlocker();
            // What the earlier wins left: their stars, cities and popups.
            int before = totals[t] - 3, open = limits.Count(l => l <= before);
            Stars(before);
            for (int i = 0; i < open; i++) PlayerPrefs.SetInt("Unlocked" + Popups[i], 1);
            PlayerPrefs.SetInt("currentUnlock", open);
            PlayerPrefs.SetInt("unlockMode", before >= 35 ? 1 : 0);
            PlayerPrefs.SetInt("isOnenOneShown", before >= 35 ? 1 : 0);
            Go("lvl1");
            Host.Seconds(8);
            Assert.Equal(shown[t], Popups.SingleOrDefault(c => GameObject.Find(c) != null));
            // One-on-One's popup is never marked unlocked, so the count matches the cities whose
            // limit the total reaches.
            Assert.Equal(limits.Count(l => l <= totals[t]), Popups.Count(c => PlayerPrefs.GetInt("Unlocked" + c) == 1));
            Assert.Equal(totals[t] >= 75, Got("ACHIEVEMENT_ID_AIMING_FOR_ONE_ON_ONE"));
            if (shown[t] == null) continue;
            bool mode = shown[t] == "OneOnOne";
            // One-on-One's ViewNow goes to ModeSelect and a city's Skip stays on lvl1; either way
            // the Unlocker clone must be gone.
            Tap(mode ? "ViewNow" : "Skip");
            Assert.Equal(mode ? "ModeSelect" : "lvl1", Application.loadedLevelName);
            Assert.Null(GameObject.Find("Unlocker(Clone)"));
        }
        // NewCarScript's view adds the Garage over the level, skip only closes.
        Host.Scene("Garage", () => Scenes.Obj("Garage"));
        foreach (string a in new[] { "skip", "view" })
        {
            GameObject popup = null;
            Host.Build(() =>
            {
                popup = Scenes.Add<NewCarScript>("NewCar").gameObject;
                Scenes.Button<ButtonControl>(a, a).target = popup;
            });
            Tap(a);
            // Both actions destroy the popup; only view brings in the Garage, and lvl1 stays
            // loaded.
            Assert.False(popup);
            Assert.Equal(a == "view", GameObject.Find("Garage") != null);
        }
        Assert.Equal("lvl1", Application.loadedLevelName);
    }
}
