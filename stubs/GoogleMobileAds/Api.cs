// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): not the plug-in. No ad network
// is called; the banner prints when it is shown or hidden.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
        }
    }

    public enum AdPosition
    {
        Top,
        Bottom
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class BannerView
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        public void LoadAd(AdRequest request)
        {
        }

        public void Show()
        {
            Console.WriteLine("[ads] banner shown");
        }

        public void Hide()
        {
            Console.WriteLine("[ads] banner hidden");
        }
    }
}
