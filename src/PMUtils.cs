using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class PMUtils {

	public static string PersistentDataPath {
		get { return Application.persistentDataPath; }
	}

	public static string DirSeparator {
		get { return Path.DirectorySeparatorChar.ToString(); }
	}

	public static void LoadScene (int sceneIndex) {
		SceneManager.LoadScene(sceneIndex);
	}

	public static string GetLoadedSceneName () {
		return SceneManager.GetActiveScene().name;
	}

	public static DateTime PlayerPrefsGetDate (string key, DateTime defaultValue) {
		long binary;
		if (long.TryParse(PlayerPrefs.GetString(key, string.Empty), out binary))
			return DateTime.FromBinary(binary);
		return defaultValue;
	}

	public static void PlayerPrefsSetDate (string key, DateTime value) {
		PlayerPrefs.SetString(key, value.ToBinary().ToString());
	}

	public static IEnumerator WaitForSecondsRealTime (float seconds) {
		float end = Time.realtimeSinceStartup + seconds;
		while (Time.realtimeSinceStartup < end)
			yield return null;
	}
}
