/*
 * Holds one special-offer entry: a flag, three int durations, an icon name, one linked
 * GDEUnLockItemData and a list of them. The plain fields follow the same pattern as the other data
 * classes: load, save on change and reset, with keys formed from the entry key, an underscore and
 * the field name. The entry's dictionary stores the linked item as the name of another entry,
 * which is resolved through GDEDataManager.DataDictionary, while the list is read from the
 * dictionary directly. ResetAll cascades through Reset_unLockItem and Reset_items, which call
 * ResetAll on the nested items before the entry reloads itself.
 */
namespace GameDataEditor
{
    using System;
    using System.Collections.Generic;

    using UnityEngine;

    [Serializable]
    public class GDESpecialOfferData: IGDEData, IGDEPropertyAvailable, IGDEPropertyIcon, IGDEPropertyNormalWaitTime, IGDEPropertyPurchaseWaitTime, IGDEPropertyShowDuration, IGDEPropertyUnLockItem
    {
        public GDESpecialOfferData()
        {
            this._key = string.Empty;
        }

        public GDESpecialOfferData (string key)
        {
            this._key = key;
        }

        [SerializeField]
        private bool _available;

        private static string availableKey = "available";

        public bool available
        {
            get
            {
                return this._available;
            }
            set
            {
                if (this._available != value)
                {
                    this._available = value;
                    GDEDataManager.SetBool(this._key + "_" + availableKey, this._available);
                }
            }
        }

        [SerializeField]
        private int _showDuration;

        private static string showDurationKey = "showDuration";

        /// <summary>
        /// Only a plain int is stored; the code attaches no unit or range to showDuration,
        /// normalWaitTime or purchaseWaitTime.
        /// </summary>
        public int showDuration
        {
            get
            {
                return this._showDuration;
            }
            set
            {
                if (this._showDuration != value)
                {
                    this._showDuration = value;
                    GDEDataManager.SetInt(this._key + "_" + showDurationKey, this._showDuration);
                }
            }
        }

        [SerializeField]
        private int _normalWaitTime;

        private static string normalWaitTimeKey = "normalWaitTime";

        public int normalWaitTime
        {
            get
            {
                return this._normalWaitTime;
            }
            set
            {
                if (this._normalWaitTime != value)
                {
                    this._normalWaitTime = value;
                    GDEDataManager.SetInt(this._key + "_" + normalWaitTimeKey, this._normalWaitTime);
                }
            }
        }

        [SerializeField]
        private int _purchaseWaitTime;

        private static string purchaseWaitTimeKey = "purchaseWaitTime";

        public int purchaseWaitTime
        {
            get
            {
                return this._purchaseWaitTime;
            }
            set
            {
                if (this._purchaseWaitTime != value)
                {
                    this._purchaseWaitTime = value;
                    GDEDataManager.SetInt(this._key + "_" + purchaseWaitTimeKey, this._purchaseWaitTime);
                }
            }
        }

        [SerializeField]
        private string _icon;

        private static string iconKey = "icon";

        public string icon
        {
            get
            {
                return this._icon;
            }
            set
            {
                if (this._icon != value)
                {
                    this._icon = value;
                    GDEDataManager.SetString(this._key + "_" + iconKey, this._icon);
                }
            }
        }

        [SerializeField]
        private GDEUnLockItemData _unLockItem;

        private static string unLockItemKey = "unLockItem";

        public GDEUnLockItemData unLockItem
        {
            get
            {
                return this._unLockItem;
            }
            set
            {
                if (this._unLockItem != value)
                {
                    this._unLockItem = value;
                    // SetCustom saves the linked object under "<key>_unLockItem". The item's own
                    // fields are still saved separately by its own setters under its own key.
                    GDEDataManager.SetCustom<GDEUnLockItemData>(this._key + "_" + unLockItemKey, this._unLockItem);
                }
            }
        }

        /// <summary>
        /// The list has no setter, so adding, removing or replacing elements is not saved until
        /// Set_items is called.
        /// </summary>
        public List<GDEUnLockItemData> items;

        private static string itemsKey = "items";

        /// <summary>
        /// Writes the whole current list under "&lt;key&gt;_items"; call it after any change to
        /// items.
        /// </summary>
        public void Set_items ()
        {
            GDEDataManager.SetCustomList<GDEUnLockItemData>(this._key + "_" + itemsKey, this.items);
        }

        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            this._key = dataKey;
            // Without a dictionary, the link and the list come only from saved data, with their
            // current values as fallback.
            if (dict == null)
            {
                this.LoadFromSavedData(dataKey);
            }
            else
            {
                dict.TryGetBool(availableKey, out this._available);
                dict.TryGetInt(showDurationKey, out this._showDuration);
                dict.TryGetInt(normalWaitTimeKey, out this._normalWaitTime);
                dict.TryGetInt(purchaseWaitTimeKey, out this._purchaseWaitTime);
                dict.TryGetString(iconKey, out this._icon);
                // The dictionary holds only the name of another entry. That name is looked up in
                // GDEDataManager.DataDictionary to obtain the linked item.
                string unLockItem_key;
                dict.TryGetString(unLockItemKey, out unLockItem_key);
                GDEDataManager.DataDictionary.TryGetCustom<string, object, GDEUnLockItemData>(unLockItem_key, out this._unLockItem);
                // Unlike unLockItem, the list is read from this entry's own dictionary rather than
                // through DataDictionary.
                dict.TryGetCustomList<string, object, GDEUnLockItemData>(itemsKey, out items);
                
                this.LoadFromSavedData(dataKey);
            }
        }

        public override void LoadFromSavedData (string dataKey)
        {
            this._key = dataKey;
            // Every lookup key is built fresh from _key, so rebinding the key here moves all later
            // reads and writes to the new entry.
            this._available = GDEDataManager.GetBool(this._key + "_" + availableKey, this._available);
            this._showDuration = GDEDataManager.GetInt(this._key + "_" + showDurationKey, this._showDuration);
            this._normalWaitTime = GDEDataManager.GetInt(this._key + "_" + normalWaitTimeKey, this._normalWaitTime);
            this._purchaseWaitTime = GDEDataManager.GetInt(this._key + "_" + purchaseWaitTimeKey, this._purchaseWaitTime);
            this._icon = GDEDataManager.GetString(this._key + "_" + iconKey, this._icon);
            // Saved custom values override the resolved link and the dictionary list just as
            // simple fields are overridden, with the current object as fallback.
            this._unLockItem = GDEDataManager.GetCustom<GDEUnLockItemData>(this._key + "_" + unLockItemKey, this._unLockItem);
            this.items = GDEDataManager.GetCustomList<GDEUnLockItemData>(this._key + "_" + itemsKey, this.items);
        }

        public void Reset_available()
        {
            GDEDataManager.ResetToDefault(this._key, availableKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(this._key, out data);
            data.TryGetBool(availableKey, out this._available);
        }

        public void Reset_showDuration()
        {
            GDEDataManager.ResetToDefault(this._key, showDurationKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(this._key, out data);
            data.TryGetInt(showDurationKey, out this._showDuration);
        }

        public void Reset_normalWaitTime()
        {
            GDEDataManager.ResetToDefault(this._key, normalWaitTimeKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(this._key, out data);
            data.TryGetInt(normalWaitTimeKey, out this._normalWaitTime);
        }

        public void Reset_purchaseWaitTime()
        {
            GDEDataManager.ResetToDefault(this._key, purchaseWaitTimeKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(this._key, out data);
            data.TryGetInt(purchaseWaitTimeKey, out this._purchaseWaitTime);
        }

        public void Reset_icon()
        {
            GDEDataManager.ResetToDefault(this._key, iconKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(this._key, out data);
            data.TryGetString(iconKey, out this._icon);
        }

        /// <summary>
        /// Rebuilds the link from defaults: resets the stored link, re-resolves it from the
        /// dictionary, overlays any saved link and finally resets the linked item's own fields.
        /// </summary>
        public void Reset_unLockItem ()
        {
            GDEDataManager.ResetToDefault(this._key, unLockItemKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(this._key, out data);
            string unLockItem_key;
            data.TryGetString(unLockItemKey, out unLockItem_key);
            GDEDataManager.DataDictionary.TryGetCustom<string, object, GDEUnLockItemData>(unLockItem_key, out this._unLockItem);
            // This assignment goes through the property. If != reports the saved result as
            // different from the resolved object, the setter writes it back under
            // "<key>_unLockItem".
            unLockItem = GDEDataManager.GetCustom<GDEUnLockItemData>(this._key + "_" + unLockItemKey, this._unLockItem);
            // Cascades the reset into the linked entry, so its values return to defaults as well,
            // not just the link.
            unLockItem.ResetAll();
        }

        public void Reset_items ()
        {
            GDEDataManager.ResetToDefault(this._key, itemsKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(this._key, out data);
            // The list is rebuilt from the dictionary and then replaced by the saved list if one
            // exists. The resulting list is the one whose elements receive ResetAll.
            data.TryGetCustomList<string, object, GDEUnLockItemData>(itemsKey, out items);
            items = GDEDataManager.GetCustomList<GDEUnLockItemData>(this._key + "_" + itemsKey, this.items);
            this.items.ForEach(x => x.ResetAll());
        }

        /// <summary>
        /// Order matters: all stored keys are reset first, then the nested resets rebuild the link
        /// and the list, and only then does LoadFromDict reload every field.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(this._key, iconKey);
            GDEDataManager.ResetToDefault(this._key, availableKey);
            GDEDataManager.ResetToDefault(this._key, itemsKey);
            GDEDataManager.ResetToDefault(this._key, unLockItemKey);
            GDEDataManager.ResetToDefault(this._key, showDurationKey);
            GDEDataManager.ResetToDefault(this._key, normalWaitTimeKey);
            GDEDataManager.ResetToDefault(this._key, purchaseWaitTimeKey);
            Reset_unLockItem();
            Reset_items();
            Dictionary<string, object> data;
            GDEDataManager.Get(this._key, out data);
            // Reloading last replaces any field changed by the nested resets with
            // dictionary-plus-saved values, using the same precedence as initial loading.
            this.LoadFromDict(this._key, data);
        }

    }
}
