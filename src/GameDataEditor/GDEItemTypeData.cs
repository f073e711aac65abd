using UnityEngine;
using System.Collections.Generic;

namespace GameDataEditor
{
	/// <summary>
	/// Data record naming the kind of an unlock item: its Key, one of GDEItemTypeDataKeys.
	/// </summary>
	[System.Serializable]
	public class GDEItemTypeData : IGDEData
	{
		public GDEItemTypeData ()
		{
			_key = string.Empty;
		}
		
		public override void LoadFromDict (string dataKey, Dictionary<string, object> dict)
		{
			LoadFromSavedData (dataKey);
		}
		
		public override void LoadFromSavedData (string dataKey)
		{
			_key = dataKey;
		}

		/// <summary>
		/// This record has no fields of its own; it only reloads itself.
		/// </summary>
		public void ResetAll ()
		{
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			LoadFromDict (_key, dict);
		}
	}
}
