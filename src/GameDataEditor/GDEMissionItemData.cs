/*
 * Holds one mission item's values and mirrors each change into GDEDataManager under a key made of
 * the item's _key, an underscore and the field name. The scalar properties write through when
 * their value changes. The two lists are public fields that reach the manager only when
 * Set_LimitSkill or Set_RequireSkill is called. LoadFromDict fills the fields from a dictionary
 * and then reads saved data through LoadFromSavedData. The Reset_ methods call the manager's
 * ResetToDefault and then re-read the field from the dictionary the manager returns; ResetAll does
 * this for every key and also resets each nested skill.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GameDataEditor
{
	[System.Serializable]
	public class GDEMissionItemData : IGDEData, IGDEPropertyGiveUpCost, IGDEPropertyIsComplete, IGDEPropertyLimitedRewardCost, IGDEPropertyLimitTime, IGDEPropertyMissionName, IGDEPropertyReward, IGDEPropertyStartPoint, IGDEPropertyTargetPoint, IGDEPropertyTextureID, IGDEPropertyTrailType
	{
		/// <summary>
		/// These backing fields are changed directly by the load and reset methods, which bypass
		/// the write-through setters, so loading or resetting never triggers a store call from this
		/// class.
		/// </summary>
		[SerializeField]
		bool _IsComplete;
		[SerializeField]
		int _Reward;
		[SerializeField]
		int _TrailType;
		[SerializeField]
		int _TextureID;
		[SerializeField]
		int _GiveUpCost;
		[SerializeField]
		int _LimitedRewardCost;
		[SerializeField]
		float _LimitTime;
		[SerializeField]
		string _MissionName;
		[SerializeField]
		string _StartPoint;
		[SerializeField]
		string _TargetPoint;
		
		/// <summary>
		/// Setters used before LoadFromDict or LoadFromSavedData assign a real key build their
		/// composite keys from this empty prefix.
		/// </summary>
		public GDEMissionItemData ()
		{
			_key = string.Empty;
		}
		
		public GDEMissionItemData (string key)
		{
			_key = key;
		}
		
		/// <summary>
		/// Both lists are plain public fields, so adding or removing elements stores nothing. Call
		/// Set_LimitSkill or Set_RequireSkill after editing them.
		/// </summary>
		public List<int>	LimitSkill;
		public List<GDESkillData>	RequireSkill;
		/// <summary>
		/// Each name serves as the dictionary key and, after _key and an underscore, as the
		/// saved-data key; for _key Mission1 the reward is stored under Mission1_Reward.
		/// </summary>
		static string IsCompleteKey = "IsComplete";
		static string RewardKey = "Reward";
		static string TrailTypeKey = "TrailType";
		static string TextureIDKey = "TextureID";
		static string GiveUpCostKey = "GiveUpCost";
		static string LimitedRewardCostKey = "LimitedRewardCost";
		static string LimitTimeKey = "LimitTime";
		static string MissionNameKey = "MissionName";
		static string StartPointKey = "StartPoint";
		static string TargetPointKey = "TargetPoint";
		static string LimitSkillKey = "LimitSkill";
		static string RequireSkillKey = "RequireSkill";
		public bool IsComplete
		{
			get{
				return _IsComplete;
			}
			set{
				// Writing only on change means that assigning the value already held makes no call
				// to GDEDataManager.
				if(_IsComplete != value)
				{
					_IsComplete = value;
					GDEDataManager.SetBool(_key + "_" + IsCompleteKey, _IsComplete);
				}
			}
		}
		public int Reward
		{
			get{
				return _Reward;
			}
			set{
				if(_Reward != value)
				{
					_Reward = value;
					GDEDataManager.SetInt(_key + "_" + RewardKey, _Reward);
				}
			}
		}
		public int TrailType
		{
			get{
				return _TrailType;
			}
			set{
				if(_TrailType != value)
				{
					_TrailType = value;
					GDEDataManager.SetInt(_key + "_" + TrailTypeKey, _TrailType);
				}
			}
		}
		public int TextureID
		{
			get{
				return _TextureID;
			}
			set{
				if(_TextureID != value)
				{
					_TextureID = value;
					GDEDataManager.SetInt(_key + "_" + TextureIDKey, _TextureID);
				}
			}
		}
		public int GiveUpCost
		{
			get{
				return _GiveUpCost;
			}
			set{
				if(_GiveUpCost != value)
				{
					_GiveUpCost = value;
					GDEDataManager.SetInt(_key + "_" + GiveUpCostKey, _GiveUpCost);
				}
			}
		}
		public int LimitedRewardCost
		{
			get{
				return _LimitedRewardCost;
			}
			set{
				if(_LimitedRewardCost != value)
				{
					_LimitedRewardCost = value;
					GDEDataManager.SetInt(_key + "_" + LimitedRewardCostKey, _LimitedRewardCost);
				}
			}
		}
		public float LimitTime
		{
			get{
				return _LimitTime;
			}
			set{
				// The float is compared exactly, so any difference, however small, causes a store.
				if(_LimitTime != value)
				{
					_LimitTime = value;
					GDEDataManager.SetFloat(_key + "_" + LimitTimeKey, _LimitTime);
				}
			}
		}
		public string MissionName
		{
			get{
				return _MissionName;
			}
			set{
				if(_MissionName != value)
				{
					_MissionName = value;
					GDEDataManager.SetString(_key + "_" + MissionNameKey, _MissionName);
				}
			}
		}
		public string StartPoint
		{
			get{
				return _StartPoint;
			}
			set{
				if(_StartPoint != value)
				{
					_StartPoint = value;
					GDEDataManager.SetString(_key + "_" + StartPointKey, _StartPoint);
				}
			}
		}
		public string TargetPoint
		{
			get{
				return _TargetPoint;
			}
			set{
				if(_TargetPoint != value)
				{
					_TargetPoint = value;
					GDEDataManager.SetString(_key + "_" + TargetPointKey, _TargetPoint);
				}
			}
		}
		/// <summary>
		/// Stores the list's current contents under the composite key, for example
		/// Mission1_LimitSkill.
		/// </summary>
		public void Set_LimitSkill()
		{
			GDEDataManager.SetIntList(_key + "_" + LimitSkillKey, LimitSkill);
		}
		/// <summary>
		/// Works like Set_LimitSkill, but stores the skills as a custom list of data objects.
		/// </summary>
		public void Set_RequireSkill()
		{
			GDEDataManager.SetCustomList<GDESkillData>(_key + "_" + RequireSkillKey, RequireSkill);
		}
		public override void LoadFromDict (string dataKey, Dictionary<string, object> dict)
		{
			_key = dataKey;
			// With no dictionary, the fields are read only from saved data, and their current
			// values are passed along to each Get call.
			if(dict == null)
			{
				LoadFromSavedData (dataKey);
				return;
			}
			// Each TryGet call assigns its field through out before saved data is consulted.
			dict.TryGetBool(IsCompleteKey, out _IsComplete);
			dict.TryGetInt(RewardKey, out _Reward);
			dict.TryGetInt(TrailTypeKey, out _TrailType);
			dict.TryGetInt(TextureIDKey, out _TextureID);
			dict.TryGetInt(GiveUpCostKey, out _GiveUpCost);
			dict.TryGetInt(LimitedRewardCostKey, out _LimitedRewardCost);
			dict.TryGetFloat(LimitTimeKey, out _LimitTime);
			dict.TryGetString(MissionNameKey, out _MissionName);
			dict.TryGetString(StartPointKey, out _StartPoint);
			dict.TryGetString(TargetPointKey, out _TargetPoint);
			dict.TryGetIntList(LimitSkillKey, out LimitSkill);
			dict.TryGetCustomList(RequireSkillKey, out RequireSkill);
			// Runs after the dictionary reads, so each Get call receives the dictionary value as
			// its second argument along with the saved-data key.
			LoadFromSavedData (dataKey);
		}
		
		public override void LoadFromSavedData (string dataKey)
		{
			_key = dataKey;
			// For _key Mission1, this reads Mission1_IsComplete and passes the value just taken
			// from the dictionary.
			_IsComplete = GDEDataManager.GetBool(_key + "_" + IsCompleteKey, _IsComplete);
			_Reward = GDEDataManager.GetInt(_key + "_" + RewardKey, _Reward);
			_TrailType = GDEDataManager.GetInt(_key + "_" + TrailTypeKey, _TrailType);
			_TextureID = GDEDataManager.GetInt(_key + "_" + TextureIDKey, _TextureID);
			_GiveUpCost = GDEDataManager.GetInt(_key + "_" + GiveUpCostKey, _GiveUpCost);
			_LimitedRewardCost = GDEDataManager.GetInt(_key + "_" + LimitedRewardCostKey, _LimitedRewardCost);
			_LimitTime = GDEDataManager.GetFloat(_key + "_" + LimitTimeKey, _LimitTime);
			_MissionName = GDEDataManager.GetString(_key + "_" + MissionNameKey, _MissionName);
			_StartPoint = GDEDataManager.GetString(_key + "_" + StartPointKey, _StartPoint);
			_TargetPoint = GDEDataManager.GetString(_key + "_" + TargetPointKey, _TargetPoint);
			LimitSkill = GDEDataManager.GetIntList(_key + "_" + LimitSkillKey, LimitSkill);
			RequireSkill = GDEDataManager.GetCustomList<GDESkillData>(_key + "_" + RequireSkillKey, RequireSkill);
		}
		/// <summary>
		/// Resets the key through the manager, then reads the field back from the manager's
		/// dictionary. The setter is bypassed, so this read writes nothing back.
		/// </summary>
		public void Reset_IsComplete()
		{
			GDEDataManager.ResetToDefault(_key, IsCompleteKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetBool(IsCompleteKey, out _IsComplete);
		}
		public void Reset_Reward()
		{
			GDEDataManager.ResetToDefault(_key, RewardKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(RewardKey, out _Reward);
		}
		public void Reset_TrailType()
		{
			GDEDataManager.ResetToDefault(_key, TrailTypeKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(TrailTypeKey, out _TrailType);
		}
		public void Reset_TextureID()
		{
			GDEDataManager.ResetToDefault(_key, TextureIDKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(TextureIDKey, out _TextureID);
		}
		public void Reset_GiveUpCost()
		{
			GDEDataManager.ResetToDefault(_key, GiveUpCostKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(GiveUpCostKey, out _GiveUpCost);
		}
		public void Reset_LimitedRewardCost()
		{
			GDEDataManager.ResetToDefault(_key, LimitedRewardCostKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(LimitedRewardCostKey, out _LimitedRewardCost);
		}
		public void Reset_LimitTime()
		{
			GDEDataManager.ResetToDefault(_key, LimitTimeKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(LimitTimeKey, out _LimitTime);
		}
		public void Reset_MissionName()
		{
			GDEDataManager.ResetToDefault(_key, MissionNameKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(MissionNameKey, out _MissionName);
		}
		public void Reset_StartPoint()
		{
			GDEDataManager.ResetToDefault(_key, StartPointKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(StartPointKey, out _StartPoint);
		}
		public void Reset_TargetPoint()
		{
			GDEDataManager.ResetToDefault(_key, TargetPointKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(TargetPointKey, out _TargetPoint);
		}
		public void Reset_LimitSkill()
		{
			GDEDataManager.ResetToDefault(_key, LimitSkillKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetIntList(LimitSkillKey, out LimitSkill);
		}
		/// <summary>
		/// Unlike the scalar resets, this method also re-reads the list from saved data and calls
		/// ResetAll on every skill in it. That call carries the reset into each nested skill
		/// record.
		/// </summary>
		public void Reset_RequireSkill()
		{
			GDEDataManager.ResetToDefault(_key, RequireSkillKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetCustomList(RequireSkillKey, out RequireSkill);
			RequireSkill = GDEDataManager.GetCustomList<GDESkillData>(_key + "_" + RequireSkillKey, RequireSkill);
			RequireSkill.ForEach(x=>x.ResetAll());
		}
		
		/// <summary>
		/// Resets all twelve keys of this item first. Reset_RequireSkill then repeats the
		/// RequireSkill reset and resets each skill in the list. Finally, LoadFromDict reloads
		/// every field from the manager's dictionary and reads saved data again.
		/// </summary>
		public void ResetAll ()
		{
			GDEDataManager.ResetToDefault(_key, MissionNameKey);
			GDEDataManager.ResetToDefault(_key, StartPointKey);
			GDEDataManager.ResetToDefault(_key, TargetPointKey);
			GDEDataManager.ResetToDefault(_key, LimitTimeKey);
			GDEDataManager.ResetToDefault(_key, RewardKey);
			GDEDataManager.ResetToDefault(_key, RequireSkillKey);
			GDEDataManager.ResetToDefault(_key, TrailTypeKey);
			GDEDataManager.ResetToDefault(_key, TextureIDKey);
			GDEDataManager.ResetToDefault(_key, LimitSkillKey);
			GDEDataManager.ResetToDefault(_key, IsCompleteKey);
			GDEDataManager.ResetToDefault(_key, GiveUpCostKey);
			GDEDataManager.ResetToDefault(_key, LimitedRewardCostKey);
			Reset_RequireSkill ();
			// The per-key resets changed values only inside the manager. This reload brings the
			// object's own fields back in line with them.
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			LoadFromDict (_key, dict);
		}
		
	}
}
