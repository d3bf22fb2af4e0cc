// The start: does the Unity player's part for the main path. It builds the scenes in code, starts at
// build index 0 and plays as a player would: the splash fills, Play, Parking, Perth, level 1, then it
// holds the throttle until the bus stands over the bay, brakes to a stop, and the level's own scripts
// find the four wheels parked and show the win screen.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        GameServers.Start();
        Host.Reset();
        Scenes.Register();
        Host.Start();
        while (Application.loadedLevelName != "MainMenu") Host.Frame();
        Host.Tap(GameObject.Find("Play"));
        Host.Tap(GameObject.Find("Parking"));
        Host.Tap(GameObject.Find("Perth"));
        Host.Tap(GameObject.Find("level1"));
        Host.Seconds(1);

        MobileCarController car = UnityEngine.Object.FindObjectOfType<MobileCarController>();
        int finger = Host.Touch(Scenes.Screen(car.throttleButton.texture));
        // Braking from the speed reached takes speed² / (2 × 9) m; the bay's middle is 30 m ahead.
        while (car.transform.position.z < 30 - car.speed * car.speed / 18) Host.Frame();
        Host.Release(finger);
        finger = Host.Touch(Scenes.Screen(car.brakeButton.texture));
        while (car.speed > 0) Host.Frame();
        Host.Release(finger);
        Console.WriteLine("Bus stopped at z = " + car.transform.position.z.ToString("0.0") + " after " + (carparkcontrol.totalTime - carparkcontrol.time) + " s");

        for (int i = 0; i < 20 && !MatchManager.wingame; i++) Host.Seconds(0.5f);
        MatchManager m = UnityEngine.Object.FindObjectOfType<MatchManager>();
        Console.WriteLine("Win screen shown: " + m.win.activeSelf);
        Console.WriteLine("Score text: " + m.mobile.scoredisplay.text);
        Console.WriteLine("Stars: " + ScoreManager.stars);
        Console.WriteLine("Level 2 unlocked: " + (PlayerPrefs.GetInt("l2") == 1));
    }
}
