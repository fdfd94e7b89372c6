/*
 * Runs the main menu: it resets the score, counts visits to show a rate prompt on every third one,
 * and switches between the menu buttons and one of three dialogs. Each dialog is shown by sliding
 * it to x 0.2 with dialogBg on and the buttons off. Each close handler slides it back to x -10 and
 * reverses that switch.
 */
using UnityEngine;

public class MainMenuUI : MonoBehaviour {

	private GameObject dialogBg ;
	GameObject play ;
	GameObject reset ;

	GameObject moreGames;
	
	void Start () {
		Time.timeScale = 1.0f;
		AudioListener.pause = false;
		Preferences.Instance.Score = 0;
		int rateUs = Preferences.Instance.RateUs;
		// GameObject.Find only returns active objects, so these four must be active when the scene
		// loads, or later calls fail on null.
		dialogBg = GameObject.Find ("dialogBg");
		play = GameObject.Find ("play");
		reset = GameObject.Find ("reset");
		moreGames = GameObject.Find ("moreGames");
		Preferences.Instance.RateUs++;
		// Uses the count read before the increment: a stored 0 shows nothing, while a stored 3 or
		// 6 shows the rate dialog.
		if (rateUs % 3 == 0 && rateUs > 0) {
			dialogBg.SetActive(true);		
			play.SetActive(false);
			reset.SetActive(false);
			moreGames.SetActive(false);
			iTween.MoveTo(GameObject.Find ("exitDialog"), iTween.Hash("x", -10));
			iTween.MoveTo(GameObject.Find ("resetDialog"), iTween.Hash("x", -10));
			iTween.MoveTo(GameObject.Find ("rateUsDialog"), iTween.Hash("x", 0.2));
			} 
		else {
			iTween.MoveTo(GameObject.Find ("rateUsDialog"), iTween.Hash("x", -10));
			dialogBg.SetActive(false);
			play.SetActive(true);
			reset.SetActive(true);
			moreGames.SetActive(true);
				}
		
				ConsoliAds.Instance.ShowBanner();
		ConsoliAds.Instance.ShowAd (0);
	}
	void Play() {
		LevelSelection.startDialog ();
		Application.LoadLevel (2);
	}
	/// <summary>
	/// Only opens the confirm dialog; the data is cleared in Yes.
	/// </summary>
	void Reset() {

		dialogBg.SetActive(true);
		play.SetActive(false);
		reset.SetActive(false);
		moreGames.SetActive(false);
		iTween.MoveTo(GameObject.Find ("exitDialog"), iTween.Hash("x", -10));
		iTween.MoveTo(GameObject.Find ("rateUsDialog"), iTween.Hash("x", -10));
		iTween.MoveTo(GameObject.Find ("resetDialog"), iTween.Hash("x", 0.2));
		
	}
	void Yes() { Preferences.Instance.Reset();
		iTween.MoveTo(GameObject.Find ("resetDialog"), iTween.Hash("x", -10));
		dialogBg.SetActive(false);
		play.SetActive(true);
		reset.SetActive(true);
		moreGames.SetActive(true);
	}
	void No() {
		// Saves the stored preferences unchanged before closing the dialog.
		PlayerPrefs.Save();
		iTween.MoveTo(GameObject.Find ("resetDialog"), iTween.Hash("x", -10));
		dialogBg.SetActive(false);
		play.SetActive(true);
		reset.SetActive(true);
		moreGames.SetActive(true);
	}
	void MoreGames() {
		Application.OpenURL(ConsoliAds.Instance.MoreFunURL());
	}
	
	/// <summary>
	/// GetKey is true on every frame the key is held, so the exit dialog is slid in again on each
	/// of those frames.
	/// </summary>
	void Update () {
		if(Input.GetKey(KeyCode.Escape)){
			dialogBg.SetActive(true);		
			play.SetActive(false);
			reset.SetActive(false);
			moreGames.SetActive(false);
			iTween.MoveTo(GameObject.Find ("resetDialog"), iTween.Hash("x", -10));
			iTween.MoveTo(GameObject.Find ("rateUsDialog"), iTween.Hash("x", -10));
			iTween.MoveTo(GameObject.Find ("exitDialog"), iTween.Hash("x", 0.2));
			
		}
	
	}

	void YesExit() {
		iTween.MoveTo(GameObject.Find ("exitDialog"), iTween.Hash("x", -10));
		dialogBg.SetActive(false);
		play.SetActive(true);
		reset.SetActive(true);
		moreGames.SetActive(true);
		// The menu layout is restored first, which leaves the menu usable if Quit has no effect,
		// as in the editor.
		Application.Quit();
	}
	void NoExit() {
		iTween.MoveTo(GameObject.Find ("exitDialog"), iTween.Hash("x", -10));
		dialogBg.SetActive(false);
		play.SetActive(true);
		reset.SetActive(true);
		moreGames.SetActive(true);
	}

	void Now() {
		Application.OpenURL(ConsoliAds.Instance.RateUsURL());
		iTween.MoveTo(GameObject.Find ("rateUsDialog"), iTween.Hash("x", -10));
		dialogBg.SetActive(false);
		play.SetActive(true);
		reset.SetActive(true);
		moreGames.SetActive(true);
	}

	void Later() {
		iTween.MoveTo(GameObject.Find ("rateUsDialog"), iTween.Hash("x", -10));
		dialogBg.SetActive(false);
		play.SetActive(true);
		reset.SetActive(true);
		moreGames.SetActive(true);
	}

}
