/*
 * Holds one skill entry of the game data as typed, serializable fields and keeps them in step with
 * GDEDataManager. LoadFromDict first seeds the values from the entry's data dictionary.
 * LoadFromSavedData then overrides each one that has a per-entry saved value, falling back to the
 * seeded value when nothing was saved. Each property setter writes a changed value to the manager
 * under a key built from the entry key, an underscore and the field name. The Reset methods ask
 * the manager to restore defaults and then re-read the affected fields from the entry's
 * dictionary.
 */
namespace GameDataEditor
{
    using System;
    using System.Collections.Generic;

    using UnityEngine;

    /// <summary>
    /// Each persisted value pairs a serialized backing field with a static name string. That name
    /// is both the lookup key inside the entry's dictionary and the suffix of the saved key.
    /// </summary>
    [Serializable]
    public class GDESkillData: IGDEData, IGDEPropertyDescribleText, IGDEPropertyIconpath, IGDEPropertyIsUnlocked, IGDEPropertyMaxLevel, IGDEPropertyMoneyBuy, IGDEPropertyNowSkillLevel, IGDEPropertyPurchaseId, IGDEPropertyRewardAdd, IGDEPropertySkillName
    {
        /// <summary>
        /// The key stays empty here, so setters and resets address no real entry until LoadFromDict
        /// or LoadFromSavedData assigns one.
        /// </summary>
        public GDESkillData()
        {
            this._key = string.Empty;
        }

        /// <summary>
        /// Binds the instance to an entry key up front; the fields keep their type defaults until
        /// one of the Load methods runs.
        /// </summary>
        public GDESkillData (string key)
        {
            this._key = key;
        }

        [SerializeField]
        private bool _IsUnlocked;

        /// <summary>
        /// Example: for entry key "Skill1" the saved value lives under "Skill1_IsUnlocked", while
        /// the dictionary field is read under plain "IsUnlocked".
        /// </summary>
        private static string IsUnlockedKey = "IsUnlocked";

        public bool IsUnlocked
        {
            get
            {
                return this._IsUnlocked;
            }
            set
            {
                // A write happens only on an actual change; assigning the current value leaves
                // saved data untouched.
                if (this._IsUnlocked != value)
                {
                    this._IsUnlocked = value;
                    // Writing through the manager is what lets the new value win over the
                    // dictionary value on a later LoadFromSavedData. Assigning the backing field
                    // directly would change only this object.
                    GDEDataManager.SetBool(this._key + "_" + IsUnlockedKey, this._IsUnlocked);
                }
            }
        }

        [SerializeField]
        private int _NowSkillLevel;

        private static string NowSkillLevelKey = "NowSkillLevel";

        /// <summary>
        /// Nothing here ties NowSkillLevel to MaxLevel; any int is accepted and saved as is.
        /// </summary>
        public int NowSkillLevel
        {
            get
            {
                return this._NowSkillLevel;
            }
            set
            {
                if (this._NowSkillLevel != value)
                {
                    this._NowSkillLevel = value;
                    GDEDataManager.SetInt(this._key + "_" + NowSkillLevelKey, this._NowSkillLevel);
                }
            }
        }

        [SerializeField]
        private int _MaxLevel;

        private static string MaxLevelKey = "MaxLevel";

        public int MaxLevel
        {
            get
            {
                return this._MaxLevel;
            }
            set
            {
                if (this._MaxLevel != value)
                {
                    this._MaxLevel = value;
                    GDEDataManager.SetInt(this._key + "_" + MaxLevelKey, this._MaxLevel);
                }
            }
        }

        [SerializeField]
        private float _RewardAdd;

        private static string RewardAddKey = "RewardAdd";

        public float RewardAdd
        {
            get
            {
                return this._RewardAdd;
            }
            set
            {
                // Float comparison is exact, so a value that differs only in its last bit still
                // counts as a change and is written.
                if (this._RewardAdd != value)
                {
                    this._RewardAdd = value;
                    GDEDataManager.SetFloat(this._key + "_" + RewardAddKey, this._RewardAdd);
                }
            }
        }

        [SerializeField]
        private float _moneyBuy;

        private static string moneyBuyKey = "moneyBuy";

        public float moneyBuy
        {
            get
            {
                return this._moneyBuy;
            }
            set
            {
                if (this._moneyBuy != value)
                {
                    this._moneyBuy = value;
                    GDEDataManager.SetFloat(this._key + "_" + moneyBuyKey, this._moneyBuy);
                }
            }
        }

        [SerializeField]
        private string _Iconpath;

        private static string IconpathKey = "Iconpath";

        public string Iconpath
        {
            get
            {
                return this._Iconpath;
            }
            set
            {
                // String != compares contents, so an equal string from another source triggers no
                // write, while null versus empty does count as a change.
                if (this._Iconpath != value)
                {
                    this._Iconpath = value;
                    GDEDataManager.SetString(this._key + "_" + IconpathKey, this._Iconpath);
                }
            }
        }

        [SerializeField]
        private string _DescribleText;

        private static string DescribleTextKey = "DescribleText";

        public string DescribleText
        {
            get
            {
                return this._DescribleText;
            }
            set
            {
                if (this._DescribleText != value)
                {
                    this._DescribleText = value;
                    GDEDataManager.SetString(this._key + "_" + DescribleTextKey, this._DescribleText);
                }
            }
        }

        [SerializeField]
        private string _SkillName;

        private static string SkillNameKey = "SkillName";

        public string SkillName
        {
            get
            {
                return this._SkillName;
            }
            set
            {
                if (this._SkillName != value)
                {
                    this._SkillName = value;
                    GDEDataManager.SetString(this._key + "_" + SkillNameKey, this._SkillName);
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

        /// <summary>
        /// Builds the final state in two layers: the dictionary supplies base values, then
        /// LoadFromSavedData replaces each one that has a saved counterpart.
        /// </summary>
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            this._key = dataKey;
            // With no dictionary only saved values are applied, and any field without a saved
            // value keeps what it already held.
            if (dict == null)
            {
                this.LoadFromSavedData(dataKey);
            }
            else
            {
                // The out arguments write straight into the backing fields, bypassing the setters,
                // so loading writes nothing back to the manager.
                dict.TryGetBool(IsUnlockedKey, out this._IsUnlocked);
                dict.TryGetInt(NowSkillLevelKey, out this._NowSkillLevel);
                dict.TryGetInt(MaxLevelKey, out this._MaxLevel);
                dict.TryGetFloat(RewardAddKey, out this._RewardAdd);
                dict.TryGetFloat(moneyBuyKey, out this._moneyBuy);
                dict.TryGetString(IconpathKey, out this._Iconpath);
                dict.TryGetString(DescribleTextKey, out this._DescribleText);
                dict.TryGetString(SkillNameKey, out this._SkillName);
                dict.TryGetString(purchaseIdKey, out this._purchaseId);
                
                // This call must come after the dictionary reads, because each saved lookup uses
                // the field's current value as its fallback.
                this.LoadFromSavedData(dataKey);
            }
        }

        /// <summary>
        /// Each Get call passes the current field value as the default, so an unsaved field keeps
        /// what it had. For example, NowSkillLevel 2 from the dictionary stays 2 unless
        /// "Skill1_NowSkillLevel" was saved.
        /// </summary>
        public override void LoadFromSavedData (string dataKey)
        {
            // Rebinding the key here makes later setters and resets target this entry.
            this._key = dataKey;
            this._IsUnlocked = GDEDataManager.GetBool(this._key + "_" + IsUnlockedKey, this._IsUnlocked);
            this._NowSkillLevel = GDEDataManager.GetInt(this._key + "_" + NowSkillLevelKey, this._NowSkillLevel);
            this._MaxLevel = GDEDataManager.GetInt(this._key + "_" + MaxLevelKey, this._MaxLevel);
            this._RewardAdd = GDEDataManager.GetFloat(this._key + "_" + RewardAddKey, this._RewardAdd);
            this._moneyBuy = GDEDataManager.GetFloat(this._key + "_" + moneyBuyKey, this._moneyBuy);
            this._Iconpath = GDEDataManager.GetString(this._key + "_" + IconpathKey, this._Iconpath);
            this._DescribleText = GDEDataManager.GetString(this._key + "_" + DescribleTextKey, this._DescribleText);
            this._SkillName = GDEDataManager.GetString(this._key + "_" + SkillNameKey, this._SkillName);
            this._purchaseId = GDEDataManager.GetString(this._key + "_" + purchaseIdKey, this._purchaseId);
        }

        /// <summary>
        /// Restores one field: the manager resets the stored value for this entry and field, and
        /// the field is then re-read from the entry's dictionary as returned by Get.
        /// </summary>
        public void Reset_IsUnlocked()
        {
            GDEDataManager.ResetToDefault(this._key, IsUnlockedKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(this._key, out data);
            // This assigns the backing field directly, so no setter write follows the reset.
            data.TryGetBool(IsUnlockedKey, out this._IsUnlocked);
        }

        public void Reset_NowSkillLevel()
        {
            GDEDataManager.ResetToDefault(this._key, NowSkillLevelKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(this._key, out data);
            data.TryGetInt(NowSkillLevelKey, out this._NowSkillLevel);
        }

        public void Reset_MaxLevel()
        {
            GDEDataManager.ResetToDefault(this._key, MaxLevelKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(this._key, out data);
            data.TryGetInt(MaxLevelKey, out this._MaxLevel);
        }

        public void Reset_RewardAdd()
        {
            GDEDataManager.ResetToDefault(this._key, RewardAddKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(this._key, out data);
            data.TryGetFloat(RewardAddKey, out this._RewardAdd);
        }

        public void Reset_moneyBuy()
        {
            GDEDataManager.ResetToDefault(this._key, moneyBuyKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(this._key, out data);
            data.TryGetFloat(moneyBuyKey, out this._moneyBuy);
        }

        public void Reset_Iconpath()
        {
            GDEDataManager.ResetToDefault(this._key, IconpathKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(this._key, out data);
            data.TryGetString(IconpathKey, out this._Iconpath);
        }

        public void Reset_DescribleText()
        {
            GDEDataManager.ResetToDefault(this._key, DescribleTextKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(this._key, out data);
            data.TryGetString(DescribleTextKey, out this._DescribleText);
        }

        public void Reset_SkillName()
        {
            GDEDataManager.ResetToDefault(this._key, SkillNameKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(this._key, out data);
            data.TryGetString(SkillNameKey, out this._SkillName);
        }

        /// <summary>
        /// purchaseId uses the same field name as in GDEUnLockItemData. The saved key is prefixed
        /// with this entry's own key, so the two classes share a saved value only when their entry
        /// keys match.
        /// </summary>
        public void Reset_purchaseId()
        {
            GDEDataManager.ResetToDefault(this._key, purchaseIdKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(this._key, out data);
            data.TryGetString(purchaseIdKey, out this._purchaseId);
        }

        /// <summary>
        /// Resets every stored field of the entry, then reloads all fields at once so the object
        /// matches the manager again.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(this._key, IconpathKey);
            GDEDataManager.ResetToDefault(this._key, NowSkillLevelKey);
            GDEDataManager.ResetToDefault(this._key, MaxLevelKey);
            GDEDataManager.ResetToDefault(this._key, IsUnlockedKey);
            GDEDataManager.ResetToDefault(this._key, DescribleTextKey);
            GDEDataManager.ResetToDefault(this._key, SkillNameKey);
            GDEDataManager.ResetToDefault(this._key, RewardAddKey);
            GDEDataManager.ResetToDefault(this._key, purchaseIdKey);
            GDEDataManager.ResetToDefault(this._key, moneyBuyKey);
            Dictionary<string, object> data;
            GDEDataManager.Get(this._key, out data);
            // Reloading through LoadFromDict also reapplies saved values on top, so the reset
            // state follows the same precedence as initial loading.
            this.LoadFromDict(this._key, data);
        }

    }
}
