/*
 * Starts an analytics session, then loads a top smart banner that stays hidden until showIngameAd
 * is called, and keeps this object across scene loads.
 */
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class CustomGoogleAd : MonoBehaviour {

	BannerView bannerView;
	// Use this for initialization
	void Start () {
		FlurryHelper.StartSession("YOUR_FLURRY_API_KEY");
		
		string ad_unit_id = "ca-app-pub-XXXXXXXXXXXXXXXX/PHONE_AD_UNIT_ID";
		// The second ad unit id is used when the reported Android device type contains "TAB".
		if(AndroidDeviceCheck.androidDevType().Contains("TAB"))
		{
			ad_unit_id = "ca-app-pub-XXXXXXXXXXXXXXXX/TABLET_AD_UNIT_ID";
		}
		
		bannerView = new BannerView(ad_unit_id, AdSize.SmartBanner, AdPosition.Top);
		
		AdRequest request = new AdRequest.Builder()
				.Build();
		bannerView.LoadAd(request);
		bannerView.Hide();
		
		DontDestroyOnLoad (gameObject);	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void hideIngameAd()
	{	
		// bannerView is null until Start has run, so calls made before then do nothing.
		if(bannerView != null)
		{
			bannerView.Hide();
		}	
	}
	
	public void showIngameAd()
	{
		if(bannerView != null)
		{
			bannerView.Show();
		}
	}
}
