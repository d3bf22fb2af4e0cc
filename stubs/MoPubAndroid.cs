// Stand-in for the MoPub Android plug-in (MoPubAndroid, MoPubAndroidManager, MoPubAdPlacement):
// banner and interstitial state; loads answer a frame later and fail offline.
using System;
using UnityEngine;

public enum MoPubAdPlacement { TopLeft, TopCenter, TopRight, Centered, BottomLeft, BottomCenter, BottomRight, MANUAL }

public static class MoPubAndroidManager
{
	public static event Action onAdLoadedEvent, onInterstitialLoadedEvent, onInterstitialFailedEvent, onInterstitialDismissedEvent;

	internal static void Raise(int which)
	{
		var e = which == 0 ? onAdLoadedEvent : which == 1 ? onInterstitialLoadedEvent : which == 2 ? onInterstitialFailedEvent : onInterstitialDismissedEvent;
		if (e != null) e();
	}
}

public static class MoPubAndroid
{
	public static bool BannerCreated, BannerHidden, InterstitialLoaded, InterstitialShowing;
	public static string BannerAdUnitId, InterstitialAdUnitId;
	public static MoPubAdPlacement BannerPlacement;

	public static bool BannerVisible { get { return BannerCreated && !BannerHidden; } }
	static bool Online { get { return Application.internetReachability != NetworkReachability.NotReachable; } }

	public static void createBanner(string adUnitId, MoPubAdPlacement placement)
	{
		BannerCreated = true; BannerHidden = false; BannerAdUnitId = adUnitId; BannerPlacement = placement;
		if (Online) Host.NextFrame(() => MoPubAndroidManager.Raise(0));
	}

	public static void hideBanner(bool shouldHide) { if (BannerCreated) BannerHidden = shouldHide; }

	public static void requestInterstitalAd(string adUnitId)
	{
		InterstitialAdUnitId = adUnitId;
		bool ok = Online;
		Host.NextFrame(() => { InterstitialLoaded = ok; MoPubAndroidManager.Raise(ok ? 1 : 2); });
	}

	public static void showInterstitalAd()
	{
		if (!InterstitialLoaded || InterstitialShowing) return;
		InterstitialLoaded = false; InterstitialShowing = true;
		Console.WriteLine("MoPub: interstitial shown");
	}

	// The user closes the interstitial on screen.
	public static bool CloseInterstitial()
	{
		if (!InterstitialShowing) return false;
		InterstitialShowing = false;
		MoPubAndroidManager.Raise(3);
		return true;
	}
}
