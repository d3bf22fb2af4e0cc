/*
 * Checks settings, sharing, sign-in, rating prompts, ads, the promo and push messages by tapping
 * buttons in built scenes and reading back what the platform classes recorded. Host.OpenedUrls,
 * EtceteraAndroid.Alert and Email, MoPubAndroid and BannerClient flags, PlayGameServices and
 * GameServers are the sources these assertions read. Btn and Open shorten scene setup, and Park
 * drives the loaded level to a win for the rating, banner and interstitial tests. Host.Restart is
 * used to check what survives a new start, which here comes down to PlayerPrefs.
 */
using System.Collections.Generic;
using GoogleMobileAds;
using UnityEngine;
using Xunit;

public class ServiceTests : Play
{
    /// <summary>
    /// The store link that both the rateus button and the rating prompt must open.
    /// </summary>
    const string Market = "market://details?id=com.example.worldcupparking";

    // A button sending its Action to the target (default: the scene's MatchManager) on a tap.
    static GameObject Btn(string action, Component target = null)
    {
        ButtonControl b = Scenes.Button<ButtonControl>(action, action);
        if (target != null) b.target = target.gameObject;
        return b.gameObject;
    }

    static void Open(string scene, System.Action build = null)
    {
        // A build is registered only when given; the scene then loads and runs two frames.
        if (build != null) Host.Scene(scene, build);
        Application.LoadLevel(scene);
        Host.Frames(2);
    }

    // The loaded level's bus stands still over its bay until the level finds it parked.
    static void Park()
    {
        // The bus is placed at (0, 1.5, 30), then the loop polls in half-second steps, at most 20
        // times (ten seconds), until wingame is set.
        Find<carparkcontrol>().transform.position = new Vector3(0, 1.5f, 30);
        for (int i = 0; i < 20 && !MatchManager.wingame; i++) Host.Seconds(0.5f);
        Assert.True(MatchManager.wingame);
    }

    [Fact]
    public void MusicSwitchAndSoundButtonsMuteAndShowTheirState()
    {
        GameObject on = null, off = null, soundOff = null, soundOn = null;
        AudioSource music = null;
        Open("Settings", () =>
        {
            // Onoffsound buttons carry no action; each gets its role, ON or OFF, and references to
            // both buttons.
            on = Scenes.Button<Onoffsound>("MusicOn", null).gameObject;
            off = Scenes.Button<Onoffsound>("MusicOff", null).gameObject;
            foreach (GameObject g in new[] { on, off })
            {
                Onoffsound s = g.GetComponent<Onoffsound>();
                s.button = g == on ? "ON" : "OFF";
                s.on = on; s.off = off;
            }
            music = Scenes.Add<AudioSource>("SoundManager");
            music.gameObject.AddComponent<SoundController>();
            SoundScript sound = Scenes.Add<SoundScript>("Sound");
            sound.soundOn = Scenes.Obj("SoundIsOn", null, false);
            sound.soundOff = Scenes.Obj("SoundIsOff", null, false);
            soundOff = Btn("SoundOff", sound);
            soundOn = Btn("SoundOn", sound);
        });
        // Find returns only active objects, so this checks the on indicator is showing at start.
        Assert.True(GameObject.Find("SoundIsOn"));
        // Tapping ON mutes the SoundManager's AudioSource and swaps which button is shown.
        Host.Tap(on);
        Assert.True(music.mute);
        Assert.True(off.activeSelf && !on.activeSelf);
        Host.Tap(off);
        Assert.False(music.mute);
        Assert.True(on.activeSelf && !off.activeSelf);

        Host.Tap(soundOff);
        Assert.Equal(0, AudioListener.volume);
        // The default of 1 makes a 0 here prove the pref was actually written.
        Assert.Equal(0, PlayerPrefs.GetInt("Sound", 1));
        Assert.True(GameObject.Find("SoundIsOff") && !GameObject.Find("SoundIsOn"));
        Host.Tap(soundOn);
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
    }

    [Fact]
    public void SettingsOpensOverLevelSelectionAndItsButtonsWork()
    {
        Scenes.Register();
        Host.Scene("Settings", () =>
        {
            SettingsScript s = Scenes.Add<SettingsScript>("Settings");
            // The share panel is a hidden child of the settings object.
            s.gameObject.AddComponent<OpenShare>().SocialPatch = Scenes.Obj("Social", s.transform, false);
            foreach (string a in new[] { "MoreGames", "OpenSh", "Close", "SelectTeam" })
                Btn(a, s).transform.parent = s.transform;
        });
        Open("LevelSelection");
        GameObject open = null;
        // No target is given, so OpenSettings goes to the default receiver.
        Host.Build(() => open = Btn("OpenSettings"));
        Host.Tap(open);
        Host.Frame();
        // The loaded level is still LevelSelection, so settings opens on top of it.
        Assert.Equal("LevelSelection", Application.loadedLevelName);
        // Opening also logs an analytics event naming the screen it came from.
        Assert.Contains("Setting {Source=Select Match Screen}", FlurryHelper.Events);

        Host.Tap(GameObject.Find("MoreGames"));
        Assert.StartsWith("http://www.studio.example/", Assert.Single(Host.OpenedUrls));
        // OpenSh toggles the share panel: the first tap shows it, the second hides it.
        Host.Tap(GameObject.Find("OpenSh"));
        Assert.True(GameObject.Find("Social"));
        Host.Tap(GameObject.Find("OpenSh"));
        Assert.False(GameObject.Find("Social"));
        Host.Tap(GameObject.Find("Close"));
        Assert.False(GameObject.Find("Settings"));

        // Settings is opened again to reach SelectTeam, which loads the Garage.
        Host.Tap(open);
        Host.Tap(GameObject.Find("SelectTeam"));
        Assert.Equal("Garage", Application.loadedLevelName);
    }

    [Fact]
    public void ShareButtonsOpenTheirLinksAndTheMail()
    {
        Scenes.Register();
        Open("MainMenu");
        string[] actions = { "whatsApp", "facebook", "Twitter", "rateus", "moregames", "mail" };
        List<GameObject> buttons = new List<GameObject>();
        Host.Build(() => { foreach (string a in actions) buttons.Add(Btn(a)); });
        foreach (GameObject b in buttons) Host.Tap(b);
        // Six taps give five URLs because mail fills EtceteraAndroid.Email instead. The URLs keep
        // tap order, so index 3 is rateus.
        Assert.Equal(5, Host.OpenedUrls.Count);
        Assert.StartsWith("whatsapp://send?text=", Host.OpenedUrls[0]);
        Assert.EndsWith("feed=FB&source=android", Host.OpenedUrls[1]);
        Assert.EndsWith("feed=Tweet&source=android", Host.OpenedUrls[2]);
        Assert.Equal(Market, Host.OpenedUrls[3]);
        Assert.StartsWith("http://www.studio.example/", Host.OpenedUrls[4]);
        Assert.Equal("Steer your team to the Big Win!", EtceteraAndroid.Email[1]);
        Assert.Contains("get.example/app", EtceteraAndroid.Email[2]);
    }

    [Fact]
    public void OfflineEveryLinkAndSignInShowsNoNetwork()
    {
        List<GameObject> buttons = new List<GameObject>();
        Scenes.Register();
        Host.Scene("MainMenu", () =>
        {
            Scenes.Manager();
            foreach (string a in new[] { "whatsApp", "facebook", "Twitter", "rateus", "moregames", "mail", "achivements" })
                buttons.Add(Btn(a));
            buttons.Add(Btn("MoreGames", Scenes.Add<SettingsScript>("Settings")));
            buttons.Add(Btn("SignIn", Scenes.Add<GooglePlayManager>("GPG")));
            // Ten objects in all: seven default-target buttons, MoreGames on settings, SignIn on
            // the Google Play manager, and the promo button.
            buttons.Add(Scenes.Add<Inters_Yoyo>("Promo").gameObject);
        });
        // Going offline before Start means no MoPub banner is created at start.
        Host.Online(false);
        Host.Start();
        Host.Frame();
        Assert.False(MoPubAndroid.BannerCreated);
        Open("MainMenu");
        foreach (GameObject b in buttons)
        {
            // Clearing the alert per button makes each tap raise its own No Network alert; b.name
            // labels a failure.
            EtceteraAndroid.Alert = null;
            Host.Tap(b);
            Assert.True(EtceteraAndroid.Alert != null && EtceteraAndroid.Alert[0] == "No Network", b.name);
        }
        Host.Frame();
        Assert.Empty(Host.OpenedUrls);
        Assert.Null(EtceteraAndroid.Email);
        Assert.False(PlayGameServices.isSignedIn());
        // No sign-in was attempted, so AutoSignIn stays 0.
        Assert.Equal(0, PlayerPrefs.GetInt("AutoSignIn"));
    }

    [Fact]
    public void SignInIsRememberedForTheNextStartAndAchievementsSignInFirst()
    {
        Host.Scene("preload", () =>
        {
            Scenes.Manager();
            GooglePlayManager g = Scenes.Add<GooglePlayManager>("GPG");
            g.SignInButton = Btn("SignIn", g);
            g.SignOutButton = Btn("SignOut", g);
            Btn("achivements");
        });
        // Checks the service state and that exactly one of SignIn and SignOut is shown.
        System.Action<bool> signedIn = expected =>
        {
            GooglePlayManager g = Find<GooglePlayManager>();
            Assert.Equal(expected, PlayGameServices.isSignedIn());
            Assert.Equal(expected, g.SignOutButton.activeSelf);
            Assert.Equal(!expected, g.SignInButton.activeSelf);
        };
        Host.Start();
        Host.Frames(2);
        signedIn(false);
        // While signed out, achievements signs in instead of showing the list; only the second tap
        // shows it.
        Host.Tap(GameObject.Find("achivements"));
        Host.Frame();
        signedIn(true);
        Assert.Equal(0, PlayGameServices.AchievementsShown);
        Host.Tap(GameObject.Find("achivements"));
        Assert.Equal(1, PlayGameServices.AchievementsShown);

        Host.Restart();
        Host.Frames(3);
        // A sign-in started from achievements is not remembered across a restart.
        signedIn(false);
        Host.Tap(GameObject.Find("SignIn"));
        Host.Frame();
        // An explicit SignIn is remembered across the next restart, and SignOut then clears it for
        // the start after.
        signedIn(true);
        Host.Restart();
        Host.Frames(3);
        signedIn(true);
        Host.Tap(GameObject.Find("SignOut"));
        signedIn(false);
        Host.Restart();
        Host.Frames(3);
        signedIn(false);
    }

    [Fact]
    public void TheTenthCountedWinAsksForARatingAndRatingOpensTheStore()
    {
        Scenes.Register();
        Host.Start();
        Host.Frame();
        // A counter already at 10 lets the win in lvl1 raise the rating prompt.
        PlayerPrefs.SetInt("ratecounter", 10);
        Open("lvl1");
        Park();
        Assert.True(EtceteraAndroid.AnswerReview("rate"));
        Assert.Equal(Market, Assert.Single(Host.OpenedUrls));
    }

    [Fact]
    public void RateCounterCountsToTenThenAsksNowOrOnTheDaySchedule()
    {
        Host.Build(() => Scenes.Add<ExitPause>("ExitPause"));
        rateuscount.ShowRateUsPopUps();
        // The first call creates ratecounter at 0; the default of −1 shows it was written.
        Assert.Equal(0, PlayerPrefs.GetInt("ratecounter", -1));
        for (int i = 0; i < 10; i++) rateuscount.ShowRateUsPopUps();
        Assert.Equal(10, PlayerPrefs.GetInt("ratecounter"));
        // Ten more calls bring the counter to 10 without a prompt, and the eleventh raises one.
        Assert.Null(EtceteraAndroid.Review);
        rateuscount.ShowRateUsPopUps();
        Assert.True(EtceteraAndroid.AnswerReview("later"));
        // Answering later sets Later24hrs, and the next call in the same run asks nothing.
        Assert.True(ExitPause.Later24hrs);
        rateuscount.ShowRateUsPopUps();
        Assert.Null(EtceteraAndroid.Review);
        // A start a day later asks again; "don't ask again" holds over the next start.
        Host.Restart();
        Host.Build(() => Scenes.Add<ExitPause>("ExitPause"));
        EtceteraAndroid.ClockAdvance = System.TimeSpan.FromHours(25);
        rateuscount.ShowRateUsPopUps();
        Assert.True(EtceteraAndroid.AnswerReview("never"));
        // Never leaves the counter at 10, and on a start 50 hours on no prompt appears.
        Assert.Equal(10, PlayerPrefs.GetInt("ratecounter"));
        Host.Restart();
        Host.Build(() => Scenes.Add<ExitPause>("ExitPause"));
        EtceteraAndroid.ClockAdvance = System.TimeSpan.FromHours(50);
        rateuscount.ShowRateUsPopUps();
        Assert.Null(EtceteraAndroid.Review);
    }

    [Fact]
    public void BannersStartHiddenAndTheGoogleBannerShowsOnlyInPlay()
    {
        Scenes.Register();
        Host.Start();
        Host.Frames(2);
        // At start the MoPub banner exists but is hidden, and the Google banner stays hidden until
        // a level loads.
        Assert.True(MoPubAndroid.BannerCreated);
        Assert.False(MoPubAndroid.BannerVisible);
        Assert.False(BannerClient.Last.Shown);
        Open("lvl1");
        Assert.True(BannerClient.Last.Shown);
        // Back hides the Google banner, resume shows it again and a win hides it.
        Host.Back();
        Assert.False(BannerClient.Last.Shown);
        GameObject resume = null;
        Host.Build(() => resume = Btn("resume"));
        Host.Tap(resume);
        Assert.True(BannerClient.Last.Shown);
        Park();
        Assert.False(BannerClient.Last.Shown);

        // A MoPub banner loaded while on LevelSelection shows.
        Open("LevelSelection", () => { Scenes.Manager(); Scenes.Add<MopubAds>("MopubAds"); });
        Host.Frame();
        Assert.True(MoPubAndroid.BannerVisible);
    }

    [Fact]
    public void AdUnitIdsFollowTheDeviceType()
    {
        // Each row is width, height, dpi and the expected device type, which names the ad unit
        // ids: PHONE gives YOUR_PHONE_BANNER_AD_UNIT_ID.
        var devices = new[] { (800, 480, 240f, "PHONE"), (1024, 600, 170f, "TABLET"), (1280, 800, 160f, "TABLET") };
        foreach (var d in devices)
        {
            Host.Reset();
            Host.Device(d.Item1, d.Item2, d.Item3, "Device");
            Scenes.Register();
            Host.Start();
            Host.Frame();
            Assert.Equal("YOUR_" + d.Item4 + "_BANNER_AD_UNIT_ID", MoPubAndroid.BannerAdUnitId);
            Assert.Equal("YOUR_" + d.Item4 + "_INTERSTITIAL_AD_UNIT_ID", ExitPause.INTERSTITIAL_API);
            Assert.Equal("ca-app-pub-XXXXXXXXXXXXXXXX/" + d.Item4 + "_AD_UNIT_ID", BannerClient.Last.AdUnitId);
        }
    }

    [Fact]
    public void InterstitialIsRequestedAndShownOnTheServersFrequencyOfWins()
    {
        // The server frequency of 2 is copied to MopubAds at start. The first win loads an
        // interstitial with the phone unit id, and the second win shows it.
        GameServers.InterstitialFreq = 2;
        Scenes.Register();
        Host.Start();
        Host.Frames(2);
        Assert.Equal(2, MopubAds.InterstitFreq);
        Open("lvl1");
        Park();
        Host.Frame();
        Assert.Equal("YOUR_PHONE_INTERSTITIAL_AD_UNIT_ID", MoPubAndroid.InterstitialAdUnitId);
        Assert.True(MoPubAndroid.InterstitialLoaded);
        Open("lvl1");
        Park();
        Assert.True(MoPubAndroid.InterstitialShowing);
    }

    [Fact]
    public void InterstitialCounterKeepsItsFrequencyAndResetsWhetherShownOrNot()
    {
        // With the server failing, the frequency saved in prefs (5) stays in force.
        PlayerPrefs.SetInt("InterstitFreq", 5);
        GameServers.Fail = true;
        Host.Build(() => Scenes.Add<MopubAds>("MopubAds"));
        Host.Frames(2);
        Assert.Equal(5, MopubAds.InterstitFreq);
        foreach (bool online in new[] { true, false })
        {
            Host.Online(online);
            // With frequency 5, calls one to four return false and the load waits a frame. The
            // fifth returns true only when online, and then the ad shows. The counter is 0
            // afterwards in both rounds.
            for (int i = 0; i < 3; i++) Assert.False(MopubAds.InterstitialEventOccurred());
            Host.Frame();
            Assert.False(MoPubAndroid.InterstitialLoaded);
            Assert.False(MopubAds.InterstitialEventOccurred());
            Host.Frame();
            Assert.Equal(online, MoPubAndroid.InterstitialLoaded);
            Assert.Equal(online, MopubAds.InterstitialEventOccurred());
            Assert.Equal(online, MoPubAndroid.InterstitialShowing);
            Assert.Equal(0, MopubAds.interstitialCounter);
            // The ad is closed so the offline round starts with nothing showing.
            MoPubAndroid.CloseInterstitial();
        }
    }

    // The promo cache starts with the menu; the level select holds a copy of it, the promo head and the yoyo.
    static void PromoScenes()
    {
        Host.Scene("MainMenu", () => Scenes.Add<Inters_YoyoImageCache>("PromoCache"));
        Host.Scene("LevelSelection", () =>
        {
            Scenes.Add<Inters_YoyoImageCache>("PromoCache");
            Scenes.Add<Renderer>("PromoHead").gameObject.AddComponent<Inter_YoyoHeadImage>().yoyoObject = Scenes.Add<Animation>("Yoyo").gameObject;
            Scenes.Add<BoxCollider>("PromoButton").gameObject.AddComponent<Inters_Yoyo>();
        });
        Open("MainMenu");
        Host.Frame();
        Open("LevelSelection");
        // Two seconds let the level select fetch the promo and roll the yoyo.
        Host.Seconds(2);
    }

    [Fact]
    public void PromoIsFetchedOnceAndRollsItsImageAndATapOpensItsClickUrl()
    {
        PromoScenes();
        Assert.NotEmpty(((Texture2D)GameObject.Find("PromoHead").renderer.material.mainTexture).bytes);
        Assert.Equal(new[] { "YoyoTyreRoll" }, GameObject.Find("Yoyo").animation.played);
        // Time stays paused while the promo shows.
        Assert.Equal(0, Time.timeScale);
        Host.Tap(GameObject.Find("PromoButton"));
        Assert.Equal(GameServers.ClickUrl, Assert.Single(Host.OpenedUrls));
        Open("LevelSelection");
        // Reopening the level select fetches promo.png no second time.
        Assert.Equal(1, GameServers.Hits("/promo.png"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void WithoutAPromoTheYoyoHidesAndTimeRuns()
    {
        GameServers.HasPromo = false;
        PromoScenes();
        // With no promo the yoyo is gone and time runs at the normal rate.
        Assert.False(GameObject.Find("Yoyo"));
        Assert.Equal(1, Time.timeScale);
        Host.Build(() => Scenes.Add<yoyosamp>("YoyoFreq"));
        Host.Frames(2);
        // yoyosamp takes its frequency from the server value.
        Assert.Equal(GameServers.InterstitialFreq, yoyosamp.InterstitFreq);
    }

    [Fact]
    public void PushRegistersWithThePnsServerAndNotificationsOpenTheirUrl()
    {
        // A notification delivered before the scene opens is still acted on: its URL opens first.
        GoogleCloudMessaging.Deliver("{\"badge\": \"1\", \"open_url\": \"http://promo.example/a\"}");
        Open("MainMenu", () => Scenes.Add<GooglePNS>("PNS"));
        Host.Frames(3);
        // Exactly one registration is sent, carrying the messaging registration id and the app id.
        Dictionary<string, string> reg = Assert.Single(GameServers.Registrations);
        Assert.Equal(GoogleCloudMessaging.RegistrationId, reg["registration_id"]);
        Assert.Equal("YOUR_PNS_APP_ID", reg["app_id"]);
        Host.Focus(false);
        Host.Focus(true);
        // After focus returns, a later notification opens its URL at once, and the tray is left
        // empty.
        GoogleCloudMessaging.Deliver("{\"badge\": \"0\", \"open_url\": \"http://promo.example/b\"}");
        Assert.Equal(new[] { "http://promo.example/a", "http://promo.example/b" }, Host.OpenedUrls);
        Assert.Empty(GoogleCloudMessaging.Tray);
        Assert.Empty(Host.Errors);
    }
}
