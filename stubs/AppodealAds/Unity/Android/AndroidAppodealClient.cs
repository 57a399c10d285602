// Stand-in for the Appodeal Android SDK and its ad network, which can't be had here: it keeps the app
// key, what was initialized and what is showing, and prints one line a call instead of showing ads.
using System;
using System.Collections.Generic;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Android
{
    public class AndroidAppodealClient : IAppodealAdsClient
    {
        string appKey;
        int initializedTypes;
        int showingTypes;

        public void initialize(string appKey, int adTypes)
        {
            this.appKey = appKey;
            initializedTypes = adTypes;
            Console.WriteLine("Appodeal: " + Names(adTypes) + " initialized for app key " + appKey);
        }

        /// <summary>
        /// A type is loaded once it was initialized.
        /// </summary>
        public bool isLoaded(int adTypes)
        {
            bool loaded = Loaded(adTypes);
            Console.WriteLine("Appodeal: " + Names(adTypes) + (loaded ? " loaded" : " not loaded"));
            return loaded;
        }

        public void show(int adTypes)
        {
            string where = (adTypes & Appodeal.BANNER_BOTTOM) != 0 ? " at bottom" : "";
            if (!Loaded(adTypes))
            {
                Console.WriteLine("Appodeal: " + Names(adTypes) + " not loaded, not shown");
                return;
            }
            showingTypes |= Type(adTypes);
            Console.WriteLine("Appodeal: " + Names(adTypes) + " shown" + where);
        }

        public void hide(int adTypes)
        {
            bool wasShowing = (showingTypes & Type(adTypes)) != 0;
            showingTypes &= ~Type(adTypes);
            Console.WriteLine("Appodeal: " + Names(adTypes) + (wasShowing ? " hidden" : " was not showing"));
        }

        public void onResume()
        {
            Console.WriteLine("Appodeal: resumed for app key " + appKey);
        }

        bool Loaded(int adTypes) => (initializedTypes & Type(adTypes)) == Type(adTypes);

        // A banner position stands for the banner.
        static int Type(int adTypes) =>
            (adTypes & Appodeal.BANNER_BOTTOM) != 0 ? adTypes & ~Appodeal.BANNER_BOTTOM | Appodeal.BANNER : adTypes;

        static string Names(int adTypes)
        {
            var names = new List<string>();
            if ((Type(adTypes) & Appodeal.BANNER) != 0) names.Add("banner");
            if ((adTypes & Appodeal.INTERSTITIAL) != 0) names.Add("interstitial");
            return string.Join(" and ", names);
        }
    }
}
