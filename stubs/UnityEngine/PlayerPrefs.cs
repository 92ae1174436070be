// Stand-in for the game engine's PlayerPrefs: real, kept in a file under
// Application.persistentDataPath (setting GAME_DATA_PATH), written at each frame's end and on Save.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static bool dirty;
        /// <summary>The file the values were read from, and go back to.</summary>
        static string loadedFrom;

        static string File { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                loadedFrom = File;
                if (System.IO.File.Exists(loadedFrom))
                    foreach (string line in System.IO.File.ReadAllLines(loadedFrom))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                    }
                return values;
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            var b = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
                char n = s[++i];
                b.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
            }
            return b.ToString();
        }

        static void Set(string key, string value) { Values[key] = value; dirty = true; }
        /// <summary>
        /// Values are kept as text with no type, so GetInt or GetFloat reads a key set with
        /// SetString whenever that text parses; Unity keeps each key's type and gives the default
        /// value when the key was set as a string.
        /// </summary>
        static string Get(string key) { string v; return Values.TryGetValue(key, out v) ? v : null; }

        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            int v;
            return int.TryParse(Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
        }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            float v;
            return float.TryParse(Get(key), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
        }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key) ?? defaultValue; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Values.Remove(key)) dirty = true; }
        public static void DeleteAll() { Values.Clear(); dirty = true; }
        public static void Save() { dirty = true; Flush(); }

        internal static void Flush()
        {
            if (!dirty || values == null) return;
            dirty = false;
            System.IO.File.WriteAllLines(loadedFrom, values.Select(p => Escape(p.Key) + "\t" + Escape(p.Value)));
        }

        /// <summary>The host's: writes what is kept and reads the file again, as a restart of the game does.</summary>
        public static void Reload()
        {
            Flush();
            values = null;
        }
    }
}
