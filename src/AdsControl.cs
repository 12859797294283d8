/*
 * Keeps a single ad controller alive across scene loads and preloads an AdMob interstitial,
 * loading a new one each time one closes. showAds tries Chartboost first one time in three,
 * otherwise AdMob when loaded, each falling back to the other.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using ChartboostSDK;
using GoogleMobileAds.Api;

public class AdsControl : MonoBehaviour {
    public static AdsControl Instance
    {
        get { return _instance; }
    }

    public bool PaidVersion;

    private static AdsControl _instance;
    public GoogleAnalyticsV3 ga;
    public AudioSource lvl1music;
    public AudioSource lvl2music;
   
    private InterstitialAd interstitial;
    

    protected AdsControl() { } // guarantee this will be always a singleton only - can't use the constructor!

    void Awake()
    {
        

        // The count includes this object, so a second copy destroys itself before loading an ad or
        // setting _instance.
        if(FindObjectsOfType(typeof(AdsControl)).Length > 1)
        {
            Destroy(gameObject);
            return;
        }

        MakeNewAdmobAd();
        _instance = this;
        DontDestroyOnLoad(gameObject);
        // ga must be assigned, since its gameObject is read here.
        DontDestroyOnLoad(ga.gameObject);
    }
    public void HandleAdClosed(object sender, EventArgs args)
    {

        if (interstitial != null)
        {
            interstitial.Destroy();
        }
        // Closing builds and loads a new ad for the next showAds call.
        MakeNewAdmobAd();
    }

    void MakeNewAdmobAd()
    {
        interstitial = new InterstitialAd("YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID");
        interstitial.AdClosed += HandleAdClosed;
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }

    public void showAds()
    {
        // Integer Range excludes 3, giving 0, 1 or 2, so this branch runs about one time in three.
        if(UnityEngine.Random.Range(0, 3) == 0)
        {
            if (Chartboost.hasInterstitial(CBLocation.Default))
            {
                Chartboost.showInterstitial(CBLocation.Default);

            }
            else
            {
                interstitial.Show();
            }
        }
        else
        {
            // When the AdMob ad has not finished loading, Chartboost is asked instead.
            if (interstitial != null && interstitial.IsLoaded())
            {
                interstitial.Show();

            }
            else
            {
                Chartboost.showInterstitial(CBLocation.Default);
            }
        }
        
    }

}
