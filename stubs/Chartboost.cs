// Stand-in for the Chartboost ad SDK (the ad service is not here): it keeps whether an
// interstitial is cached, and prints when one is shown, which uses it up.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation();
    }

    public static class Chartboost
    {
        static HashSet<CBLocation> cached = new HashSet<CBLocation>();

        public static void cacheInterstitial(CBLocation location) => cached.Add(location);
        public static bool hasInterstitial(CBLocation location) => cached.Contains(location);

        public static void showInterstitial(CBLocation location)
        {
            cached.Remove(location);
            Console.WriteLine("chartboost: interstitial shown");
        }
    }
}
