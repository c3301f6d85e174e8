// Stand-in for the Google Mobile Ads plugin parts that GoogleMobileAds/Api uses (no ad service
// here): the client interface and its factory, found by MobileAds in Assembly-CSharp, and the
// interstitial, request and native ad types.
namespace GoogleMobileAds.Common
{
    public interface IMobileAdsClient
    {
        void Initialize(string appId);
    }
}

namespace GoogleMobileAds
{
    using GoogleMobileAds.Common;

    public class GoogleMobileAdsClientFactory
    {
        static readonly MobileAdsClient client = new MobileAdsClient();

        public static IMobileAdsClient MobileAdsInstance()
        {
            return client;
        }
    }

    /// <summary>Keeps the app id it was initialised with.</summary>
    public class MobileAdsClient : IMobileAdsClient
    {
        public string AppId { get; private set; }

        public void Initialize(string appId)
        {
            AppId = appId;
        }
    }
}

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class InterstitialAd
    {
        public InterstitialAd(string adUnitId)
        {
        }

        /// <summary>No ad service: nothing loads.</summary>
        public void LoadAd(AdRequest request)
        {
        }
    }

    public class CustomNativeTemplateAd
    {
    }
}
