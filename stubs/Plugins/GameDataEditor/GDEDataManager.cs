// Stand-in for the Game Data Editor plug-in's runtime (not the plug-in itself): the design data and the saved values.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
	/// <summary>
	/// Holds the design data (record key → field dictionary, each naming its schema in "_gdeSchema")
	/// read from a JSON text asset, and keeps the player's changes in PlayerPrefs under the key the
	/// caller builds. Bools are saved as 0/1, colors as "r,g,b,a", a custom value as the key of the
	/// record it points at, a list as its keys (or ints) joined by commas.
	/// </summary>
	public static class GDEDataManager
	{
		internal const string SchemaField = "_gdeSchema";
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

		public static Dictionary<string, object> DataDictionary { get; private set; } = new Dictionary<string, object>();

		/// <summary>Loads Resources/&lt;dataFile&gt; (a JSON object of records); false if it is missing or bad.</summary>
		public static bool Init(string dataFile)
		{
			TextAsset asset = Resources.Load(dataFile) as TextAsset;
			if (asset == null)
			{
				Debug.LogError("GDEDataManager: no data file " + dataFile);
				return false;
			}
			try
			{
				var options = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
				using (JsonDocument doc = JsonDocument.Parse(asset.text, options))
				{
					var data = FromJson(doc.RootElement) as Dictionary<string, object>;
					if (data == null) throw new FormatException("the root is not an object");
					DataDictionary = data;
				}
				return true;
			}
			catch (Exception e)
			{
				Debug.LogError("GDEDataManager: cannot read " + dataFile + ": " + e.Message);
				return false;
			}
		}

		static object FromJson(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					var dict = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject()) dict[p.Name] = FromJson(p.Value);
					return dict;
				case JsonValueKind.Array:
					var list = new List<object>();
					foreach (JsonElement x in e.EnumerateArray()) list.Add(FromJson(x));
					return list;
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number:
					long n;
					return e.TryGetInt64(out n) ? (object)n : e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}

		/// <summary>The schema a generated class reads: its name between "GDE" and "Data" (GDELevelDataData → LevelData).</summary>
		internal static string SchemaOf(Type type)
		{
			string name = type.Name;
			if (name.StartsWith("GDE")) name = name.Substring(3);
			if (name.EndsWith("Data")) name = name.Substring(0, name.Length - 4);
			return name;
		}

		/// <summary>The keys of the records of that schema, in file order.</summary>
		public static bool GetAllDataKeysBySchema(string schema, out List<string> keys)
		{
			keys = new List<string>();
			foreach (KeyValuePair<string, object> pair in DataDictionary)
			{
				var record = pair.Value as Dictionary<string, object>;
				object s;
				if (record != null && record.TryGetValue(SchemaField, out s) && (s as string) == schema) keys.Add(pair.Key);
			}
			return keys.Count > 0;
		}

		/// <summary>The design fields of the record of that key (null if there is none).</summary>
		public static bool Get(string key, out Dictionary<string, object> data)
		{
			object value = null;
			data = key != null && DataDictionary.TryGetValue(key, out value) ? value as Dictionary<string, object> : null;
			return data != null;
		}

		public static void ResetToDefault(string key, string field)
		{
			PlayerPrefs.DeleteKey(key + "_" + field);
		}

		public static void SetBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }
		public static bool GetBool(string key, bool defaultValue) { return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0; }

		public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
		public static int GetInt(string key, int defaultValue) { return PlayerPrefs.GetInt(key, defaultValue); }

		public static void SetFloat(string key, float value) { PlayerPrefs.SetFloat(key, value); }
		public static float GetFloat(string key, float defaultValue) { return PlayerPrefs.GetFloat(key, defaultValue); }

		public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }
		public static string GetString(string key, string defaultValue) { return PlayerPrefs.GetString(key, defaultValue); }

		public static void SetColor(string key, Color value)
		{
			PlayerPrefs.SetString(key, string.Join(",", value.r.ToString("R", Inv), value.g.ToString("R", Inv), value.b.ToString("R", Inv), value.a.ToString("R", Inv)));
		}
		public static Color GetColor(string key, Color defaultValue)
		{
			Color c;
			return PlayerPrefs.HasKey(key) && GDEDataExtensions.TryToColor(PlayerPrefs.GetString(key, ""), out c) ? c : defaultValue;
		}

		public static void SetIntList(string key, List<int> value)
		{
			PlayerPrefs.SetString(key, value == null ? string.Empty : string.Join(",", value));
		}
		public static List<int> GetIntList(string key, List<int> defaultValue)
		{
			if (!PlayerPrefs.HasKey(key)) return defaultValue;
			var list = new List<int>();
			foreach (string part in Split(PlayerPrefs.GetString(key, ""))) list.Add(int.Parse(part, Inv));
			return list;
		}

		public static void SetCustom<T>(string key, T value) where T : IGDEData
		{
			PlayerPrefs.SetString(key, value == null ? string.Empty : value.Key);
		}
		/// <summary>A fresh T built from the record whose key is saved; null if null was saved; the default if nothing (or an unknown key) was.</summary>
		public static T GetCustom<T>(string key, T defaultValue) where T : IGDEData, new()
		{
			if (!PlayerPrefs.HasKey(key)) return defaultValue;
			string recordKey = PlayerPrefs.GetString(key, "");
			if (recordKey == string.Empty) return null;
			T value;
			return DataDictionary.TryGetCustom(recordKey, out value) ? value : defaultValue;
		}

		public static void SetCustomList<T>(string key, List<T> value) where T : IGDEData
		{
			var keys = new List<string>();
			if (value != null) foreach (T item in value) if (item != null) keys.Add(item.Key);
			PlayerPrefs.SetString(key, string.Join(",", keys));
		}
		public static List<T> GetCustomList<T>(string key, List<T> defaultValue) where T : IGDEData, new()
		{
			if (!PlayerPrefs.HasKey(key)) return defaultValue;
			var list = new List<T>();
			foreach (string recordKey in Split(PlayerPrefs.GetString(key, "")))
			{
				T item;
				if (DataDictionary.TryGetCustom(recordKey, out item)) list.Add(item);
			}
			return list;
		}

		static string[] Split(string joined)
		{
			return joined.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
		}
	}
}
