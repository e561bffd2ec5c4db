// Stand-in for the Unity engine's PlayerPrefs, the device's storage: not the engine. Values live in
// a plain text file, one "key<TAB>type<TAB>value" a line, at $PLAYERPREFS_FILE or else
// playerprefs.txt in the user's application-data folder; it is read on first use and written on
// each change.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static string File => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "bikegame", "playerprefs.txt");

        /// <summary>The saved values: for the host's listing.</summary>
        public static IReadOnlyDictionary<string, object> All => Values;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (System.IO.File.Exists(File))
                    foreach (var parts in System.IO.File.ReadAllLines(File).Select(l => l.Split('\t', 3)).Where(p => p.Length == 3))
                        values[parts[0]] = parts[1] == "int" ? int.Parse(parts[2]) : parts[2];
                return values;
            }
        }

        static void Set(string key, object value)
        {
            Values[key] = value;
            Save();
        }

        static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(File)));
            System.IO.File.WriteAllLines(File, Values.Select(p => $"{p.Key}\t{(p.Value is int ? "int" : "string")}\t{p.Value}"));
        }

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }
}
