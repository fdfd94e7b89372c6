/*
 * Drives the game in the same process through Program.Start, Run and Screen, and checks the screen
 * line, everything printed and the values in Preferences. Each test gets a new instance whose
 * constructor captures the console, sets the saved values the menu reacts to, and loads scene 1
 * again. Engine, Program and PlayerPrefs keep their state in statics, so tests run one at a time
 * and saved values stay in memory from one test to the next. Job07 alone starts the built game as
 * separate processes in a temporary working folder, so their PlayerPrefs file is their own.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// One test a job of JOBS.md, through the scenes and typed lines of the console start, then the
// rules that the jobs rest on.
public class JobTests {
	/// <summary>
	/// Standard output and error go to one writer, so Printed also finds log and error lines, such
	/// as the SendMessage error that Job13 looks for.
	/// </summary>
	StringWriter output = new StringWriter ();

	public JobTests () {
		Console.SetOut (output);
		Console.SetError (output);
		// Set for every test because an earlier test may have changed them; RateUs decides whether
		// the menu opens with the rate dialog, as Job05 and the first-visit test show.
		Preferences.Instance.RateUs = 1;
		Preferences.Instance.LevelUnlock = 1;
		Program.Start ();
	}

	static void Run (params string[] lines) {
		foreach (string line in lines) Program.Run (line);
	}
	/// <summary>
	/// Compares whole words of the screen line, so play does not match player; timer texts and the
	/// parts of the player position count as words too.
	/// </summary>
	static bool Sees (string name) { return Program.Screen ().Split (' ').Contains (name); }
	bool Printed (string text) { return output.ToString ().Contains (text); }
	static string Timer () { return GameObject.Find ("timer").GetComponent<tk2dTextMesh> ().text; }

	[Fact]
	public void Job01_OpeningTheMenu () {
		Preferences.Instance.Score = 9;
		Preferences.Instance.RateUs = 3;
		Program.Start ();
		Run ("wait 1");
		Assert.Equal (0, Preferences.Instance.Score);
		Assert.Equal (4, Preferences.Instance.RateUs);
		Assert.True (Sees ("rateUsDialog") && Sees ("dialogBg"));
		Assert.False (Sees ("play") || Sees ("reset") || Sees ("moreGames"));
		Assert.True (Printed ("[banner shows]") && Printed ("[ad 0 shows]"));
	}

	[Fact]
	public void Job02_Play () {
		Run ("tap play");
		Assert.True (Printed ("[activity indicator spins]"));
		Assert.Equal (2, Application.loadedLevel);
	}

	[Fact]
	public void Job03_ResetProgress () {
		Preferences.Instance.LevelUnlock = 5;
		Run ("tap reset", "wait 1");
		Assert.True (Sees ("resetDialog") && !Sees ("play"));
		Run ("tap No", "wait 1");
		Assert.True (Sees ("play") && !Sees ("resetDialog"));
		Assert.Equal (5, Preferences.Instance.LevelUnlock);
		Run ("tap reset", "wait 1", "tap Yes", "wait 1");
		Assert.True (Sees ("play") && !Sees ("resetDialog"));
		Assert.Equal (1, Preferences.Instance.LevelUnlock);
	}

	[Fact]
	public void Job04_Exit () {
		Run ("esc", "wait 1");
		Assert.True (Sees ("exitDialog") && !Sees ("play"));
		Run ("tap NoExit", "wait 1");
		Assert.True (Sees ("play") && !Sees ("exitDialog"));
		Run ("esc", "wait 1", "tap YesExit");
		Assert.True (Printed ("[app quits]"));
	}

	[Fact]
	public void Job05_RateUs () {
		Preferences.Instance.RateUs = 3;
		Program.Start ();
		Run ("wait 1", "tap Later", "wait 1");
		Assert.True (Sees ("play") && !Sees ("rateUsDialog") && !Printed ("[opens"));
		Preferences.Instance.RateUs = 6;
		Program.Start ();
		Run ("wait 1", "tap Now", "wait 1");
		Assert.True (Sees ("play") && !Sees ("rateUsDialog"));
		Assert.True (Printed ("[opens " + ConsoliAds.Instance.RateUsURL () + "]"));
	}

	[Fact]
	public void Job06_MoreGames () {
		Run ("tap moreGames");
		Assert.True (Printed ("[opens " + ConsoliAds.Instance.MoreFunURL () + "]"));
	}

	// Two runs of the game itself: what the first unlocks, the second shows unlocked.
	[Fact]
	public void Job07_LevelListKeepsWhatIsUnlocked () {
		string folder = Directory.CreateTempSubdirectory ().FullName;
		Func<string, string> game = input => {
			ProcessStartInfo start = new ProcessStartInfo ("dotnet", Path.Combine (AppContext.BaseDirectory, "Game.dll")) {
				WorkingDirectory = folder, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
			using (Process process = Process.Start (start)) {
				process.StandardInput.Write (input);
				process.StandardInput.Close ();
				// Error output is drained in the background, so a full pipe cannot stall the game
				// while standard output is read to its end.
				process.StandardError.ReadToEndAsync ();
				return process.StandardOutput.ReadToEnd ();
			}
		};
		// The first run finishes level 1 and then quits because its input ends, which saves
		// PlayerPrefs.txt in the folder. The second run reads that file, shows levels 1 and 2 open
		// and 3 locked, and stays on the level list after the tap on 3.
		game ("tap play\ntap 1\ntap close\nscore 4000\nwait 2\n");
		string shown = game ("tap play\ntap 3\n");
		Assert.Contains ("[ad 1 shows]", shown);
		Assert.Contains ("scene 2: 1 2 3 lock3 4 lock4", shown);
		Assert.DoesNotContain ("scene 3", shown);
	}

	[Fact]
	public void Job08_PickALevelAndGoBack () {
		Preferences.Instance.LevelUnlock = 2;
		Run ("tap play");
		// Tapped directly rather than through Run, so no frame runs yet and the please wait object
		// can be seen before the next frame replaces the scene.
		GameObject.Find ("2").GetComponent<tk2dButton> ().Tap ();
		Assert.True (GameObject.Find ("pleaseWait"));
		Run ("wait 0.1");
		Assert.Equal (3, Application.loadedLevel);
		Assert.Equal (2, Preferences.Instance.Level);
		Program.Start ();
		Run ("tap play", "tap back");
		Assert.Equal (1, Application.loadedLevel);
		Run ("tap play", "esc");
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void Job09_LevelStart () {
		Preferences.Instance.LevelUnlock = 2;
		// The score set before the level starts is cleared by it, and the timer stays at 60 while
		// the help screen is up.
		Run ("tap play", "score 7", "tap 1", "wait 3");
		Assert.True (Printed ("[banner hides]"));
		Assert.False (GameObject.Find ("unlockDialog"));
		Assert.Equal (0, Preferences.Instance.Score);
		Assert.Equal ("60", Timer ());
		// After the help closes, the timer drops one whole second per second: 59 after 2.5 s, and
		// 58 one second later.
		Run ("tap close", "wait 2.5");
		Assert.True (Sees ("pause") && Sees ("attack") && !Sees ("HelpScreen"));
		Assert.Equal ("59", Timer ());
		Run ("wait 1");
		Assert.Equal ("58", Timer ());
	}

	[Fact]
	public void Job10_Spawn () {
		Preferences.Instance.LevelUnlock = 4;
		Run ("tap play", "tap 4");
		// Level 4 puts the player on the fourth spawn point, z 10 * 3.
		Assert.Equal (30, Program.player.transform.position.z);
	}

	[Fact]
	public void Job11_WakeUp () {
		Run ("tap play", "tap 1", "wait 3");
		Assert.True (Printed ("[player plays idle]") && !Printed ("Wake Up"));
		Assert.False (Sees ("joystick") || Sees ("GUI") || Sees ("pause") || Sees ("attack"));
		Run ("tap close", "wait 1");
		Assert.True (Printed ("[player plays Wake Up]") && Printed ("[wakeCamera plays wake"));
		Assert.False (Sees ("joystick") || Sees ("GUI"));
		// The joystick and GUI show only once Wake Up's 2 seconds have run.
		Run ("wait 2");
		Assert.True (Sees ("joystick") && Sees ("GUI"));
		Assert.False (GameObject.Find ("wakeCamera"));
		// A player without a default animation keeps them hidden until Wake Up too.
		Run ("esc", "wait 1", "tap Retry");
		// The Retry tap reloaded scene 3 in its frame, so player is the new one; stopping its idle
		// animation checks that the controls stay hidden without Wake Up.
		Program.player.animation.Stop ();
		Run ("wait 1");
		Assert.False (Sees ("joystick") || Sees ("GUI"));
	}

	[Fact]
	public void Job12_Pause () {
		Run ("tap play", "tap 1", "tap close", "tap pause", "wait 1");
		Assert.True (Sees ("pauseDialog") && Printed ("[ad 2 shows]"));
		Assert.Equal (0, Time.timeScale);
		Run ("tap Resume", "wait 1");
		Assert.True (Time.timeScale == 1 && !Sees ("pauseDialog"));
		Run ("esc", "wait 1", "tap Retry");
		Assert.True (Sees ("HelpScreen") && Application.loadedLevel == 3);
		Run ("tap close", "esc", "wait 1", "tap MainMenu");
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void Job13_GameOver () {
		// 625 frames run the 60 second timer out; the dialog appears only after 3 more seconds,
		// the length of the gameOver clip.
		Run ("tap play", "tap 1", "tap close", "wait 62.5");
		Assert.True (Printed ("SendMessage AnimalDied has no receiver"));
		Assert.True (Printed ("[Main Camera plays gameOver at pitch 0.17]") && Printed ("[player plays Death]"));
		Assert.False (Sees ("gameOverDialog"));
		Run ("wait 3");
		Assert.True (Sees ("gameOverDialog"));
		// Time is stopped, yet the ad must have shown exactly once across all the frames that
		// followed.
		Assert.Single (Regex.Matches (output.ToString (), @"\[ad 3 shows\]"));
		Assert.Equal (0, Time.timeScale);
		Run ("tap Retry");
		Assert.True (Sees ("HelpScreen"));
	}

	[Fact]
	public void Job14_LevelFinished () {
		// A score of 4000 finishes level 1 within 1.5 s, stops time and unlocks level 2.
		Run ("tap play", "tap 1", "tap close", "score 4000", "wait 1.5");
		Assert.True (Sees ("levelFinishDialog") && Printed ("[ad 4 shows]"));
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (2, Preferences.Instance.LevelUnlock);
		Run ("tap Next");
		Assert.Equal (2, Preferences.Instance.Level);
		Assert.Equal (10, Program.player.transform.position.z);
	}

	[Fact]
	public void Job15_GameComplete () {
		Preferences.Instance.LevelUnlock = 10;
		Run ("tap play", "tap 10", "tap close", "score 4000", "wait 63.5");
		Assert.True (Sees ("gameCompleteDialog") && !Sees ("levelFinishDialog") && !Sees ("gameOverDialog"));
	}

	[Fact]
	public void Job16_ElephantSound () {
		// Two contacts one frame apart, well inside the trumpet clip's 2 seconds, must give a
		// single trumpet sound.
		Run ("tap play", "tap 1", "elephant", "elephant");
		Assert.Single (Regex.Matches (output.ToString (), @"\[player plays trumpet at pitch 1\]"));
	}

	[Fact]
	public void RateUsDialogNotOnTheFirstVisit () {
		Preferences.Instance.RateUs = 0;
		Program.Start ();
		Run ("wait 1");
		Assert.True (Sees ("play") && !Sees ("rateUsDialog"));
	}

	[Fact]
	public void LevelOneIsPlayableWhenLevelUnlockIsBelowOne () {
		Preferences.Instance.LevelUnlock = 0;
		Run ("tap play", "tap 1");
		Assert.Equal (3, Application.loadedLevel);
	}

	[Fact]
	public void UnlockDialogStaysOnTheNewestLevelUntilClosed () {
		Run ("tap play", "tap 1", "wait 1");
		Assert.True (Sees ("unlockDialog"));
		Run ("tap close", "wait 1");
		Assert.False (Sees ("unlockDialog"));
	}

	// Only the newest level unlocks, so a level already beaten unlocks nothing more.
	[Fact]
	public void LevelUnlockRisesOnlyOnTheNewestLevel () {
		Preferences.Instance.LevelUnlock = 2;
		Run ("tap play", "tap 1", "tap close", "score 4000", "wait 2");
		Assert.False (Sees ("levelFinishDialog"));
		Assert.Equal (2, Preferences.Instance.LevelUnlock);
	}
}
