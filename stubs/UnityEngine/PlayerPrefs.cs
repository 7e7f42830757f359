// Stand-in for the Unity engine (not available here): UnityEngine.PlayerPrefs, keyed settings kept in a file.
// The file is PlayerPrefs.json under Application.persistentDataPath (read on first use, written on every change).
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private const string FileName = "PlayerPrefs.json";

		private static Store store;
		private static string storeFile;

		private class Store
		{
			public Dictionary<string, int> Ints = new Dictionary<string, int>();
			public Dictionary<string, string> Strings = new Dictionary<string, string>();
		}

		// The file is read again when first used after a reset or when the data folder has changed.
		private static Store Current()
		{
			string file = Path.Combine(Application.persistentDataPath, FileName);
			if (store == null || file != storeFile)
			{
				storeFile = file;
				store = File.Exists(file) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(file)) : null;
				if (store == null)
				{
					store = new Store();
				}
			}
			return store;
		}

		internal static void Reset()
		{
			store = null;
			storeFile = null;
		}

		public static void Save()
		{
			Store current = Current();
			File.WriteAllText(storeFile, JsonConvert.SerializeObject(current, Formatting.Indented));
		}

		private static void Remove(string key)
		{
			Store current = Current();
			current.Ints.Remove(key);
			current.Strings.Remove(key);
		}

		public static void SetInt(string key, int value)
		{
			Remove(key);
			Current().Ints[key] = value;
			Save();
		}

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return Current().Ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Remove(key);
			Current().Strings[key] = value;
			Save();
		}

		public static string GetString(string key)
		{
			return GetString(key, "");
		}

		public static string GetString(string key, string defaultValue)
		{
			string value;
			return Current().Strings.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static bool HasKey(string key)
		{
			Store current = Current();
			return current.Ints.ContainsKey(key) || current.Strings.ContainsKey(key);
		}
	}
}
