// Stand-in for the Game Data Editor plug-in's runtime (not the plug-in itself): reading design values and whole records.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace GameDataEditor
{
	/// <summary>
	/// TryGet* read one field of a record's field dictionary (false and the type's default when it
	/// is missing or of another kind). A custom value is a record key: TryGetCustom builds a fresh T
	/// from the record of that key, TryGetCustomList one T for each record key the field lists.
	/// </summary>
	public static class GDEDataExtensions
	{
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

		static bool TryGetRaw<TKey, TValue>(Dictionary<TKey, TValue> dict, TKey key, out object raw)
		{
			TValue value;
			raw = dict != null && key != null && dict.TryGetValue(key, out value) ? (object)value : null;
			return raw != null;
		}

		public static bool TryGetBool(this Dictionary<string, object> dict, string key, out bool value)
		{
			object raw;
			value = false;
			if (!TryGetRaw(dict, key, out raw) || !(raw is bool)) return false;
			value = (bool)raw;
			return true;
		}

		public static bool TryGetInt(this Dictionary<string, object> dict, string key, out int value)
		{
			object raw;
			value = 0;
			if (!TryGetRaw(dict, key, out raw) || !(raw is long || raw is double)) return false;
			value = Convert.ToInt32(raw, Inv);
			return true;
		}

		public static bool TryGetFloat(this Dictionary<string, object> dict, string key, out float value)
		{
			object raw;
			value = 0f;
			if (!TryGetRaw(dict, key, out raw) || !(raw is long || raw is double)) return false;
			value = Convert.ToSingle(raw, Inv);
			return true;
		}

		public static bool TryGetString(this Dictionary<string, object> dict, string key, out string value)
		{
			object raw;
			value = null;
			if (!TryGetRaw(dict, key, out raw)) return false;
			value = raw as string ?? Convert.ToString(raw, Inv);
			return true;
		}

		/// <summary>A color is written {"r":1,"g":0,"b":0,"a":1} (a defaults to 1) or "r,g,b,a".</summary>
		public static bool TryGetColor(this Dictionary<string, object> dict, string key, out Color value)
		{
			object raw;
			value = default(Color);
			return TryGetRaw(dict, key, out raw) && TryToColor(raw, out value);
		}

		internal static bool TryToColor(object raw, out Color value)
		{
			value = default(Color);
			float[] c = { 0f, 0f, 0f, 1f };
			var fields = raw as Dictionary<string, object>;
			if (fields != null)
			{
				string[] names = { "r", "g", "b", "a" };
				for (int i = 0; i < 4; i++)
					if (fields.ContainsKey(names[i]) && !fields.TryGetFloat(names[i], out c[i])) return false;
			}
			else
			{
				string[] parts = (raw as string ?? "").Split(',');
				if (parts.Length < 3 || parts.Length > 4) return false;
				for (int i = 0; i < parts.Length; i++)
					if (!float.TryParse(parts[i], NumberStyles.Float, Inv, out c[i])) return false;
			}
			value = new Color(c[0], c[1], c[2], c[3]);
			return true;
		}

		public static bool TryGetIntList(this Dictionary<string, object> dict, string key, out List<int> value)
		{
			object raw;
			value = null;
			var items = TryGetRaw(dict, key, out raw) ? raw as IList : null;
			if (items == null) return false;
			value = new List<int>();
			foreach (object item in items) value.Add(Convert.ToInt32(item, Inv));
			return true;
		}

		/// <summary>Builds T from the record stored under key in dict (the design data), if it is of T's schema.</summary>
		public static bool TryGetCustom<TKey, TValue, T>(this Dictionary<TKey, TValue> dict, TKey key, out T value) where T : IGDEData, new()
		{
			object raw;
			value = null;
			var record = TryGetRaw(dict, key, out raw) ? raw as Dictionary<string, object> : null;
			object schema;
			if (record == null || !record.TryGetValue(GDEDataManager.SchemaField, out schema)
				|| (schema as string) != GDEDataManager.SchemaOf(typeof(T)))
				return false;
			value = new T();
			value.LoadFromDict(key.ToString(), record);
			return true;
		}

		public static bool TryGetCustom<T>(this Dictionary<string, object> dict, string key, out T value) where T : IGDEData, new()
		{
			return dict.TryGetCustom<string, object, T>(key, out value);
		}

		/// <summary>The field holds a list of record keys; each is built from the design data (unknown keys are skipped).</summary>
		public static bool TryGetCustomList<TKey, TValue, T>(this Dictionary<TKey, TValue> dict, TKey key, out List<T> value) where T : IGDEData, new()
		{
			object raw;
			value = null;
			var keys = TryGetRaw(dict, key, out raw) ? raw as IList : null;
			if (keys == null) return false;
			value = new List<T>();
			foreach (object recordKey in keys)
			{
				T item;
				if (GDEDataManager.DataDictionary.TryGetCustom(recordKey as string, out item)) value.Add(item);
			}
			return true;
		}

		public static bool TryGetCustomList<T>(this Dictionary<string, object> dict, string key, out List<T> value) where T : IGDEData, new()
		{
			return dict.TryGetCustomList<string, object, T>(key, out value);
		}

		/// <summary>One fresh T for each record of T's schema, in file order.</summary>
		public static List<T> GetDataList<T>() where T : IGDEData, new()
		{
			var list = new List<T>();
			foreach (string key in GetKeysList<T>())
			{
				T item;
				if (GDEDataManager.DataDictionary.TryGetCustom(key, out item)) list.Add(item);
			}
			return list;
		}

		public static List<string> GetKeysList<T>() where T : IGDEData
		{
			List<string> keys;
			GDEDataManager.GetAllDataKeysBySchema(GDEDataManager.SchemaOf(typeof(T)), out keys);
			return keys;
		}

		/// <summary>The record of that key as a fresh T, or null.</summary>
		public static T TryGetCustom<T>(string key) where T : IGDEData, new()
		{
			T value;
			GDEDataManager.DataDictionary.TryGetCustom(key, out value);
			return value;
		}

		public static bool IsNullOrEmpty<T>(T data) where T : IGDEData
		{
			return data == null || string.IsNullOrEmpty(data.Key);
		}
	}
}
