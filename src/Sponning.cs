/*
 * Places targetPlayer at the spawn point for the current level when the scene starts.
 */
using UnityEngine;
using System.Collections.Generic;
public class Sponning : MonoBehaviour {
	public GameObject targetPlayer;
	public List<Transform> mySpons= new List<Transform>();
	void Start () {
		// Level n uses mySpons[n - 1], so level 4 takes mySpons[3]. The list needs ten entries for
		// level 10, and any level outside 1 to 10 leaves the player where the scene put it.
		switch (Preferences.Instance.Level) {
		case 1:
			targetPlayer.transform.position = mySpons[0].transform.position;
			break;
		case 2:
			targetPlayer.transform.position = mySpons[1].transform.position;
			break;
		case 3:
			targetPlayer.transform.position = mySpons[2].transform.position;
			break;
		case 4:
			targetPlayer.transform.position = mySpons[3].transform.position;
			break;
		case 5:
			targetPlayer.transform.position = mySpons[4].transform.position;
			break;
		case 6:
			targetPlayer.transform.position = mySpons[5].transform.position;
			break;
		case 7:
			targetPlayer.transform.position = mySpons[6].transform.position;
			break;
		case 8:
			targetPlayer.transform.position = mySpons[7].transform.position;
			break;
		case 9:
			targetPlayer.transform.position = mySpons[8].transform.position;
			break;
		case 10:
			targetPlayer.transform.position = mySpons[9].transform.position;
			break;
		default:
			break;
			
		}
	}
}
