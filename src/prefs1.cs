using UnityEngine;

/// <summary>
/// The saved progress: the furthest unlocked level and the level being played, kept in PlayerPrefs. Both read
/// 0 before they are first set.
/// </summary>
public class prefs1 {

	public static int GetLevelNumber () {
		return PlayerPrefs.GetInt ("LevelNumber");
	}

	public static void SetLevelNumber (int level) {
		PlayerPrefs.SetInt ("LevelNumber", level);
	}

	public static int GetLevelNumberCURRENT () {
		return PlayerPrefs.GetInt ("LevelNumberCURRENT");
	}

	public static void SetLevelNumberCURRENT (int level) {
		PlayerPrefs.SetInt ("LevelNumberCURRENT", level);
	}
}
