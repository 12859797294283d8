/*
 * Checks the two ad singletons from the hub. After scene 0 is reloaded twice, one AdsControl and
 * one MiniGameAdsControl remain, and AdsControl.Instance is the same object with ga set. The
 * second test calls showAds six times on each and counts the printed ad lines.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HubTests
{
    [Fact]
    public void StartLoadsTheHubAndTheAdsSingletonsSurviveReloads()
    {
        Scenes.Boot();
        AdsControl first = AdsControl.Instance;
        Application.LoadLevel(0);
        EngineHost.Frame();
        Application.LoadLevel(0);
        EngineHost.Frame();
        EngineHost.Frame();
        Assert.Single(Object.FindObjectsOfType<AdsControl>());
        Assert.Single(Object.FindObjectsOfType<MiniGameAdsControl>());
        Assert.Same(first, AdsControl.Instance);
        Assert.True(AdsControl.Instance.ga);
    }

    [Fact]
    public void ShowAdsShowsAnAdAndAClosedAdMobAdIsReplaced()
    {
        Scenes.Boot();
        for (int i = 0; i < 6; i++) AdsControl.Instance.showAds();
        for (int i = 0; i < 6; i++) MiniGameAdsControl.Instance.showAds();
        // Every showAds call prints exactly one ad line, twelve in all.
        Assert.Equal(12, EngineHost.Printed.Count(l => l.StartsWith("ad ")));
        // Each AdMob ad is shown once; only its replacement can show the next time.
        Assert.True(EngineHost.Printed.Count(l => l == "ad AdMob interstitial") >= 2);
        Assert.Contains("ad Chartboost interstitial", EngineHost.Printed);
    }
}
