/*
 * Holds a mission point's factory name, logo path and list of mission items, and persists each one
 * through GDEDataManager under _key, an underscore and the field name. It loads in the same order
 * as GDEMissionItemData: dictionary values first, then saved data. Its resets cascade into every
 * contained mission item and, through them, into their required skills.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GameDataEditor
{
	[System.Serializable]
	public class GDEMissionPointData : IGDEData, IGDEPropertyFactoryName, IGDEPropertyLogoPath
	{
		[SerializeField]
		string _FactoryName;
		[SerializeField]
		string _LogoPath;
		
		public GDEMissionPointData ()
		{
			_key = string.Empty;
		}
		
		public GDEMissionPointData (string key)
		{
			_key = key;
		}
		
		/// <summary>
		/// Changing this list's contents stores nothing until Set_MissionItems is called.
		/// </summary>
		public List<GDEMissionItemData>	MissionItems;
		static string FactoryNameKey = "FactoryName";
		static string LogoPathKey = "LogoPath";
		static string MissionItemsKey = "MissionItems";
		public string FactoryName
		{
			get{
				return _FactoryName;
			}
			set{
				if(_FactoryName != value)
				{
					_FactoryName = value;
					GDEDataManager.SetString(_key + "_" + FactoryNameKey, _FactoryName);
				}
			}
		}
		public string LogoPath
		{
			get{
				return _LogoPath;
			}
			set{
				if(_LogoPath != value)
				{
					_LogoPath = value;
					GDEDataManager.SetString(_key + "_" + LogoPathKey, _LogoPath);
				}
			}
		}
		public void Set_MissionItems()
		{
			GDEDataManager.SetCustomList<GDEMissionItemData>(_key + "_" + MissionItemsKey, MissionItems);
		}
		public override void LoadFromDict (string dataKey, Dictionary<string, object> dict)
		{
			_key = dataKey;
			// A null dictionary skips straight to reading saved data under dataKey.
			if(dict == null)
			{
				LoadFromSavedData (dataKey);
				return;
			}
			dict.TryGetString(FactoryNameKey, out _FactoryName);
			dict.TryGetString(LogoPathKey, out _LogoPath);
			// The dictionary values are assigned first, so LoadFromSavedData receives them as the
			// second argument of its Get calls.
			dict.TryGetCustomList(MissionItemsKey, out MissionItems);
			LoadFromSavedData (dataKey);
		}
		
		public override void LoadFromSavedData (string dataKey)
		{
			_key = dataKey;
			_FactoryName = GDEDataManager.GetString(_key + "_" + FactoryNameKey, _FactoryName);
			_LogoPath = GDEDataManager.GetString(_key + "_" + LogoPathKey, _LogoPath);
			MissionItems = GDEDataManager.GetCustomList<GDEMissionItemData>(_key + "_" + MissionItemsKey, MissionItems);
		}
		public void Reset_FactoryName()
		{
			GDEDataManager.ResetToDefault(_key, FactoryNameKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(FactoryNameKey, out _FactoryName);
		}
		public void Reset_LogoPath()
		{
			GDEDataManager.ResetToDefault(_key, LogoPathKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(LogoPathKey, out _LogoPath);
		}
		/// <summary>
		/// Besides restoring the key, this method re-reads the list from saved data and calls
		/// ResetAll on each item. Resetting a point therefore resets every mission item and every
		/// skill those items require.
		/// </summary>
		public void Reset_MissionItems()
		{
			GDEDataManager.ResetToDefault(_key, MissionItemsKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetCustomList(MissionItemsKey, out MissionItems);
			MissionItems = GDEDataManager.GetCustomList<GDEMissionItemData>(_key + "_" + MissionItemsKey, MissionItems);
			MissionItems.ForEach(x=>x.ResetAll());
		}
		
		/// <summary>
		/// Resets the three keys, then Reset_MissionItems resets the list key again and cascades
		/// into the items. Finally, LoadFromDict reloads this record's fields from the manager's
		/// dictionary.
		/// </summary>
		public void ResetAll ()
		{
			GDEDataManager.ResetToDefault(_key, FactoryNameKey);
			GDEDataManager.ResetToDefault(_key, LogoPathKey);
			GDEDataManager.ResetToDefault(_key, MissionItemsKey);
			Reset_MissionItems ();
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			LoadFromDict (_key, dict);
		}
		
	}
}
