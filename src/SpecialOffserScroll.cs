/*
 * Rotates a special offer between a showing phase and a waiting phase on a timer, and sells the
 * current offer through unlockPanel. GetNextAvailableData walks the offer list cyclically from an
 * index and skips offers whose items fail the unlock check. SetTargetOfferData fills the item
 * layout and prices and stores the offer's index in PlayerPrefs. The phase flag and the phase
 * deadline are also kept in PlayerPrefs. The static hasInit makes only the first Start in a run
 * begin a fresh showing phase, while later instances resume the saved phase. Update calls
 * CheckChangeState each frame, which flips the phase once the deadline passes and advances the
 * offer when a showing phase ends. A purchase grants every item and moves straight to the next
 * offer in the waiting phase with the purchase wait time.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameDataEditor;
using DarkTonic.MasterAudio;
using milaTor.Widget;
using UnityEngine.UI;


public class SpecialOffserScroll : AnalyticsEvent
{
    public static bool ishowing;

    /// <summary>
    /// currentTime is refreshed by CheckChangeState; nextTargetTime is the end of the current phase
    /// on the same NowTime clock.
    /// </summary>
    public float currentTime;
    public float nextTargetTime;
    /// <summary>
    /// These defaults are overwritten by UpdateTimeValue from the current offer's data.
    /// </summary>
    public float waitTime = 180;
    public float showTime = 180;

    float _lastRemainTime;

    public Text waitingTimeRemain;
    public GameObject specialTimerRoot;
    public GameObject specialTimerRoot2;
    public GameObject specialItemsPanelRoot;

    public UnlockTypePanel unlockPanel;

    public List<Text> showingTimeRemains = new List<Text>();

    public GDESpecialOfferData currentOffsetData;

    public List<GDESpecialOfferData> specialOfferList = new List<GDESpecialOfferData>();

    public float specialOfferPrice = 0.99f;
    float lowestPrice;

    [Serializable]
    public class ItemsLayout
    {
        public GameObject layoutRoot;
        public List<ImageSpriteSizeSetter> iconImages = new List<ImageSpriteSizeSetter>();
        public List<GameObject> itemConnectors = new List<GameObject>();
        public List<Text> itemTexts = new List<Text>();

        public void ToggleLayout(bool flag)
        {
            UnlockTypePanel.ToggleOjectActive(layoutRoot, flag);
        }

        public void SetIcons(List<Sprite> icons)
        {
            // Requires icons.Count to be no larger than iconImages.Count.
            for (int i = 0; i < icons.Count; i++)
            {
                iconImages[i].SetSprite(icons[i]);
            }
            for (int i = 0; i < iconImages.Count; i++)
            {
                UnlockTypePanel.ToggleOjectActive(iconImages[i], i < icons.Count);
            }
            // Example: 3 icons, 4 slots and 3 connectors. Slots 0–2 are shown and slot 3 is
            // hidden. Connectors 0–1 are shown (i < 2) and connector 2 is hidden, so connectors
            // sit only between visible icons.
            for (int i = 0; i < itemConnectors.Count; i++)
            {
                UnlockTypePanel.ToggleOjectActive(itemConnectors[i], i < icons.Count-1);
            }
        }

        public void SetTexts(List<string> texts)
        {
            // Requires at least texts.Count labels; any extra labels keep their previous text.
            for (int i = 0; i < texts.Count; i++)
            {
                itemTexts[i].text = texts[i];
            }
        }
    }

    public Text oldPrice;
    public Text persentPrice;
    public List<ItemsLayout> layouts = new List<ItemsLayout>();

    private const string PreShowOffrerIndexPrefsKey = "PreShowOffsetIndex";
    /// <summary>
    /// Index of the last offer set, or -1 when none is saved, so a lookup from it starts at 0.
    /// </summary>
    public static int preShowOffrerIndex
    {
        get
        {
            return PlayerPrefs.GetInt(PreShowOffrerIndexPrefsKey, -1);
        }
        set
        {
            PlayerPrefs.SetInt(PreShowOffrerIndexPrefsKey, value);
        }
    }
    public GDESpecialOfferData GetNextAvailableData()
    {
        // Starts the search one place after the current offer's position in the list.
        return GetNextAvailableData(specialOfferList.GetElementIndex(currentOffsetData));
    }
    /// <summary>
    /// Example: with 4 offers and preIndex 2, the order tried is 3, 0, 1, 2, so the previous offer
    /// is returned again only if no other qualifies. Returns null when none qualifies or the list
    /// is empty.
    /// </summary>
    public GDESpecialOfferData GetNextAvailableData(int preIndex)
    {
        preIndex++;
        GDESpecialOfferData offerData = null;
        int realIndex = 0;
        for (int i = 0; i < specialOfferList.Count; i++)
        {
            realIndex = (preIndex + i) % specialOfferList.Count;
            var offer = specialOfferList[realIndex];
            // The short-circuit means an offer already flagged unavailable is skipped here without
            // rechecking.
            if (offer.available&&CheckAvailable(offer))
            {
                offerData = specialOfferList[realIndex];
                break;
            }
        }
        return offerData;
    }

    public bool CheckAvailable(GDESpecialOfferData offer)
    {
        // An offer with no items, or only cash packs, passes.
        bool flag = true;
        for (int i = 0; i < offer.items.Count; i++)
        {
            if (offer.items[i].itemType.Key == GDEItemTypeDataKeys.CashPack.ToString()) continue;
            // Each non-cash item is replaced in the list by a fresh lookup by its key before it is
            // checked; the loop stops at the first failing item.
            offer.items[i] = GDEDataExtensions.TryGetCustom<GDEUnLockItemData>(offer.items[i].Key);
            if (!Main.CheckUnlockItemsAvailable(offer.items[i]))
            {
                flag = false;
                break;
            }
        }
        // Caching the result in offer.available is what the search above relies on to skip the
        // offer.
        offer.available = flag;
        return flag;
    }

    public void SetItemLayout(GDESpecialOfferData offer)
    {
        var icons = GetIcons(offer);
        var texts = GetTexts(offer);

        // Stays null if no layout has exactly icons.Count slots, in which case the calls below
        // cannot run.
        ItemsLayout targetLayout = null;

        for (int i = 0; i < layouts.Count; i++)
        {
            if (layouts[i].iconImages.Count == icons.Count)
            {
                targetLayout = layouts[i];
                break;
            }
        }
        // Only the non-matching layouts are switched off here; the target is switched on after the
        // loop.
        for (int i = 0; i < layouts.Count; i++)
        {
            var toggle = targetLayout == layouts[i];
            if (!toggle)
            {
                layouts[i].ToggleLayout(toggle);
            }
        }

        targetLayout.ToggleLayout(true);
        targetLayout.SetIcons(icons);
        targetLayout.SetTexts(texts);
        float fullPrice = 0;
        // texts has one entry per item, so this sums the USD price of every item in the offer.
        for (int i = 0; i < texts.Count; i++)
        {
            GDEUnLockItemData unlockItem;
            GameDataEditor.GDEDataManager.DataDictionary.TryGetCustom<string, object, GDEUnLockItemData>(offer.items[i].Key, out unlockItem);
            fullPrice += UnlockTypePanel.GetUsdPriceValue(unlockItem.usd);
        }
            // The crossed-out price is the larger of the summed price and lowestPrice. The
            // discount is 100 minus the sale price as a truncated percent: 0.99 against 4.97 gives
            // 19.92, truncated to 19, so "81%" is shown.
            if (fullPrice > lowestPrice)
            {
                oldPrice.text = "$" + fullPrice;
                persentPrice.text = "" + ((100- (int)(specialOfferPrice / fullPrice*100)))+"%";
            }
            else
            {
                oldPrice.text = "$" + lowestPrice;
                persentPrice.text = "" + ((100 - (int)(specialOfferPrice / lowestPrice * 100))) + "%";
            }
    }

    

    public List<Sprite> GetIcons(GDESpecialOfferData offer)
    {
        var icons = new List<Sprite>();
        // When the offer has its own pack icon, that single icon is used, so a one-slot layout is
        // chosen while the texts still list every item.
        string packSpec = offer.unLockItem.firstPurchaseIcon;
        if (string.IsNullOrEmpty(packSpec))
        {
            for (int i = 0; i < offer.items.Count; i++)
            {
                icons.Add(UnlockTypePanel.GetIcon(offer.items[i].firstPurchaseIcon));
            }
        }
        else
        {
            icons.Add(UnlockTypePanel.GetIcon(packSpec));
        }
        return icons;
    }
    public List<string> GetTexts(GDESpecialOfferData offer)
    {
        var texts = new List<string>();
        for (int i = 0; i < offer.items.Count; i++)
        {
            texts.Add(offer.items[i].info);
        }
        return texts;
    }




   
    /// <summary>
    /// Time.unscaledTime ignores Time.timeScale, so phase timers run at real speed. It counts from
    /// the start of this run of the app.
    /// </summary>
    public static float NowTime()
    {
        return Time.unscaledTime;
    }

    /// <summary>
    /// Being static, the flag lasts across scene loads within one run, so only the first Start
    /// takes the fresh-start branch.
    /// </summary>
    public static bool hasInit = false;
    void Start()
    {
        // The list is reloaded from data on every Start, replacing anything set in the inspector.
        specialOfferList = GDEDataExtensions.GetDataList<GDESpecialOfferData>();
        
        if (!hasInit)
        {
            hasInit = true;
            currentTime = NowTime();
            // On the first start, the search begins after the saved index, so the offer moves on;
            // a showing phase with a fresh deadline follows.
            currentOffsetData = GetNextAvailableData(preShowOffrerIndex);
            UpdateTimeValue(currentOffsetData);
            ToggleShowingAndWaiting(true);
        }
        else
        {
            // Later starts resume the deadline saved by ToggleShowingAndWaiting; it defaults to 0,
            // so a missing value reads as already expired.
            nextTargetTime = float.Parse(PlayerPrefs.GetString("futureTime_30min","0"));
            
            // The lookup starts at the saved offer itself, so it stays while it is available.
            currentOffsetData = GetNextAvailableData(Mathf.Max(preShowOffrerIndex - 1, -1));           

            UpdateTimeValue(currentOffsetData);

            // If the deadline has not passed, the saved phase is redrawn without moving the
            // deadline; if it has passed, CheckChangeState has already flipped the phase.
            if (!CheckChangeState())
            {                
                ToggleShowingAndWaiting(inShowing,false);
            }
        }
        // Both branches end here, which fills the layout and prices and stores the offer's index.
        SetTargetOfferData(currentOffsetData);
    }

    /// <summary>
    /// Stored in PlayerPrefs with a default of 0, so with nothing saved the offer starts in the
    /// waiting phase.
    /// </summary>
    public bool inShowing
    {
        get
        {
            return PlayerPrefs.GetInt("SpecialOfferShowFlag",0) == 1;
        }
        set
        {
            PlayerPrefs.SetInt("SpecialOfferShowFlag", value == true?1:0);
        }
    }

    /// <summary>
    /// Example: a showing phase ends at t=500. The next offer is set first, which updates waitTime,
    /// and then the waiting phase gets the deadline 500 plus that offer's normalWaitTime. When a
    /// waiting phase ends, the offer stays and showing starts with showTime.
    /// </summary>
    bool CheckChangeState()
    {
        currentTime = NowTime();
        var changed = currentTime > nextTargetTime;
        if (changed)
        {
            if (inShowing)
            {
                ChangeToNextOfferData(true);
            }
            ToggleShowingAndWaiting(!inShowing);           
        }        
        return changed;
    }

    void Update()
    {
        // Runs first so currentTime is fresh for the remaining-time display below.
        CheckChangeState();
        if (inShowing)
        {
            SpecialOfferTime.SetTime(showingTimeRemains, nextTargetTime - currentTime);
        }
        else
        {
            SpecialOfferTime.SetTime(waitingTimeRemain, nextTargetTime - currentTime);
        }
    }

    /// <summary>
    /// Passing false, as after a purchase, takes waitTime from purchaseWaitTime and switches to
    /// waiting at once with a new deadline.
    /// </summary>
    public void ChangeToNextOfferData(bool normalScrollTime = true)
    {
        var nextOfferData = GetNextAvailableData(preShowOffrerIndex);
        SetTargetOfferData(nextOfferData, normalScrollTime);
        if (normalScrollTime == false)
        {
            ToggleShowingAndWaiting(false);
        }
    }

    public void SetTargetOfferData(GDESpecialOfferData offer,bool normalScrollTime = true)
    {
        // No offer is available: the timer that opens the offer is hidden.
        if (offer == null)
        {
            currentOffsetData = null;
            ToggleSpecialOfferTimer(false);
            return;
        }
        unlockPanel.SetUnlockType(offer.unLockItem, OnBuySpecialOfferSuccess,true);
        SetItemLayout(offer);
        currentOffsetData = offer;
        // Saving the index makes later searches and the next Start begin after this offer.
        preShowOffrerIndex = specialOfferList.GetElementIndex(offer);
        UpdateTimeValue(offer,normalScrollTime);
    }

    public void UpdateTimeValue(GDESpecialOfferData offer,bool normalScrollTime = true)
    {
        if (offer == null) return;
        showTime = (offer.showDuration);
        waitTime = (normalScrollTime?offer.normalWaitTime:offer.purchaseWaitTime);
    }

    /// <summary>
    /// Both phases hide the items panel at once. The timer is shown only while showing and only if
    /// an offer exists.
    /// </summary>
    public void ToggleShowingAndWaiting(bool showing,bool resetNextTarget = true)
    {        
        inShowing = showing;
        if (showing)
        {
            hideSpecialOfferItems(true);
            ToggleSpecialOfferTimer(currentOffsetData != null);
        }
        else
        {
            hideSpecialOfferItems(true);
            ToggleSpecialOfferTimer(false);
        }
        // Start passes false so that a resumed phase keeps its saved deadline. The new deadline
        // uses currentTime as last set by CheckChangeState or Start.
        if (resetNextTarget)
        {
            nextTargetTime = currentTime + (showing?showTime:waitTime);
            PlayerPrefs.SetString("futureTime_30min", nextTargetTime.ToString());
        }
    }

    public void showSpecialOfferItems()
    {
        // An offer that fails the recheck is replaced with the normal wait time. If none is left,
        // the panel is not opened.
        if (!CheckAvailable(currentOffsetData))
        {
            ChangeToNextOfferData();
            if (currentOffsetData == null) return;
        }
        // Hiding instantly first lets the show tween start from the hidden state.
        specialItemsPanelRoot.GetComponent<UITween>().SetUIHideByName();
        specialItemsPanelRoot.GetComponent<UITween>().ShowAllThisName();    
    }

    public void hideSpecialOfferItems()
    {
        hideSpecialOfferItems(false);
    }

    /// <summary>
    /// True hides the panel instantly and false runs the hide tween.
    /// </summary>
    public void hideSpecialOfferItems(bool withoutTween)
    {

        if (withoutTween)
        {
            specialItemsPanelRoot.GetComponent<UITween>().SetUIHideByName();
        }
        else
        {
            specialItemsPanelRoot.GetComponent<UITween>().HideAllThisName();
        }
        // TopBarW's cash handler is called only when this object's parent is at unit scale and the
        // timer button is selected.
        if (transform.parent.transform.localScale == Vector3.one)
            if (specialTimerRoot.GetComponent<ThreeStateButton>().IsChoosed)
            {
                TopBarW topBar = GameObject.FindObjectOfType<TopBarW>();
                topBar.OnCashClick();
            }
    }

    public void ToggleSpecialOfferTimer(bool flag)
    {
        // SetActive is called only on a real change, and the second timer root is always set to
        // the same flag.
        if (specialTimerRoot.activeSelf != flag)
        {
            specialTimerRoot.SetActive(flag);
        }
        ToggSpecialOfferTime2(flag);
    }

    public void ToggSpecialOfferTime2(bool flag)
    {
        if (specialTimerRoot2.activeSelf != flag)
        {
            specialTimerRoot2.SetActive(flag);
        }
    }




    public void OnBuySpecialOfferSuccess()
    {

        // Each item of the current offer is granted before the offer changes.
        for (int i = 0; i < currentOffsetData.items.Count; i++)
        {
            RewardItem(this,currentOffsetData.items[i],analyticsKeyWord);
        }
       
        // The next offer follows in the waiting phase with the purchase wait time.
        ChangeToNextOfferData(false);
    }

    /// <summary>
    /// Cash packs add item.coin through Main.EarnMoney. Vehicles unlock the first car whose unlock
    /// item has the same key. Other item types grant nothing here, but the notifications are still
    /// posted when postNotification is true.
    /// </summary>
    public void RewardItem(Component aSender, GDEUnLockItemData item,string keyword = "",bool postNotification = true)
    {

        if (item.itemType.Key == GDEItemTypeDataKeys.CashPack.ToString())
        {
            Main.EarnMoney(item.coin,true);
            LogItemSuccessEvent(keyword+" Coin Package "+item.coin);

        }
        else if (item.itemType.Key == GDEItemTypeDataKeys.Vehicle.ToString())
        {
            // Uses the live garage's car list when a Garage exists, otherwise the car list from
            // data.
            var cars = Garage.garage!=null?Garage.garage.cars:GDEDataExtensions.GetDataList<GDECarData>();
            for (int i = 0; i < cars.Count; i++)
            {
                if (cars[i].unLockItem.Key == item.Key) {
                    cars[i].isunlcok = true;
                    Main.SellUnlockItems(item);
                    LogItemSuccessEvent(keyword + " Vehicle Index " + i);
                    break;
                }
            }

        }
        if(postNotification)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashPage");
            NotificationCenter.DefaultCenter.PostNotification(this, "PurchaseRewardEvent");
        }

    }
}
