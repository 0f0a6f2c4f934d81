// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): it serves no ad; it keeps the app
// id it was given and each banner loaded, marked once destroyed, where a host can read them, and prints a line for each.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static string appId;

        public static void Initialize(string appId)
        {
            MobileAds.appId = appId;
            Console.WriteLine("Ads initialized for " + appId + " (no ad is served here)");
        }
    }

    public enum AdSize { Banner }

    public enum AdPosition { BottomLeft }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new();
        }
    }

    public class BannerView
    {
        public static readonly List<BannerView> loaded = new();
        public readonly string adUnitId;
        public readonly AdSize size;
        public readonly AdPosition position;
        public bool destroyed;

        public BannerView(string adUnitId, AdSize size, AdPosition position) => (this.adUnitId, this.size, this.position) = (adUnitId, size, position);

        public void LoadAd(AdRequest request)
        {
            loaded.Add(this);
            Console.WriteLine($"Banner {adUnitId} loaded: {size} at {position} (none is shown)");
        }

        public void Destroy()
        {
            destroyed = true;
            Console.WriteLine($"Banner {adUnitId} destroyed");
        }
    }
}
