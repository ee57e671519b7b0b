// Stands in for the Unity engine: PlayerPrefs, kept in a file (env GAME_PREFS_FILE, default <temp>/game_prefs.txt),
// one "kind<TAB>key<TAB>value" line each, written on every change so saved values survive a restart.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_values;

		static string FilePath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("GAME_PREFS_FILE");
				return string.IsNullOrEmpty(p) ? Path.Combine(Path.GetTempPath(), "game_prefs.txt") : p;
			}
		}

		static string s_strLoadedPath;

		// read again when the setting names another file
		static Dictionary<string, object> Values
		{
			get
			{
				if (s_values == null || s_strLoadedPath != FilePath)
					Load();
				return s_values;
			}
		}

		static void Load()
		{
			s_values = new Dictionary<string, object>();
			string path = FilePath;
			s_strLoadedPath = path;
			if (!File.Exists(path))
				return;
			foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
			{
				string[] parts = line.Split(new char[] { '\t' }, 3);
				if (parts.Length < 3)
					continue;
				string key = Unescape(parts[1]);
				string value = Unescape(parts[2]);
				if (parts[0] == "i")
					s_values[key] = int.Parse(value, CultureInfo.InvariantCulture);
				else
					s_values[key] = value;
			}
		}

		static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in Values)
			{
				string kind = kv.Value is int ? "i" : "s";
				string value = Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				sb.Append(kind).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(value)).Append('\n');
			}
			string path = FilePath;
			string dir = Path.GetDirectoryName(path);
			if (!string.IsNullOrEmpty(dir))
				Directory.CreateDirectory(dir);
			File.WriteAllText(path, sb.ToString(), new UTF8Encoding(false));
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
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char c = s[++i];
					sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				}
				else
					sb.Append(s[i]);
			}
			return sb.ToString();
		}

		static void Set(string key, object value)
		{
			// Unity keeps changes in memory until PlayerPrefs.Save or quit. Here every SetInt or
			// SetString rewrites the whole file at once.
			Values[key] = value;
			Save();
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }

		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static string GetString(string key, string defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static string GetString(string key)
		{
			return GetString(key, "");
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			if (Values.Remove(key))
				Save();
		}

	}
}
