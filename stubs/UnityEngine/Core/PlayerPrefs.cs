// Stand-in for the Unity engine: PlayerPrefs, kept in playerprefs.txt under Application.persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    // One key per line: a type letter (s, f), a tab, the key, a tab, the value; \, tab and newline are escaped.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_values;
        static string s_loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

        public static string GetString(string key, string defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value ?? "";
            // Unlike Unity, which keeps changes in memory until Save or quit, this stub rewrites
            // the whole file on every set.
            Save();
        }

        public static float GetFloat(string key, float defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = value;
            // The file is rewritten at once here as well, where Unity would defer the write.
            Save();
        }

        // Loaded on first use, and again when the host points persistentDataPath elsewhere.
        static Dictionary<string, object> Values
        {
            get
            {
                string path = FilePath;
                if (s_values != null && s_loadedFrom == path)
                    return s_values;
                s_values = new Dictionary<string, object>();
                s_loadedFrom = path;
                if (!File.Exists(path))
                    return s_values;
                foreach (string line in File.ReadAllLines(path))
                {
                    string[] parts = line.Split('\t');
                    if (parts.Length != 3)
                        continue;
                    string key = Unescape(parts[1]);
                    string value = Unescape(parts[2]);
                    float f;
                    if (parts[0] == "s")
                        s_values[key] = value;
                    else if (parts[0] == "f" && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
                        s_values[key] = f;
                }
                return s_values;
            }
        }

        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> e in Values)
            {
                bool isFloat = e.Value is float;
                string value = isFloat ? ((float)e.Value).ToString("R", CultureInfo.InvariantCulture) : (string)e.Value;
                sb.Append(isFloat ? "f" : "s").Append('\t').Append(Escape(e.Key)).Append('\t').Append(Escape(value)).Append('\n');
            }
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, sb.ToString());
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
    }
}
