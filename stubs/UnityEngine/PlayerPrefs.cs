// Stand-in for UnityEngine.PlayerPrefs: int and string values by key, kept in PlayerPrefs.json under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public class PlayerPrefs
    {
        private sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        private static Store s_store;
        private static string s_file;

        // Read at first use, and again when persistentDataPath names another folder (each test class
        // has its own) or its file was removed.
        private static Store Prefs
        {
            get
            {
                string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (s_store == null || s_file != file || !File.Exists(file))
                {
                    s_file = file;
                    s_store = File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();
                }
                return s_store;
            }
        }

        private static void Write(Store prefs)
        {
            File.WriteAllText(s_file, JsonSerializer.Serialize(prefs));
        }

        // A key holds one value of one type; setting it with another type replaces it.
        private static void Remove(Store prefs, string key)
        {
            prefs.ints.Remove(key);
            prefs.strings.Remove(key);
        }

        public static void SetInt(string key, int value)
        {
            Store prefs = Prefs;
            Remove(prefs, key);
            prefs.ints[key] = value;
            // Each set writes the file at once in this stub, while Unity keeps changes in memory
            // until PlayerPrefs.Save or the application quits.
            Write(prefs);
        }

        public static void SetString(string key, string value)
        {
            Store prefs = Prefs;
            Remove(prefs, key);
            prefs.strings[key] = value;
            Write(prefs);
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Prefs.ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            return Prefs.strings.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static bool HasKey(string key)
        {
            Store prefs = Prefs;
            return prefs.ints.ContainsKey(key) || prefs.strings.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            Store prefs = Prefs;
            prefs.ints.Clear();
            prefs.strings.Clear();
            Write(prefs);
        }
    }
}
