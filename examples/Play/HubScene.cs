using UnityEngine;

/// <summary>
/// Scene 0, the hub where the main menu stood: the ads singletons, their analytics and the two level
/// musics, and a camera turning about a centre object.
/// </summary>
public static class HubScene
{
    public static void Build()
    {
        GoogleAnalyticsV3 ga = Kit.Obj<GoogleAnalyticsV3>("GoogleAnalytics");

        AdsControl ads = Kit.Obj<AdsControl>("AdsControl");
        ads.ga = ga;
        ads.lvl1music = Kit.Sound("Level1Music", ads.transform);
        ads.lvl2music = Kit.Sound("Level2Music", ads.transform);
        ads.lvl1music.loop = ads.lvl2music.loop = true;

        MiniGameAdsControl miniAds = Kit.Obj<MiniGameAdsControl>("MiniGameAdsControl");
        miniAds.ga = ga;

        GameObject centre = Kit.Obj("CameraCentre");
        Camera cam = Kit.MainCamera(new Vector3(0, 2, -10));
        CFX_Demo_RotateCamera rotate = cam.gameObject.AddComponent<CFX_Demo_RotateCamera>();
        rotate.rotationCenter = centre.transform;
    }
}
