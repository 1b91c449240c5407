// Stand-in for the Chartboost SDK that ChartboostIntegration calls: no page is fetched or shown. It
// prints the more-apps page and reports it closed.
using System;

namespace ChartboostSDK
{
    public static class Chartboost
    {
        public static void ShowMoreApps(Action closed)
        {
            Console.WriteLine("Chartboost: more-apps page shown");
            closed();
        }
    }
}
