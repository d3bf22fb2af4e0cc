using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    // A banner ad; every call goes to the platform's banner client.
    public class BannerView
    {
        private IGoogleMobileAdsBannerClient client;

        // Gets the platform's banner client and creates the banner there.
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            client = new BannerClient();
            client.CreateBannerView(adUnitId, adSize, position);
        }

        // Loads an ad into the banner.
        public void LoadAd(AdRequest request)
        {
            client.LoadAd(request);
        }

        // Shows the banner.
        public void Show()
        {
            client.ShowBannerView();
        }

        // Hides the banner.
        public void Hide()
        {
            client.HideBannerView();
        }
    }
}
