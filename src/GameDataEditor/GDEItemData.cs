using UnityEngine;
using System.Collections.Generic;

namespace GameDataEditor
{
	/// <summary>
	/// Data record for one garage item (a paint, a wheel or an image): whether it is unlocked, its
	/// price, its icon, the resource it applies and, for a paint, its color.
	/// </summary>
	[System.Serializable]
	public class GDEItemData : IGDEData, IGDEPropertyIcon, IGDEPropertyIsunlcok
	{
		[SerializeField]
		bool _isunlcok;
		[SerializeField]
		int _money;
		[SerializeField]
		string _icon;
		[SerializeField]
		string _resouce;
		[SerializeField]
		Color _paintcolor;
		
		public GDEItemData ()
		{
			_key = string.Empty;
		}
		
		static string isunlcokKey = "isunlcok";
		static string moneyKey = "money";
		static string iconKey = "icon";
		static string resouceKey = "resouce";
		static string paintcolorKey = "paintcolor";
		public bool isunlcok
		{
			get{
				return _isunlcok;
			}
			set{
				if(_isunlcok != value)
				{
					_isunlcok = value;
					GDEDataManager.SetBool(_key + "_" + isunlcokKey, _isunlcok);
				}
			}
		}
		public int money
		{
			get{
				return _money;
			}
			set{
				if(_money != value)
				{
					_money = value;
					GDEDataManager.SetInt(_key + "_" + moneyKey, _money);
				}
			}
		}
		public string icon
		{
			get{
				return _icon;
			}
			set{
				if(_icon != value)
				{
					_icon = value;
					GDEDataManager.SetString(_key + "_" + iconKey, _icon);
				}
			}
		}
		public string resouce
		{
			get{
				return _resouce;
			}
			set{
				if(_resouce != value)
				{
					_resouce = value;
					GDEDataManager.SetString(_key + "_" + resouceKey, _resouce);
				}
			}
		}
		public Color paintcolor
		{
			get{
				return _paintcolor;
			}
			set{
				if(_paintcolor != value)
				{
					_paintcolor = value;
					GDEDataManager.SetColor(_key + "_" + paintcolorKey, _paintcolor);
				}
			}
		}
		/// <summary>
		/// Reads the design values from dict, then lets saved values override them. A null dict
		/// loads from saved data only.
		/// </summary>
		public override void LoadFromDict (string dataKey, Dictionary<string, object> dict)
		{
			_key = dataKey;
			if(dict == null)
			{
				LoadFromSavedData (dataKey);
				return;
			}
			dict.TryGetBool(isunlcokKey, out _isunlcok);
			dict.TryGetInt(moneyKey, out _money);
			dict.TryGetString(iconKey, out _icon);
			dict.TryGetString(resouceKey, out _resouce);
			dict.TryGetColor(paintcolorKey, out _paintcolor);
			LoadFromSavedData (dataKey);
		}
		
		/// <summary>
		/// A field with no saved entry keeps its current value, which is passed as the fallback.
		/// </summary>
		public override void LoadFromSavedData (string dataKey)
		{
			_key = dataKey;
			_isunlcok = GDEDataManager.GetBool(_key + "_" + isunlcokKey, _isunlcok);
			_money = GDEDataManager.GetInt(_key + "_" + moneyKey, _money);
			_icon = GDEDataManager.GetString(_key + "_" + iconKey, _icon);
			_resouce = GDEDataManager.GetString(_key + "_" + resouceKey, _resouce);
			_paintcolor = GDEDataManager.GetColor(_key + "_" + paintcolorKey, _paintcolor);
		}
		/// <summary>
		/// Clears every saved field of this record and reloads its design values.
		/// </summary>
		public void ResetAll ()
		{
			GDEDataManager.ResetToDefault(_key, isunlcokKey);
			GDEDataManager.ResetToDefault(_key, moneyKey);
			GDEDataManager.ResetToDefault(_key, iconKey);
			GDEDataManager.ResetToDefault(_key, resouceKey);
			GDEDataManager.ResetToDefault(_key, paintcolorKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			LoadFromDict (_key, dict);
		}
		
	}
}
