// Stand-in for Anti-Cheat Toolkit's ObscuredPrefs (Code Stage, asset store): typed values kept in
// memory and written by Save() to one plain-text prefs file (a line per key: key, type, value).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        /// <summary>
        /// Values live only in this dictionary and in the text file that Save writes. The toolkit
        /// instead keeps them encrypted in Unity's PlayerPrefs, so nothing stored here reaches
        /// PlayerPrefs.
        /// </summary>
        static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();
        static string s_path;

        /// <summary>The prefs file in use (chosen at first use if UseFile was not called).</summary>
        public static string FilePath
        {
            get { EnsureFile(); return s_path; }
        }

        /// <summary>$GAME_PREFS_FILE, else [LocalApplicationData]/Game/prefs.txt.</summary>
        public static string DefaultFilePath()
        {
            string env = Environment.GetEnvironmentVariable("GAME_PREFS_FILE");
            if (!string.IsNullOrEmpty(env))
            {
                return env;
            }
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game", "prefs.txt");
        }

        /// <summary>Switches to that prefs file, replacing what memory holds with what the file holds (or nothing).</summary>
        public static void UseFile(string path)
        {
            s_path = Path.GetFullPath(path);
            s_values.Clear();
            if (File.Exists(s_path))
            {
                foreach (string line in File.ReadAllLines(s_path, Encoding.UTF8))
                {
                    string[] parts = line.Split('\t');
                    if (parts.Length != 3)
                    {
                        continue;
                    }
                    string key = Unescape(parts[0]);
                    string v = Unescape(parts[2]);
                    int i;
                    float f;
                    switch (parts[1])
                    {
                        case "int":
                            if (int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) s_values[key] = i;
                            break;
                        case "float":
                            if (float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) s_values[key] = f;
                            break;
                        case "string":
                            s_values[key] = v;
                            break;
                    }
                }
            }
        }

        static void EnsureFile()
        {
            if (s_path == null)
            {
                UseFile(DefaultFilePath());
            }
        }

        static T Get<T>(string key, T defaultValue)
        {
            EnsureFile();
            object v;
            return key != null && s_values.TryGetValue(key, out v) && v is T t ? t : defaultValue;
        }

        static void Set(string key, object value)
        {
            if (key == null)
            {
                throw new ArgumentNullException(nameof(key));
            }
            EnsureFile();
            s_values[key] = value;
        }

        public static int GetInt(string key) { return Get(key, 0); }
        public static void SetInt(string key, int value) { Set(key, value); }

        public static float GetFloat(string key) { return Get(key, 0f); }
        public static void SetFloat(string key, float value) { Set(key, value); }

        public static string GetString(string key) { return Get(key, ""); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }

        /// <summary>Writes every key to the prefs file (creating its folder), replacing its contents.</summary>
        public static void Save()
        {
            EnsureFile();
            var sb = new StringBuilder();
            var keys = new List<string>(s_values.Keys);
            keys.Sort(StringComparer.Ordinal);
            foreach (string key in keys)
            {
                object v = s_values[key];
                string type = v is int ? "int" : v is float ? "float" : "string";
                string text = v is float f ? f.ToString("R", CultureInfo.InvariantCulture)
                    : Convert.ToString(v, CultureInfo.InvariantCulture);
                sb.Append(Escape(key)).Append('\t').Append(type).Append('\t').Append(Escape(text)).Append('\n');
            }
            string dir = Path.GetDirectoryName(s_path);
            if (!string.IsNullOrEmpty(dir))
            {
                Directory.CreateDirectory(dir);
            }
            string tmp = s_path + ".tmp";
            File.WriteAllText(tmp, sb.ToString(), new UTF8Encoding(false));
            File.Move(tmp, s_path, true);
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string s)
        {
            if (s.IndexOf('\\') < 0)
            {
                return s;
            }
            var sb = new StringBuilder(s.Length);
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
