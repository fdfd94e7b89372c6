// The host's part, as a console: builds the three scenes that the scripts load by number, runs
// the frames and turns typed lines into taps, keys and time.
using System;
using System.Linq;
using UnityEngine;

public static class Program {
	/// <summary>
	/// Set only when scene 3 is built and never cleared by later loads, so after leaving the game
	/// they still point at the last game scene's objects.
	/// </summary>
	public static GameObject player, elephant;

	public static void Main () {
		Start ();
		Console.WriteLine (Screen ());
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null)
			Console.WriteLine (Run (line));
		// The end of the input closes the game as quitting does.
		if (!Engine.quit) Application.Quit ();
	}

	public static void Start () {
		// The hook must be set before the first frame, because Frame calls it to build whatever
		// scene LoadLevel queued; a second Start call drops the current scene and its timers and
		// rebuilds the menu.
		Engine.buildScene = Build;
		Application.LoadLevel (1);
		Engine.Frame (0.1f);
	}

	// tap NAME, esc, wait S, score N or elephant; each runs one frame of 0.1 s, wait S * 10.
	public static string Run (string line) {
		string[] word = line.Split (' ');
		// Every command runs one frame except wait, whose seconds become 0.1 s frames: wait 2.5
		// gives Math.Round (25) = 25 frames, and wait 0.1 gives 1.
		int frames = 1;
		if (word [0] == "tap") {
			// Only a shown button can be tapped, so the buttons of a parked dialog are skipped.
			// Names repeat across dialogs (Retry is in both the pause and the game over dialog),
			// so the first shown one in creation order wins. The message goes out now, before the
			// frames below run.
			GameObject button = Engine.objects.FirstOrDefault (o => o.name == word [1] && o.GetComponent<tk2dButton> () && Shown (o));
			if (button) button.GetComponent<tk2dButton> ().Tap ();
		}
		// The loop clears held keys after each frame, so one esc is a press seen by a single
		// frame.
		if (word [0] == "esc") Input.held.Add (KeyCode.Escape);
		if (word [0] == "wait") frames = (int) Math.Round (float.Parse (word [1]) * 10);
		if (word [0] == "score") Preferences.Instance.Score = int.Parse (word [1]);
		// Delivers a contact as physics would: each script on the player gets OnTriggerEnter with
		// the elephant's collider.
		if (word [0] == "elephant") player.SendMessage ("OnTriggerEnter", elephant.GetComponent<Collider> ());
		for (int i = 0; i < frames; i++) {
			Engine.Frame (0.1f);
			Input.held.Clear ();
		}
		return Screen ();
	}

	// The loaded scene, what is in view and the texts; in the game, where the player stands.
	public static string Screen () {
		// Only objects with a Renderer count, which Ui adds; names come in creation order, so a
		// lock follows its button, as in 1 2 3 lock3.
		GameObject[] shown = Engine.objects.Where (o => o.GetComponent<Renderer> () && Shown (o)).ToArray ();
		return "scene " + Application.loadedLevel + ": " + string.Join (" ", shown.Select (o => o.name))
			+ " | " + string.Join (" ", shown.Select (o => o.GetComponent<tk2dTextMesh> ()).Where (t => t).Select (t => t.text))
			+ (Application.loadedLevel == 3 ? " | player at " + player.transform.position : "");
	}

	// Active, and it and its parents not parked off screen (x -10).
	static bool Shown (GameObject o) {
		// Each parent is checked because a child keeps its own position: a dialog's buttons stay
		// at x 0 while the dialog is parked at -10. The -5 line splits the two places, so an
		// object sliding in from -10 counts as shown once it is halfway.
		return o.activeInHierarchy && o.transform.position.x > -5 && (o.transform.parent == null || Shown (o.transform.parent.gameObject));
	}

	static GameObject Ui (string name, GameObject parent = null, float x = 0) {
		GameObject o = new GameObject (name);
		o.AddComponent<Renderer> ();
		o.transform.position.x = x;
		if (parent) o.transform.parent = parent.transform;
		return o;
	}

	static GameObject Button (string name, GameObject parent, GameObject target, string message) {
		GameObject o = Ui (name, parent);
		tk2dButton button = o.AddComponent<tk2dButton> ();
		button.targetObject = target;
		// An empty message, as the level and attack buttons get, makes a tap send nothing.
		button.messageNameTU = message;
		return o;
	}

	// Parked off screen, with a button for each message, named after it.
	static void Dialog (string name, GameObject target, params string[] messages) {
		// The buttons stay at x 0 under a parent at -10, so the whole dialog shows once the
		// parent's x passes -5.
		GameObject dialog = Ui (name, null, -10);
		foreach (string message in messages) Button (message, dialog, target, message);
	}

	static GameObject WithSound (string name, string clip) {
		GameObject o = new GameObject (name);
		o.AddComponent<AudioSource> ().clip = new AudioClip { name = clip, length = 2 };
		return o;
	}

	static void Build (int scene) {
		if (scene == 1) {
			GameObject menu = new GameObject ("MainMenuUI");
			menu.AddComponent<MainMenuUI> ();
			Ui ("dialogBg");
			Button ("play", null, menu, "Play");
			Button ("reset", null, menu, "Reset");
			Button ("moreGames", null, menu, "MoreGames");
			Dialog ("exitDialog", menu, "YesExit", "NoExit");
			Dialog ("resetDialog", menu, "Yes", "No");
			Dialog ("rateUsDialog", menu, "Now", "Later");
		}
		if (scene == 2) {
			GameObject levels = new GameObject ("LevelSelection");
			LevelSelection selection = levels.AddComponent<LevelSelection> ();
			// Ten buttons named 1 to 10, each the parent of its lock, lockN; Button returns the
			// button and Ui makes the lock under it.
			for (int n = 1; n <= 10; n++)
				Ui ("lock" + n, Button (n.ToString (), levels, levels, ""));
			selection.pleaseWait = Ui ("pleaseWait");
			selection.pleaseWait.SetActive (false);
			Button ("back", null, levels, "BackMainMenu");
		}
		if (scene == 3) {
			SceneUI ui = new GameObject ("SceneUI").AddComponent<SceneUI> ();
			ui.timerMesh = Ui ("timer");
			ui.timerMesh.AddComponent<tk2dTextMesh> ().text = "60";
			ui.pleaseWait = Ui ("pleaseWait");
			ui.mainCamera = WithSound ("Main Camera", "music");
			ui.cameraAwake = WithSound ("wakeCamera", "wake");
			ui.cameraAwake.AddComponent<Camera> ();
			ui.gameOverClip = new AudioClip { name = "gameOver", length = 3 };
			ui.joyStickHandle = Ui ("joystick");
			ui.pauseBtn = Button ("pause", null, ui.gameObject, "PauseDown");
			ui.attackButton = Button ("attack", null, ui.gameObject, "");
			Dialog ("pauseDialog", ui.gameObject, "Resume", "MainMenu", "Retry");
			Dialog ("gameOverDialog", ui.gameObject, "Retry", "MainMenu");
			Dialog ("levelFinishDialog", ui.gameObject, "Next");
			Dialog ("gameCompleteDialog", ui.gameObject, "MainMenu");
			Button ("close", Ui ("HelpScreen"), ui.gameObject, "closeButton");
			Ui ("unlockDialog");

			player = Ui ("player");
			player.AddComponent<AudioSource> ();
			player.AddComponent<Collider> ();
			Animation animation = player.AddComponent<Animation> ();
			// Lengths are in seconds; idle is the default clip, which the Animation starts by
			// itself in its first frame.
			animation.AddClip ("idle", 1, WrapMode.Loop);
			animation.AddClip ("Wake Up", 2, WrapMode.Once);
			animation.AddClip ("Death", 2, WrapMode.Once);
			animation.clip = "idle";
			WakeDeath wake = player.AddComponent<WakeDeath> ();
			wake.joystickHandle = ui.joyStickHandle;
			wake.guiWorking = Ui ("GUI");
			wake.cameraWake = ui.cameraAwake.GetComponent<Camera> ();
			wake.pauseButton = ui.pauseBtn;
			wake.attackButton = ui.attackButton;
			player.AddComponent<PlayElephantSound> ().elephantClip = new AudioClip { name = "trumpet", length = 2 };
			ui.targetPlayer = player;

			Sponning spawn = new GameObject ("Sponning").AddComponent<Sponning> ();
			spawn.targetPlayer = player;
			// Spawn points at z 0, 10, up to 90; the tests expect level 2 at z 10 and level 4 at z
			// 30.
			for (int n = 0; n < 10; n++) {
				spawn.mySpons.Add (new GameObject ("spawn" + n).transform);
				spawn.mySpons [n].position = new Vector3 (0, 0, 10 * n);
			}
			elephant = new GameObject ("elephant");
			elephant.tag = "elephant";
			elephant.AddComponent<Collider> ();
		}
	}
}
