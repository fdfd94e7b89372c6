/*
 * Plays elephantClip at normal pitch when a collider tagged elephant enters this trigger, unless
 * the AudioSource is already playing.
 */
using UnityEngine;

public class PlayElephantSound : MonoBehaviour {
		public AudioClip elephantClip;
		void Start () {
		}
	
	
		void Update () {
	
		}
		void OnTriggerEnter(Collider other) {
						if (other.gameObject.tag == "elephant" && audio.isPlaying == false) {
								audio.clip = elephantClip;
								audio.pitch = 1.0f;
								audio.Play ();
						} 
				} 
}
