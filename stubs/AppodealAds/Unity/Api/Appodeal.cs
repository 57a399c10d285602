// Stand-in for the Appodeal plugin's static API, which can't be had here: only the members that
// AdManager calls, each handed to the one client that AppodealAdsClientFactory gives.
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Api
{
    public class Appodeal
    {
        // Ad types are bit flags, so that they can be combined with |.
        public const int BANNER = 1;
        public const int INTERSTITIAL = 2;
        // The banner, shown at the bottom of the screen.
        public const int BANNER_BOTTOM = 4;

        static IAppodealAdsClient client;

        static IAppodealAdsClient getInstance() => client ??= AppodealAdsClientFactory.GetAppodealAdsClient();

        public static void initialize(string appKey, int adTypes) => getInstance().initialize(appKey, adTypes);

        public static bool isLoaded(int adTypes) => getInstance().isLoaded(adTypes);

        public static void show(int adTypes) => getInstance().show(adTypes);

        public static void hide(int adTypes) => getInstance().hide(adTypes);

        public static void onResume() => getInstance().onResume();
    }
}
