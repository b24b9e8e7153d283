/*
 * Each method forwards to the PlayerPrefs method of the same name with the arguments unchanged, so
 * values are shared with direct PlayerPrefs calls.
 */
using UnityEngine;

/// <summary>
/// ゲームの設定値 (PlayerPrefs と同じキー). 保存は呼び出し側が PlayerPrefs.Save() で行う.
/// </summary>
public static class myPrefs
{
	public static int GetInt(string key, int defaultValue) { return PlayerPrefs.GetInt(key, defaultValue); }

	public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }

	public static string GetString(string key, string defaultValue) { return PlayerPrefs.GetString(key, defaultValue); }

	public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }

	public static void DeleteKey(string key) { PlayerPrefs.DeleteKey(key); }
}
