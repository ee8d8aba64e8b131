// Stand-in for Anti-Cheat Toolkit's ObscuredPrefs: a small working replacement that keeps int
// prefs in a plain text file in Application.persistentDataPath, so progress survives a restart.
// No encryption.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		static Dictionary<string, int> values;
		static string loadedFrom;

		static string FilePath => Path.Combine(Application.persistentDataPath, "prefs.txt");

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null || loadedFrom != FilePath)
				{
					loadedFrom = FilePath;
					values = File.Exists(loadedFrom)
						? File.ReadAllLines(loadedFrom).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1]))
						: new Dictionary<string, int>();
				}
				return values;
			}
		}

		static void Save() => File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + p.Value));

		public static int GetInt(string key) => Values.TryGetValue(key, out int value) ? value : 0;

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			Save();
		}

		public static bool HasKey(string key) => Values.ContainsKey(key);

		public static void DeleteKey(string key)
		{
			Values.Remove(key);
			Save();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}
	}
}
