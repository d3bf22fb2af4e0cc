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
	public static bool NeverAskForReview;
	// Added to the clock askForReview measures its schedule with.
	public static TimeSpan ClockAdvance;
	static DateTime? firstReviewRequest, lastReviewShown;
	static int reviewRequests;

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
