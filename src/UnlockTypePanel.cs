using UnityEngine;
using UnityEngine.UI;
using System;
using System.Globalization;
using GameDataEditor;

/// <summary>
/// Shows an unlock item's dollar price and a buy button that goes through billing; onSuccess runs
/// once the purchase succeeds. Also holds small helpers the offer layouts share.
/// </summary>
public class UnlockTypePanel : SDKComponent
{
    public Text priceText;

    GDEUnLockItemData unlockItem;
    Action onSuccess;

    /// <summary>
    /// show toggles the panel itself.
    /// </summary>
    public void SetUnlockType(GDEUnLockItemData item, Action onBuySuccess, bool show)
    {
        unlockItem = item;
        onSuccess = onBuySuccess;
        priceText.text = item.usd;
        ToggleOjectActive(gameObject, show);
    }

    public void OnBuyClick()
    {
        SDKManager.Instance().BillItem(this, unlockItem.Key);
    }

    public override void BuySucceeded()
    {
        onSuccess();
    }

    public static void ToggleOjectActive(GameObject target, bool flag)
    {
        if (target != null && target.activeSelf != flag)
            target.SetActive(flag);
    }

    public static void ToggleOjectActive(Component target, bool flag)
    {
        if (target != null)
            ToggleOjectActive(target.gameObject, flag);
    }

    /// <summary>
    /// "$0.99" gives 0.99.
    /// </summary>
    public static float GetUsdPriceValue(string usd)
    {
        return float.Parse(usd.Replace("$", ""), CultureInfo.InvariantCulture);
    }

    public static Sprite GetIcon(string iconName)
    {
        return Resources.Load<Sprite>("Icon/" + iconName);
    }
}
