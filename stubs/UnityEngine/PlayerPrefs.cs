// Stand-in for the Unity engine (UnityEngine.PlayerPrefs): kept in PlayerPrefs.txt under
// Application.persistentDataPath, one "key<TAB>value" line each, written on every set.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> VALUES;

		static string file()
		{
			return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
		}

		static Dictionary<string, string> values()
		{
			if (VALUES == null)
			{
				VALUES = new Dictionary<string, string>();
				if (File.Exists(file()))
				{
					foreach (string line in File.ReadAllLines(file()))
					{
						int tab = line.IndexOf('\t');
						VALUES[line.Substring(0, tab)] = line.Substring(tab + 1);
					}
				}
			}
			return VALUES;
		}

		static void set(string key, string value)
		{
			values()[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in VALUES)
			{
				lines.Add(pair.Key + "\t" + pair.Value);
			}
			File.WriteAllLines(file(), lines);
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string text;
			int value;
			return values().TryGetValue(key, out text) && int.TryParse(text, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			set(key, value.ToString());
		}

		public static string GetString(string key, string defaultValue = "")
		{
			string text;
			return values().TryGetValue(key, out text) ? text : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			set(key, value.Replace("\n", " "));
		}
	}
}
