// Stand-in for Unity's Application, AsyncOperation, Resources, TextAsset and PlayerPrefs (not Unity itself): scene loads, assets and saved settings through the host.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>
        /// Fixed here; in Unity isPlaying is false in the Editor outside Play mode and isEditor is
        /// true there.
        /// </summary>
        public static bool isPlaying => true;
        public static bool isEditor => false;
        public static string loadedLevelName { get; internal set; } = "";
        /// <summary>
        /// Unlike Unity's fixed per-app folder, this is the prefs file's folder or a temp
        /// subfolder, made on read.
        /// </summary>
        public static string persistentDataPath => Directory.CreateDirectory(EngineHost.PlayerPrefsFile != null
            ? Path.GetDirectoryName(Path.GetFullPath(EngineHost.PlayerPrefsFile)) : Path.Combine(Path.GetTempPath(), "UnityPlayerData")).FullName;
        public static void LoadLevel(string name) => EngineHost.RequestLoad(name, false);
        public static void LoadLevelAdditive(string name) => EngineHost.RequestLoad(name, true);
        public static AsyncOperation LoadLevelAdditiveAsync(string levelName) => EngineHost.RequestLoad(levelName, true);
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        static Object Load(string path, Type type)
        {
            var go = EngineHost.Template(path);
            if (go != null && type.IsAssignableFrom(typeof(GameObject))) return go;
            if (type.IsAssignableFrom(typeof(TextAsset)) && EngineHost.ResourcesFolder != null)
            {
                var file = Path.Combine(EngineHost.ResourcesFolder, path + ".json");
                if (File.Exists(file))
                    return EngineHost.Asset(path, typeof(TextAsset), () => new TextAsset { text = File.ReadAllText(file) });
            }
            // An untyped load the game reads as a Texture.
            if (type == typeof(Object)) type = typeof(Texture2D);
            // Any path yields a texture or sprite here; Unity returns null when nothing is found.
            if (type == typeof(Texture2D) || type == typeof(Sprite))
                return EngineHost.Asset(path, type, () => (Object)Activator.CreateInstance(type, true));
            return null;
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> data = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => data.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => data.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => data.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static bool HasKey(string key) => data.ContainsKey(key);
        public static void DeleteKey(string key) { if (data.Remove(key)) Save(); }
        static void Save()
        {
            var file = EngineHost.PlayerPrefsFile;
            if (file == null) return;
            // persistentDataPath is the file's folder, made when missing.
            File.WriteAllText(Path.Combine(Application.persistentDataPath, Path.GetFileName(file)), JsonSerializer.Serialize(data.ToDictionary(kv => kv.Key,
                kv => new[] { kv.Value is int ? "i" : kv.Value is float ? "f" : "s", Convert.ToString(kv.Value, CultureInfo.InvariantCulture) })));
        }
        /// <summary>
        /// Each change is written to disk at once, where Unity writes on quit or PlayerPrefs.Save.
        /// </summary>
        static void Set(string key, object value) { data[key] = value; Save(); }

        internal static void Load(string file)
        {
            data = new Dictionary<string, object>();
            var json = file != null && File.Exists(file) ? File.ReadAllText(file) : "";
            if (json.Trim().Length == 0) return;
            foreach (var kv in JsonSerializer.Deserialize<Dictionary<string, string[]>>(json))
                data[kv.Key] = kv.Value[0] == "i" ? int.Parse(kv.Value[1], CultureInfo.InvariantCulture)
                    : kv.Value[0] == "f" ? float.Parse(kv.Value[1], CultureInfo.InvariantCulture) : (object)kv.Value[1];
        }
    }
}
