// Replacement for CodeStage Anti-Cheat's ObscuredPrefs: the same calls, kept unobscured in PlayerPrefs
// (longs as strings, bools as 0/1 ints).
using System.Globalization;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		public static bool HasKey(string key) => PlayerPrefs.HasKey(key);
		public static void SetInt(string key, int value) => PlayerPrefs.SetInt(key, value);
		public static int GetInt(string key, int defaultValue = 0) => PlayerPrefs.GetInt(key, defaultValue);
		public static void SetFloat(string key, float value) => PlayerPrefs.SetFloat(key, value);
		public static float GetFloat(string key, float defaultValue = 0) => PlayerPrefs.GetFloat(key, defaultValue);
		public static void SetString(string key, string value) => PlayerPrefs.SetString(key, value);
		public static string GetString(string key, string defaultValue = "") => PlayerPrefs.GetString(key, defaultValue);
		public static void SetBool(string key, bool value) => PlayerPrefs.SetInt(key, value ? 1 : 0);
		public static void SetLong(string key, long value) => PlayerPrefs.SetString(key, value.ToString(CultureInfo.InvariantCulture));
		public static long GetLong(string key, long defaultValue = 0) =>
			long.TryParse(PlayerPrefs.GetString(key, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out var v) ? v : defaultValue;
	}
}
