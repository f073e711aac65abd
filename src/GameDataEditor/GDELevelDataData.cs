using UnityEngine;
using System.Collections.Generic;

namespace GameDataEditor
{
	/// <summary>
	/// Data record for one career level (keys "level1", "level2", ...): whether it is unlocked, the
	/// best stars so far, the time limit, the star time thresholds and the rewards per new star.
	/// </summary>
	[System.Serializable]
	public class GDELevelDataData : IGDEData, IGDEPropertyIsunlcok
	{
		[SerializeField]
		bool _isunlcok;
		[SerializeField]
		int _nowStars;
		[SerializeField]
		float _Time;
		[SerializeField]
		float _g1st;
		[SerializeField]
		float _g2st;
		[SerializeField]
		float _g3st;
		[SerializeField]
		int _firdtDiamond;
		[SerializeField]
		int _money;
		
		public GDELevelDataData ()
		{
			_key = string.Empty;
		}
		
		static string isunlcokKey = "isunlcok";
		static string nowStarsKey = "nowStars";
		static string TimeKey = "Time";
		static string g1stKey = "g1st";
		static string g2stKey = "g2st";
		static string g3stKey = "g3st";
		static string firdtDiamondKey = "firdtDiamond";
		static string moneyKey = "money";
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
		public int nowStars
		{
			get{
				return _nowStars;
			}
			set{
				if(_nowStars != value)
				{
					_nowStars = value;
					GDEDataManager.SetInt(_key + "_" + nowStarsKey, _nowStars);
				}
			}
		}
		public float Time
		{
			get{
				return _Time;
			}
			set{
				if(_Time != value)
				{
					_Time = value;
					GDEDataManager.SetFloat(_key + "_" + TimeKey, _Time);
				}
			}
		}
		public float g1st
		{
			get{
				return _g1st;
			}
			set{
				if(_g1st != value)
				{
					_g1st = value;
					GDEDataManager.SetFloat(_key + "_" + g1stKey, _g1st);
				}
			}
		}
		public float g2st
		{
			get{
				return _g2st;
			}
			set{
				if(_g2st != value)
				{
					_g2st = value;
					GDEDataManager.SetFloat(_key + "_" + g2stKey, _g2st);
				}
			}
		}
		public float g3st
		{
			get{
				return _g3st;
			}
			set{
				if(_g3st != value)
				{
					_g3st = value;
					GDEDataManager.SetFloat(_key + "_" + g3stKey, _g3st);
				}
			}
		}
		public int firdtDiamond
		{
			get{
				return _firdtDiamond;
			}
			set{
				if(_firdtDiamond != value)
				{
					_firdtDiamond = value;
					GDEDataManager.SetInt(_key + "_" + firdtDiamondKey, _firdtDiamond);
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
			dict.TryGetInt(nowStarsKey, out _nowStars);
			dict.TryGetFloat(TimeKey, out _Time);
			dict.TryGetFloat(g1stKey, out _g1st);
			dict.TryGetFloat(g2stKey, out _g2st);
			dict.TryGetFloat(g3stKey, out _g3st);
			dict.TryGetInt(firdtDiamondKey, out _firdtDiamond);
			dict.TryGetInt(moneyKey, out _money);
			LoadFromSavedData (dataKey);
		}
		
		/// <summary>
		/// A field with no saved entry keeps its current value, which is passed as the fallback.
		/// </summary>
		public override void LoadFromSavedData (string dataKey)
		{
			_key = dataKey;
			_isunlcok = GDEDataManager.GetBool(_key + "_" + isunlcokKey, _isunlcok);
			_nowStars = GDEDataManager.GetInt(_key + "_" + nowStarsKey, _nowStars);
			_Time = GDEDataManager.GetFloat(_key + "_" + TimeKey, _Time);
			_g1st = GDEDataManager.GetFloat(_key + "_" + g1stKey, _g1st);
			_g2st = GDEDataManager.GetFloat(_key + "_" + g2stKey, _g2st);
			_g3st = GDEDataManager.GetFloat(_key + "_" + g3stKey, _g3st);
			_firdtDiamond = GDEDataManager.GetInt(_key + "_" + firdtDiamondKey, _firdtDiamond);
			_money = GDEDataManager.GetInt(_key + "_" + moneyKey, _money);
		}
		/// <summary>
		/// Clears every saved field of this record and reloads its design values.
		/// </summary>
		public void ResetAll ()
		{
			GDEDataManager.ResetToDefault(_key, isunlcokKey);
			GDEDataManager.ResetToDefault(_key, nowStarsKey);
			GDEDataManager.ResetToDefault(_key, TimeKey);
			GDEDataManager.ResetToDefault(_key, g1stKey);
			GDEDataManager.ResetToDefault(_key, g2stKey);
			GDEDataManager.ResetToDefault(_key, g3stKey);
			GDEDataManager.ResetToDefault(_key, firdtDiamondKey);
			GDEDataManager.ResetToDefault(_key, moneyKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			LoadFromDict (_key, dict);
		}
		
	}
}
