// Stand-in for the Google Play Game Services plug-in (PlayGameServices, GPGManager,
// GPGToastPlacement): sign-in answered a frame later (fails offline), achievements kept.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GPGToastPlacement { TOP, BOTTOM, NONE }

public static class GPGManager
{
	public static event Action<string> authenticationSucceededEvent;
	public static event Action<string> authenticationFailedEvent;

	internal static void Answer(bool ok, string s)
	{
		var e = ok ? authenticationSucceededEvent : authenticationFailedEvent;
		if (e != null) e(s);
	}
}

public static class PlayGameServices
{
	static bool signedIn;
	public static List<string> UnlockedAchievements = new List<string>();
	public static int AchievementsShown;
	public static GPGToastPlacement WelcomeBackToast, AchievementToast;
	public static int WelcomeBackToastOffset, AchievementToastOffset;

	public static void authenticate()
	{
		bool online = Application.internetReachability != NetworkReachability.NotReachable;
		Host.NextFrame(() =>
		{
			signedIn |= online;
			Console.WriteLine("Play Games: sign-in " + (online ? "succeeded" : "failed"));
			GPGManager.Answer(online, online ? "player" : "network unreachable");
		});
	}

	public static void signOut() { signedIn = false; }
	public static bool isSignedIn() { return signedIn; }

	public static void unlockAchievement(string id, bool showsCompletionNotification)
	{
		if (!UnlockedAchievements.Contains(id)) UnlockedAchievements.Add(id);
	}

	public static void showAchievements() { AchievementsShown++; Console.WriteLine("Play Games: achievements shown"); }

	public static void setWelcomeBackToastSettings(GPGToastPlacement placement, int offset) { WelcomeBackToast = placement; WelcomeBackToastOffset = offset; }
	public static void setAchievementToastSettings(GPGToastPlacement placement, int offset) { AchievementToast = placement; AchievementToastOffset = offset; }
}
