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

    GameObject target, watchTarget;
    string buyMethod, watchMethod;

    void Awake()
    {
        instance = this;
        if (window == null)
            window = gameObject;
    }

    public static void AddInfo(GameObject target, string message, string price, string buyMethod, string watchMethod)
    {
        if (instance == null)
        {
            Debug.LogWarning("No WatchAdToUnlockItem in the scene");
            return;
        }
        instance.target = target;
        instance.buyMethod = buyMethod;
        instance.watchMethod = watchMethod;
        if (instance.infoText != null) instance.infoText.text = message;
        if (instance.priceText != null) instance.priceText.text = price;
        instance.window.SetActive(true);
    }

    public static void CloseInfo()
    {
        if (instance != null && instance.window.activeSelf)
            instance.window.SetActive(false);
    }

    public void OnBuyClick()
    {
        GameObject buyer = target;
        CloseInfo();
        if (buyer != null)
            buyer.SendMessage(buyMethod, SendMessageOptions.DontRequireReceiver);
    }

    public void OnWatchClick()
    {
        if (!SDKManager.Instance().IsRewardAdReady())
        {
            if (noAdDialog != null)
                noAdDialog.SetActive(true);
            return;
        }
        watchTarget = target;
        SDKManager.Instance().WatchRewardAd(this);
    }

    public void OnCloseClick()
    {
        CloseInfo();
    }

    public override void OnRewardAdCompleted()
    {
        GameObject watcher = watchTarget;
        watchTarget = null;
        CloseInfo();
        if (watcher != null)
            watcher.SendMessage(watchMethod, SendMessageOptions.DontRequireReceiver);
    }
}
