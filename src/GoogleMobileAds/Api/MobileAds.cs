using System;
using System.Reflection;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// This class is used to initialize the Google mobile ads SDK. Initializing the SDK improves the
    /// ad serving performance, so it is recommended to initialize the SDK as early as possible.
    /// </summary>
    public class MobileAds
    {
        // The look up of GoogleMobileAds.Common.IMobileAdsClient is done through reflection to
        // avoid dependency issue for google mobile ads unity plugin upgrades.
        private static readonly IMobileAdsClient client = GetMobileAdsClient();

        public static void Initialize(String appId)
        {
            client.Initialize(appId);
        }

        /// <summary>
        /// This runs once, inside the static initializer. If the type cannot be found in
        /// Assembly-CSharp, Type.GetType returns null and GetMethod throws. Every later use of
        /// MobileAds then fails with a TypeInitializationException.
        /// </summary>
        private static IMobileAdsClient GetMobileAdsClient()
        {
            Type googleMobileAdsClientFactory =
                Type.GetType("GoogleMobileAds.GoogleMobileAdsClientFactory,Assembly-CSharp");
            MethodInfo method = googleMobileAdsClientFactory.GetMethod("MobileAdsInstance",
                BindingFlags.Static | BindingFlags.Public);
            return (IMobileAdsClient) method.Invoke(null, null);
        }
    }
}
