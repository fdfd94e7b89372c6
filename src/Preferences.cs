using UnityEngine;

/// <summary>
/// The game's saved state, kept in PlayerPrefs.
/// </summary>
public class Preferences {
	public static readonly Preferences Instance = new Preferences ();

	public int Score {
		get { return PlayerPrefs.GetInt ("Score", 0); }
		set { PlayerPrefs.SetInt ("Score", value); }
	}
	public int Level {
		get { return PlayerPrefs.GetInt ("Level", 1); }
		set { PlayerPrefs.SetInt ("Level", value); }
	}
	// 1 on a new install, so level 1 can be finished.
	public int LevelUnlock {
		get { return PlayerPrefs.GetInt ("LevelUnlock", 1); }
		set { PlayerPrefs.SetInt ("LevelUnlock", value); }
	}
	public int RateUs {
		get { return PlayerPrefs.GetInt ("RateUs", 0); }
		set { PlayerPrefs.SetInt ("RateUs", value); }
	}

	/// <summary>
	/// Clears the saved progress: only level 1 stays unlocked.
	/// </summary>
	public void Reset () {
		LevelUnlock = 1;
		PlayerPrefs.Save ();
	}
}
