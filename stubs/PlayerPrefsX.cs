// Stand-in for PlayerPrefsX (array helpers for PlayerPrefs): arrays kept as one joined string under the plain key.
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX {
	const char sep = '\u001f';

	public static void SetIntArray(string key, int[] value) { PlayerPrefs.SetString(key, string.Join(",", value)); }

	/// <summary>The stored ints, or size copies of def when the key is missing.</summary>
	public static int[] GetIntArray(string key, int def, int size) {
		if (!PlayerPrefs.HasKey(key)) return Enumerable.Repeat(def, size).ToArray();
		string s = PlayerPrefs.GetString(key);
		return s == "" ? new int[0] : s.Split(',').Select(int.Parse).ToArray();
	}

	public static void SetStringArray(string key, string[] value) { PlayerPrefs.SetString(key, string.Join(sep.ToString(), value)); }

	public static string[] GetStringArray(string key) {
		return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key).Split(sep) : new string[0];
	}
}
