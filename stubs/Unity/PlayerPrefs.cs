// Stands in for the Unity engine's PlayerPrefs: kept in the JSON file named by UNITY_PREFS (default PlayerPrefs.json),
// loaded on first use and on EngineHost.Reset(), written on every change.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		sealed class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}
		static readonly object gate = new object();
		static readonly JsonSerializerOptions opts = new JsonSerializerOptions { WriteIndented = true, NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals };
		static Store store;
		static string FilePath { get { var p = Environment.GetEnvironmentVariable("UNITY_PREFS"); return string.IsNullOrEmpty(p) ? "PlayerPrefs.json" : p; } }

		internal static void Load()
		{
			lock (gate)
			{
				store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath), opts) : null;
				store ??= new Store();
			}
		}
		static Store LoadedStore { get { if (store == null) Load(); return store; } }
		/// <summary>
		/// Each change rewrites the whole file at once, whereas Unity keeps changes in memory until
		/// PlayerPrefs.Save or quitting.
		/// </summary>
		static void Write() => File.WriteAllText(FilePath, JsonSerializer.Serialize(store, opts));
		static void Set<T>(Dictionary<string, T> d, string key, T v) { lock (gate) { var st = LoadedStore; st.ints.Remove(key); st.floats.Remove(key); st.strings.Remove(key); d[key] = v; Write(); } }
		static T Get<T>(Func<Store, Dictionary<string, T>> d, string key, T def) { lock (gate) return d(LoadedStore).TryGetValue(key, out var v) ? v : def; }

		public static void SetInt(string key, int value) { lock (gate) Set(LoadedStore.ints, key, value); }
		public static void SetFloat(string key, float value) { lock (gate) Set(LoadedStore.floats, key, value); }
		public static void SetString(string key, string value) { lock (gate) Set(LoadedStore.strings, key, value ?? ""); }
		public static int GetInt(string key, int defaultValue = 0) => Get(x => x.ints, key, defaultValue);
		public static float GetFloat(string key, float defaultValue = 0) => Get(x => x.floats, key, defaultValue);
		public static string GetString(string key, string defaultValue = "") => Get(x => x.strings, key, defaultValue);
		public static bool HasKey(string key) { lock (gate) return LoadedStore.ints.ContainsKey(key) || LoadedStore.floats.ContainsKey(key) || LoadedStore.strings.ContainsKey(key); }
	}
}
