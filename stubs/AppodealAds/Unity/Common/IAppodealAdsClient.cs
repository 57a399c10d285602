// Stand-in for the Appodeal plugin's client interface: the calls of its static API.
namespace AppodealAds.Unity.Common
{
    public interface IAppodealAdsClient
    {
        void initialize(string appKey, int adTypes);
        bool isLoaded(int adTypes);
        void show(int adTypes);
        void hide(int adTypes);
        void onResume();
    }
}
