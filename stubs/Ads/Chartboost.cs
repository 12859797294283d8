// Stand-in for ChartboostSDK.Chartboost (ad network): always has an interstitial ready; showing it prints a line.
using UnityEngine;

namespace ChartboostSDK
{
    public static class Chartboost
    {
        public static bool hasInterstitial(CBLocation location)
        {
            return true;
        }

        public static void showInterstitial(CBLocation location)
        {
            EngineHost.Print("ad Chartboost interstitial");
        }
    }
}
