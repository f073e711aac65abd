/*
 * Holds one item entry: a count, two list positions, a coin amount, several strings and two links
 * to other entries, of types GDEUnlockTypeData and GDEItemTypeData. LoadFromDict reads base values
 * from the entry's dictionary and resolves each link by looking up the entry name it holds in
 * GDEDataManager.DataDictionary. LoadFromSavedData then overlays saved values, using the current
 * ones as fallback. Setters save a changed value under the entry key, an underscore and the field
 * name. ResetAll resets every stored field, cascades into both linked entries and reloads;
 * GDESpecialOfferData's resets reach these items through it.
 */
namespace GameDataEditor
{
    using System;
    using System.Collections.Generic;

    using UnityEngine;

    [Serializable]
    public class GDEUnLockItemData: IGDEData, IGDEPropertyCoin, IGDEPropertyFirstPurchaseIcon, IGDEPropertyFirstPurchaseListOrder, IGDEPropertyFirstPurchaseUnlock, IGDEPropertyGoodCount, IGDEPropertyInfo, IGDEPropertyItemType, IGDEPropertyOutletsPurchaseListOrder, IGDEPropertyPurchaseId, IGDEPropertyUnlockType, IGDEPropertyUsd
    {
        /// <summary>
        /// Until a Load method assigns the real key, setters and resets do not address this entry.
        /// </summary>
        public GDEUnLockItemData()
        {
            this._key = string.Empty;
        }

        public GDEUnLockItemData (string key)
        {
            this._key = key;
        }

        [SerializeField]
        private int _goodCount;

        /// <summary>
        /// Example: with entry key "Item3", goodCount is saved as "Item3_goodCount" and read from
        /// the dictionary as plain "goodCount".
        /// </summary>
        private static string goodCountKey = "goodCount";

        public int goodCount
        {
            get
            {
                return this._goodCount;
            }
            set
            {
                // The int comparison is exact: assigning 5 when goodCount is already 5 skips the
                // write.
                if (this._goodCount != value)
                {
                    this._goodCount = value;
                    GDEDataManager.SetInt(this._key + "_" + goodCountKey, this._goodCount);
                }
            }
        }

        [SerializeField]
        private int _firstPurchaseListOrder;

        private static string firstPurchaseListOrderKey = "firstPurchaseListOrder";

        /// <summary>
        /// firstPurchaseListOrder and outletsPurchaseListOrder are plain ints; nothing here keeps
        /// them unique or in range across items.
        /// </summary>
        public int firstPurchaseListOrder
        {
            get
            {
                return this._firstPurchaseListOrder;
            }
            set
            {
                if (this._firstPurchaseListOrder != value)
                {
                    this._firstPurchaseListOrder = value;
                    GDEDataManager.SetInt(this._key + "_" + firstPurchaseListOrderKey, this._firstPurchaseListOrder);
                }
            }
        }

        [SerializeField]
        private int _outletsPurchaseListOrder;

        private static string outletsPurchaseListOrderKey = "outletsPurchaseListOrder";

        public int outletsPurchaseListOrder
        {
            get
            {
                return this._outletsPurchaseListOrder;
            }
            set
            {
                if (this._outletsPurchaseListOrder != value)
                {
                    this._outletsPurchaseListOrder = value;
                    GDEDataManager.SetInt(this._key + "_" + outletsPurchaseListOrderKey, this._outletsPurchaseListOrder);
                }
            }
        }

        [SerializeField]
        private int _coin;

        private static string coinKey = "coin";

        /// <summary>
        /// coin is an int while usd is a string, so the two amounts are compared differently: coin
        /// by numeric value, usd by exact text.
        /// </summary>
        public int coin
        {
            get
            {
                return this._coin;
            }
            set
            {
                if (this._coin != value)
                {
                    this._coin = value;
                    GDEDataManager.SetInt(this._key + "_" + coinKey, this._coin);
                }
            }
        }

        [SerializeField]
        private string _usd;

        private static string usdKey = "usd";

        /// <summary>
        /// Because usd is text, "1.0" and "1.00" count as different values, and changing from one
        /// to the other is written.
        /// </summary>
        public string usd
        {
            get
            {
                return this._usd;
            }
            set
            {
                if (this._usd != value)
                {
                    this._usd = value;
                    GDEDataManager.SetString(this._key + "_" + usdKey, this._usd);
                }
            }
        }

        [SerializeField]
        private string _purchaseId;

        private static string purchaseIdKey = "purchaseId";

        public string purchaseId
        {
            get
            {
                return this._purchaseId;
            }
            set
            {
                if (this._purchaseId != value)
                {
                    this._purchaseId = value;
                    GDEDataManager.SetString(this._key + "_" + purchaseIdKey, this._purchaseId);
                }
            }
        }

        [SerializeField]
        private string _firstPurchaseUnlock;

        private static string firstPurchaseUnlockKey = "firstPurchaseUnlock";

        public string firstPurchaseUnlock
        {
            get
            {
                return this._firstPurchaseUnlock;
            }
            set
            {
                if (this._firstPurchaseUnlock != value)
                {
                    this._firstPurchaseUnlock = value;
                    GDEDataManager.SetString(this._key + "_" + firstPurchaseUnlockKey, this._firstPurchaseUnlock);
                }
            }
        }

        [SerializeField]
        private string _firstPurchaseIcon;

        private static string firstPurchaseIconKey = "firstPurchaseIcon";

        public string firstPurchaseIcon
        {
            get
            {
                return this._firstPurchaseIcon;
            }
            set
            {
                if (this._firstPurchaseIcon != value)
                {
                    this._firstPurchaseIcon = value;
                    GDEDataManager.SetString(this._key + "_" + firstPurchaseIconKey, this._firstPurchaseIcon);
                }
            }
        }

        [SerializeField]
        private string _info;

        private static string infoKey = "info";

        public string info
        {
            get
            {
                return this._info;
            }
            set
            {
                if (this._info != value)
                {
                    this._info = value;
                    GDEDataManager.SetString(this._key + "_" + infoKey, this._info);
                }
            }
        }

        /// <summary>
        /// Holds a whole linked object, although in the entry's dictionary the link is only the
        /// name of another entry.
        /// </summary>
        [SerializeField]
        private GDEUnlockTypeData _unlockType;

        private static string unlockTypeKey = "unlockType";

        public GDEUnlockTypeData unlockType
        {
            get
            {
                return this._unlockType;
            }
            set
            {
                if (this._unlockType != value)
                {
                    this._unlockType = value;
                    // SetCustom saves the object under "<key>_unlockType", so a later
                    // LoadFromSavedData prefers it over the link resolved from the dictionary.
                    GDEDataManager.SetCustom<GDEUnlockTypeData>(this._key + "_" + unlockTypeKey, this._unlockType);
                }
            }
        }

        [SerializeField]
        private GDEItemTypeData _itemType;

        private static string itemTypeKey = "itemType";

        public GDEItemTypeData itemType
        {
            get
            {
                return this._itemType;
            }
            set
            {
                if (this._itemType != value)
                {
                    this._itemType = value;
                    GDEDataManager.SetCustom<GDEItemTypeData>(this._key + "_" + itemTypeKey, this._itemType);
                }
            }
        }

        /// <summary>
        /// Builds the state in two layers: dictionary values and resolved links first, then any
        /// saved values on top.
        /// </summary>
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            this._key = dataKey;
            if (dict == null)
            {
                // With no dictionary only saved data applies, and both links stay as they are
                // unless saved values exist for them.
                this.LoadFromSavedData(dataKey);
            }
            else
            {
                // The out arguments fill the backing fields directly, so loading triggers no
                // setter writes.
                dict.TryGetInt(goodCountKey, out this._goodCount);
                dict.TryGetInt(firstPurchaseListOrderKey, out this._firstPurchaseListOrder);
                dict.TryGetInt(outletsPurchaseListOrderKey, out this._outletsPurchaseListOrder);
                dict.TryGetInt(coinKey, out this._coin);
                dict.TryGetString(usdKey, out this._usd);
                dict.TryGetString(purchaseIdKey, out this._purchaseId);
                dict.TryGetString(firstPurchaseUnlockKey, out this._firstPurchaseUnlock);
                dict.TryGetString(firstPurchaseIconKey, out this._firstPurchaseIcon);
                dict.TryGetString(infoKey, out this._info);
                string unlockType_key;
                // Resolving a link takes two steps: read the entry name from this dictionary, then
                // look that name up in DataDictionary to fill the field.
                dict.TryGetString(unlockTypeKey, out unlockType_key);
                GDEDataManager.DataDictionary.TryGetCustom<string, object, GDEUnlockTypeData>(unlockType_key, out this._unlockType);
                string itemType_key;
                dict.TryGetString(itemTypeKey, out itemType_key);
                GDEDataManager.DataDictionary.TryGetCustom<string, object, GDEItemTypeData>(itemType_key, out this._itemType);
                
                // This must run last, because each saved lookup falls back to the value just read
                // from the dictionary.
                this.LoadFromSavedData(dataKey);
            }
        }

        /// <summary>
        /// Each Get receives the current field as its default. For example, coin read as 50 from
        /// the dictionary stays 50 unless "Item3_coin" was saved.
        /// </summary>
        public override void LoadFromSavedData (string dataKey)
        {
            this._key = dataKey;
            this._goodCount = GDEDataManager.GetInt(this._key + "_" + goodCountKey, this._goodCount);
            this._firstPurchaseListOrder = GDEDataManager.GetInt(this._key + "_" + firstPurchaseListOrderKey, this._firstPurchaseListOrder);
            this._outletsPurchaseListOrder = GDEDataManager.GetInt(this._key + "_" + outletsPurchaseListOrderKey, this._outletsPurchaseListOrder);
            this._coin = GDEDataManager.GetInt(this._key + "_" + coinKey, this._coin);
            this._usd = GDEDataManager.GetString(this._key + "_" + usdKey, this._usd);
            this._purchaseId = GDEDataManager.GetString(this._key + "_" + purchaseIdKey, this._purchaseId);
            this._firstPurchaseUnlock = GDEDataManager.GetString(this._key + "_" + firstPurchaseUnlockKey, this._firstPurchaseUnlock);
            this._firstPurchaseIcon = GDEDataManager.GetString(this._key + "_" + firstPurchaseIconKey, this._firstPurchaseIcon);
            this._info = GDEDataManager.GetString(this._key + "_" + infoKey, this._info);
            // Custom values use the same fallback, so the resolved link survives when nothing was
            // saved for it.
            this._unlockType = GDEDataManager.GetCustom<GDEUnlockTypeData>(this._key + "_" + unlockTypeKey, this._unlockType);
            this._itemType = GDEDataManager.GetCustom<GDEItemTypeData>(this._key + "_" + itemTypeKey, this._itemType);
        }

        /// <summary>
        /// Restores one field: the manager resets the stored value for this entry and field, and
        /// the field is re-read from the dictionary returned by Get.
        /// </summary>
        public void Reset_goodCount()
        {
            GDEDataManager.ResetToDefault(this._key, goodCountKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(this._key, out data);
            // The backing field is assigned directly, so the reset writes nothing back.
            data.TryGetInt(goodCountKey, out this._goodCount);
        }

        public void Reset_firstPurchaseListOrder()
        {
            GDEDataManager.ResetToDefault(this._key, firstPurchaseListOrderKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(this._key, out data);
            data.TryGetInt(firstPurchaseListOrderKey, out this._firstPurchaseListOrder);
        }

        public void Reset_outletsPurchaseListOrder()
        {
            GDEDataManager.ResetToDefault(this._key, outletsPurchaseListOrderKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(this._key, out data);
            data.TryGetInt(outletsPurchaseListOrderKey, out this._outletsPurchaseListOrder);
        }

        public void Reset_coin()
        {
            GDEDataManager.ResetToDefault(this._key, coinKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(this._key, out data);
            data.TryGetInt(coinKey, out this._coin);
        }

        public void Reset_usd()
        {
            GDEDataManager.ResetToDefault(this._key, usdKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(this._key, out data);
            data.TryGetString(usdKey, out this._usd);
        }

        /// <summary>
        /// purchaseId shares its field name with GDESkillData. The saved key is prefixed with this
        /// entry's key, so the two share a saved value only when their entry keys match.
        /// </summary>
        public void Reset_purchaseId()
        {
            GDEDataManager.ResetToDefault(this._key, purchaseIdKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(this._key, out data);
            data.TryGetString(purchaseIdKey, out this._purchaseId);
        }

        public void Reset_firstPurchaseUnlock()
        {
            GDEDataManager.ResetToDefault(this._key, firstPurchaseUnlockKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(this._key, out data);
            data.TryGetString(firstPurchaseUnlockKey, out this._firstPurchaseUnlock);
        }

        public void Reset_firstPurchaseIcon()
        {
            GDEDataManager.ResetToDefault(this._key, firstPurchaseIconKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(this._key, out data);
            data.TryGetString(firstPurchaseIconKey, out this._firstPurchaseIcon);
        }

        public void Reset_info()
        {
            GDEDataManager.ResetToDefault(this._key, infoKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(this._key, out data);
            data.TryGetString(infoKey, out this._info);
        }

        /// <summary>
        /// Link reset: resets the stored link, re-resolves it from the dictionary, overlays any
        /// saved link and then resets the linked entry itself.
        /// </summary>
        public void Reset_unlockType ()
        {
            GDEDataManager.ResetToDefault(this._key, unlockTypeKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(this._key, out data);
            string unlockType_key;
            data.TryGetString(unlockTypeKey, out unlockType_key);
            GDEDataManager.DataDictionary.TryGetCustom<string, object, GDEUnlockTypeData>(unlockType_key, out this._unlockType);
            // This goes through the property, so if != reports the saved result as different from
            // the resolved object, the setter writes it back under "<key>_unlockType".
            unlockType = GDEDataManager.GetCustom<GDEUnlockTypeData>(this._key + "_" + unlockTypeKey, this._unlockType);
            // Cascades into the linked entry so its own values return to defaults; this also runs
            // for every item reset through ResetAll.
            unlockType.ResetAll();
        }

        public void Reset_itemType ()
        {
            GDEDataManager.ResetToDefault(this._key, itemTypeKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(this._key, out data);
            string itemType_key;
            data.TryGetString(itemTypeKey, out itemType_key);
            GDEDataManager.DataDictionary.TryGetCustom<string, object, GDEItemTypeData>(itemType_key, out this._itemType);
            itemType = GDEDataManager.GetCustom<GDEItemTypeData>(this._key + "_" + itemTypeKey, this._itemType);
            // Same cascade for the item-type link: after re-resolving, the linked entry is reset
            // as a whole.
            itemType.ResetAll();
        }

        /// <summary>
        /// Order matters: every stored key is reset first, then both link resets re-resolve and
        /// cascade, and only then are all fields reloaded.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(this._key, goodCountKey);
            GDEDataManager.ResetToDefault(this._key, unlockTypeKey);
            GDEDataManager.ResetToDefault(this._key, itemTypeKey);
            GDEDataManager.ResetToDefault(this._key, firstPurchaseListOrderKey);
            GDEDataManager.ResetToDefault(this._key, outletsPurchaseListOrderKey);
            GDEDataManager.ResetToDefault(this._key, coinKey);
            GDEDataManager.ResetToDefault(this._key, usdKey);
            GDEDataManager.ResetToDefault(this._key, purchaseIdKey);
            GDEDataManager.ResetToDefault(this._key, firstPurchaseUnlockKey);
            GDEDataManager.ResetToDefault(this._key, firstPurchaseIconKey);
            GDEDataManager.ResetToDefault(this._key, infoKey);
            // These calls come after the key resets, so the links are resolved from restored data
            // rather than from the old saved links.
            Reset_unlockType();
            Reset_itemType();
            Dictionary<string, object> data;
            GDEDataManager.Get(this._key, out data);
            // Reloading last replaces every field, including those touched by the link resets,
            // with dictionary-plus-saved values in the same precedence as initial loading.
            this.LoadFromDict(this._key, data);
        }

    }
}
