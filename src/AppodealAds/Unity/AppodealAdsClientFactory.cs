using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using AppodealAds.Unity.Android;

// This class handles native Appodeal ad type client selection.
namespace AppodealAds.Unity
{
    internal class AppodealAdsClientFactory
    {
        /// <summary>
        /// Always returns the Android client; no other platform is chosen here.
        /// </summary>
        internal static IAppodealAdsClient GetAppodealAdsClient()
        {
            return new AndroidAppodealClient();
        }
    }
}
