// Stand-in for Unity's PlayerPrefs (UnityEngine): keys kept in the plain text file <persistentDataPath>/PlayerPrefs.txt,
// one "type<TAB>key<TAB>value" line each (type i, f or s; tabs, newlines and backslashes escaped). Loaded lazily per
// data folder; Save() writes the file, and values set but not saved are still readable in the same run.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, Dictionary<string, object>> folders = new Dictionary<string, Dictionary<string, object>>();
		static readonly object gate = new object();

		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

		internal static void ClearCache() { lock (gate) folders.Clear(); }

		static Dictionary<string, object> Prefs
		{
			get
			{
				string file = FilePath;
				if (folders.TryGetValue(file, out var prefs)) return prefs;
				prefs = new Dictionary<string, object>();
				if (File.Exists(file))
					foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
					{
						string[] p = line.Split('\t');
						if (p.Length != 3) continue;
						string key = Unescape(p[1]), v = Unescape(p[2]);
						if (p[0] == "i" && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) prefs[key] = i;
						else if (p[0] == "f" && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) prefs[key] = f;
						else if (p[0] == "s") prefs[key] = v;
					}
				folders[file] = prefs;
				return prefs;
			}
		}

		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 >= s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}

		static T Get<T>(string key, T defaultValue)
		{
			lock (gate) return key != null && Prefs.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
		}
		/// <summary>
		/// Only Save persists values to the file, whereas Unity also saves PlayerPrefs when the
		/// application quits.
		/// </summary>
		static void Set(string key, object value) { lock (gate) Prefs[key] = value; }

		public static int GetInt(string key) => Get(key, 0);
		public static string GetString(string key) => Get(key, "");
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value ?? "");
		public static bool HasKey(string key) { lock (gate) return key != null && Prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { lock (gate) if (key != null) Prefs.Remove(key); }

		public static void Save()
		{
			lock (gate)
			{
				var sb = new StringBuilder();
				foreach (var kv in Prefs)
				{
					string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
					string v = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
					sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
				}
				File.WriteAllText(FilePath, sb.ToString(), new UTF8Encoding(false));
			}
		}
	}
}
