// Stand-in for the ads and billing SDK (not rebuilt): reward ads play to the end at once when ready; billing answers unpaid unless PayBilling is set.
using UnityEngine;

public class SDKManager
{
    public enum InterstitialAdsType { InterstitialAd, InterstitialHouseAd }

    public static bool RewardAdReady = true;
    public static bool PayBilling = false;
    static SDKManager instance;

    public static SDKManager Instance()
    {
        if (instance == null) instance = new SDKManager();
        return instance;
    }

    public bool IsRewardAdReady()
    {
        return RewardAdReady;
    }

    public void WatchRewardAd(SDKComponent component)
    {
        if (!RewardAdReady)
        {
            Debug.Log("SDK: no reward ad ready");
            return;
        }
        Debug.Log("SDK: reward ad watched to the end");
        if (component != null) component.OnRewardAdCompleted();
    }

    public void ShowInterstitialAds(InterstitialAdsType type)
    {
        Debug.Log("SDK: interstitial shown (" + type + ")");
    }

    public void BillItem(SDKComponent component, string productKey)
    {
        if (!PayBilling)
        {
            Debug.Log("SDK: billing for " + productKey + " not paid");
            return;
        }
        Debug.Log("SDK: billing for " + productKey + " paid");
        if (component != null) component.BuySucceeded();
    }
}

public class SDKComponent : MonoBehaviour
{
    public virtual void BuySucceeded()
    {
        Debug.Log(name + ": BuySucceeded");
    }

    public virtual void OnRewardAdCompleted()
    {
        Debug.Log(name + ": OnRewardAdCompleted");
    }
}
