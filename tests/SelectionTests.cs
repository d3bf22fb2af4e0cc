/*
 * Drives Unity scenes through a test host to check the menus that come before play: the city map,
 * the level grid, the swiping level list, the mode-select help panels, the star total, the garage
 * bus picker and its turntable. Tests set PlayerPrefs, build or load a scene with Host.Build,
 * Host.Scene and Load, then tap or drag objects and assert saved prefs, the loaded level name and
 * visibility flags. Shown packs a row of activeSelf flags into a string of 1s and 0s, so one
 * assertion checks many objects. State carries from step to step through PlayerPrefs and static
 * fields such as PanelSwipe.disableTouch, so the order of taps within a test matters.
 */
using UnityEngine;
using Xunit;

public class SelectionTests : Play
{
    /// <summary>
    /// Advances one host frame after LoadLevel, and callers look objects up in the new scene right
    /// after.
    /// </summary>
    static void Load(string scene) { Application.LoadLevel(scene); Host.Frame(); }

    /// <summary>
    /// GameObject.Find returns null for a missing or inactive name, so such a lookup fails with a
    /// null reference instead of returning a null component.
    /// </summary>
    static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    static void Tap(string name) { Host.Tap(GameObject.Find(name)); }

    // "10": the first active, the second not.
    static string Shown(params GameObject[] g) { return string.Concat(System.Array.ConvertAll(g, o => o.activeSelf ? 1 : 0)); }

    [Fact]
    public void CityTapSavesTheCityAndOpensLevelSelection()
    {
        Scenes.Register();
        // With Gabba set to 1, the expected pattern below is Perth's unlockNextCity shown and
        // lockNextCity hidden, and the reverse for Gabba.
        PlayerPrefs.SetInt("Gabba", 1);
        PlayerPrefs.SetString("SelectedCity2", "Sydney");
        Load("CitySelection");
        HandleCitySelectPop pop = null;
        BlipScript b = null;
        Host.Build(() =>
        {
            b = Scenes.Add<BlipScript>("Blips");
            b.blips = new GameObject[6];
            // Every blip gets an Animation so the test can ask which one is playing.
            for (int i = 0; i < 6; i++) (b.blips[i] = Scenes.Obj("blip" + i)).AddComponent<Animation>();
            pop = Scenes.Add<HandleCitySelectPop>("SydneyPop");
            pop.cityNo = 3;
            // Fields cityPopNo2 to cityPopNo6 are set by name through reflection, and only pop2
            // starts active.
            for (int i = 2; i <= 6; i++) typeof(HandleCitySelectPop).GetField("cityPopNo" + i).SetValue(pop, Scenes.Obj("pop" + i, null, i == 2));
        });
        Host.Tap(pop.gameObject);
        // Tapping the pop whose cityNo is 3 leaves only cityPopNo3 shown and plays blip index 2,
        // not index 1.
        Assert.Equal("010", Shown(pop.cityPopNo2, pop.cityPopNo3, pop.cityPopNo4));
        Assert.True(b.blips[2].animation.isPlaying && !b.blips[1].animation.isPlaying);
        SelectCity perth = Get<SelectCity>("Perth"), gabba = Get<SelectCity>("Gabba");
        Assert.Equal("1001", Shown(perth.unlockNextCity, perth.lockNextCity, gabba.unlockNextCity, gabba.lockNextCity));
        Host.Tap(gabba.gameObject);
        // The choice is saved under SelectedCity, not under the SelectedCity2 key set above.
        Assert.Equal("Gabba", PlayerPrefs.GetString("SelectedCity"));
        Assert.Equal("LevelSelection", Application.loadedLevelName);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void LevelTapLoadsTheLevelByTheCityOffsetOr30InOneOnOne()
    {
        // Each row gives the mode, the city and the offset added to the level number: for example
        // Sydney with 10 loads scene lvl13. A null mode leaves the Mode pref unset.
        foreach (var (mode, city, off) in new[] { ("parkingMode", "Gabba", 5), ("parkingMode", "Sydney", 10), ("parkingMode", "Wellington", 25), ("oneOnOneMode", "Napier", 30), (null, "Melbourne", 15) })
        {
            // Reset at the top of each row keeps prefs from earlier rows out of this one.
            Host.Reset();
            Scenes.Register();
            if (mode != null) PlayerPrefs.SetString("Mode", mode);
            PlayerPrefs.SetString("SelectedCity", city);
            // Three stars for level 3 are stored under the offset key, for example lvl8 for Gabba.
            PlayerPrefs.SetInt("lvl" + (3 + off), 3);
            // The l key one past the level (l9 for Gabba) set to 1 is what level 3's expected
            // nextlvl flag rests on.
            PlayerPrefs.SetInt("l" + (4 + off), 1);
            Load("LevelSelection");
            selectlevel l = Get<selectlevel>("level3"), next = Get<selectlevel>("level4");
            // Level 3: three stars, next unlocked; level 4: next locked.
            Assert.Equal("1111001", Shown(l.starno1, l.starno2, l.starno3, l.nextlvl, l.currentlevel, next.nextlvl, next.currentlevel));
            Host.Tap(l.gameObject);
            // SelectedLevel holds the plain number 3, while the loaded scene carries the offset:
            // Napier in oneOnOneMode loads lvl33.
            Assert.Equal(3, PlayerPrefs.GetInt("SelectedLevel"));
            Assert.Equal("lvl" + (3 + off), Application.loadedLevelName);
            Assert.Empty(Host.Errors);
        }
    }

    [Fact]
    public void ListDragsInOneOnOneOnlySnapsBackAndClickRightMovesIt()
    {
        PanelSwipe p = Panel("oneOnOneMode");
        // Rows run in order, so each drag starts where the previous one settled. A drag of −100
        // reaches −7.4, −500 more reaches −18.6 with only the left arrow shown, and +800 comes
        // back to −3.34. The range allows 0.07 below and 0.01 above.
        foreach (var (dx, x, arrows) in new[] { (-100f, -7.4f, "10"), (-500f, -18.6f, "01"), (800f, -3.34f, "10") })
        {
            // True here means level taps were locked during the drag, which the oneOnOneMode panel
            // does.
            Assert.True(Drag(400, dx));
            Host.Frames(60);
            Assert.InRange(p.transform.localPosition.x, x - 0.07f, x + 0.01f);
            Assert.Equal(arrows, Shown(p.arrowBtnRight, p.arrowBtnLeft));
        }
        Assert.False(PanelSwipe.disableTouch);
        // ClickRight's direction −1 moves the panel from −3.34 to about −18.4, the same stop the
        // second drag reached.
        Host.Tap(p.arrowBtnRight);
        Assert.InRange(p.transform.localPosition.x, -18.5f, -18.3f);
        p = Panel("parkingMode");
        // In parkingMode the drag neither locks taps nor moves the panel from its starting −3.4.
        Assert.False(Drag(400, -100));
        Assert.Equal(-3.4f, p.transform.localPosition.x);
        Assert.False(p.arrowBtnRight.activeSelf);
    }

    static PanelSwipe Panel(string mode)
    {
        // The Mode pref is written before the build so the panel sees it on its first frame.
        PlayerPrefs.SetString("Mode", mode);
        PanelSwipe p = null;
        Host.Build(() =>
        {
            p = Scenes.Add<PanelSwipe>("Levels");
            p.lavels = p.gameObject;
            p.transform.localPosition = new Vector3(-3.4f, 0, 0);
            ClickRight c = Scenes.Add<ClickRight>("Right");
            c.levels = p.transform;
            // ClickRight moves the same transform the swipe drives.
            c.direction = -1;
            p.arrowBtnRight = c.gameObject;
            p.arrowBtnLeft = Scenes.Obj("Left", null, false);
        });
        Host.Frame();
        return p;
    }

    // A finger drags dx pixels; true if level taps were locked meanwhile.
    static bool Drag(float x, float dx)
    {
        int id = Host.Touch(new Vector2(x, 240));
        Host.Frame();
        Host.Move(id, new Vector2(x + dx, 240));
        Host.Frame();
        // Read before Release, because after the release the lock is expected to be off again.
        bool locked = PanelSwipe.disableTouch;
        Host.Release(id);
        Host.Frame();
        return locked;
    }

    static T On<T>(string name, string action) where T : MonoBehaviour
    {
        ButtonControl b = Scenes.Button<ButtonControl>(name, action);
        // Pointing the button at its own object sends the action to the component added on the
        // next line.
        b.target = b.gameObject;
        return b.gameObject.AddComponent<T>();
    }

    [Fact]
    public void ModeSelectHelpOpensAndClosesAndTheTutorialClosesForGood()
    {
        Host.Scene("ModeSelect", () =>
        {
            MatchManager m = Scenes.Manager();
            m.actTutorialScreen = Scenes.Obj("Tutorial", null, false);
            ModeSelectHelp h = On<ModeSelectHelp>("Help", "ToggleHelp");
            ModeSelectHelpClose c = On<ModeSelectHelpClose>("HelpX", "CloseHelp");
            h.Modes = c.Modes = Scenes.Obj("Modes");
            h.Help = c.Help = Scenes.Obj("HelpPanel", null, false);
            h.TotalStars = c.TotalStars = Scenes.Obj("TotalStars");
            On<OpenHelpScreen>("Open", "OpenHelp").HelpScreen = Scenes.Obj("HelpScreen", null, false);
            // Shut sends CloseHelp to the Open object, where OpenHelpScreen lives.
            Scenes.Button<ButtonControl>("Shut", "CloseHelp").target = GameObject.Find("Open");
            On<CloseTutorial>("Skip", "CloseTut").tutorialScreen = m.actTutorialScreen;
        });
        Load("ModeSelect");
        ModeSelectHelp h = Find<ModeSelectHelp>();
        GameObject[] g = { h.Modes, h.Help, h.TotalStars, Find<OpenHelpScreen>().HelpScreen, Find<MatchManager>().actTutorialScreen };
        // Flags are in the order Modes, Help, TotalStars, HelpScreen, tutorial. Help toggles to
        // 01001 and back to 10101, HelpX closes the same way, Open shows the help screen and Shut
        // hides it. Skip hides the tutorial, giving 10100.
        foreach (var (button, shown) in new[] { ("Help", "01001"), ("Help", "10101"), ("Help", "01001"), ("HelpX", "10101"), ("Open", "10111"), ("Shut", "10101"), ("Skip", "10100") })
        {
            Tap(button);
            Assert.Equal(shown, Shown(g));
        }
        // After a restart the tutorial is still hidden, so Skip's effect outlives the run.
        Host.Restart();
        Load("ModeSelect");
        Assert.False(Find<MatchManager>().actTutorialScreen.activeSelf);
    }

    [Fact]
    public void StarTotalHasTwoDigitsAndTimeTrialHidesAt35()
    {
        // The total is padded to two digits: 2×3+1 gives 07, 3×3+3 gives 12, and 11×3+2 gives 35.
        // The last two rows both total 35 and differ only in which level holds the extra stars,
        // lvl12 or lvl21, yet expect opposite button states.
        foreach (var (full, extra, at, text, shown) in new[] { (2, 1, 25, "07", true), (3, 3, 40, "12", true), (11, 2, 12, "35", false), (11, 2, 21, "35", true) })
        {
            Host.Reset();
            for (int i = 1; i <= full; i++) PlayerPrefs.SetInt("lvl" + i, 3);
            PlayerPrefs.SetInt("lvl" + at, extra);
            TextMesh total = Scenes.Add<TextMesh>("TotalStars");
            total.gameObject.AddComponent<StarDisplay>();
            GameObject button = Scenes.Add<TimeTrialButton>("TimeTrial").gameObject;
            Host.Frame();
            Assert.Equal(text, total.text);
            Assert.Equal(shown, button.activeSelf);
        }
    }

    static void Garage()
    {
        Host.Scene("Garage", () =>
        {
            GarageScript g = Scenes.Add<GarageScript>("Garage");
            g.SelectBuses = new GameObject[14];
            // Fourteen buses, each with a GarageRotator and an Animation; only Bus0 starts active.
            for (int i = 0; i < 14; i++) (g.SelectBuses[i] = Scenes.Obj("Bus" + i, null, i == 0)).AddComponent<GarageRotator>().gameObject.AddComponent<Animation>();
            foreach (string a in new[] { "Next", "Prev", "Select", "CloseGarage", "OpenHelp", "CloseHelp" }) Scenes.Button<ButtonControl>(a, a).target = g.gameObject;
            g.nextBTN = GameObject.Find("Next");
            (g.prevBTN = GameObject.Find("Prev")).SetActive(false);
            g.selectTeam = Scenes.Obj("Team");
            g.selectOpponent = Scenes.Obj("Opponent", null, false);
            g.HelpScreen = Scenes.Obj("Help", null, false);
            g.carLockedText = Scenes.Obj("Locked");
            g.carLockedStarsNeeded = Scenes.Add<TextMesh>("Needed");
        });
    }

    [Fact]
    public void GarageStepsOnceTheBusArrivesThenPicksTeamAndOpponent()
    {
        Garage();
        Load("Garage");
        GarageScript g = Find<GarageScript>();
        GameObject[] bus = g.SelectBuses;
        Tap("OpenHelp");
        Assert.True(g.HelpScreen.activeSelf);
        Tap("CloseHelp");
        Assert.False(g.HelpScreen.activeSelf);
        // Before the bus has sent canchange, Next does not step: bus 1 stays hidden.
        Tap("Next");
        Host.Seconds(0.3f);
        Assert.False(bus[1].activeSelf);
        for (int i = 0; i < 13; i++)
        {
            // Each step needs canchange on the current bus first.
            bus[i].SendMessage("canchange");
            Tap("Next");
            Host.Seconds(0.3f);
            // A step shows the next bus with its animation enabled, sets the old bus easing back,
            // and plays Taxi Out last on the old bus.
            Assert.True(bus[i + 1].activeSelf && bus[i + 1].animation.enabled && bus[i].GetComponent<GarageRotator>().rotateToDefault);
            Assert.Equal("Taxi Out", bus[i].animation.played[^1]);
            // The locked text shows only for buses 1 and 2 here, since no star prefs are set.
            Assert.Equal(i < 2, g.carLockedText.activeSelf);
        }
        Assert.Equal("01", Shown(g.nextBTN, g.prevBTN));
        // The first Select picks the team and opens the opponent choice.
        Tap("Select");
        Assert.True(g.selectOpponent.activeSelf);
        bus[13].SendMessage("canchange");
        Tap("Prev");
        Host.Seconds(0.3f);
        Tap("Select");
        // The team is the bus chosen first (13), and the opponent is the one reached after Prev
        // (12).
        Assert.Equal(13, PlayerPrefs.GetInt("SelectedBus"));
        Assert.Equal(12, PlayerPrefs.GetInt("SelectedBusAI"));
        Assert.Equal("LevelSelection", Application.loadedLevelName);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void CloseGarageGoesToLevelSelectionAfterALevel()
    {
        Garage();
        Scenes.Register();
        foreach (var (from, back) in new[] { ("lvl1", "LevelSelection"), ("ModeSelect", "ModeSelect") })
        {
            // Coming from lvl1 sends CloseGarage back to LevelSelection, while coming from
            // ModeSelect returns to ModeSelect.
            Load(from);
            Load("Garage");
            Tap("CloseGarage");
            Assert.Equal(back, Application.loadedLevelName);
        }
    }

    [Fact]
    public void GarageRotatorSpinsTurnsOnADragEasesBackAndResets()
    {
        GarageRotator r = null;
        Host.Build(() =>
        {
            Scenes.Box("Turntable", "Camrotator", new Vector3(0, 0, 10), new Vector3(4, 4, 1));
            r = Scenes.Add<GarageRotator>("Bus");
            r.GarageCam = Scenes.Add<Camera>("GarageCam");
        });
        Host.Frames(10);
        // After ten idle frames the bus has turned to 357 degrees.
        Assert.Equal(357, r.transform.localEulerAngles.y, 2);
        foreach (float x in new[] { 400f, 700f })
        {
            Drag(x, 30);
            // The first drag from x 400 leaves it at 327, and the second, from x 700, leaves it
            // unchanged at 327.
            Assert.Equal(327, r.transform.localEulerAngles.y, 2);
        }
        r.rotateToDefault = true;
        Host.Frames(60);
        // Shifting by 180 before the modulo puts both 359.95 and 0.05 near 180, so the range
        // accepts either side of zero.
        Assert.InRange((r.transform.localEulerAngles.y + 180) % 360, 179.9f, 180.1f);
        r.transform.localPosition = new Vector3(5, 0, 2);
        // hideCab deactivates the bus, clears rotateToDefault and puts the bus back at the local
        // origin.
        r.gameObject.SendMessage("hideCab");
        Assert.False(r.gameObject.activeSelf || r.rotateToDefault);
        Assert.Equal(Vector3.zero, r.transform.localPosition);
    }
}
