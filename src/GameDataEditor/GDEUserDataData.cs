using UnityEngine;
using System.Collections.Generic;

namespace GameDataEditor
{
	/// <summary>
	/// The player's record (key "UserData"): cash, diamonds, experience, the current level number
	/// and the key of the current Car record. Saved keys follow "&lt;_key&gt;_&lt;field name&gt;".
	/// </summary>
	[System.Serializable]
	public class GDEUserDataData : IGDEData
	{
		[SerializeField]
		int _money;
		[SerializeField]
		int _diamond;
		[SerializeField]
		int _exp;
		[SerializeField]
		int _nowlevel;
		[SerializeField]
		string _nowcar;
		
		public GDEUserDataData ()
		{
			_key = string.Empty;
		}
		
		static string moneyKey = "money";
		static string diamondKey = "diamond";
		static string expKey = "exp";
		static string nowlevelKey = "nowlevel";
		static string nowcarKey = "nowcar";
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
		public int diamond
		{
			get{
				return _diamond;
			}
			set{
				if(_diamond != value)
				{
					_diamond = value;
					GDEDataManager.SetInt(_key + "_" + diamondKey, _diamond);
				}
			}
		}
		public int exp
		{
			get{
				return _exp;
			}
			set{
				if(_exp != value)
				{
					_exp = value;
					GDEDataManager.SetInt(_key + "_" + expKey, _exp);
				}
			}
		}
		public int nowlevel
		{
			get{
				return _nowlevel;
			}
			set{
				if(_nowlevel != value)
				{
					_nowlevel = value;
					GDEDataManager.SetInt(_key + "_" + nowlevelKey, _nowlevel);
				}
			}
		}
		public string nowcar
		{
			get{
				return _nowcar;
			}
			set{
				if(_nowcar != value)
				{
					_nowcar = value;
					GDEDataManager.SetString(_key + "_" + nowcarKey, _nowcar);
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
			dict.TryGetInt(moneyKey, out _money);
			dict.TryGetInt(diamondKey, out _diamond);
			dict.TryGetInt(expKey, out _exp);
			dict.TryGetInt(nowlevelKey, out _nowlevel);
			dict.TryGetString(nowcarKey, out _nowcar);
			LoadFromSavedData (dataKey);
		}
		
		/// <summary>
		/// A field with no saved entry keeps its current value, which is passed as the fallback.
		/// </summary>
		public override void LoadFromSavedData (string dataKey)
		{
			_key = dataKey;
			_money = GDEDataManager.GetInt(_key + "_" + moneyKey, _money);
			_diamond = GDEDataManager.GetInt(_key + "_" + diamondKey, _diamond);
			_exp = GDEDataManager.GetInt(_key + "_" + expKey, _exp);
			_nowlevel = GDEDataManager.GetInt(_key + "_" + nowlevelKey, _nowlevel);
			_nowcar = GDEDataManager.GetString(_key + "_" + nowcarKey, _nowcar);
		}
	}
}
