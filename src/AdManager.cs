/*
 * Wraps the Appodeal SDK for this scene: it sets up banner and interstitial ads at startup, offers
 * public calls that show an ad only once it has loaded, and tells the SDK when the app regains
 * focus.
 */
using UnityEngine;
using AppodealAds.Unity.Api;

public class AdManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        string key = "YOUR_APPODEAL_APP_KEY";
        // The ad types are bit flags, so OR-ing them requests both in a single initialise call.
        Appodeal.initialize(key, Appodeal.BANNER | Appodeal.INTERSTITIAL);
    }

    void Update()
    {
        
    }

    public void showBannerAd()
    {
        if (Appodeal.isLoaded(Appodeal.BANNER))
        {
            Appodeal.show(Appodeal.BANNER_BOTTOM);
        }
    }

    public void hideBannerAd()
    {
        Appodeal.hide(Appodeal.BANNER);
    }

    public void showInterstitialAd()
    {
        if (Appodeal.isLoaded(Appodeal.INTERSTITIAL))
        {
            Appodeal.show(Appodeal.INTERSTITIAL);
        }
    }

    void OnApplicationFocus(bool hasFocus)
    {
        if (hasFocus)
        {
            Appodeal.onResume();
        }
    }
}
