// Stand-in for the AdMob service (GoogleMobileAds.Api), which is not rebuilt here: ads load at once, and each
// call that loads, shows, hides or destroys one says so on the console.
using System;

namespace GoogleMobileAds.Api
{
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

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Top }

    public class InterstitialAd
    {
        private string adUnitId;
        private bool loaded;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            // Loading succeeds at once here, with no network request or load events, unlike AdMob,
            // which loads asynchronously and can fail.
            loaded = true;
            Console.WriteLine("AdMob: interstitial " + adUnitId + " loaded");
        }

        public void Show()
        {
            if (loaded) { Console.WriteLine("AdMob: interstitial " + adUnitId + " shown"); }
        }
    }

    public class BannerView
    {
        private string adUnitId;

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Console.WriteLine("AdMob: banner " + adUnitId + " loaded");
        }

        public void Show()
        {
            Console.WriteLine("AdMob: banner " + adUnitId + " shown");
        }

        public void Hide()
        {
            Console.WriteLine("AdMob: banner " + adUnitId + " hidden");
        }

        public void Destroy()
        {
            Console.WriteLine("AdMob: banner " + adUnitId + " destroyed");
        }
    }
}
