using UnityEngine;

/// <summary>
/// The saved game, in PlayerPrefs.
/// </summary>
public static class Progress {

	/// <summary>
	/// The stars saved for a stage (Stars1, Stars2, ...); stage 0 adds up all of the game's stages.
	/// </summary>
	public static int TotalStars(int stage){
		if (stage != 0)
			return PlayerPrefs.GetInt ("Stars" + stage);
		int total = 0;
		for (int i = 1; i <= GameManager.instance.starsForOpenStage.Count; i++) {
			total += TotalStars (i);
		}
		return total;
	}

	public static bool GetTale(int tale){
		return PlayerPrefs.GetInt ("Tale" + tale) == 1;
	}

	/// <summary>
	/// The highest open level of a stage; 1 while nothing is saved.
	/// </summary>
	public static int AvailableLevel(int stage){
		return PlayerPrefs.GetInt ("AvailableLevel" + stage, 1);
	}

	/// <summary>
	/// The saved start times of the free-coins, trick-video and video timers; empty while idle.
	/// </summary>
	public static string Time0 {
		get { return PlayerPrefs.GetString ("Time0"); }
		set { PlayerPrefs.SetString ("Time0", value); }
	}

	public static string Time1 {
		get { return PlayerPrefs.GetString ("Time1"); }
		set { PlayerPrefs.SetString ("Time1", value); }
	}

	public static string Time2 {
		get { return PlayerPrefs.GetString ("Time2"); }
		set { PlayerPrefs.SetString ("Time2", value); }
	}
}
