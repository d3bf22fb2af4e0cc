/*
 * Drives menu scenes through Host and checks the loaded scene, PlayerPrefs, Flurry events and
 * errors. The first test builds each row's button in its source scene, presses it under a held
 * touch, and checks the scene before and after release. The other tests check the One-on-One star
 * gate, the back key on each screen and inside a level, and that a reloaded ExitPause does not
 * replace the first one.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void MenuButtonsSendTheirActionAndOpenTheirScene()
    {
        Host.Scene("Settings", () => Scenes.Obj("SettingsRoot"));
        // Rows whose from and to match expect the scene to stay as it is.
        var rows = new (Func<string, string, MonoBehaviour> button, string action, string from, string to)[]
        {
            (Scenes.Button<buttonwithout>, "play", "MainMenu", "ModeSelect"),
            (Scenes.Button<ButtonControl>, "playParking", "ModeSelect", "CitySelection"),
            (Scenes.Button<buttonwithout>, "BackToCitySelect", "LevelSelection", "CitySelection"),
            (Scenes.Button<ButtonControl>, "OneOnOne", "ModeSelect", "ModeSelect"),
            (Scenes.Button<ButtonControlCarCont>, "BackToCitySelect", "LevelSelection", "Garage"),
            (Scenes.Button<ButtonControl>, "BackToTeamSelection", "Garage", "ModeSelect"),
            (Scenes.Button<ButtonControlCarCont>, "CitySelect", "lvl5", "CitySelection"),
            (Scenes.Button<buttonwithout>, "modeSelect", "lvl40", "ModeSelect"),
            (Scenes.Button<buttonwithout>, "backToIntro", "ModeSelect", "MainMenu"),
            (Scenes.Button<ButtonControl>, "fromfirst", "lvl1", "LevelSelection"),
            (Scenes.Button<ButtonControlCarCont>, "levelselect", "lvl1", "LevelSelection"),
            (Scenes.Button<ButtonControl>, "OpenGarage", "LevelSelection", "Garage"),
            (Scenes.Button<ButtonControl>, "OpenSettings", "LevelSelection", "LevelSelection"),
        };
        // The scene builder sets this on each load; after the loop it holds the OpenSettings
        // button.
        MonoBehaviour b = null;
        foreach (var r in rows)
        {
            Host.Scene(r.from, () =>
            {
                Scenes.Manager();
                b = r.button("Button", r.action);
                // BackToModeSelect's actions go to the button's own object, set as its target.
                if (r.action.StartsWith("BackTo"))
                {
                    b.gameObject.AddComponent<BackToModeSelect>();
                    b.GetType().GetField("target").SetValue(b, b.gameObject);
                }
            });
            Application.LoadLevel(r.from);
            Host.Frame();
            // The finger stays down through OnMouseDown and lifts only after OnMouseUp.
            int finger = Host.Touch(Vector2.zero);
            Host.Frame();
            b.gameObject.SendMessage("OnMouseDown");
            Host.Frame();
            // ButtonControlCarCont acts on mouse down, so its scene has already changed here; the
            // other button types must still show the source scene until release.
            Assert.Equal(b is ButtonControlCarCont ? r.to : r.from, Application.loadedLevelName);
            // Unity's bool check skips OnMouseUp once the scene change has destroyed the button.
            if (b) b.gameObject.SendMessage("OnMouseUp");
            Host.Release(finger);
            Host.Frame();
            Assert.Equal(r.to, Application.loadedLevelName);
            if (r.action == "playParking") Assert.Equal("parkingMode", PlayerPrefs.GetString("Mode"));
        }
        // Settings is added on top: the selection screen and its objects stay.
        Assert.True(GameObject.Find("SettingsRoot"));
        Assert.True(b);
        // Start Game is logged exactly once across all rows.
        Assert.Single(FlurryHelper.Events, "Start Game");
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void OneOnOneOpensTheGarageFrom35StarsInTheFirst20Levels()
    {
        Scenes.Register();
        foreach (int stars in new[] { 34, 35 })
        {
            // Levels 1 to 11 give 33 stars and lvl20 adds 1 or 2, making 34 or 35 in the first 20
            // levels; lvl21's 3 stars must not count.
            for (int i = 1; i <= 11; i++) PlayerPrefs.SetInt("lvl" + i, 3);
            PlayerPrefs.SetInt("lvl20", stars - 33);
            PlayerPrefs.SetInt("lvl21", 3);
            Application.LoadLevel("ModeSelect");
            Host.Frames(2);
            Host.Tap(GameObject.Find("OneOnOne"));
            // At 34 the tap stays on ModeSelect, yet Mode is still set to oneOnOneMode.
            Assert.Equal(stars >= 35 ? "Garage" : "ModeSelect", Application.loadedLevelName);
            Assert.Equal("oneOnOneMode", PlayerPrefs.GetString("Mode"));
        }
    }

    [Fact]
    public void BackKeyGoesBackFromEachScreen()
    {
        Scenes.Register();
        Host.Start();
        // LevelSelection's back target follows the stored Mode; with settings open, back only
        // closes them and stays.
        var rows = new (string scene, string mode, bool settings, string to)[]
        {
            ("ModeSelect", "parkingMode", false, "MainMenu"),
            ("Garage", "oneOnOneMode", false, "ModeSelect"),
            ("CitySelection", "parkingMode", false, "ModeSelect"),
            ("LevelSelection", "oneOnOneMode", false, "Garage"),
            ("LevelSelection", "parkingMode", false, "CitySelection"),
            ("LevelSelection", "parkingMode", true, "LevelSelection"),
        };
        foreach (var r in rows)
        {
            PlayerPrefs.SetString("Mode", r.mode);
            Application.LoadLevel(r.scene);
            Host.Frames(2);
            if (r.settings) Find<MatchManager>().gameObject.SendMessage("settingon");
            Host.Back();
            Assert.Equal(r.to, Application.loadedLevelName);
        }

        // In a level: back pauses, back on the pause screen or the result screen goes to LevelSelection.
        foreach (string screen in new[] { "pause", "gamewin" })
        {
            Application.LoadLevel("lvl1");
            Host.Frames(2);
            if (screen == "pause") Host.Back();
            else Find<MatchManager>().gameObject.SendMessage(screen);
            MatchManager m = Find<MatchManager>();
            Assert.True(screen == "pause" ? MatchManager.paused && m.pausepressed.activeSelf : m.win.activeSelf);
            Host.Back();
            Assert.Equal("LevelSelection", Application.loadedLevelName);
            // Leaving the paused or finished level for LevelSelection must leave the time scale at
            // 1.
            Assert.Equal(1f, Time.timeScale);
        }
        Assert.Empty(Host.Errors);

        // MainMenu asks before quitting; only Yes quits.
        Application.LoadLevel("MainMenu");
        Host.Frames(2);
        Host.Back();
        // Back only raises the Quit Game alert; No keeps the player running, so it takes a second
        // back and Yes to quit.
        Assert.Equal("Quit Game", EtceteraAndroid.Alert[0]);
        EtceteraAndroid.AnswerAlert("No");
        Assert.False(Host.HasQuit);
        Host.Back();
        EtceteraAndroid.AnswerAlert("Yes");
        Assert.True(Host.HasQuit);
    }

    [Fact]
    public void OnlyTheFirstExitPauseSurvivesSceneLoads()
    {
        ExitPause made = null;
        // The builder runs on every load of preload, so made ends up as the newest ExitPause.
        Host.Scene("preload", () => made = Scenes.Add<ExitPause>("ExitPause"));
        Host.Start();
        ExitPause first = made;
        Application.LoadLevel("preload");
        Host.Frames(2);
        // The reload's ExitPause is destroyed while the first one, kept across loads, is still
        // alive.
        Assert.NotSame(first, made);
        Assert.True(first);
        Assert.False(made);
    }
}
