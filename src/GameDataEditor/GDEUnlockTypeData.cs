using UnityEngine;
using System.Collections.Generic;

namespace GameDataEditor
{
	/// <summary>
	/// Data record naming how an unlock item is paid for: its Key (e.g. "ByDollar").
	/// </summary>
	[System.Serializable]
	public class GDEUnlockTypeData : IGDEData
	{
		public GDEUnlockTypeData ()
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
