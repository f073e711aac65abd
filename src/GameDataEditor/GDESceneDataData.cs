/*
 * Keeps only a record's key: both load paths store dataKey, and LoadFromDict ignores the
 * dictionary's contents.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GameDataEditor
{
	/// <summary>
	/// Data record for one world scene (MultiSceneManage.sceneDataDatas).
	/// </summary>
	[System.Serializable]
	public class GDESceneDataData : IGDEData
	{
		public GDESceneDataData ()
		{
			// The key stays empty until one of the load methods sets it.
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
	}
}
