// Stand-in for the Etcetera Android plug-in (EtceteraAndroid, EtceteraAndroidManager): the alert,
// review prompt and email composer as the device shows them; the host answers for the user.
using System;
using UnityEngine;

public static class EtceteraAndroidManager
{
	public static event Action<string> alertButtonClickedEvent;
	public static event Action askForReviewWillOpenMarketEvent, askForReviewRemindMeLaterEvent, askForReviewDontAskAgainEvent;

	internal static void Clicked(string button) { if (alertButtonClickedEvent != null) alertButtonClickedEvent(button); }

	internal static void Reviewed(string choice)
	{
		var e = choice == "rate" ? askForReviewWillOpenMarketEvent : choice == "later" ? askForReviewRemindMeLaterEvent : askForReviewDontAskAgainEvent;
		if (e != null) e();
	}
}

public static class EtceteraAndroid
{
	// Up on screen: { title, message, buttons... } / { title, message }; null when none is up.
	public static string[] Alert, Review;
	// Last email composed: { to, subject, body }.
	public static string[] Email;
	// Added to the clock askForReview measures its schedule with.
	public static TimeSpan ClockAdvance;

	// The device keeps "don't ask again" and the review schedule across launches: here they sit in
	// the PlayerPrefs file under the stand-in's own keys.
	const string Key = "EtceteraAndroid.";
	static bool NeverAskForReview { get { return PlayerPrefs.GetInt(Key + "never") == 1; } set { PlayerPrefs.SetInt(Key + "never", value ? 1 : 0); } }
	static int reviewRequests { get { return PlayerPrefs.GetInt(Key + "requests"); } set { PlayerPrefs.SetInt(Key + "requests", value); } }
	static DateTime? firstReviewRequest { get { return Stamp("first"); } set { Stamp("first", value.Value); } }
	static DateTime? lastReviewShown { get { return Stamp("shown"); } set { Stamp("shown", value.Value); } }

	static DateTime? Stamp(string name) { string s = PlayerPrefs.GetString(Key + name); return s == "" ? (DateTime?)null : new DateTime(long.Parse(s)); }
	static void Stamp(string name, DateTime at) { PlayerPrefs.SetString(Key + name, at.Ticks.ToString()); }

	static DateTime Now { get { return DateTime.UtcNow + ClockAdvance; } }

	public static void showAlert(string title, string message, string positiveButton) { ShowAlert(title, message, positiveButton); }
	public static void showAlert(string title, string message, string positiveButton, string negativeButton) { ShowAlert(title, message, positiveButton, negativeButton); }

	static void ShowAlert(params string[] alert) { Alert = alert; Console.WriteLine("Alert: " + string.Join(" | ", alert)); }

	// The user taps a button of the alert: it goes away and the button's text is reported.
	public static bool AnswerAlert(string buttonText)
	{
		if (Alert == null || Array.IndexOf(Alert, buttonText, 2) < 0) return false;
		Alert = null;
		EtceteraAndroidManager.Clicked(buttonText);
		return true;
	}

	public static void askForReviewNow(string title, string message, bool isAmazonAppStore) { ShowReview(title, message); }

	public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isAmazonAppStore)
	{
		DateTime now = Now;
		if (firstReviewRequest == null) firstReviewRequest = now;
		if (++reviewRequests > launchesUntilPrompt && now >= firstReviewRequest.Value.AddHours(hoursUntilFirstPrompt)
			&& (lastReviewShown == null || now >= lastReviewShown.Value.AddHours(hoursBetweenPrompts)))
			ShowReview(title, message);
	}

	static void ShowReview(string title, string message)
	{
		if (NeverAskForReview) return;
		Review = new[] { title, message };
		lastReviewShown = Now;
		Console.WriteLine("Review prompt: " + title + " | " + message);
	}

	// The user answers the review prompt: "rate", "later" or "never".
	public static bool AnswerReview(string choice)
	{
		if (Review == null || Array.IndexOf(new[] { "rate", "later", "never" }, choice) < 0) return false;
		Review = null;
		if (choice == "never") NeverAskForReview = true;
		EtceteraAndroidManager.Reviewed(choice);
		return true;
	}

	public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML)
	{
		Email = new[] { toAddress, subject, text };
		Console.WriteLine("Email composer: " + subject);
	}
}
