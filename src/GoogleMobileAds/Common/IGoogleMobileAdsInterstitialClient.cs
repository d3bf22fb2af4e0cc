using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Interstitial calls each platform client implements; IsLoaded lets callers check for a loaded
    /// ad before ShowInterstitial.
    /// </summary>
    internal interface IGoogleMobileAdsInterstitialClient
    {
        // Create an instance of a Google Mobile Ads Interstitial.
        void CreateInterstitialAd(string adUnitId);

        // Loads an InterstitialAd with receiving ad request.
        void LoadAd(AdRequest request);

        // Returns true if the interstitial is loaded.
        bool IsLoaded();

        // Presents the interstitial on top of the current view.
        void ShowInterstitial();

        // Destroys an instance of InterstitialAd and releases all its resources.
        void DestroyInterstitial();
    }
}
