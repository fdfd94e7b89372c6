// Stand-in for the Unity engine: only the members the game's scripts call, and the engine's part
// that runs them (scenes, frames, messages, invokes, coroutines, scaled time). Not Unity itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// Runs the loaded scene: the host builds each scene in buildScene and calls Frame.
	/// </summary>
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject> ();
		public static Action<int> buildScene;
		public static bool quit;
		internal static int pending = -1;
		internal class Timer { public float left; public Func<float> step; public object key; }
		internal static List<Timer> timers = new List<Timer> ();

		// A step returns the scaled seconds to its next call, or -1 when it is done.
		internal static void Every (float first, Func<float> step, object key = null) {
			timers.Add (new Timer { left = first, step = step, key = key });
		}

		public static void Frame (float seconds) {
			if (pending >= 0) {
				objects.Clear ();
				timers.Clear ();
				Application.loadedLevel = pending;
				pending = -1;
				buildScene (Application.loadedLevel);
			}
			Time.unscaledDeltaTime = seconds;
			Time.deltaTime = seconds * Time.timeScale;
			Behaviour[] live = objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<Behaviour> ()).ToArray ();
			foreach (Behaviour b in live)
				if (!b.started && b.gameObject.activeInHierarchy) {
					b.started = true;
					b.Call ("Start", null);
				}
			foreach (Behaviour b in live)
				if (b.started && b.gameObject.activeInHierarchy)
					b.Call ("Update", null);
			foreach (Timer t in timers.ToArray ())
				if ((t.left -= Time.deltaTime) <= 0) {
					float next = t.step ();
					if (next < 0) timers.Remove (t);
					else t.left += next;
				}
		}
	}

	public class Object {
		public virtual string name { get; set; }
		/// <summary>
		/// Only a null check here, whereas in Unity a destroyed object also converts to false.
		/// </summary>
		public static implicit operator bool (Object o) { return o != null; }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}
		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public Animation animation { get { return GetComponent<Animation> (); } }

		public void SetActive (bool value) { activeSelf = value; }
		public T AddComponent<T> () where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add (c);
			return c;
		}
		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }

		// Calls the method on every script of this object, private ones too.
		public void SendMessage (string methodName, object value = null) {
			bool received = false;
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour> ().ToArray ())
				received |= m.Call (methodName, value);
			if (!received) Debug.LogError ("SendMessage " + methodName + " has no receiver!");
		}
		// Active objects only.
		public static GameObject Find (string name) {
			return Engine.objects.Find (o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Animation animation { get { return gameObject.animation; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		// Depth first, the object itself first.
		public T[] GetComponentsInChildren<T> () {
			// Components of inactive children are included here, while Unity's
			// GetComponentsInChildren leaves inactive objects out unless asked.
			return gameObject.components.OfType<T> ().Concat (transform.children.SelectMany (c => c.GetComponentsInChildren<T> ())).ToArray ();
		}
		internal bool Call (string methodName, object value) {
			MethodInfo m = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return false;
			m.Invoke (this, m.GetParameters ().Length == 0 ? null : new[] { value });
			return true;
		}
	}

	public class Transform : Component, IEnumerable {
		/// <summary>
		/// A field here, so code can set position.x in place; in Unity, position is a property that
		/// returns a copy, and that assignment does not compile.
		/// </summary>
		public Vector3 position;
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		public Transform parent {
			get { return parentTransform; }
			// Setting null throws here, whereas Unity moves the object to the scene root; and here
			// the old parent keeps the object in its children.
			set { parentTransform = value; value.children.Add (this); }
		}
		public IEnumerator GetEnumerator () { return children.GetEnumerator (); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public override string ToString () { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public class Behaviour : Component { internal bool started; }
	public class Renderer : Component { }
	public class Collider : Component { }
	public class Camera : Behaviour { }

	public class MonoBehaviour : Behaviour {
		public void Invoke (string methodName, float time) {
			Engine.Every (time, () => { Call (methodName, null); return -1; }, (this, methodName));
		}
		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			Engine.Every (time, () => { Call (methodName, null); return repeatRate; }, (this, methodName));
		}
		public void CancelInvoke (string methodName) { Engine.timers.RemoveAll (t => (this, methodName).Equals (t.key)); }
		public bool IsInvoking (string methodName) { return Engine.timers.Any (t => (this, methodName).Equals (t.key)); }
		// Runs to the first yield now, then on after each WaitForSeconds of scaled time, or next frame.
		public void StartCoroutine (IEnumerator routine) {
			Func<float> step = () => !routine.MoveNext () ? -1 : routine.Current is WaitForSeconds ? ((WaitForSeconds) routine.Current).seconds : 0;
			float first = step ();
			if (first >= 0) Engine.Every (first, step);
		}
		public static void print (object message) { Debug.Log (message); }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class AudioClip : Object { public float length; }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float pitch = 1;
		float played = float.MaxValue;
		public bool isPlaying { get { return clip != null && played < clip.length; } }
		public void Play () {
			played = 0;
			Console.WriteLine ("[" + name + " plays " + clip.name + " at pitch " + pitch + "]");
		}
		// Sound runs on unscaled time, stopped only by AudioListener.pause.
		void Update () { if (!AudioListener.pause) played += Time.unscaledDeltaTime; }
	}

	public static class AudioListener { public static bool pause; }

	public enum WrapMode { Once = 1, Loop = 2 }
	public class AnimationState { public WrapMode wrapMode; public float length; }

	/// <summary>
	/// Plays its default clip by itself, as Play Automatically does.
	/// </summary>
	public class Animation : Behaviour {
		public string clip;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();
		AnimationState current;
		float time;
		public AnimationState this [string name] { get { return states [name]; } }
		public bool isPlaying { get { return current != null && (current.wrapMode == WrapMode.Loop || time < current.length); } }
		public void AddClip (string name, float length, WrapMode wrapMode) {
			states [name] = new AnimationState { length = length, wrapMode = wrapMode };
		}
		public void Play (string animation) {
			current = states [animation];
			time = 0;
			Console.WriteLine ("[" + name + " plays " + animation + "]");
		}
		public void Stop () { current = null; }
		void Start () { if (clip != null) Play (clip); }
		void Update () { time += Time.deltaTime; }
	}

	public static class Time {
		public static float timeScale = 1, deltaTime, unscaledDeltaTime;
	}

	public enum KeyCode { Escape = 27 }
	public static class Input {
		public static HashSet<KeyCode> held = new HashSet<KeyCode> ();
		public static bool GetKey (KeyCode key) { return held.Contains (key); }
	}

	public static class Application {
		public static int loadedLevel;
		// The scene is replaced before the next frame runs.
		public static void LoadLevel (int index) { Engine.pending = index; }
		public static void OpenURL (string url) { Console.WriteLine ("[opens " + url + "]"); }
		public static void Quit () {
			PlayerPrefs.Save ();
			Engine.quit = true;
			Console.WriteLine ("[app quits]");
		}
	}

	public enum AndroidActivityIndicatorStyle { InversedLarge = 1 }
	public static class Handheld {
		/// <summary>
		/// Empty here, whereas on a device Unity uses the style for the indicator that
		/// StartActivityIndicator shows.
		/// </summary>
		public static void SetActivityIndicatorStyle (AndroidActivityIndicatorStyle style) { }
		public static void StartActivityIndicator () { Console.WriteLine ("[activity indicator spins]"); }
	}

	/// <summary>
	/// Kept in PlayerPrefs.txt in the working folder, written by Save and on quit.
	/// </summary>
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> ints = File.Exists (file)
			? File.ReadAllLines (file).Select (l => l.Split ('=')).ToDictionary (p => p [0], p => int.Parse (p [1]))
			: new Dictionary<string, int> ();
		public static int GetInt (string key, int defaultValue) {
			int value;
			return ints.TryGetValue (key, out value) ? value : defaultValue;
		}
		public static void SetInt (string key, int value) { ints [key] = value; }
		public static void Save () { File.WriteAllLines (file, ints.Select (p => p.Key + "=" + p.Value)); }
	}

	// Log lines go to the standard error, as a device's log would.
	public static class Debug {
		public static void Log (object message) { Console.Error.WriteLine (message); }
		public static void LogError (object message) { Console.Error.WriteLine ("Error: " + message); }
	}
}
