/*
 * Builds the level select screen: each child button named by a level number is enabled when that
 * number is within the unlocked count. Pressing an enabled button stores that level in Preferences
 * and loads scene 3, which reads the level on start.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour {
	public GameObject pleaseWait;
	public int scoreMultiplier= 1200;

	void Start () {
		foreach(Transform child in transform){
			// Cleared first so a locked button carries no handler name; only unlocked buttons get
			// one of the LevelN names below.
			child.GetComponent<tk2dButton>().messageNameTU = string.Empty;
			
			// Every child name must parse as an integer, or Parse throws and the rest of Start is
			// skipped.
			int number = int.Parse( child.name);
			if(number<=Preferences.Instance.LevelUnlock)	
				{
				string levelLock= "Level"+number.ToString();
				child.GetComponent<tk2dButton>().messageNameTU = levelLock;
				// GetComponentsInChildren includes the child itself at index 0, so index 1 is its
				// first descendant, the lock image.
				Transform [] lockImage =  child.GetComponentsInChildren<Transform>() ;
				lockImage[1].gameObject.SetActive(false);
				}
			// Button 1 always gets its handler, even when LevelUnlock is below 1, though its lock
			// image then stays visible.
			if(child.name=="1")
			{
				child.GetComponent<tk2dButton>().messageNameTU = "Level1";
			} 
			
		}
		ConsoliAds.Instance.ShowAd (1);


	}


	void Update () {
		if(Input.GetKey(KeyCode.Escape)){
			Application.LoadLevel(1);
		}
		
	}
	void Level1() {
		startDialog();
		pleaseWait.SetActive(true);
		Preferences.Instance.Level = 1;
		Application.LoadLevel (3); 
	}
	void BackMainMenu() {
		startDialog();
		Application.LoadLevel (1);
	}
	void Level2() {
		startDialog();
		
		pleaseWait.SetActive(true);
		Preferences.Instance.Level = 2;
		Application.LoadLevel (3); }
	void Level3() {
		
		startDialog();
		pleaseWait.SetActive(true);
		Preferences.Instance.Level = 3;
		Application.LoadLevel (3); 
	}
	void Level4() {
		
		startDialog();
		
		pleaseWait.SetActive(true);
		Preferences.Instance.Level = 4;
		Application.LoadLevel (3); }
	void Level5() {
		
		startDialog();
		
		pleaseWait.SetActive(true);
		Preferences.Instance.Level = 5;
		Application.LoadLevel (3); }
	void Level6() {
		
		startDialog();
		
		pleaseWait.SetActive(true);
		Preferences.Instance.Level = 6;
		Application.LoadLevel (3); }
	void Level7() {
		
		startDialog();
		
		pleaseWait.SetActive(true);
		Preferences.Instance.Level= 7;
		Application.LoadLevel (3); }
	void Level8() {
		
		startDialog();
		
		pleaseWait.SetActive(true);
		Preferences.Instance.Level=8;
		Application.LoadLevel (3); }
	void Level9() {
		
		startDialog();
		
		pleaseWait.SetActive(true);
		Preferences.Instance.Level=9;
		Application.LoadLevel (3); }
	void Level10() {
		
		startDialog();
		
		pleaseWait.SetActive(true);
		Preferences.Instance.Level=10;
		Application.LoadLevel (3); }
	public static void  startDialog(){
		
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.InversedLarge);
		Handheld.StartActivityIndicator();
		
	}
}
