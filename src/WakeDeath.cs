using UnityEngine;

public class WakeDeath : MonoBehaviour {
	public GameObject joystickHandle;
	public GameObject guiWorking;
	public Camera cameraWake;
	public GameObject pauseButton;
	public GameObject attackButton;
	// Use this for initialization
	void Start () {
		AudioListener.pause = false;
		pauseButton.SetActive (false);
		attackButton.SetActive (false);
		ConsoliAds.Instance.HideBanner ();
		joystickHandle.SetActive (false);
		guiWorking.SetActive(false);
		Debug.Log("start");
		Invoke("WakeAni", 1f);
	}
	
	// Update is called once per frame
	void Update () {
		// Checked every frame, so the controls return as soon as no animation plays once Wake Up
		// has started.
		if (!animation.isPlaying && !IsInvoking ("WakeAni")){
			joystickHandle.SetActive (true);
			guiWorking.SetActive(true);
			cameraWake.gameObject.SetActive(false);
		}
	}
	
	void  WakeAni  () {
		Debug.Log("wake up");
		gameObject.animation.Stop();
		// Once lets the clip end, which ends the isPlaying wait in Update.
		gameObject.animation["Wake Up"].wrapMode = WrapMode.Once;
		gameObject.animation.Play("Wake Up");
		cameraWake.audio.Play();
	}
}
