using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

public class AdsController : MonoBehaviour
{

    private const string ANDROID_GAME_ID = "YOUR_ANDROID_GAME_ID";
    private const string IOS_GAME_ID = "YOUR_IOS_GAME_ID";
    private const string ADMOB_ANDROID_INTERSTITIAL_ID = "YOUR_ADMOB_ANDROID_INTERSTITIAL_ID";
    private const string ADMOB_IOS_INTERSTITIAL_ID = "YOUR_ADMOB_IOS_INTERSTITIAL_ID";
    
    // Use this for initialization
    void Awake()
    {
    }
    void Start()
    {
        int mod = Random.Range(1, 3);
        if (mod == 2) { 
            RequestInterstitial();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void RequestInterstitial() {
		#if UNITY_ANDROID
            string gameId = ANDROID_GAME_ID;
		#elif UNITY_IPHONE
                string gameId = IOS_GAME_ID;
		#else
                string gameId = "unexpected_platform";
		#endif
        Advertisement.Initialize(gameId);
        StartCoroutine(ShowAdsRoutine(3.0f));
	}
    public IEnumerator ShowAdsRoutine(float time)
    {
        yield return new WaitForSeconds(time);

        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }

    private void RequestInterstitialADMOB()
    {
		#if UNITY_ANDROID
            string adInterstitialId = ADMOB_ANDROID_INTERSTITIAL_ID;
		#elif UNITY_IPHONE
                string adInterstitialId = ADMOB_IOS_INTERSTITIAL_ID;
		#else
                string adInterstitialId = "unexpected_platform";
		#endif

        // Initialize an InterstitialAd.
        InterstitialAd interstitial = new InterstitialAd(adInterstitialId);
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        interstitial.LoadAd(request);
    }
}
