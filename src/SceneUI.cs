/*
 * Controls one gameplay round: a countdown timer, the level finish, game over and pause dialogs,
 * and the exits to the menu, a retry or the next level. Time is frozen at start and resumed by
 * closeButton; pausing and the end dialogs freeze it again only after their slide-in finishes,
 * through iTween oncomplete callbacks. Progress lives in Preferences: a score of 4000 on the
 * highest unlocked level raises LevelUnlock, and Next raises Level before reloading this scene.
 */
using UnityEngine;
using System.Collections;

public class SceneUI : MonoBehaviour {

	public GameObject timerMesh;
	public GameObject nextUnlockDialog;
	public GameObject pleaseWait;
	public GameObject wakeUpRhino;
	public GameObject mainCamera;
	public GameObject cameraAwake;
	public AudioClip gameOverClip;
	public GameObject joyStickHandle;
	public GameObject targetPlayer;
	public GameObject pauseBtn;
	public GameObject attackButton;
	int remainingTime = 60;


	bool stateCam= true;

	void Start () {
		ConsoliAds.Instance.HideBanner();
		// The unlock notice only matters on the newest level; replaying an earlier one deactivates
		// it, so closeButton must check that it still exists.
		if (Preferences.Instance.Level < Preferences.Instance.LevelUnlock) {
			GameObject.Find("unlockDialog").SetActive(false);
			
		}
		pleaseWait.SetActive(false);
		Preferences.Instance.Score = 0;
		InvokeRepeating ("Timer", 2, 1f);
		Debug.Log ("level unlocked number " + Preferences.Instance.LevelUnlock);
		Debug.Log ("level selected " + Preferences.Instance.Level); 
		Time.timeScale = 0.0f;
	}
	
	void Update () {
		if (Input.GetKey(KeyCode.Escape))
		{	
			    PauseDown ();
	}
		if (Preferences.Instance.Score>=4000)
		{
			Debug.Log ("level unlocked number " + Preferences.Instance.LevelUnlock);
			Debug.Log ("level selected " + Preferences.Instance.Level); 
			// Example: with Level 3, LevelUnlock 3 and a score of 4000, the dialog slides in;
			// nextLevelComplete then sets LevelUnlock to 4, so this condition is false on later
			// frames.
			if(Preferences.Instance.LevelUnlock < 10 && Preferences.Instance.Level==Preferences.Instance.LevelUnlock)
			{ iTween.MoveTo(GameObject.Find ("levelFinishDialog"), iTween.Hash("x", 0, "easeType", "easeInOutExpo", "oncomplete", "nextLevelComplete", "oncompletetarget", gameObject));
			}
		}
	}

	void Timer() {
		if (remainingTime > 0) {
			// The text mesh holds the real countdown: each tick parses its text, subtracts one and
			// writes it back, so "60" becomes "59". The field's start value of 60 only lets the
			// first tick enter this branch.
			remainingTime = int.Parse (timerMesh.GetComponent<tk2dTextMesh> ().text);
			remainingTime--;
			timerMesh.GetComponent<tk2dTextMesh> ().text = remainingTime.ToString ();}
		
		else if (Preferences.Instance.Level==10 && Preferences.Instance.Score>=4000)
		{
			iTween.MoveTo(GameObject.Find ("pauseDialog"), iTween.Hash("x", -10));
			
			iTween.MoveTo(GameObject.Find ("gameCompleteDialog"), iTween.Hash("x", 0, "easeType", "easeInOutExpo", "oncomplete", "PauseMenuShowAnimateComplete", "oncompletetarget", gameObject));
		}	
		
		
		else 
			
		{CancelInvoke ("Timer");
			StartCoroutine (WaitAndDoGameOver (2.1f));}
	}

	IEnumerator WaitAndDoGameOver (float waitTime)
	{

		targetPlayer.SendMessage ("AnimalDied", true);

							// stateCam limits the death sound and animation to one play.
							if (stateCam == true) {
						mainCamera.audio.clip = gameOverClip;
						mainCamera.audio.pitch = 0.17F;

						mainCamera.audio.Play ();
						targetPlayer.animation.Play ("Death");
						stateCam = false;
				}

		yield return new WaitForSeconds (waitTime);
				AudioListener.pause = true;
				cameraAwake.gameObject.SetActive (false);
				Debug.Log ("animation stoped");
				iTween.MoveTo (GameObject.Find ("pauseDialog"), iTween.Hash ("x", -10));
		iTween.MoveTo(GameObject.Find ("gameOverDialog"), iTween.Hash("x", 0, "easeType", "easeInOutExpo", "oncomplete", "PauseMenuShowAnimateComplete", "oncompletetarget", gameObject));
		ConsoliAds.Instance.ShowAd (3);
		}
	void PauseUp() {
	}
	
	void PauseDown() {	AudioListener.pause = true;
				iTween.MoveTo(GameObject.Find ("pauseDialog"), iTween.Hash("x", 0, "easeType", "easeInOutExpo", "oncomplete", "PauseMenuShowAnimateComplete", "oncompletetarget", gameObject));
	}
	
	void PauseMenuShowAnimateComplete() {
		Time.timeScale = 0.0f;
		AudioListener.pause = true;
		ConsoliAds.Instance.ShowAd (2);
	}
	
	void nextLevelComplete() {
		AudioListener.pause = true;
		ConsoliAds.Instance.ShowAd (4);
		Time.timeScale = 0.0f; 
		Preferences.Instance.LevelUnlock++;
	}
	
	void Resume() {	Time.timeScale 	 = 1.0f;
		AudioListener.pause = false;

		iTween.MoveTo(GameObject.Find ("pauseDialog"), iTween.Hash("x", -10));
	}
	
	/// <summary>
	/// timeScale and AudioListener.pause are static and survive scene loads, so each exit restores
	/// them before loading.
	/// </summary>
	void MainMenu() {Time.timeScale	 = 1.0f;
		AudioListener.pause = false;

		pleaseWait.SetActive(true);
		LevelSelection.startDialog ();
		joyStickHandle.SetActive (false);
		Application.LoadLevel(1);
	}
	
	void Retry() {Time.timeScale = 1.0f;
		AudioListener.pause = false;
		pleaseWait.SetActive(true);
		LevelSelection.startDialog ();
		joyStickHandle.SetActive (false);
		Application.LoadLevel(Application.loadedLevel);
		print ("loaded");
	}
	
	void Next() {Time.timeScale= 1.0f;
		AudioListener.pause = false;

		// Raised before the reload, since Sponning reads Level in Start to place the player at
		// that level's spawn point.
		Preferences.Instance.Level++;
		iTween.MoveTo(GameObject.Find ("levelFinishDialog"), iTween.Hash("x", -10));
		pleaseWait.SetActive(true);
		LevelSelection.startDialog ();
		joyStickHandle.SetActive (false);
		Application.LoadLevel(Application.loadedLevel);
	}
	void closeButton() {
		Time.timeScale = 1.0f;
		pauseBtn.SetActive (true);
		attackButton.SetActive (true);
		// Find returns null for an inactive object, so this test skips the dialog that Start
		// deactivated.
		if (GameObject.Find ("unlockDialog")) {
						iTween.MoveTo (GameObject.Find ("unlockDialog"), iTween.Hash ("x", -10));
				}
		iTween.MoveTo(GameObject.Find ("HelpScreen"), iTween.Hash("x", -10));
	}
}
