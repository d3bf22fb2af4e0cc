// The scenes the main path needs, built in code as the Unity player would load them (scenes are not
// written): preload, MainMenu, ModeSelect, CitySelection, LevelSelection and lvl1.
using System;
using UnityEngine;

/// <summary>
/// Static helpers that build scene objects in code. Register hands Host one builder per scene name,
/// and Level builds the parking level that lvl1 uses.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// A null parent leaves the object at the root. SetActive(false) is called only for inactive
    /// objects, so active ones keep their default state.
    /// </summary>
    public static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent;
        if (!active) g.SetActive(false);
        return g;
    }

    /// <summary>
    /// Each call makes a fresh object named name, so every component built here sits alone on its
    /// own GameObject unless more are added to it afterwards.
    /// </summary>
    public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// The size goes through localScale on a default unit box. Ground, for example, is 200 × 1 ×
    /// 200 centred at y = −0.5, so its top face is at y = 0.
    /// </summary>
    public static BoxCollider Box(string name, string tag, Vector3 at, Vector3 size, bool trigger = false)
    {
        BoxCollider b = Add<BoxCollider>(name);
        b.tag = tag; b.isTrigger = trigger;
        b.transform.position = at; b.transform.localScale = size;
        return b;
    }

    // The level manager with the panels its screens switch, as each scene holds it.
    public static MatchManager Manager()
    {
        MatchManager m = Add<MatchManager>("Gamemanager");
        // Each name must be a public field of MatchManager, since GetField gives null for any
        // other name and SetValue then throws. Every panel becomes a child of the manager and
        // starts inactive, except hudcam.
        foreach (string f in new[] { "SetON", "SetOFF", "data", "social", "social1", "lost", "win", "hudcam", "setcam", "pausepressed", "levl", "settin", "levels", "gameobj", "back", "setobj", "score", "loading", "nextenable", "nextdisable", "selectCityWin", "selectCityLost", "pedalmarker", "pedalboard" })
            typeof(MatchManager).GetField(f).SetValue(m, Obj(f, m.transform, f == "hudcam"));
        return m;
    }

    /// <summary>
    /// A Renderer is added to every button. Action is set only on types that declare a public field
    /// of that name; for the others, such as SelectCity and selectlevel, the null-conditional skips
    /// it and the action argument is unused.
    /// </summary>
    public static T Button<T>(string name, string action) where T : MonoBehaviour
    {
        T b = Add<T>(name);
        b.gameObject.AddComponent<Renderer>();
        typeof(T).GetField("Action")?.SetValue(b, action);
        return b;
    }

    // A touch control on the HUD: a GUITexture 100 px square at the viewport point.
    public static GUITexture Pad(string name, float x, float y)
    {
        // The position is a viewport point (0..1 on x and y). The inset of −50, −50 with a size of
        // 100 centres the square on that point.
        GUITexture t = Add<GUITexture>(name);
        t.transform.position = new Vector3(x, y, 0);
        t.pixelInset = new Rect(-50, -50, 100, 100);
        return t;
    }

    /// <summary>
    /// Scales the viewport point to pixels. On an 800 × 480 screen the Throttle pad at (0.1, 0.15)
    /// gives (80, 72), which Program passes to Host.Touch.
    /// </summary>
    public static Vector2 Screen(GUITexture t) { return new Vector2(t.transform.position.x * UnityEngine.Screen.width, t.transform.position.y * UnityEngine.Screen.height); }

    public static void Register()
    {
        Host.Scene("preload", () =>
        {
            preload p = Add<preload>("preload");
            // The array length of 5 matches the five bar children built next, all of them starting
            // disabled.
            p.bars = new SpriteRenderer[5];
            for (int i = 0; i < 5; i++) { p.bars[i] = Add<SpriteRenderer>("bar" + i, p.transform); p.bars[i].enabled = false; }
            Add<ExitPause>("ExitPause");
            Add<CustomGoogleAd>("CustomGoogleAd");
            Add<MopubAds>("MopubAds");
        });
        Host.Scene("MainMenu", () => { Manager(); Button<ButtonControl>("Play", "play"); Add<IntroScript>("Intro"); });
        Host.Scene("ModeSelect", () =>
        {
            Manager();
            Button<ButtonControl>("Parking", "playParking");
            Button<ButtonControl>("OneOnOne", "OneOnOne");
            // StarDisplay goes on the same object as the TextMesh.
            Add<TextMesh>("TotalStars").gameObject.AddComponent<StarDisplay>();
        });
        Host.Scene("CitySelection", () =>
        {
            Manager();
            string[] cities = { "Perth", "Gabba", "Sydney", "Melbourne", "Napier", "Wellington" };
            for (int i = 0; i < 6; i++)
            {
                SelectCity c = Button<SelectCity>(cities[i], null);
                c.cityName = c.currentCity = cities[i];
                // Each city's successor is the next name in the array. Wellington, the last, gets
                // an empty string.
                c.nextCity = i < 5 ? cities[i + 1] : "";
                // Every city starts with its "unlocked" child hidden and its "locked" child shown.
                c.unlockNextCity = Obj("unlocked", c.transform, false);
                c.lockNextCity = Obj("locked", c.transform);
            }
        });
        Host.Scene("LevelSelection", () =>
        {
            Manager();
            for (int i = 1; i <= 5; i++)
            {
                selectlevel l = Button<selectlevel>("level" + i, null);
                // For level1 this gives levelname "lvl1" and nextlevel "l2". "l2" is the
                // PlayerPrefs key that Program reads to report whether level 2 is unlocked.
                l.levelname = "lvl" + i; l.nextlevel = "l" + (i + 1);
                l.starno1 = Obj("star1", l.transform, false); l.starno2 = Obj("star2", l.transform, false); l.starno3 = Obj("star3", l.transform, false);
                l.nextlvl = Obj("unlocked", l.transform, false); l.currentlevel = Obj("locked", l.transform);
                l.loading = Obj("loading", l.transform, false);
            }
        });
        // Only lvl1 is registered, and it builds level 1.
        Host.Scene("lvl1", () => Level(1));
    }

    // A parking level: the bus at the origin facing +z, its bay 30 m ahead inside a "reached" area,
    // the HUD pedals, the timer, the health bar and the win screen's score and stars.
    public static carparkcontrol Level(int number)
    {
        MatchManager m = Manager();
        ScoreManager score = Add<ScoreManager>("ScoreManager");
        // The score text and the three stars are children of the win panel, which Manager creates
        // inactive.
        score.scoredisplay = Add<TextMesh>("ScoreText", m.win.transform);
        score.star1 = Obj("star1", m.win.transform, false); score.star2 = Obj("star2", m.win.transform, false); score.star3 = Obj("star3", m.win.transform, false);
        // Program reads the score text through this link, as m.mobile.scoredisplay.
        m.mobile = score;

        Box("Ground", "Untagged", new Vector3(0, -0.5f, 0), new Vector3(200, 1, 200));
        // The bay trigger spans x −2..2 and z 24..36, and its top is 0.1 above the ground.
        Box("Bay", "park", new Vector3(0, 0.05f, 30), new Vector3(4, 0.1f, 12), true);
        // The "reached" trigger covers x −4..4 and z 20..40, which encloses the bay.
        Box("Area", "reached", new Vector3(0, 1, 30), new Vector3(8, 2, 20), true);

        // The bus box is 2.5 × 3 × 10 centred at y = 1.5, so its bottom rests on the ground at y =
        // 0 and at the start it spans z −5..5. It is the only collider here that is not a trigger.
        GameObject bus = Box("Bus", "Player", new Vector3(0, 1.5f, 0), new Vector3(2.5f, 3, 10)).gameObject;
        bus.AddComponent<Drivetrain>();
        MobileCarController car = bus.AddComponent<MobileCarController>();
        car.throttleButton.texture = Pad("Throttle", 0.1f, 0.15f);
        car.brakeButton.texture = Pad("Brake", 0.25f, 0.15f);
        car.handbrakeButton.texture = Pad("Camera", 0.9f, 0.9f);
        car.gearUpButton.texture = Pad("GearUp", 0.9f, 0.5f);
        car.gearDownButton.texture = Pad("GearDown", 0.9f, 0.3f);
        car.cam1 = Add<CarCameras>("MainCamera");
        car.cam1.tag = "MainCamera"; car.cam1.target = bus.transform;
        car.cam1.gameObject.AddComponent<Camera>();
        // carparkcontrol shares the bus object with the car controller, the drivetrain and the
        // drag component.
        carparkcontrol level = bus.AddComponent<carparkcontrol>();
        level.levelnumber = number;
        level.force = bus.AddComponent<AerodynamicResistance>();
        level.carController = car;
        level.score = score;
        level.timed = Add<GUIText>("Timer");
        level.area = Obj("AreaMarker", null, false);
        level.healthbar1 = Add<SpriteRenderer>("Health1"); level.healthbar2 = Add<SpriteRenderer>("Health2"); level.healthbar3 = Add<SpriteRenderer>("Health3");
        // Only the first health sprite starts visible.
        level.healthbar2.enabled = level.healthbar3.enabled = false;
        // The wheels' sensors sit at the bus's corners, halfway up its wheels (local units of the bus box).
        level.wheel1 = Add<busstopcntrl>("WheelFL", bus.transform); level.wheel1.transform.localPosition = new Vector3(-0.4f, -0.4f, 0.4f);
        // Scaled by the bus box, ±0.4 puts each sensor 1 m to the side and 4 m fore or aft, at
        // world y = 0.3. With the bus centred at z = 30, the sensors sit at z 26 and 34, inside
        // the bay's 24..36.
        level.wheel2 = Add<busstopcntrl1>("WheelFR", bus.transform); level.wheel2.transform.localPosition = new Vector3(0.4f, -0.4f, 0.4f);
        level.wheel3 = Add<busstopcntrl2>("WheelRL", bus.transform); level.wheel3.transform.localPosition = new Vector3(-0.4f, -0.4f, -0.4f);
        level.wheel4 = Add<busstopcntrl3>("WheelRR", bus.transform); level.wheel4.transform.localPosition = new Vector3(0.4f, -0.4f, -0.4f);
        return level;
    }
}
