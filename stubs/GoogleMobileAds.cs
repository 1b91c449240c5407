// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): no ad is fetched or shown. LoadAd
// reports the interstitial loaded at the next frame; Show prints it and reports it closed.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded, destroyed;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public event EventHandler<EventArgs> OnAdLoaded, OnAdClosed;

        // This stand-in's loads do not fail.
        public event EventHandler<EventArgs> OnAdFailedToLoad
        {
            add { }
            remove { }
        }

        public void LoadAd(AdRequest request)
        {
            Console.WriteLine("AdMob: interstitial " + adUnitId + " requested");
            PlayerLoop.Later(() =>
            {
                if (!destroyed)
                {
                    loaded = true;
                    OnAdLoaded?.Invoke(this, EventArgs.Empty);
                }
            });
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            Console.WriteLine("AdMob: interstitial " + adUnitId + " shown");
            loaded = false;
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            destroyed = true;
            loaded = false;
        }
    }
}
