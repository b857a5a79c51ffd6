/*
 * Wraps the Chartboost SDK for interstitial and rewarded video ads at the default location. Start
 * turns on auto caching and requests both ad types. The readiness checks report whether an ad is
 * available and can ask for another load. ShowRewardedAd stores whether the next close should pay
 * out. DidCloseRewarded, subscribed only while the component is enabled, reads that flag to grant
 * 500 cash with a sound, then asks GooglePlay_Manager to save.
 */
using UnityEngine;
using ChartboostSDK;

public class AdvertisingManager : MonoBehaviour
{

    public static AdvertisingManager instance = null;

    public PlayEffect ding;
    /// <summary>
    /// Count of rewarded ad requests, loaded from PlayerPrefs in Awake and saved again on each
    /// ShowRewardedAd call.
    /// </summary>
    public static int rewardedAdsNum = 0;

    /// <summary>
    /// Set by ShowRewardedAd before the video opens and read by DidCloseRewarded when it closes; it
    /// starts as true.
    /// </summary>
    bool reward = true;
    void Awake()
    {
        instance = this;
        rewardedAdsNum = PlayerPrefs.GetInt("RewardedAdsNum", 0);
    }
    void Start()
    {
        Chartboost.setAutoCacheAds(true);
        Chartboost.cacheInterstitial(CBLocation.Default);
        Chartboost.cacheRewardedVideo(CBLocation.Default);
    }

    // Shows the interstitial ad
    public void ShowInterstitialAd()
    {
        print("Show Interstitial");
        Chartboost.showInterstitial(CBLocation.Default);
    }

    public bool IsShowing()
    { 
        return Chartboost.isAnyViewVisible();
    }

    public bool IsIntersitialReady(bool preLoad = true)
    {
        // In the editor both readiness checks report true, so ad flows can be tested without the
        // SDK.
        if(Application.isEditor)
        {
            return true;
        }
        if(Chartboost.hasInterstitial(CBLocation.Default))
        {
           return true;
        }
        else
        {
            // With preLoad false the check only reports and does not ask the SDK to load an ad.
            if(preLoad)
                Chartboost.cacheInterstitial(CBLocation.Default);
            return false;
        }
    }

    public void ShowRewardedAd(bool isRewarded)
    {
        print("Show Video rev:" + isRewarded);
        reward = isRewarded;

        rewardedAdsNum++;
        PlayerPrefs.SetInt("RewardedAdsNum", rewardedAdsNum);
        Chartboost.showRewardedVideo(CBLocation.Default);
        UnityAnalyticsIntegration.instance.RewardedAds();
    }

    public bool IsRewardedReady(bool preLoad = true)
    {
        if(Application.isEditor)
        {
            return true;
        }
        if(Chartboost.hasRewardedVideo(CBLocation.Default))
        {
            return true;

        }
        else
        {
            if(preLoad)
            Chartboost.cacheRewardedVideo(CBLocation.Default);
            return false;
        }

    }

    void OnEnable()
    {
        Chartboost.didCloseRewardedVideo += DidCloseRewarded;
    }

    void OnDisable()
    {
        Chartboost.didCloseRewardedVideo -= DidCloseRewarded;
    }

    void DidCloseRewarded (CBLocation location)
    {
        if(reward)
        {
            CashManager.Add(500);
            ding.PlayDelayed(0.2f);
        }

        if(GooglePlay_Manager.instance)
        {
            GooglePlay_Manager.instance.SaveStatus();
        }
    }
}
