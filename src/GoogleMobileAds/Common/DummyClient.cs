#if UNITY_EDITOR || UNITY_ANDROID || UNITY_IPHONE || (UNITY_METRO && UNITY_WSA_10_0)

using UnityEngine;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // A dummy client implementation to be used in the Unity editor.
    // At runtime, platform-specific implementations will be used instead.
    internal class DummyClient : IGoogleMobileAdsBannerClient, IGoogleMobileAdsInterstitialClient
    {
        public DummyClient(IAdListener listener)
        {

        }

        // Ad Request creation
        public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        public void LoadAd(AdRequest request)
        {
        }

        // Banner View client
        public void ShowBannerView()
        {
        }

        public void HideBannerView()
        {
        }

        public void DestroyBannerView()
        {
        }

        // Interstitial client
        public void CreateInterstitialAd(string adUnitId)
        {
        }

        public bool IsLoaded()
        {
            return true;
        }

        public void ShowInterstitial()
        {
        }

        public void DestroyInterstitial()
        {
        }
    }
}
#endif
