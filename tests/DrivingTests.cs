/*
 * xUnit tests that drive the bus-parking game through the stub engine and assert on what its
 * scripts change. Each test builds its objects either as a named scene with Host.Scene and
 * Application.LoadLevel, or directly with Host.Build. It then advances time with Host.Frame,
 * Frames and Seconds, and feeds input through touches, drags, moves and axes. Finally it reads
 * components back with Find or through fields captured during the build. Load and Press hold the
 * common steps, and static game state such as PlayerPrefs, ScoreManager and carparkcontrol's
 * fields is read straight after the frames that change it.
 */
using System;
using UnityEngine;
using Xunit;

public class DrivingTests : Play
{
    // Loads lvlN built by Scenes.Level(N) plus what the test adds, and runs its Start.
    static carparkcontrol Load(string level, Action<carparkcontrol> more = null)
    {
        // The builder is registered under the level's name before LoadLevel asks for that name,
        // and the two frames after the load let the built objects start.
        Host.Scene(level, () =>
        {
            // The number after the three-letter prefix picks the layout, so "lvl12" gives "12" and
            // Scenes.Level(12).
            carparkcontrol c = Scenes.Level(int.Parse(level.Substring(3)));
            // The extra objects are added inside the builder, after the level, so they exist when
            // the scene starts and carparkcontrol can use whatever the callback assigned to it.
            more?.Invoke(c);
        });
        Application.LoadLevel(level);
        Host.Frames(2);
        return Find<carparkcontrol>();
    }

    // A finger on a HUD pad, held for some seconds, then lifted.
    static void Press(GUITexture pad, float seconds = 0)
    {
        // The touch lands on the screen point of the pad and is held for one frame so that its
        // began phase is seen. It then stays down for the given seconds, and a final frame after
        // the release lets the end be seen; with seconds at 0 the touch spans just two frames.
        int f = Host.Touch(Scenes.Screen(pad));
        Host.Frame();
        Host.Seconds(seconds);
        Host.Release(f);
        Host.Frame();
    }

    static void Near(Vector3 expected, Vector3 actual) { Assert.True(expected == actual, expected + " != " + actual); }

    [Fact]
    public void ParkingWithAllFourWheelsInTheBayWinsTheLevel()
    {
        TextMesh depot = null;
        // The depot text and its DepotName are created in the build callback, so DepotName fills
        // in the label when the level starts.
        carparkcontrol l = Load("lvl12", c => { depot = Scenes.Add<TextMesh>("Depot"); depot.gameObject.AddComponent<DepotName>().depotLabel = depot; });
        MatchManager m = Find<MatchManager>();
        Assert.Equal("Siddhivinayak", depot.text);
        Assert.Equal(30, depot.fontSize);
        Assert.Equal(5500, ScoreManager.centpercentage);
        Assert.Equal(2750, ScoreManager.percentage);
        Assert.Equal("1 : 30", l.timed.text);
        // Only the front wheels over the bay: inside the area, no win.
        l.transform.position = new Vector3(0, 1.5f, 22);
        Host.Seconds(7);
        Assert.True(l.area.activeSelf);
        Assert.False(m.win.activeSelf);
        // At z 30 the whole bus is over the bay, and three more seconds there bring up the win
        // screen.
        l.transform.position = new Vector3(0, 1.5f, 30);
        Host.Seconds(3);
        Assert.True(m.win.activeSelf);
        // Driving back out for a single frame hides the bay area again.
        l.transform.position = new Vector3(0, 1.5f, 0);
        Host.Frame();
        Assert.False(l.area.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheClockCountsDownAndTimeOutLoses()
    {
        carparkcontrol l = Load("lvl1");
        // The clock shows "0 : 05" after 85.5 s, and six more seconds run it past zero.
        Host.Seconds(85.5f);
        Assert.Equal("0 : 05", l.timed.text);
        Host.Seconds(6);
        Assert.True(Find<MatchManager>().lost.activeSelf);
        Assert.Equal("Time Out", PlayerPrefs.GetString("ReasonToLose"));
        Assert.False(l.carController.enabled);
    }

    [Fact]
    public void ThreeCountedHitsStepTheHealthBarAndLoseWithDamage()
    {
        carparkcontrol l = Load("lvl1");
        // The rock waits 50 units to the side and is tagged Obstacles so that touching it counts
        // as a hit.
        Transform rock = Scenes.Box("Rock", "Obstacles", Vector3.right * 50, Vector3.one).transform;
        SpriteRenderer[] bars = { l.healthbar1, l.healthbar2, l.healthbar3 };
        // The second hit comes within the 3 s cooldown of the first and is not counted.
        int[] counts = { 1, 1, 2, 3 };
        // The loop records healthCount as 1 after the first hit, still 1 after the immediate
        // second hit, then 2 and 3 after waiting 3 s before each. For each count only the bar
        // whose index equals it is enabled, so a count of 1 shows healthbar2 alone.
        for (int i = 0; i < 4; i++)
        {
            if (i > 1) Host.Seconds(3);
            // The rock is moved onto the bus for one frame and away for the next, giving exactly
            // one contact per pass.
            rock.position = l.transform.position;
            Host.Frame();
            rock.position = Vector3.right * 50;
            Host.Frame();
            Assert.Equal(counts[i], carparkcontrol.healthCount);
            for (int b = 0; b < 3; b++) Assert.Equal(b == counts[i], bars[b].enabled);
        }
        // The third counted hit loses the level with the reason "Damage" within 1.5 s.
        Host.Seconds(1.5f);
        Assert.True(Find<MatchManager>().lost.activeSelf);
        Assert.Equal("Damage", PlayerPrefs.GetString("ReasonToLose"));
    }

    static T AiWheel<T>(Component bus, float x, float z) where T : Component
    {
        // Each collider wheel is placed under the rival bus, at x ±1 and z ±4, 1.2 below its body.
        T w = Scenes.Add<T>("AiWheel", bus.transform);
        w.transform.localPosition = new Vector3(x, -1.2f, z);
        w.gameObject.AddComponent<BoxCollider>();
        return w;
    }

    [Fact]
    public void TheRivalSetOffByTheThrottleParksFirstAndThePlayerLoses()
    {
        // The mode is saved before Load so that the level reads one-on-one play when it starts.
        PlayerPrefs.SetString("Mode", "oneOnOneMode");
        SWS.splineMove ai = null;
        carparkcontrol l = Load("lvl31", c =>
        {
            ai = Scenes.Add<SWS.splineMove>("Bus_BodyAI");
            ai.transform.position = new Vector3(8, 1.5f, 30);
            ai.waypoints = new[] { new Vector3(0, 1.5f, 30) };
            // The rival starts disabled and stays at x 8 until the player presses the throttle.
            ai.enabled = false;
            c.aiWheel1 = AiWheel<AiCarParkingOne>(ai, -1, 4);
            c.aiWheel2 = AiWheel<AiCarParkingTwo>(ai, 1, 4);
            c.aiWheel3 = AiWheel<AiCarParkingThree>(ai, -1, -4);
            c.aiWheel4 = AiWheel<AiCarParkingFour>(ai, 1, -4);
        });
        Host.Seconds(2);
        Assert.Equal(8, ai.transform.position.x);
        Press(l.carController.throttleButton.texture);
        Assert.True(ai.enabled);
        // Within four seconds the rival reaches its single waypoint, parks over the bay first, and
        // the player is shown the loss without the win.
        Host.Seconds(4);
        Assert.True(Find<MatchManager>().lost.activeSelf);
        Assert.False(Find<MatchManager>().win.activeSelf);
    }

    [Fact]
    public void ThePedalsDriveTheBusAndTheBrakeHoldsReverse()
    {
        MobileCarController car = Load("lvl1").carController;
        // Two seconds of throttle must carry the bus past z 4 at over 5 units per second.
        Press(car.throttleButton.texture, 2);
        Assert.True(car.speed > 5 && car.transform.position.z > 4);
        // The brake stays down across frames: Reverse is set while it is held, and the bus stops
        // within a second. Two frames after the release Reverse is cleared again.
        int f = Host.Touch(Scenes.Screen(car.brakeButton.texture));
        Host.Frame();
        Assert.True(MobileCarController.Reverse);
        Host.Seconds(1);
        Assert.Equal(0, car.speed);
        Host.Release(f);
        Host.Frames(2);
        Assert.False(MobileCarController.Reverse);
    }

    [Fact]
    public void TheCameraButtonCyclesViewsAndTheGearButtonsShiftOncePerTouch()
    {
        MobileCarController car = Load("lvl1").carController;
        // The handbrake pad doubles as the camera button, and three presses cycle the view through
        // 1, 2 and back to 0.
        foreach (int view in new[] { 1, 2, 0 })
        {
            Press(car.handbrakeButton.texture);
            Assert.Equal(view, car.cam1.view);
        }
        // Holding gear-up for half a second shifts only once, to gear 3, and one gear-down press
        // returns to 2.
        Press(car.gearUpButton.texture, 0.5f);
        Assert.Equal(3, car.drivetrain.gear);
        Press(car.gearDownButton.texture);
        Assert.Equal(2, car.drivetrain.gear);
    }

    // A point on the steering wheel, a degrees clockwise from its top, one world unit (48 px) from its centre.
    static Vector2 OnWheel(float a) { return new Vector2(400 + 48 * Mathf.Sin(a * Mathf.Deg2Rad), 240 + 48 * Mathf.Cos(a * Mathf.Deg2Rad)); }

    [Fact]
    public void CirclingTheSteeringWheelSteersByItsAngleOver270()
    {
        Transform wheel = null;
        MobileCarController car = Load("lvl1", c =>
        {
            // The HUD camera at y 50, z -10 looks at the wheel placed at (0, 50, 0).
            Scenes.Add<Camera>("HUDCamera").transform.position = new Vector3(0, 50, -10);
            wheel = Scenes.Box("SteeringWheel", "Untagged", new Vector3(0, 50, 0), new Vector3(3, 3, 1)).transform;
            wheel.gameObject.AddComponent<Rotator3>();
        }).carController;
        // Clockwise from 255° across the top to 45°, in 30° steps: 150°.
        int f = Host.Touch(OnWheel(255));
        Host.Seconds(0.2f);
        // The loop moves the finger through 285, 315, 345, 375 and 405 degrees, ending at 45. That
        // is 150 degrees clockwise in all, so steering reaches 150/270 ≈ 0.556 and the wheel's z
        // angle is 360 - 150 = 210.
        for (int a = 285; a <= 405; a += 30)
        {
            Host.Move(f, OnWheel(a));
            Host.Seconds(0.1f);
        }
        Host.Frame();
        Assert.Equal(150 / 270f, car.steering, 3);
        Assert.Equal(210, wheel.eulerAngles.z, 1);
        // Back counter-clockwise across the top to 225°: 180°.
        for (int a = 375; a >= 225; a -= 30)
        {
            Host.Move(f, OnWheel(a));
            Host.Seconds(0.1f);
        }
        Host.Frame();
        Assert.Equal(-30 / 270f, car.steering, 3);
        Assert.Equal(30, wheel.eulerAngles.z, 1);
        // Let go, the wheel stays where it is.
        Host.Release(f);
        Host.Seconds(0.3f);
        Assert.Equal(-30 / 270f, car.steering, 3);
    }

    [Fact]
    public void SteerAndSteeringTurnOnlyAtTheAxisCarsFullLock()
    {
        steer s1 = null;
        steering s2 = null;
        Host.Build(() =>
        {
            Scenes.Add<Camera>("HUDCam");
            AxisCarController car = Scenes.Add<Drivetrain>("Car").gameObject.AddComponent<AxisCarController>();
            s1 = Scenes.Add<steer>("Wheel1");
            s1.steers = car;
            s2 = Scenes.Add<steering>("Wheel2");
            s2.steer = car;
            s2.myTransform = s2.transform;
        });
        // A full right axis is held for two seconds to drive both wheel scripts.
        Host.Axis("Horizontal", 1);
        Host.Seconds(2);
        // steer: -100°/s, held at -150; steering: 1° a frame and 72°/s more, unclamped.
        Assert.Equal(210, s1.transform.localEulerAngles.z, 0);
        Assert.Equal(96, s2.transform.eulerAngles.z, 0);
        Host.Axis("Horizontal", 0.5f);
        Host.Frame();
        // Half axis is not full lock, and a single frame puts steering's wheel back at 0.
        Assert.Equal(0, s2.transform.eulerAngles.z, 3);
        Host.Seconds(2);
        // Two seconds at half axis bring steer's wheel back upright, with no sideways tilt in its
        // up vector.
        Assert.Equal(0, s1.transform.up.x, 3);
    }

    [Fact]
    public void TheHudControlsDragOnlyWhenUnlockedRevertAndScaleToTheScreen()
    {
        // The screen is 1574 by 944 pixels at 240 dpi, and the pedal offsets and drag limits are
        // checked against that size.
        Host.Device(1574, 944, 240, "Phone");
        UIController ui = null;
        UIDragger drag = null;
        PadleControls pedals = null;
        Host.Build(() =>
        {
            ui = Scenes.Add<UIController>("UI");
            ui.SetColor = Scenes.Add<TextMesh>("Lock");
            ui.throttle = Scenes.Obj("Throttle").transform;
            ui.brake = Scenes.Obj("Brake").transform;
            ui.wheel = Scenes.Obj("Wheel").transform;
            drag = ui.throttle.gameObject.AddComponent<UIDragger>();
            drag.UIC = ui;
            drag.HUDCAM = Scenes.Add<Camera>("HUDCam");
            pedals = Scenes.Add<PadleControls>("Pedals");
        });
        Host.Frame();
        Assert.Equal(-1408.2f, pedals.Myvec.x, 2);
        Assert.Equal(-781.08f, pedals.Myvec.y, 2);
        // A first drag is ignored because the layout starts locked, so the throttle stays at the
        // origin.
        Host.Drag(drag.gameObject, new Vector2(787, 900));
        Near(Vector3.zero, ui.throttle.position);
        // SetUI toggles the lock: its label turns red while dragging is allowed and white again
        // after the second call.
        ui.gameObject.SendMessage("SetUI");
        Assert.Equal(Color.red, ui.SetColor.color);
        // Unlocked, it follows the finger, kept in the lower part of the screen (y up to height / 2.4).
        Host.Drag(drag.gameObject, new Vector2(787, 900));
        Near(new Vector3(0, -5 / 6f, 1), ui.throttle.position);
        ui.gameObject.SendMessage("SetUI");
        Assert.Equal(Color.white, ui.SetColor.color);
        // RevertUI puts the throttle, brake and wheel back at fixed local positions, whatever
        // dragging did.
        ui.gameObject.SendMessage("RevertUI");
        Near(new Vector3(-8.5f, -4, 1), ui.throttle.localPosition);
        Near(new Vector3(-6, -4, 1), ui.brake.localPosition);
        Near(new Vector3(7.5f, -3.5f, 1), ui.wheel.localPosition);
    }

    [Fact]
    public void TheCameraTurnsBehindWhenReversingOnlyWhileAutoCamIsOn()
    {
        // Auto camera is saved as off before the load, so AutoCamSetting starts with its Off
        // marker shown.
        PlayerPrefs.SetInt("AutoCam", 0);
        AutoCamSetting set = null;
        MobileCarController car = Load("lvl1", c =>
        {
            c.gameObject.AddComponent<DefaultCamRotator>();
            set = Scenes.Add<AutoCamSetting>("AutoCam");
            set.acOn = Scenes.Obj("On", null, false);
            set.acOff = Scenes.Obj("Off", null, false);
        }).carController;
        Assert.True(set.acOff.activeSelf);
        // Two gear-down presses reach reverse, and 1.5 s of throttle drives backward faster than 4
        // units per second, yet the yaw stays 0 while auto camera is off.
        Press(car.gearDownButton.texture);
        Press(car.gearDownButton.texture);
        Press(car.throttleButton.texture, 1.5f);
        Assert.True(car.speed < -4);
        Assert.Equal(0, car.cam1.yawAngle);
        // Switching auto camera on turns the view to yaw 180 by the next frame while the bus is
        // still reversing, and saves AutoCam as 1.
        set.gameObject.SendMessage("AutoCamOn");
        Host.Frame();
        Assert.Equal(180, car.cam1.yawAngle);
        Assert.Equal(1, PlayerPrefs.GetInt("AutoCam"));
        Assert.True(set.acOn.activeSelf && !set.acOff.activeSelf);
        // Shifting back up and driving forward for half a second returns the yaw to 0.
        Press(car.gearUpButton.texture);
        Press(car.gearUpButton.texture);
        Press(car.throttleButton.texture, 0.5f);
        Assert.Equal(0, car.cam1.yawAngle);
    }

    [Fact]
    public void SetCustomCamSavesAndRestoresTheViewOfTheCameraCamRotationFinds()
    {
        CarCameras cam = null;
        CamRotation rot = null;
        SetCustomCam custom = null;
        Host.Build(() =>
        {
            cam = Scenes.Add<CarCameras>("MainCamera");
            Scenes.Add<Camera>("HUDCam");
            rot = Scenes.Add<CamRotation>("CamRotation");
            custom = Scenes.Add<SetCustomCam>("CustomCam");
            custom.MainCamera = cam;
        });
        // One frame lets CamRotation find the main camera and the HUDCam camera by itself.
        Host.Frame();
        Assert.Same(cam, rot.MainCamera);
        Assert.Same(GameObject.Find("HUDCam").camera, rot.HUDCAM);
        Func<float[]> view = () => new[] { cam.distance, cam.height, cam.yawAngle, cam.pitchAngle };
        Action mine = () => { cam.distance = 15; cam.height = 5; cam.yawAngle = 30; cam.pitchAngle = -10; };
        mine();
        // Before any ChangeDefault, ResetCam restores distance 22, height 7, yaw 0 and pitch -6.
        custom.gameObject.SendMessage("ResetCam");
        Assert.Equal(new[] { 22f, 7, 0, -6 }, view());
        mine();
        // ChangeDefault stores the current view, so the later ResetCam brings back 15, 5, 30 and
        // -10 instead of the built-in values.
        custom.gameObject.SendMessage("ChangeDefault");
        cam.distance = cam.height = cam.yawAngle = cam.pitchAngle = 1;
        custom.gameObject.SendMessage("ResetCam");
        Assert.Equal(new[] { 15f, 5, 30, -10 }, view());
    }

    [Fact]
    public void ResolutionLetterboxesTheCameraToFiveByThree()
    {
        // Screen width, height, then the camera rect: x, y, width, height.
        float[][] cases = { new float[] { 800, 450, 0.03125f, 0, 0.9375f, 1 }, new float[] { 640, 480, 0, 0.1f, 1, 0.8f }, new float[] { 800, 480, 0, 0, 1, 1 } };
        foreach (float[] c in cases)
        {
            Host.Device((int)c[0], (int)c[1], 240, "Phone");
            Camera cam = null;
            Host.Build(() => { cam = Scenes.Add<Camera>("Camera"); cam.gameObject.AddComponent<Resolution>(); });
            Host.Frame();
            float[] rect = { cam.rect.x, cam.rect.y, cam.rect.width, cam.rect.height };
            for (int i = 0; i < 4; i++) Assert.Equal(c[i + 2], rect[i], 1e-4f);
        }
    }

    [Fact]
    public void ResolutionCheckScalesTheLayoutRootAfterEachLoad()
    {
        Host.Device(854, 480, 240, "Phone");
        // It rides on the preload's ExitPause object, which outlives the loads.
        Host.Scene("preload", () => Scenes.Add<ExitPause>("ExitPause").gameObject.AddComponent<ResolutionCheck>());
        Host.Start();
        Host.Frame();
        foreach (string[] s in new[] { new[] { "MainMenu", "MainResolutionObject" }, new[] { "LevelSelection", "resolution" }, new[] { "lvl2", "MainResolutionObject" } })
        {
            Host.Scene(s[0], () => Scenes.Obj(s[1]));
            Application.LoadLevel(s[0]);
            Host.Frames(2);
            // Each root is scaled by the screen's aspect over 5:3, here 854/480 ≈ 1.779 divided by
            // 1.667, about 1.0675.
            Assert.Equal(854 / 480f / 1.6666666f, GameObject.Find(s[1]).transform.localScale.x, 4);
        }
    }

    [Fact]
    public void DrivingIntoATimePickupSetsTheClockAndHidesIt()
    {
        TimeCollider pickup = null;
        carparkcontrol l = Load("lvl1", c =>
        {
            pickup = Scenes.Box("Pickup", "Untagged", new Vector3(0, 1.5f, 10), Vector3.one, true).gameObject.AddComponent<TimeCollider>();
            pickup.n = 8;
        });
        // The throttle touch is never released, so the bus keeps driving until it reaches the
        // pickup at z 10 or 300 frames pass.
        Host.Touch(Scenes.Screen(l.carController.throttleButton.texture));
        for (int i = 0; i < 300 && pickup.gameObject.activeSelf; i++) Host.Frame();
        Assert.False(pickup.gameObject.activeSelf);
        // secondsToAdd[8] replaces the time left rather than adding to it.
        Assert.Equal(100, carparkcontrol.time);
    }

    [Fact]
    public void TimerScriptShowsOneTimerAndHidesThemAll()
    {
        TimerScript t = null;
        Host.Build(() => { t = Scenes.Add<TimerScript>("Timers"); t.timers = new[] { Scenes.Obj("T0", null, false), Scenes.Obj("T1", null, false) }; });
        // After both calls only T1 is active.
        t.activateTimer(1);
        t.activateTimer(2);
        Assert.Equal(new[] { false, true }, Array.ConvertAll(t.timers, g => g.activeSelf));
        t.deaactivateAll();
        Assert.DoesNotContain(t.timers, g => g.activeSelf);
    }
}
