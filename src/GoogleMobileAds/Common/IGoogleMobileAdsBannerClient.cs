using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Banner calls each platform client implements; the show, hide, load and destroy calls act on
    /// the view CreateBannerView made.
    /// </summary>
    internal interface IGoogleMobileAdsBannerClient
    {
        // Creates a BannerView.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Loads an ad.
        void LoadAd(AdRequest request);

        // Displays a BannerView.
        void ShowBannerView();

        // Hides a BannerView.
        void HideBannerView();

        // Destroys a BannerView.
        void DestroyBannerView();
    }
}
