using UnityEngine;

/// <summary>
/// The values that CloudSave keeps on Android: stored with the app's data, which Android's backup
/// carries to the user's other devices. Keys are kept apart from the game's own PlayerPrefs.
/// </summary>
public static class AndroidSave
{
	const string Prefix = "AndroidSave_";
	const string KeysKey = "AndroidSave__keys";

	public static bool isAvalible { get { return true; } }

	static void Remember(string key)
	{
		string keys = PlayerPrefs.GetString(KeysKey, string.Empty);
		if (!("\n" + keys).Contains("\n" + key + "\n"))
			PlayerPrefs.SetString(KeysKey, keys + key + "\n");
	}

	public static void SetInt(string key, int value) { Remember(key); PlayerPrefs.SetInt(Prefix + key, value); }
	public static void SetString(string key, string value) { Remember(key); PlayerPrefs.SetString(Prefix + key, value); }
	public static void SetFloat(string key, float value) { Remember(key); PlayerPrefs.SetFloat(Prefix + key, value); }

	public static int GetInt(string key, int defaultValue) { return PlayerPrefs.GetInt(Prefix + key, defaultValue); }
	public static string GetString(string key, string defaultValue) { return PlayerPrefs.GetString(Prefix + key, defaultValue); }
	public static float GetFloat(string key, float defaultValue) { return PlayerPrefs.GetFloat(Prefix + key, defaultValue); }

	public static void Synchronize()
	{
		PlayerPrefs.Save();
	}

	public static void ResetAllValues()
	{
		string[] keys = PlayerPrefs.GetString(KeysKey, string.Empty).Split('\n');
		for (int i = 0; i != keys.Length; i++)
		{
			if (keys[i].Length > 0)
				PlayerPrefs.DeleteKey(Prefix + keys[i]);
		}
		PlayerPrefs.DeleteKey(KeysKey);
	}
}
