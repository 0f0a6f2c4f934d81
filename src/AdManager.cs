using UnityEngine;
using GoogleMobileAds.Api;

public class AdManager : MonoBehaviour {

    private BannerView bannerView;
	// Use this for initialization
	public void Start () {
        string appId = "YOUR_ADMOB_APP_ID";
        MobileAds.Initialize(appId);
        // Requested after Initialize so the banner loads through an SDK already given the app ID.
        RequestBanner();
    }
    private void RequestBanner()
    {
        string adUnitId = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
        this.bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.BottomLeft);
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);

    }
    // The banner is native and outlives the scene: released here so each menu load leaves only its own.
    private void OnDestroy()
    {
        if (bannerView != null)
            bannerView.Destroy();
    }
}
