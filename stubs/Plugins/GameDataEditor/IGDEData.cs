// Stand-in for the Game Data Editor plug-in's runtime (not the plug-in itself): the base of the generated GDE*Data classes.
using System.Collections.Generic;

namespace GameDataEditor
{
	/// <summary>A record of the design data: its key and how it loads (design values, then saved ones).</summary>
	public abstract class IGDEData
	{
		protected string _key;

		public string Key { get { return _key; } }

		public abstract void LoadFromDict(string dataKey, Dictionary<string, object> dict);

		public abstract void LoadFromSavedData(string dataKey);
	}
}
