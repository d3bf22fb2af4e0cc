// Stand-in for the Google Mobile Ads platform banner client (the plug-in's native banner):
// keeps the banner's state instead of showing one.
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

namespace GoogleMobileAds
{
	// Last is the most recently created client; Shown is true from CreateBannerView (a new
	// banner is visible) until HideBannerView or DestroyBannerView.
	public class BannerClient : IGoogleMobileAdsBannerClient
	{
		public static BannerClient Last;
		public string AdUnitId;
		public AdSize Size;
		public AdPosition Position;
		public AdRequest Request;
		public bool Shown;

		public BannerClient() { Last = this; }

		public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position) { AdUnitId = adUnitId; Size = adSize; Position = position; Shown = true; }
		public void LoadAd(AdRequest request) { Request = request; }
		public void ShowBannerView() { Shown = true; }
		public void HideBannerView() { Shown = false; }
		public void DestroyBannerView() { Shown = false; }
	}
}
