// Stand-in for the iTween plug-in: only the members the game calls. Not iTween itself.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween {
	static Dictionary<GameObject, Hashtable> moves = new Dictionary<GameObject, Hashtable> ();

	public static Hashtable Hash (params object[] args) {
		Hashtable hash = new Hashtable ();
		for (int i = 0; i < args.Length; i += 2)
			hash [args [i]] = args [i + 1];
		return hash;
	}

	// Moves x there over a second of scaled time, then sends oncomplete to oncompletetarget. The
	// same move asked again while it runs leaves it running; another one takes its place.
	public static void MoveTo (GameObject target, Hashtable args) {
		Hashtable running;
		if (moves.TryGetValue (target, out running) && running ["x"].Equals (args ["x"])) return;
		moves [target] = args;
		float from = target.transform.position.x, to = Convert.ToSingle (args ["x"]), done = 0;
		Engine.Every (0, () => {
			if (moves [target] != args) return -1;
			done = Math.Min (1, done + Time.deltaTime);
			target.transform.position.x = from + (to - from) * done;
			if (done < 1) return 0;
			moves.Remove (target);
			if (args ["oncomplete"] != null)
				((GameObject) args ["oncompletetarget"]).SendMessage ((string) args ["oncomplete"]);
			return -1;
		});
	}
}
