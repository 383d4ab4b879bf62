/*
 * Starts the mobile ads SDK with the configured app id, then at once loads and shows a standard
 * banner at the top. The hide and show methods act on that same banner, so RequestBanner must have
 * run first.
 */
using GoogleMobileAds.Api;
using UnityEngine;

public class GoogleAdIntegration : MonoBehaviour
{
    private BannerView bannerView;
    public string androidID = "YOUR_ADMOB_APP_ID";
    public string BannerID = "YOUR_ADMOB_BANNER_UNIT_ID";

    void Start()
    {
        MobileAds.Initialize(androidID);

        RequestBanner();
    }

    public void RequestBanner()
    {
        this.bannerView = new BannerView(this.BannerID, AdSize.Banner, AdPosition.Top);
        AdRequest adRequest = new AdRequest.Builder().Build();
        this.bannerView.LoadAd(adRequest);
        this.bannerView.Show();
    }

    public void hideAdmobBanner()
    {
        this.bannerView.Hide();
    }

    public void showAdmobBanner()
    {
        this.bannerView.Show();
    }

    void Update()
    {
    }
}
