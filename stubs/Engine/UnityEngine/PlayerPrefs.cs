// Stands in for UnityEngine.PlayerPrefs: kept in memory, written as JSON to StandIn.PrefsFile on Save; written from the game's callers.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Values live only in memory until Save, which writes them only when StandIn.PrefsFile is set.
	/// Unlike Unity, nothing is saved on quit, and assigning PrefsFile reloads the store, which
	/// drops unsaved values.
	/// </summary>
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
		}
		static Store s_Store = new Store();

		internal static void Load()
		{
			string file = StandIn.PrefsFile;
			s_Store = file != null && File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();
		}
		public static void Save()
		{
			if (StandIn.PrefsFile != null) File.WriteAllText(StandIn.PrefsFile, JsonSerializer.Serialize(s_Store));
		}
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int v; return s_Store.Ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { float v; return s_Store.Floats.TryGetValue(key, out v) ? v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { string v; return s_Store.Strings.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { DeleteKey(key); s_Store.Ints[key] = value; }
		public static void SetFloat(string key, float value) { DeleteKey(key); s_Store.Floats[key] = value; }
		public static void SetString(string key, string value) { DeleteKey(key); s_Store.Strings[key] = value; }
		public static void DeleteKey(string key) { s_Store.Ints.Remove(key); s_Store.Floats.Remove(key); s_Store.Strings.Remove(key); }
	}
}
