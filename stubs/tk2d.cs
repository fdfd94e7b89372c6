// Stand-in for the 2D Toolkit button and text mesh: only the members the game calls.
using UnityEngine;

public class tk2dButton : MonoBehaviour {
	public GameObject targetObject;
	public string messageNameTU;

	public void Tap () {
		if (!string.IsNullOrEmpty (messageNameTU)) targetObject.SendMessage (messageNameTU);
	}
}

public class tk2dTextMesh : MonoBehaviour {
	public string text;
}
