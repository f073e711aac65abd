/*
 * Holds the state of one car record, keeping each value in a private serialized field and copying
 * every change into GDEDataManager's saved data. The saved key is built from the record key and
 * the field name. LoadFromDict fills the fields from a record dictionary and then lets
 * LoadFromSavedData lay any saved values over them, so saved progress replaces the dictionary
 * defaults. The scalar and object properties save in their setters when the value changes. The
 * three item lists are public fields that are written only when the matching Set_ method is
 * called. The Reset_ methods and ResetAll restore defaults and then reload the cached fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace GameDataEditor
{
    /// <summary>
    /// Implements IGDEData plus one property interface per stored value. Every setter, Set_ and
    /// Reset_ method builds its keys from _key, so set a record key first, through the keyed
    /// constructor or a load call. With an empty key, speed would be saved under "_speed".
    /// </summary>
    [Serializable]
    public class GDECarData : IGDEData,		
    	IGDEPropertyDiamonOilAdd,		
    	IGDEPropertyHandl,		
    	IGDEPropertyHandlAdd,		
    	IGDEPropertyIsunlcok,		
    	IGDEPropertyMoneyOilAdd,		
    	IGDEPropertyNowimage,		
    	IGDEPropertyNowLevel,		
    	IGDEPropertyNowpaint,		
    	IGDEPropertyNowwheel,		
    	IGDEPropertyNumber,		
    	IGDEPropertyOilAdd,		
    	IGDEPropertyOilAutoAdd,		
    	IGDEPropertyOilCarCost,		
    	IGDEPropertyOilCarNow,		
    	IGDEPropertyOilEffect,		
    	IGDEPropertyOilEffectAdd,		
    	IGDEPropertyOilForever,		
    	IGDEPropertyOilForeverkey,		
    	IGDEPropertyOilStart,		
    	IGDEPropertyRemainCoin,		
    	IGDEPropertySpeed,		
    	IGDEPropertySpeedAdd,		
    	IGDEPropertyTempimage,		
    	IGDEPropertyTemppaint,		
    	IGDEPropertyTempwheel,		
    	IGDEPropertyToshow,		
    	IGDEPropertyUnLockItem,		
    	IGDEPropertyUpDateMoney
    {
        /// <summary>
        /// Cached value behind isunlcok. Like every field below, it is filled by LoadFromDict,
        /// LoadFromSavedData or a Reset_ method, and the getters read it without asking the data
        /// manager.
        /// </summary>
        [UnityEngine.SerializeField]
        private bool _isunlcok;
        
        /// <summary>
        /// This and the following int fields are written with SetInt and read back with GetInt or
        /// TryGetInt.
        /// </summary>
        [UnityEngine.SerializeField]
        private int _number;
        
        [UnityEngine.SerializeField]
        private int _nowLevel;
        
        [UnityEngine.SerializeField]
        private int _upDateMoney;
        
        [UnityEngine.SerializeField]
        private int _oilStart;
        
        [UnityEngine.SerializeField]
        private int _oilAdd;
        
        [UnityEngine.SerializeField]
        private int _oilEffect;
        
        [UnityEngine.SerializeField]
        private int _oilEffectAdd;
        
        [UnityEngine.SerializeField]
        private int _oilCarCost;
        
        [UnityEngine.SerializeField]
        private int _remainCoin;
        
        /// <summary>
        /// This and the following float fields use SetFloat, GetFloat and TryGetFloat.
        /// </summary>
        [UnityEngine.SerializeField]
        private float _speed;
        
        [UnityEngine.SerializeField]
        private float _handl;
        
        [UnityEngine.SerializeField]
        private float _speedAdd;
        
        [UnityEngine.SerializeField]
        private float _handlAdd;
        
        [UnityEngine.SerializeField]
        private float _oilCarNow;
        
        [UnityEngine.SerializeField]
        private float _oilAutoAdd;
        
        [UnityEngine.SerializeField]
        private float _moneyOilAdd;
        
        [UnityEngine.SerializeField]
        private float _diamonOilAdd;
        
        /// <summary>
        /// This and the following string fields use SetString, GetString and TryGetString.
        /// </summary>
        [UnityEngine.SerializeField]
        private string _toshow;
        
        [UnityEngine.SerializeField]
        private string _oilForeverkey;
        
        [UnityEngine.SerializeField]
        private string _oilForever;
        
        /// <summary>
        /// Holds a linked data object rather than a plain value. In the record dictionary it
        /// appears as a string naming another entry, which is resolved through
        /// GDEDataManager.DataDictionary when loading.
        /// </summary>
        [UnityEngine.SerializeField]
        private GDEUnLockItemData _unLockItem;
        
        /// <summary>
        /// This and the five GDEItemData fields after it load, save and reset in the same way as
        /// _unLockItem, each under its own key.
        /// </summary>
        [UnityEngine.SerializeField]
        private GDEItemData _temppaint;
        
        [UnityEngine.SerializeField]
        private GDEItemData _nowpaint;
        
        [UnityEngine.SerializeField]
        private GDEItemData _tempwheel;
        
        [UnityEngine.SerializeField]
        private GDEItemData _nowwheel;
        
        [UnityEngine.SerializeField]
        private GDEItemData _tempimage;
        
        [UnityEngine.SerializeField]
        private GDEItemData _nowimage;

        /// <summary>
        /// Has no setter, unlike the properties. Adding, removing or replacing items here is not
        /// saved until Set_paint_list is called.
        /// </summary>
        public List<GDEItemData> paint_list;
	
        /// <summary>
        /// Saved only by Set_wheel_list, in the same way as paint_list.
        /// </summary>
        public List<GDEItemData> wheel_list;
	
        /// <summary>
        /// Saved only by Set_image_list, in the same way as paint_list.
        /// </summary>
        public List<GDEItemData> image_list;
	
        
		/// <summary>
		/// Starts with an empty record key. Until LoadFromDict or LoadFromSavedData sets one, every
		/// saved key begins with just the underscore, for example "_number".
		/// </summary>
		public GDECarData()
		{
			_key = string.Empty;
		}
		
		/// <summary>
		/// Stores the record key as given. The fields keep their type defaults (false, 0, 0f, null)
		/// until a load call fills them.
		/// </summary>
		public GDECarData(string key)
		{
			_key = key;
		}
		
		/// <summary>
		/// Each of these names is both the entry name inside the record dictionary and the suffix
		/// of the saved key. With record key "car1", isunlcok is saved under "car1_isunlcok".
		/// Changing a name stops existing dictionaries and saved values from being read for that
		/// field.
		/// </summary>
		private static string isunlcokKey = "isunlcok";
		
		private static string numberKey = "number";
		
		private static string nowLevelKey = "nowLevel";
		
		private static string upDateMoneyKey = "upDateMoney";
		
		private static string oilStartKey = "oilStart";
		
		private static string oilAddKey = "oilAdd";
		
		private static string oilEffectKey = "oilEffect";
		
		private static string oilEffectAddKey = "oilEffectAdd";
		
		private static string oilCarCostKey = "oilCarCost";
		
		private static string remainCoinKey = "remainCoin";
		
		private static string speedKey = "speed";
		
		private static string handlKey = "handl";
		
		private static string speedAddKey = "speedAdd";
		
		private static string handlAddKey = "handlAdd";
		
		private static string oilCarNowKey = "oilCarNow";
		
		private static string oilAutoAddKey = "oilAutoAdd";
		
		private static string moneyOilAddKey = "moneyOilAdd";
		
		private static string diamonOilAddKey = "diamonOilAdd";
		
		private static string toshowKey = "toshow";
		
		private static string oilForeverkeyKey = "oilForeverkey";
		
		private static string oilForeverKey = "oilForever";
		
		private static string unLockItemKey = "unLockItem";
		
		private static string temppaintKey = "temppaint";
		
		private static string nowpaintKey = "nowpaint";
		
		private static string tempwheelKey = "tempwheel";
		
		private static string nowwheelKey = "nowwheel";
		
		private static string tempimageKey = "tempimage";
		
		private static string nowimageKey = "nowimage";
		
		/// <summary>
		/// The list names follow the same rule, so paint_list for "car1" is saved under
		/// "car1_paint_list".
		/// </summary>
		private static string paint_listKey = "paint_list";
		
		private static string wheel_listKey = "wheel_list";
		
		private static string image_listKey = "image_list";
		

        /// <summary>
        /// The setter saves only when the new value differs, so repeating an assignment does not
        /// rewrite saved data. The getter only returns the field.
        /// </summary>
        public bool isunlcok
        {
            get { return _isunlcok; }
            set 
            {
                if(_isunlcok != value)
                {
                    _isunlcok = value;
                    // The key is built here rather than cached, so it always uses the current
                    // _key, including after a later load switches the record key.
                    GDEDataManager.SetBool(_key + "_" + isunlcokKey, _isunlcok);
                }
            }
        }

        /// <summary>
        /// Same save-on-change pattern as isunlcok, through SetInt.
        /// </summary>
        public int number
        {
            get { return _number; }
            set 
            {
                if(_number != value)
                {
                    _number = value;
                    GDEDataManager.SetInt(_key + "_" + numberKey, _number);
                }
            }
        }

        /// <summary>
        /// Same save-on-change pattern, through SetInt.
        /// </summary>
        public int nowLevel
        {
            get { return _nowLevel; }
            set 
            {
                if(_nowLevel != value)
                {
                    _nowLevel = value;
                    GDEDataManager.SetInt(_key + "_" + nowLevelKey, _nowLevel);
                }
            }
        }

        /// <summary>
        /// Same save-on-change pattern, through SetInt.
        /// </summary>
        public int upDateMoney
        {
            get { return _upDateMoney; }
            set 
            {
                if(_upDateMoney != value)
                {
                    _upDateMoney = value;
                    GDEDataManager.SetInt(_key + "_" + upDateMoneyKey, _upDateMoney);
                }
            }
        }

        public int oilStart
        {
            get { return _oilStart; }
            set 
            {
                if(_oilStart != value)
                {
                    _oilStart = value;
                    GDEDataManager.SetInt(_key + "_" + oilStartKey, _oilStart);
                }
            }
        }

        public int oilAdd
        {
            get { return _oilAdd; }
            set 
            {
                if(_oilAdd != value)
                {
                    _oilAdd = value;
                    GDEDataManager.SetInt(_key + "_" + oilAddKey, _oilAdd);
                }
            }
        }

        public int oilEffect
        {
            get { return _oilEffect; }
            set 
            {
                if(_oilEffect != value)
                {
                    _oilEffect = value;
                    GDEDataManager.SetInt(_key + "_" + oilEffectKey, _oilEffect);
                }
            }
        }

        public int oilEffectAdd
        {
            get { return _oilEffectAdd; }
            set 
            {
                if(_oilEffectAdd != value)
                {
                    _oilEffectAdd = value;
                    GDEDataManager.SetInt(_key + "_" + oilEffectAddKey, _oilEffectAdd);
                }
            }
        }

        public int oilCarCost
        {
            get { return _oilCarCost; }
            set 
            {
                if(_oilCarCost != value)
                {
                    _oilCarCost = value;
                    GDEDataManager.SetInt(_key + "_" + oilCarCostKey, _oilCarCost);
                }
            }
        }

        public int remainCoin
        {
            get { return _remainCoin; }
            set 
            {
                if(_remainCoin != value)
                {
                    _remainCoin = value;
                    GDEDataManager.SetInt(_key + "_" + remainCoinKey, _remainCoin);
                }
            }
        }

        /// <summary>
        /// Floats are compared exactly. Assigning 1.5f twice saves once, while 1.5f followed by
        /// 1.5000001f saves again.
        /// </summary>
        public float speed
        {
            get { return _speed; }
            set 
            {
                if(_speed != value)
                {
                    _speed = value;
                    GDEDataManager.SetFloat(_key + "_" + speedKey, _speed);
                }
            }
        }

        /// <summary>
        /// Same exact float comparison and save as speed.
        /// </summary>
        public float handl
        {
            get { return _handl; }
            set 
            {
                if(_handl != value)
                {
                    _handl = value;
                    GDEDataManager.SetFloat(_key + "_" + handlKey, _handl);
                }
            }
        }

        public float speedAdd
        {
            get { return _speedAdd; }
            set 
            {
                if(_speedAdd != value)
                {
                    _speedAdd = value;
                    GDEDataManager.SetFloat(_key + "_" + speedAddKey, _speedAdd);
                }
            }
        }

        public float handlAdd
        {
            get { return _handlAdd; }
            set 
            {
                if(_handlAdd != value)
                {
                    _handlAdd = value;
                    GDEDataManager.SetFloat(_key + "_" + handlAddKey, _handlAdd);
                }
            }
        }

        /// <summary>
        /// Same exact float comparison and save as speed.
        /// </summary>
        public float oilCarNow
        {
            get { return _oilCarNow; }
            set 
            {
                if(_oilCarNow != value)
                {
                    _oilCarNow = value;
                    GDEDataManager.SetFloat(_key + "_" + oilCarNowKey, _oilCarNow);
                }
            }
        }

        public float oilAutoAdd
        {
            get { return _oilAutoAdd; }
            set 
            {
                if(_oilAutoAdd != value)
                {
                    _oilAutoAdd = value;
                    GDEDataManager.SetFloat(_key + "_" + oilAutoAddKey, _oilAutoAdd);
                }
            }
        }

        public float moneyOilAdd
        {
            get { return _moneyOilAdd; }
            set 
            {
                if(_moneyOilAdd != value)
                {
                    _moneyOilAdd = value;
                    GDEDataManager.SetFloat(_key + "_" + moneyOilAddKey, _moneyOilAdd);
                }
            }
        }

        public float diamonOilAdd
        {
            get { return _diamonOilAdd; }
            set 
            {
                if(_diamonOilAdd != value)
                {
                    _diamonOilAdd = value;
                    GDEDataManager.SetFloat(_key + "_" + diamonOilAddKey, _diamonOilAdd);
                }
            }
        }

        /// <summary>
        /// C# compares strings by content here, so assigning an equal string held in a different
        /// instance does not save. Changing from a non-null value to null passes null to SetString.
        /// </summary>
        public string toshow
        {
            get { return _toshow; }
            set 
            {
                if(_toshow != value)
                {
                    _toshow = value;
                    GDEDataManager.SetString(_key + "_" + toshowKey, _toshow);
                }
            }
        }

        /// <summary>
        /// Same content comparison and save as toshow.
        /// </summary>
        public string oilForeverkey
        {
            get { return _oilForeverkey; }
            set 
            {
                if(_oilForeverkey != value)
                {
                    _oilForeverkey = value;
                    GDEDataManager.SetString(_key + "_" + oilForeverkeyKey, _oilForeverkey);
                }
            }
        }

        /// <summary>
        /// Same content comparison and save as toshow.
        /// </summary>
        public string oilForever
        {
            get { return _oilForever; }
            set 
            {
                if(_oilForever != value)
                {
                    _oilForever = value;
                    GDEDataManager.SetString(_key + "_" + oilForeverKey, _oilForever);
                }
            }
        }

        /// <summary>
        /// The setter hands the object itself to SetCustom&lt;GDEUnLockItemData&gt; under this
        /// record's key, after the != comparison finds the new value different.
        /// </summary>
        public GDEUnLockItemData unLockItem
        {
            get { return _unLockItem; }
            set 
            {
                if(_unLockItem != value)
                {
                    _unLockItem = value;
                    GDEDataManager.SetCustom<GDEUnLockItemData>(_key + "_" + unLockItemKey, _unLockItem);
                }
            }
        }

        /// <summary>
        /// Same pattern as unLockItem, for GDEItemData under the temppaint key.
        /// </summary>
        public GDEItemData temppaint
        {
            get { return _temppaint; }
            set 
            {
                if(_temppaint != value)
                {
                    _temppaint = value;
                    GDEDataManager.SetCustom<GDEItemData>(_key + "_" + temppaintKey, _temppaint);
                }
            }
        }

        /// <summary>
        /// Same pattern as unLockItem, for the nowpaint key.
        /// </summary>
        public GDEItemData nowpaint
        {
            get { return _nowpaint; }
            set 
            {
                if(_nowpaint != value)
                {
                    _nowpaint = value;
                    GDEDataManager.SetCustom<GDEItemData>(_key + "_" + nowpaintKey, _nowpaint);
                }
            }
        }

        /// <summary>
        /// Same pattern as unLockItem, for the tempwheel key.
        /// </summary>
        public GDEItemData tempwheel
        {
            get { return _tempwheel; }
            set 
            {
                if(_tempwheel != value)
                {
                    _tempwheel = value;
                    GDEDataManager.SetCustom<GDEItemData>(_key + "_" + tempwheelKey, _tempwheel);
                }
            }
        }

        /// <summary>
        /// Same pattern as unLockItem, for the nowwheel key.
        /// </summary>
        public GDEItemData nowwheel
        {
            get { return _nowwheel; }
            set 
            {
                if(_nowwheel != value)
                {
                    _nowwheel = value;
                    GDEDataManager.SetCustom<GDEItemData>(_key + "_" + nowwheelKey, _nowwheel);
                }
            }
        }

        /// <summary>
        /// Same pattern as unLockItem, for the tempimage key.
        /// </summary>
        public GDEItemData tempimage
        {
            get { return _tempimage; }
            set 
            {
                if(_tempimage != value)
                {
                    _tempimage = value;
                    GDEDataManager.SetCustom<GDEItemData>(_key + "_" + tempimageKey, _tempimage);
                }
            }
        }

        /// <summary>
        /// Same pattern as unLockItem, for the nowimage key.
        /// </summary>
        public GDEItemData nowimage
        {
            get { return _nowimage; }
            set 
            {
                if(_nowimage != value)
                {
                    _nowimage = value;
                    GDEDataManager.SetCustom<GDEItemData>(_key + "_" + nowimageKey, _nowimage);
                }
            }
        }

        
		
		/// <summary>
		/// Writes the whole current paint_list under this record's key. Call it after changing the
		/// list. A later LoadFromSavedData reads back the last list written, or keeps the
		/// dictionary list if none was ever written.
		/// </summary>
		public void Set_paint_list()
		{
			GDEDataManager.SetCustomList<GDEItemData>(_key + "_" + paint_listKey, paint_list);		
		}
		
        
		
		/// <summary>
		/// Writes the whole current wheel_list, just as Set_paint_list does for paint_list.
		/// </summary>
		public void Set_wheel_list()
		{
			GDEDataManager.SetCustomList<GDEItemData>(_key + "_" + wheel_listKey, wheel_list);		
		}
		
        
		
		/// <summary>
		/// Writes the whole current image_list, just as Set_paint_list does for paint_list.
		/// </summary>
		public void Set_image_list()
		{
			GDEDataManager.SetCustomList<GDEItemData>(_key + "_" + image_listKey, image_list);		
		}
		

        
        /// <summary>
        /// Loads the record in two layers: dictionary defaults first, then saved values on top. It
        /// is also how ResetAll reloads the object after a reset.
        /// </summary>
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            // Set before anything else, so LoadFromSavedData and any later setter use the new
            // record key.
            _key = dataKey;

            // With no dictionary, only saved values are read, and each falls back to what the
            // field already holds. On a new object those fallbacks are the type defaults.
            if (dict == null)
                LoadFromSavedData(dataKey);
            else
            {
                // Each TryGet writes straight into the backing field and skips the setter, so
                // loading never triggers a save.
                dict.TryGetBool(isunlcokKey, out _isunlcok);				
                dict.TryGetInt(numberKey, out _number);				
                dict.TryGetInt(nowLevelKey, out _nowLevel);				
                dict.TryGetInt(upDateMoneyKey, out _upDateMoney);				
                dict.TryGetInt(oilStartKey, out _oilStart);				
                dict.TryGetInt(oilAddKey, out _oilAdd);				
                dict.TryGetInt(oilEffectKey, out _oilEffect);				
                dict.TryGetInt(oilEffectAddKey, out _oilEffectAdd);				
                dict.TryGetInt(oilCarCostKey, out _oilCarCost);				
                dict.TryGetInt(remainCoinKey, out _remainCoin);				
                dict.TryGetFloat(speedKey, out _speed);				
                dict.TryGetFloat(handlKey, out _handl);				
                dict.TryGetFloat(speedAddKey, out _speedAdd);				
                dict.TryGetFloat(handlAddKey, out _handlAdd);				
                dict.TryGetFloat(oilCarNowKey, out _oilCarNow);				
                dict.TryGetFloat(oilAutoAddKey, out _oilAutoAdd);				
                dict.TryGetFloat(moneyOilAddKey, out _moneyOilAdd);				
                dict.TryGetFloat(diamonOilAddKey, out _diamonOilAdd);				
                dict.TryGetString(toshowKey, out _toshow);				
                dict.TryGetString(oilForeverkeyKey, out _oilForeverkey);				
                dict.TryGetString(oilForeverKey, out _oilForever);				
                // The dictionary holds a string name for the linked object, not the object itself.
                // If "unLockItem" holds "lockA", the field receives the object registered as
                // "lockA" in DataDictionary.
                string unLockItemKeyKey;
				dict.TryGetString(unLockItemKey, out unLockItemKeyKey);
				GDEDataManager.DataDictionary.TryGetCustom<GDEUnLockItemData>(unLockItemKeyKey, out _unLockItem);				
                // The six GDEItemData references below are resolved in the same way, each through
                // its own name string.
                string temppaintKeyKey;
				dict.TryGetString(temppaintKey, out temppaintKeyKey);
				GDEDataManager.DataDictionary.TryGetCustom<GDEItemData>(temppaintKeyKey, out _temppaint);				
                string nowpaintKeyKey;
				dict.TryGetString(nowpaintKey, out nowpaintKeyKey);
				GDEDataManager.DataDictionary.TryGetCustom<GDEItemData>(nowpaintKeyKey, out _nowpaint);				
                string tempwheelKeyKey;
				dict.TryGetString(tempwheelKey, out tempwheelKeyKey);
				GDEDataManager.DataDictionary.TryGetCustom<GDEItemData>(tempwheelKeyKey, out _tempwheel);				
                string nowwheelKeyKey;
				dict.TryGetString(nowwheelKey, out nowwheelKeyKey);
				GDEDataManager.DataDictionary.TryGetCustom<GDEItemData>(nowwheelKeyKey, out _nowwheel);				
                string tempimageKeyKey;
				dict.TryGetString(tempimageKey, out tempimageKeyKey);
				GDEDataManager.DataDictionary.TryGetCustom<GDEItemData>(tempimageKeyKey, out _tempimage);				
                string nowimageKeyKey;
				dict.TryGetString(nowimageKey, out nowimageKeyKey);
				GDEDataManager.DataDictionary.TryGetCustom<GDEItemData>(nowimageKeyKey, out _nowimage);				
                // Lists are read straight from the record dictionary as item lists, not resolved
                // through DataDictionary.
                dict.TryGetCustomList<GDEItemData>(paint_listKey , out paint_list);
                dict.TryGetCustomList<GDEItemData>(wheel_listKey , out wheel_list);
                dict.TryGetCustomList<GDEItemData>(image_listKey , out image_list);
                // Runs last so that saved values replace dictionary values. If the dictionary
                // gives speed 10 and "car1_speed" is saved as 12, speed ends at 12. With nothing
                // saved it stays at 10.
                LoadFromSavedData(dataKey);
            }
        }

        /// <summary>
        /// Each read passes the current field as the fallback, so the result depends on what the
        /// fields held before. Called alone, any value never saved keeps its previous field value.
        /// </summary>
        public override void LoadFromSavedData(string dataKey)
        {
            // Set here as well, so the method also works when called directly rather than through
            // LoadFromDict.
            _key = dataKey;
            _isunlcok = GDEDataManager.GetBool(_key + "_" + isunlcokKey, _isunlcok);            
            _number = GDEDataManager.GetInt(_key + "_" + numberKey, _number);            
            _nowLevel = GDEDataManager.GetInt(_key + "_" + nowLevelKey, _nowLevel);            
            _upDateMoney = GDEDataManager.GetInt(_key + "_" + upDateMoneyKey, _upDateMoney);            
            _oilStart = GDEDataManager.GetInt(_key + "_" + oilStartKey, _oilStart);            
            _oilAdd = GDEDataManager.GetInt(_key + "_" + oilAddKey, _oilAdd);            
            _oilEffect = GDEDataManager.GetInt(_key + "_" + oilEffectKey, _oilEffect);            
            _oilEffectAdd = GDEDataManager.GetInt(_key + "_" + oilEffectAddKey, _oilEffectAdd);            
            _oilCarCost = GDEDataManager.GetInt(_key + "_" + oilCarCostKey, _oilCarCost);            
            _remainCoin = GDEDataManager.GetInt(_key + "_" + remainCoinKey, _remainCoin);            
            _speed = GDEDataManager.GetFloat(_key + "_" + speedKey, _speed);            
            _handl = GDEDataManager.GetFloat(_key + "_" + handlKey, _handl);            
            _speedAdd = GDEDataManager.GetFloat(_key + "_" + speedAddKey, _speedAdd);            
            _handlAdd = GDEDataManager.GetFloat(_key + "_" + handlAddKey, _handlAdd);            
            _oilCarNow = GDEDataManager.GetFloat(_key + "_" + oilCarNowKey, _oilCarNow);            
            _oilAutoAdd = GDEDataManager.GetFloat(_key + "_" + oilAutoAddKey, _oilAutoAdd);            
            _moneyOilAdd = GDEDataManager.GetFloat(_key + "_" + moneyOilAddKey, _moneyOilAdd);            
            _diamonOilAdd = GDEDataManager.GetFloat(_key + "_" + diamonOilAddKey, _diamonOilAdd);            
            _toshow = GDEDataManager.GetString(_key + "_" + toshowKey, _toshow);            
            _oilForeverkey = GDEDataManager.GetString(_key + "_" + oilForeverkeyKey, _oilForeverkey);            
            _oilForever = GDEDataManager.GetString(_key + "_" + oilForeverKey, _oilForever);            
            // Object references are read from this record's saved key, not looked up by name as
            // LoadFromDict does.
            _unLockItem = GDEDataManager.GetCustom<GDEUnLockItemData>(_key + "_" + unLockItemKey, _unLockItem);                      
            _temppaint = GDEDataManager.GetCustom<GDEItemData>(_key + "_" + temppaintKey, _temppaint);                      
            _nowpaint = GDEDataManager.GetCustom<GDEItemData>(_key + "_" + nowpaintKey, _nowpaint);                      
            _tempwheel = GDEDataManager.GetCustom<GDEItemData>(_key + "_" + tempwheelKey, _tempwheel);                      
            _nowwheel = GDEDataManager.GetCustom<GDEItemData>(_key + "_" + nowwheelKey, _nowwheel);                      
            _tempimage = GDEDataManager.GetCustom<GDEItemData>(_key + "_" + tempimageKey, _tempimage);                      
            _nowimage = GDEDataManager.GetCustom<GDEItemData>(_key + "_" + nowimageKey, _nowimage);                      
            // The list fields are reassigned to whatever GetCustomList returns. Read paint_list,
            // wheel_list and image_list again after a load instead of keeping earlier references.
            paint_list = GDEDataManager.GetCustomList<GDEItemData>(_key + "_" + paint_listKey, paint_list);
            wheel_list = GDEDataManager.GetCustomList<GDEItemData>(_key + "_" + wheel_listKey, wheel_list);
            image_list = GDEDataManager.GetCustomList<GDEItemData>(_key + "_" + image_listKey, image_list);
        }

        
		/// <summary>
		/// Calls ResetToDefault for this one value, then reads it back from the record dictionary
		/// returned by Get. The field is written through out, so the setter does not run and no
		/// save is made.
		/// </summary>
		public void Reset_isunlcok()
		{
			GDEDataManager.ResetToDefault(_key, isunlcokKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            dict.TryGetBool(isunlcokKey, out _isunlcok);
		}
		
        
		/// <summary>
		/// Resets number like Reset_isunlcok, reading it back as an int.
		/// </summary>
		public void Reset_number()
		{
			GDEDataManager.ResetToDefault(_key, numberKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(numberKey, out _number);
		}
		
        
		/// <summary>
		/// Resets nowLevel the same way, read back as an int.
		/// </summary>
		public void Reset_nowLevel()
		{
			GDEDataManager.ResetToDefault(_key, nowLevelKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(nowLevelKey, out _nowLevel);
		}
		
        
		/// <summary>
		/// Resets upDateMoney the same way, read back as an int.
		/// </summary>
		public void Reset_upDateMoney()
		{
			GDEDataManager.ResetToDefault(_key, upDateMoneyKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(upDateMoneyKey, out _upDateMoney);
		}
		
        
		/// <summary>
		/// Resets oilStart the same way, read back as an int.
		/// </summary>
		public void Reset_oilStart()
		{
			GDEDataManager.ResetToDefault(_key, oilStartKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(oilStartKey, out _oilStart);
		}
		
        
		/// <summary>
		/// Resets oilAdd the same way, read back as an int.
		/// </summary>
		public void Reset_oilAdd()
		{
			GDEDataManager.ResetToDefault(_key, oilAddKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(oilAddKey, out _oilAdd);
		}
		
        
		/// <summary>
		/// Resets oilEffect the same way, read back as an int.
		/// </summary>
		public void Reset_oilEffect()
		{
			GDEDataManager.ResetToDefault(_key, oilEffectKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(oilEffectKey, out _oilEffect);
		}
		
        
		/// <summary>
		/// Resets oilEffectAdd the same way, read back as an int.
		/// </summary>
		public void Reset_oilEffectAdd()
		{
			GDEDataManager.ResetToDefault(_key, oilEffectAddKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(oilEffectAddKey, out _oilEffectAdd);
		}
		
        
		/// <summary>
		/// Resets oilCarCost the same way, read back as an int.
		/// </summary>
		public void Reset_oilCarCost()
		{
			GDEDataManager.ResetToDefault(_key, oilCarCostKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(oilCarCostKey, out _oilCarCost);
		}
		
        
		/// <summary>
		/// Resets remainCoin the same way, read back as an int.
		/// </summary>
		public void Reset_remainCoin()
		{
			GDEDataManager.ResetToDefault(_key, remainCoinKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(remainCoinKey, out _remainCoin);
		}
		
        
		/// <summary>
		/// Resets speed the same way, read back as a float.
		/// </summary>
		public void Reset_speed()
		{
			GDEDataManager.ResetToDefault(_key, speedKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(speedKey, out _speed);
		}
		
        
		/// <summary>
		/// Resets handl the same way, read back as a float.
		/// </summary>
		public void Reset_handl()
		{
			GDEDataManager.ResetToDefault(_key, handlKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(handlKey, out _handl);
		}
		
        
		/// <summary>
		/// Resets speedAdd the same way, read back as a float.
		/// </summary>
		public void Reset_speedAdd()
		{
			GDEDataManager.ResetToDefault(_key, speedAddKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(speedAddKey, out _speedAdd);
		}
		
        
		/// <summary>
		/// Resets handlAdd the same way, read back as a float.
		/// </summary>
		public void Reset_handlAdd()
		{
			GDEDataManager.ResetToDefault(_key, handlAddKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(handlAddKey, out _handlAdd);
		}
		
        
		/// <summary>
		/// Resets oilCarNow the same way, read back as a float.
		/// </summary>
		public void Reset_oilCarNow()
		{
			GDEDataManager.ResetToDefault(_key, oilCarNowKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(oilCarNowKey, out _oilCarNow);
		}
		
        
		/// <summary>
		/// Resets oilAutoAdd the same way, read back as a float.
		/// </summary>
		public void Reset_oilAutoAdd()
		{
			GDEDataManager.ResetToDefault(_key, oilAutoAddKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(oilAutoAddKey, out _oilAutoAdd);
		}
		
        
		/// <summary>
		/// Resets moneyOilAdd the same way, read back as a float.
		/// </summary>
		public void Reset_moneyOilAdd()
		{
			GDEDataManager.ResetToDefault(_key, moneyOilAddKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(moneyOilAddKey, out _moneyOilAdd);
		}
		
        
		/// <summary>
		/// Resets diamonOilAdd the same way, read back as a float.
		/// </summary>
		public void Reset_diamonOilAdd()
		{
			GDEDataManager.ResetToDefault(_key, diamonOilAddKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(diamonOilAddKey, out _diamonOilAdd);
		}
		
        
		/// <summary>
		/// Resets toshow the same way, read back as a string.
		/// </summary>
		public void Reset_toshow()
		{
			GDEDataManager.ResetToDefault(_key, toshowKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            dict.TryGetString(toshowKey, out _toshow);
		}
		
        
		/// <summary>
		/// Resets oilForeverkey the same way, read back as a string.
		/// </summary>
		public void Reset_oilForeverkey()
		{
			GDEDataManager.ResetToDefault(_key, oilForeverkeyKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            dict.TryGetString(oilForeverkeyKey, out _oilForeverkey);
		}
		
        
		/// <summary>
		/// Resets oilForever the same way, read back as a string.
		/// </summary>
		public void Reset_oilForever()
		{
			GDEDataManager.ResetToDefault(_key, oilForeverKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            dict.TryGetString(oilForeverKey, out _oilForever);
		}
		
        
		/// <summary>
		/// Resets both the link and the linked object's own values. It resolves the default object
		/// by name as LoadFromDict does, lets any saved object override it, and then calls ResetAll
		/// on the result.
		/// </summary>
		public void Reset_unLockItem()
		{
            GDEDataManager.ResetToDefault(_key, unLockItemKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            string unLockItemKeyKey;
			dict.TryGetString(unLockItemKey, out unLockItemKeyKey);
			// Writes the field directly with the default object, so the comparison in the next
			// line's setter is made against it.
			GDEDataManager.DataDictionary.TryGetCustom<GDEUnLockItemData>(unLockItemKeyKey, out _unLockItem);
			// Goes through the property. The setter saves only when GetCustom returns an object
			// that differs from the resolved default.
			unLockItem = GDEDataManager.GetCustom<GDEUnLockItemData>(_key + "_" + unLockItemKey, _unLockItem);
			// Resets every value of the linked object as well, so the reset reaches into the other
			// record.
			unLockItem.ResetAll();			
		}
		
        
		/// <summary>
		/// Same steps as Reset_unLockItem, for temppaint.
		/// </summary>
		public void Reset_temppaint()
		{
            GDEDataManager.ResetToDefault(_key, temppaintKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            string temppaintKeyKey;
			dict.TryGetString(temppaintKey, out temppaintKeyKey);
			GDEDataManager.DataDictionary.TryGetCustom<GDEItemData>(temppaintKeyKey, out _temppaint);
			temppaint = GDEDataManager.GetCustom<GDEItemData>(_key + "_" + temppaintKey, _temppaint);
			temppaint.ResetAll();			
		}
		
        
		/// <summary>
		/// Same steps as Reset_unLockItem, for nowpaint.
		/// </summary>
		public void Reset_nowpaint()
		{
            GDEDataManager.ResetToDefault(_key, nowpaintKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            string nowpaintKeyKey;
			dict.TryGetString(nowpaintKey, out nowpaintKeyKey);
			GDEDataManager.DataDictionary.TryGetCustom<GDEItemData>(nowpaintKeyKey, out _nowpaint);
			nowpaint = GDEDataManager.GetCustom<GDEItemData>(_key + "_" + nowpaintKey, _nowpaint);
			nowpaint.ResetAll();			
		}
		
        
		/// <summary>
		/// Same steps as Reset_unLockItem, for tempwheel.
		/// </summary>
		public void Reset_tempwheel()
		{
            GDEDataManager.ResetToDefault(_key, tempwheelKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            string tempwheelKeyKey;
			dict.TryGetString(tempwheelKey, out tempwheelKeyKey);
			GDEDataManager.DataDictionary.TryGetCustom<GDEItemData>(tempwheelKeyKey, out _tempwheel);
			tempwheel = GDEDataManager.GetCustom<GDEItemData>(_key + "_" + tempwheelKey, _tempwheel);
			tempwheel.ResetAll();			
		}
		
        
		/// <summary>
		/// Same steps as Reset_unLockItem, for nowwheel.
		/// </summary>
		public void Reset_nowwheel()
		{
            GDEDataManager.ResetToDefault(_key, nowwheelKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            string nowwheelKeyKey;
			dict.TryGetString(nowwheelKey, out nowwheelKeyKey);
			GDEDataManager.DataDictionary.TryGetCustom<GDEItemData>(nowwheelKeyKey, out _nowwheel);
			nowwheel = GDEDataManager.GetCustom<GDEItemData>(_key + "_" + nowwheelKey, _nowwheel);
			nowwheel.ResetAll();			
		}
		
        
		/// <summary>
		/// Same steps as Reset_unLockItem, for tempimage.
		/// </summary>
		public void Reset_tempimage()
		{
            GDEDataManager.ResetToDefault(_key, tempimageKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            string tempimageKeyKey;
			dict.TryGetString(tempimageKey, out tempimageKeyKey);
			GDEDataManager.DataDictionary.TryGetCustom<GDEItemData>(tempimageKeyKey, out _tempimage);
			tempimage = GDEDataManager.GetCustom<GDEItemData>(_key + "_" + tempimageKey, _tempimage);
			tempimage.ResetAll();			
		}
		
        
		/// <summary>
		/// Same steps as Reset_unLockItem, for nowimage.
		/// </summary>
		public void Reset_nowimage()
		{
            GDEDataManager.ResetToDefault(_key, nowimageKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
            string nowimageKeyKey;
			dict.TryGetString(nowimageKey, out nowimageKeyKey);
			GDEDataManager.DataDictionary.TryGetCustom<GDEItemData>(nowimageKeyKey, out _nowimage);
			nowimage = GDEDataManager.GetCustom<GDEItemData>(_key + "_" + nowimageKey, _nowimage);
			nowimage.ResetAll();			
		}
		
		
        
		/// <summary>
		/// Takes the default list from the record dictionary, lets a saved list replace it, and
		/// then resets each item. The list field is assigned directly, so this method makes no
		/// SetCustomList write.
		/// </summary>
		public void Reset_paint_list()
		{
            GDEDataManager.ResetToDefault(_key, paint_listKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetCustomList<GDEItemData>(paint_listKey, out paint_list);
			paint_list = GDEDataManager.GetCustomList<GDEItemData>(_key + "_" + paint_listKey, paint_list);
			// Calls ResetAll on every item in turn. An empty list does nothing here.
			paint_list.ForEach(x => x.ResetAll());
        }
		
        
		/// <summary>
		/// Same steps as Reset_paint_list, for wheel_list.
		/// </summary>
		public void Reset_wheel_list()
		{
            GDEDataManager.ResetToDefault(_key, wheel_listKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetCustomList<GDEItemData>(wheel_listKey, out wheel_list);
			wheel_list = GDEDataManager.GetCustomList<GDEItemData>(_key + "_" + wheel_listKey, wheel_list);
			wheel_list.ForEach(x => x.ResetAll());
        }
		
        
		/// <summary>
		/// Same steps as Reset_paint_list, for image_list.
		/// </summary>
		public void Reset_image_list()
		{
            GDEDataManager.ResetToDefault(_key, image_listKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetCustomList<GDEItemData>(image_listKey, out image_list);
			image_list = GDEDataManager.GetCustomList<GDEItemData>(_key + "_" + image_listKey, image_list);
			image_list.ForEach(x => x.ResetAll());
        }
		
		
        /// <summary>
        /// Resets all properties back to their default values.
        /// </summary>
        public void ResetAll()
        {
			// First calls ResetToDefault for every one of the 31 stored keys, in no particular
			// order.
			GDEDataManager.ResetToDefault(_key, isunlcokKey);
            GDEDataManager.ResetToDefault(_key, numberKey);
            GDEDataManager.ResetToDefault(_key, unLockItemKey);
            GDEDataManager.ResetToDefault(_key, speedKey);
            GDEDataManager.ResetToDefault(_key, handlKey);
            GDEDataManager.ResetToDefault(_key, nowLevelKey);
            GDEDataManager.ResetToDefault(_key, temppaintKey);
            GDEDataManager.ResetToDefault(_key, nowpaintKey);
            GDEDataManager.ResetToDefault(_key, tempwheelKey);
            GDEDataManager.ResetToDefault(_key, nowwheelKey);
            GDEDataManager.ResetToDefault(_key, tempimageKey);
            GDEDataManager.ResetToDefault(_key, nowimageKey);
            GDEDataManager.ResetToDefault(_key, toshowKey);
            GDEDataManager.ResetToDefault(_key, paint_listKey);
            GDEDataManager.ResetToDefault(_key, wheel_listKey);
            GDEDataManager.ResetToDefault(_key, image_listKey);
            GDEDataManager.ResetToDefault(_key, speedAddKey);
            GDEDataManager.ResetToDefault(_key, handlAddKey);
            GDEDataManager.ResetToDefault(_key, upDateMoneyKey);
            GDEDataManager.ResetToDefault(_key, oilStartKey);
            GDEDataManager.ResetToDefault(_key, oilAddKey);
            GDEDataManager.ResetToDefault(_key, oilEffectKey);
            GDEDataManager.ResetToDefault(_key, oilEffectAddKey);
            GDEDataManager.ResetToDefault(_key, oilCarCostKey);
            GDEDataManager.ResetToDefault(_key, oilCarNowKey);
            GDEDataManager.ResetToDefault(_key, oilAutoAddKey);
            GDEDataManager.ResetToDefault(_key, oilForeverkeyKey);
            GDEDataManager.ResetToDefault(_key, oilForeverKey);
            GDEDataManager.ResetToDefault(_key, moneyOilAddKey);
            GDEDataManager.ResetToDefault(_key, diamonOilAddKey);
            GDEDataManager.ResetToDefault(_key, remainCoinKey);
			// Then runs the per-field resets for the seven object references and the three lists.
			// These repeat ResetToDefault for their keys and also reset every nested object.
			Reset_unLockItem();            
			Reset_temppaint();            
			Reset_nowpaint();            
			Reset_tempwheel();            
			Reset_nowwheel();            
			Reset_tempimage();            
			Reset_nowimage();            
			Reset_paint_list();            
			Reset_wheel_list();            
			Reset_image_list();			
			
			// Finally reloads the whole object through LoadFromDict, so every cached field matches
			// the record dictionary with any remaining saved values on top. A null dictionary
			// makes LoadFromDict read saved data only.
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			LoadFromDict(_key, dict);
        }
    }
}
