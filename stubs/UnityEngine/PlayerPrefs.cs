// Stand-in for the Unity engine: PlayerPrefs, kept in a JSON file so stored values survive a restart. Changes are
// written at the end of the frame, on Save, on a reset of the engine and when the process ends.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // Each key holds one value: int, float or string (setting one kind replaces another).
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store s_Store;
        static string s_FilePath;
        static bool s_Dirty;

        static PlayerPrefs() => AppDomain.CurrentDomain.ProcessExit += (sender, e) => Flush();

        // Default: env UNITY_PLAYERPREFS, else PlayerPrefs.json in the current directory. Setting it reloads.
        public static string FilePath
        {
            // Unity's PlayerPrefs has no such property. Assigning it first writes pending changes
            // to the old file, then drops the loaded values so the next access reads from the new
            // path.
            get => s_FilePath ??= Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") is string e && e.Length > 0
                ? e : Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs.json");
            set { Flush(); s_FilePath = value; s_Store = null; }
        }

        static Store Data
        {
            get
            {
                if (s_Store != null) return s_Store;
                s_Store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) ?? new Store() : new Store();
                return s_Store;
            }
        }

        static void Set<T>(Dictionary<string, T> into, string key, T value)
        {
            DeleteKeyNoSave(key);
            into[key] = value;
            s_Dirty = true;
        }

        public static void SetInt(string key, int value) => Set(Data.ints, key, value);
        public static void SetFloat(string key, float value) => Set(Data.floats, key, value);
        public static void SetString(string key, string value) => Set(Data.strings, key, value ?? "");
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Data.ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => Data.floats.TryGetValue(key, out var v) ? v : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Data.strings.TryGetValue(key, out var v) ? v : defaultValue;
        public static bool HasKey(string key) => Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key);
        public static void DeleteKey(string key) { DeleteKeyNoSave(key); s_Dirty = true; }
        public static void DeleteAll() { s_Store = new Store(); s_Dirty = true; }

        static void DeleteKeyNoSave(string key) { Data.ints.Remove(key); Data.floats.Remove(key); Data.strings.Remove(key); }

        public static void Save()
        {
            var dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
            s_Dirty = false;
        }

        internal static void Flush()
        {
            if (s_Dirty) Save();
        }
    }
}
