using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The unlock dialog of the garage and shop: its buy button sends buyMethod to the target, its
/// watch button plays a rewarded ad and sends watchMethod when the ad completes.
/// </summary>
public class WatchAdToUnlockItem : SDKComponent
{
    static WatchAdToUnlockItem instance;

    public GameObject window;
    public Text infoText;
    public Text priceText;
    public GameObject noAdDialog;

    GameObject target;
    string buyMethod, watchMethod;

    void Awake()
    {
        instance = this;
    }

    public static void AddInfo(GameObject target, string message, string price, string buyMethod, string watchMethod)
    {
        instance.target = target;
        instance.buyMethod = buyMethod;
        instance.watchMethod = watchMethod;
        instance.infoText.text = message;
        instance.priceText.text = price;
        instance.window.SetActive(true);
    }

    public static void CloseInfo()
    {
        instance.window.SetActive(false);
    }

    public void OnBuyClick()
    {
        CloseInfo();
        target.SendMessage(buyMethod, SendMessageOptions.DontRequireReceiver);
    }

    public void OnWatchClick()
    {
        if (!SDKManager.Instance().IsRewardAdReady())
        {
            noAdDialog.SetActive(true);
            return;
        }
        SDKManager.Instance().WatchRewardAd(this);
    }

    public override void OnRewardAdCompleted()
    {
        CloseInfo();
        target.SendMessage(watchMethod, SendMessageOptions.DontRequireReceiver);
    }
}
