// Stand-in for GoogleMobileAds.Api.InterstitialAd (AdMob): a full-screen ad, "shown" as a printed line, then closed.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        public event EventHandler<EventArgs> AdClosed;
        bool loaded, destroyed;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded && !destroyed;
        }

        // Shows the ad, then closes it as the player would.
        public void Show()
        {
            if (!IsLoaded()) return;
            loaded = false;
            EngineHost.Print("ad AdMob interstitial");
            if (AdClosed != null) AdClosed(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            destroyed = true;
        }
    }
}
