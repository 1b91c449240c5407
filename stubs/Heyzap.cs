// Stand-in for the Heyzap ads SDK: no ad is fetched or shown. Start prints that it started;
// HZInterstitialAd.Show prints the cross-promotion and reports "show", then "hide", to the display listener.
using System;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        public delegate void NetworkCallbackListener(string network, string callback);

        // The stand-in has no ad networks, so there is nothing to report to the listener.
        public static void SetNetworkCallbackListener(NetworkCallbackListener listener)
        {
        }

        public static void Start(string publisherId, int options) => Console.WriteLine("Heyzap: started for " + publisherId);
    }

    public static class HZInterstitialAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        static AdDisplayListener displayListener;

        public static void SetDisplayListener(AdDisplayListener listener) => displayListener = listener;

        public static void Show()
        {
            Console.WriteLine("Heyzap: cross-promotion interstitial shown");
            displayListener?.Invoke("show", "default");
            displayListener?.Invoke("hide", "default");
        }
    }
}
