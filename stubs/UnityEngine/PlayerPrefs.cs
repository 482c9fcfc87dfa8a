// Stand-in for UnityEngine.PlayerPrefs (engine not available): key/value pairs kept in a file in persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Globalization;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                    }
                return values;
            }
        }
        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
        static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }

        /// <summary>
        /// Every set rewrites the whole file here, while Unity writes to disk only on Save or on
        /// quit.
        /// </summary>
        public static void SetString(string key, string value) { Values[key] = value; Save(); }
        public static void SetFloat(string key, float value) { SetString(key, value.ToString("R", CultureInfo.InvariantCulture)); }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out var v) ? v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return float.TryParse(GetString(key, null), NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : defaultValue; }
        public static void Save()
        {
            var lines = new List<string>();
            foreach (var kv in Values) lines.Add(Escape(kv.Key) + "\t" + Escape(kv.Value));
            File.WriteAllLines(FilePath, lines);
        }
    }
}
