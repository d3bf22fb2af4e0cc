/*
 * Paces interstitial ads by counting game events against a frequency kept in PlayerPrefs: one
 * event before the show point it requests an ad, and at the show point it shows the ad if loaded.
 * Static handlers on the plugin's events track whether an ad is loaded or visible. Start sets ad
 * unit ids, seeds the frequency, fetches a server override and creates a hidden banner.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;

public class MopubAds : MonoBehaviour {

    private static string _bannerAdUnitId = string.Empty;
    private static string _interstitialAdUnitId = string.Empty;
    public static bool interStitVisible=false;

    // This is just an example for using the events from MoPubAndroidManager. Be sure to unsubscribe from events.
    public static event Action onAdLoadedEvent;
    public static event Action onAdFailedEvent;
    public static event Action onInterstitialLoadedEvent;
    public static event Action onInterstitialFailedEvent;

    /// <summary>
    /// The frequency is persisted, so a value fetched from the server survives restarts; it reads 0
    /// until set, and Start replaces 0 with 3.
    /// </summary>
    public static int InterstitFreq
    {
        get
        {
            return PlayerPrefs.GetInt("InterstitFreq",0);
        }
        set
        {
            PlayerPrefs.SetInt("InterstitFreq", value);
            PlayerPrefs.Save();
        }
    }
    public static int interstitialCounter = 0;
    private static bool isInterstitialLoaded = false;

    /// <summary>
    /// True when the next InterstitialEventOccurred call will show a loaded ad; with frequency 3,
    /// that is when the counter is 2 and an ad is loaded.
    /// </summary>
    public static bool isInterstitialGonnaShow()
    {
        return (isInterstitialLoaded && interstitialCounter == InterstitFreq - 1);
    }
    
    /// <summary>
    /// With frequency 3, the second call requests an ad and the third resets the counter and shows
    /// the ad if it loaded, returning true only then.
    /// </summary>
    public static bool InterstitialEventOccurred()
    {
         interstitialCounter++;

        Debug.Log("INST Counter bb: "+interstitialCounter);
                
        if (interstitialCounter == InterstitFreq - 1)
        {
            Debug.Log("Loading Ad From Server");
            // Each handler removes only itself when it fires; any left from the last request go first.
            MoPubAndroidManager.onInterstitialLoadedEvent -= OnInterstitialLoaded;
            MoPubAndroidManager.onInterstitialFailedEvent -= OnInterstitialFailed;
            MoPubAndroidManager.onInterstitialDismissedEvent -= OnInterstitialClosed;
            MoPubAndroidManager.onInterstitialLoadedEvent += OnInterstitialLoaded;
            MoPubAndroidManager.onInterstitialFailedEvent += OnInterstitialFailed;
            MoPubAndroidManager.onInterstitialDismissedEvent += OnInterstitialClosed;
            Debug.Log("Requesting Ad bb");
            MoPubAndroid.requestInterstitalAd(_interstitialAdUnitId);
            Debug.Log("interstitial ad requsted bb: ");
        }
        else if (interstitialCounter >= InterstitFreq)
        {
            // The counter resets even when no ad is loaded, so a failed load just skips this
            // cycle.
            interstitialCounter = 0;
          
            Debug.Log("Show Ad bb" + isInterstitialLoaded);
            if (isInterstitialLoaded)
            {
                Debug.Log("bb Show Ad  In condition");
                MoPubAndroid.showInterstitalAd();
                interStitVisible = true;
                return true;
            }            
        }
        Debug.Log("Counter bb" + interstitialCounter);
        return false;        
    }

    private static void OnInterstitialFailed()
    {
        if (onInterstitialFailedEvent != null)
        {
            onInterstitialFailedEvent();
        }

        MoPubAndroidManager.onInterstitialFailedEvent -= OnInterstitialFailed;
        interStitVisible=false;
        // Clearing the loaded flag keeps the show step from calling showInterstitalAd without an
        // ad.
        isInterstitialLoaded = false;
    }

    private static void OnInterstitialLoaded()
    {
        if (onInterstitialLoadedEvent != null)
        {
            onInterstitialLoadedEvent();
        }
        
        MoPubAndroidManager.onInterstitialLoadedEvent -= OnInterstitialLoaded;
        // Lets the show step and isInterstitialGonnaShow treat the ad as ready.
        isInterstitialLoaded = true;
    }
    private static void OnInterstitialClosed()
    {
        interStitVisible = false; 
        // A dismissed ad is used up, so the next cycle must request a new one.
        isInterstitialLoaded = false; 
        MoPubAndroidManager.onInterstitialDismissedEvent -= OnInterstitialClosed;
    }
    // Use this for initialization
    void Start () {
        _bannerAdUnitId = ExitPause.ADBANNER_API;
        _interstitialAdUnitId =ExitPause.INTERSTITIAL_API;
        if (InterstitFreq == 0) InterstitFreq = 3; 
        StartCoroutine("FetchInterstitFreq");
        // The banner is created and hidden only with network access; onAdLoaded decides its
        // visibility once one loads.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            MoPubAndroid.createBanner(_bannerAdUnitId, MoPubAdPlacement.MANUAL);
            MoPubAndroidManager.onAdLoadedEvent += onAdLoaded;
            MoPubAndroid.hideBanner(true);
        }
    }
    
    // To Check whether to show banner or not
    void onAdLoaded()
    {
        if (Application.loadedLevelName == "LevelSelection")
            MoPubAndroid.hideBanner(false);
        else
            MoPubAndroid.hideBanner(true);
        // Detaches after the first load, so later scene changes do not re-run this check.
        MoPubAndroidManager.onAdLoadedEvent -= onAdLoaded;
    }
    IEnumerator FetchInterstitFreq()
    {
        WWW req = new WWW("http://config.example/games/init?game_id=bbp3d_android_uni");
        yield return req;

        // If the value parses as an int it replaces the stored frequency; on a request error, a
        // missing result or a non-integer value, the stored frequency is kept.
        if (req.error == null)
        {
            Hashtable reqData = (Hashtable)MyMiniJSON.jsonDecode(req.text);

            Hashtable result = reqData["result"] as Hashtable;
            if (result != null)
            {
                int newFreq = InterstitFreq;
                if (result["interstitial_freq "] != null)
                {
                    bool isInt = int.TryParse(result["interstitial_freq "].ToString().Trim(), out newFreq);

                    if (isInt)
                    {
                        InterstitFreq = newFreq;
                    }
                }
            }
        }
    }
}
