/*
 * Keeps a single instance alive across scene loads to show interstitial ads from AdMob or
 * Chartboost. Awake removes duplicates and loads the first AdMob interstitial. Each close destroys
 * that ad and loads a fresh one. showAds chooses which network to try first.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using ChartboostSDK;

public class MiniGameAdsControl : MonoBehaviour {

    public bool PaidVersion;
    private static MiniGameAdsControl _instance;
    private InterstitialAd interstitial;
    public GoogleAnalyticsV3 ga;

    protected MiniGameAdsControl() {
    }

    public static MiniGameAdsControl Instance {
        get { return _instance; }
    }

    #region MonoBehaviour methods

    void Awake() {
        // The count includes this object, so a second copy destroys itself before it can replace
        // _instance.
        if (FindObjectsOfType(typeof(MiniGameAdsControl)).Length > 1) {
            Destroy(gameObject);
            return;
        }
        MakeNewAdmobAd();
        _instance = this;
        DontDestroyOnLoad(gameObject);
        // The analytics object is kept across loads as well, so ga must be assigned.
        DontDestroyOnLoad(ga.gameObject);
    }

    public void HandleAdClosed(object sender, System.EventArgs args) {
        if (interstitial != null) {
            interstitial.Destroy();
        }
        MakeNewAdmobAd();
    }

    void MakeNewAdmobAd() {
        interstitial = new InterstitialAd("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
        interstitial.AdClosed += HandleAdClosed;
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }

    public void showAds() {
        // The upper bound is exclusive, so Chartboost is tried first in one call out of three
        // (value 0 of 0–2).
        if (Random.Range(0, 3) == 0) {
            if (Chartboost.hasInterstitial(CBLocation.Default)) {
                Chartboost.showInterstitial(CBLocation.Default);
            }
            else {
                interstitial.Show();
            }
        }
        else {
            if (interstitial != null && interstitial.IsLoaded()) {
                interstitial.Show();
            }
            else {
                Chartboost.showInterstitial(CBLocation.Default);
            }
        }
    }

    #endregion
}
