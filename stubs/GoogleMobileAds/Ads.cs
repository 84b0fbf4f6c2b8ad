// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): no ad network; a banner keeps a visible flag and logs its showing and hiding, an interstitial counts as loaded after LoadAd.
namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top,
        Bottom
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize("Banner");
        public static readonly AdSize SmartBanner = new AdSize("SmartBanner");

        readonly string name;

        AdSize(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    /// <summary>
    /// What to ask the network for; made with new AdRequest.Builder().Build().
    /// </summary>
    public class AdRequest
    {
        AdRequest()
        {
        }

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class BannerView
    {
        readonly string adUnitId;
        readonly AdSize adSize;
        readonly AdPosition position;
        bool visible;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.adSize = adSize;
            this.position = position;
        }

        /// <summary>
        /// There is no network to load from; the banner stays as it is and only a line is
        /// logged.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            UnityEngine.Debug.Log("Ads: banner " + adUnitId + " load requested (no ad network)");
        }

        public void Show()
        {
            visible = true;
            Log("shown");
        }

        public void Hide()
        {
            visible = false;
            Log("hidden");
        }

        public void Destroy()
        {
            visible = false;
            Log("destroyed");
        }

        void Log(string what)
        {
            UnityEngine.Debug.Log("Ads: banner " + adUnitId + " (" + adSize + ", " + position + ") " + what + ", visible " + visible);
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        /// <summary>
        /// A loaded interstitial is logged as shown and is then used up: IsLoaded is false until
        /// the next LoadAd. One not loaded shows nothing.
        /// </summary>
        public void Show()
        {
            if (loaded)
            {
                loaded = false;
                UnityEngine.Debug.Log("Ads: interstitial " + adUnitId + " shown");
            }
            else
            {
                UnityEngine.Debug.Log("Ads: interstitial " + adUnitId + " not loaded; nothing shown");
            }
        }

        public void Destroy()
        {
            loaded = false;
        }
    }
}
