// Stand-in for the Unity engine: objects, components, the frame loop and the input run for real; no rendering and no physics integration (contacts come from the host).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.UI
{
}

namespace UnityEngine
{
	// The host's side of the engine, not Unity API: the scene builders, frames and the quit mark.
	public static class Engine
	{
		public static Action[] scenes;
		public static int scene;
		public static bool quit;
		internal static List<Transform> roots = new List<Transform> ();
		internal static int frames;
		internal static int next = -1;
		internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>> ();
		internal static List<Coroutine> coroutines = new List<Coroutine> ();

		public static void Load (int index)
		{
			roots.Clear ();
			destroys.Clear ();
			coroutines.Clear ();
			scene = index;
			scenes [index] ();
		}

		// Every component of type T on the objects active in the hierarchy, parents first.
		public static List<T> Active<T> ()
		{
			List<T> found = new List<T> ();
			foreach (Transform root in roots.ToArray ()) {
				Collect (root, found);
			}
			return found;
		}

		static void Collect<T> (Transform t, List<T> found)
		{
			if (!t.gameObject.activeSelf) {
				return;
			}
			foreach (Component c in t.gameObject.components) {
				if (c is T) {
					found.Add ((T)(object)c);
				}
			}
			foreach (Transform child in t.children) {
				Collect (child, found);
			}
		}

		public static void Frame ()
		{
			List<MonoBehaviour> behaviours = Active<MonoBehaviour> ();
			foreach (MonoBehaviour b in behaviours) {
				if (!b.awoken) {
					b.awoken = true;
					b.Call ("Awake");
				}
			}
			foreach (MonoBehaviour b in behaviours) {
				if (!b.started) {
					b.started = true;
					b.Call ("Start");
				}
			}
			foreach (MonoBehaviour b in behaviours) {
				b.Call ("FixedUpdate");
			}
			foreach (MonoBehaviour b in behaviours) {
				b.Call ("Update");
			}
			foreach (Coroutine c in coroutines.ToArray ()) {
				if (Time.time >= c.at && !c.Step ()) {
					coroutines.Remove (c);
				}
			}
			foreach (KeyValuePair<Object, float> d in destroys.ToArray ()) {
				if (Time.time >= d.Value) {
					destroys.Remove (d);
					d.Key.Remove ();
				}
			}
			if (next >= 0) {
				int index = next;
				next = -1;
				Load (index);
			}
			frames++;
		}

		public static void Run (float seconds)
		{
			for (int i = (int)Math.Round (seconds * 50); i > 0 && !quit; i--) {
				Frame ();
			}
		}
	}

	class Coroutine
	{
		IEnumerator routine;
		internal float at;

		internal Coroutine (IEnumerator routine)
		{
			this.routine = routine;
		}

		// Runs to the next yield; false once the routine has ended.
		internal bool Step ()
		{
			if (!routine.MoveNext ()) {
				return false;
			}
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			at = Time.time + (wait == null ? 0 : wait.seconds);
			return true;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Object
	{
		public virtual string name { get; set; }

		public static Object Instantiate (Object original)
		{
			return Instantiate (original, ((GameObject)original).transform.position, Quaternion.identity);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = ((GameObject)original).Clone (original.name + "(Clone)");
			copy.transform.position = position;
			return copy;
		}

		public static void Destroy (Object obj, float t = 0)
		{
			Engine.destroys.Add (new KeyValuePair<Object, float> (obj, Time.time + t));
		}

		internal virtual void Remove ()
		{
		}
	}

	public class GameObject : Object
	{
		public Transform transform;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; }
		internal List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform> ();
			Engine.roots.Add (transform);
		}

		public void SetActive (bool value)
		{
			// This stub only sets the flag; Unity also calls OnEnable or OnDisable.
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> ()
		{
			foreach (Component c in components) {
				if (c is T) {
					return (T)(object)c;
				}
			}
			return default (T);
		}

		public static GameObject Find (string name)
		{
			// Matches the name alone, so a name that contains a slash is matched as a whole; Unity
			// treats a slash as a path through the hierarchy.
			Transform found = Engine.Active<Transform> ().Find (t => t.name == name);
			return found == null ? null : found.gameObject;
		}

		public void SendMessage (string methodName, object value)
		{
			foreach (Component c in components.ToArray ()) {
				if (c is MonoBehaviour) {
					((MonoBehaviour)c).Call (methodName, value);
				}
			}
		}

		// A deep copy with the children and components, outside any parent.
		internal GameObject Clone (string copyName)
		{
			GameObject copy = new GameObject (copyName);
			copy.tag = tag;
			copy.activeSelf = activeSelf;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localEulerAngles = transform.localEulerAngles;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components) {
				if (c != transform) {
					copy.components.Add (c.CopyTo (copy));
				}
			}
			foreach (Transform child in transform.children) {
				child.gameObject.Clone (child.name).transform.Attach (copy.transform);
			}
			return copy;
		}

		internal override void Remove ()
		{
			transform.Detach ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		internal Component CopyTo (GameObject owner)
		{
			// MemberwiseClone copies the awoken and started flags. A copy of a behaviour that has
			// already run Awake and Start therefore never runs them, unlike Unity, where every
			// instance gets both. Collection fields stay shared with the original.
			Component copy = (Component)MemberwiseClone ();
			copy.gameObject = owner;
			return copy;
		}

		internal override void Remove ()
		{
			gameObject.components.Remove (this);
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public void StartCoroutine (IEnumerator routine)
		{
			Coroutine c = new Coroutine (routine);
			if (c.Step ()) {
				Engine.coroutines.Add (c);
			}
		}

		// Calls a method of this name, public or private, as the engine's messages do.
		internal void Call (string methodName, object value = null)
		{
			MethodInfo m = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) {
				m.Invoke (this, m.GetParameters ().Length == 0 ? null : new object[] { value });
			}
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition, localEulerAngles;
		public Vector3 localScale = Vector3.one;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Attach (value);
				position = p;
			}
		}

		public Vector3 position {
			// Sums the parents' positions and ignores their rotation and scale, both of which
			// Unity applies.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Vector3 eulerAngles {
			get { return parent == null ? localEulerAngles : parent.eulerAngles + localEulerAngles; }
			set { localEulerAngles = parent == null ? value : value - parent.eulerAngles; }
		}

		public Transform Find (string path)
		{
			Transform t = this;
			foreach (string part in path.Split ('/')) {
				t = t.children.Find (c => c.name == part);
				if (t == null) {
					return null;
				}
			}
			return t;
		}

		internal void Attach (Transform to)
		{
			Detach ();
			parentTransform = to;
			(to == null ? Engine.roots : to.children).Add (this);
		}

		internal void Detach ()
		{
			(parentTransform == null ? Engine.roots : parentTransform.children).Remove (this);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero {
			get { return new Vector3 (0, 0, 0); }
		}

		public static Vector3 one {
			get { return new Vector3 (1, 1, 1); }
		}

		public static Vector3 down {
			get { return new Vector3 (0, -1, 0); }
		}

		public float this [int i] {
			get { return i == 0 ? x : i == 1 ? y : z; }
		}

		public float magnitude {
			get { return (float)Math.Sqrt (x * x + y * y + z * z); }
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator - (Vector3 a)
		{
			return new Vector3 (-a.x, -a.y, -a.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public static float Distance (Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		public void Normalize ()
		{
			float m = magnitude;
			this = m > 1E-05f ? this * (1 / m) : zero;
		}

		// Turns a toward b by t of the angle between them, and lerps their lengths.
		public static Vector3 Slerp (Vector3 a, Vector3 b, float t)
		{
			float la = a.magnitude, lb = b.magnitude;
			double angle = la * lb == 0 ? 0 : Math.Acos (Math.Clamp ((a.x * b.x + a.y * b.y + a.z * b.z) / (la * lb), -1, 1));
			double sin = Math.Sin (angle);
			// Zero, parallel or opposite vectors give no plane to turn in: they lerp.
			if (sin < 1E-06) {
				return a + (b - a) * t;
			}
			Vector3 dir = a * (float)(Math.Sin ((1 - t) * angle) / sin / la) + b * (float)(Math.Sin (t * angle) / sin / lb);
			return dir * (la + (lb - la) * t);
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity {
			get { return new Quaternion (); }
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf
	{
		/// <summary>
		/// An empty argument list throws here; Unity returns 0.
		/// </summary>
		public static float Min (params float[] values)
		{
			float min = values [0];
			foreach (float v in values) {
				min = Math.Min (min, v);
			}
			return min;
		}

		public static float Abs (float f)
		{
			return Math.Abs (f);
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}
	}

	// A frame is 0.02 s of game time; time runs on across scenes.
	public static class Time
	{
		/// <summary>
		/// Fixed steps: each frame adds exactly 0.02 s, unlike Unity's measured frame time.
		/// </summary>
		public static float time {
			get { return Engine.frames / 50f; }
		}

		public static float deltaTime {
			get { return 0.02f; }
		}
	}

	public enum KeyCode
	{
		Escape = 27,
	}

	// The host presses the mouse for one frame and holds keys.
	public static class Input
	{
		public static Vector3 mousePosition;
		internal static bool mouseDown;
		internal static HashSet<KeyCode> held = new HashSet<KeyCode> ();
		internal static int pressedAt;

		public static bool GetMouseButtonDown (int button)
		{
			return button == 0 && mouseDown;
		}

		// A key is down in the first frame that it is held.
		public static bool GetKeyDown (KeyCode key)
		{
			return held.Contains (key) && Engine.frames == pressedAt;
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory for this process; Unity keeps them on disk between runs.
		/// </summary>
		static Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key)
		{
			int value;
			ints.TryGetValue (key, out value);
			return value;
		}

		public static void SetInt (string key, int value)
		{
			ints [key] = value;
		}

		public static void DeleteKey (string key)
		{
			ints.Remove (key);
		}

		public static void DeleteAll ()
		{
			ints.Clear ();
		}
	}

	public static class Application
	{
		public static void LoadLevel (int index)
		{
			Engine.next = index;
		}

		public static void OpenURL (string url)
		{
			Debug.Log ("open " + url);
		}

		public static void Quit ()
		{
			// Only raises the flag that stops Engine.Run and the input loop; Unity closes the
			// player.
			Engine.quit = true;
		}
	}

	public static class Resources
	{
		// The prefab art is missing: a path loads a blank placeholder, kept out of the scene.
		public static Object Load (string path)
		{
			// Every path gives a fresh empty object, even a path with no asset, where Unity
			// returns null.
			GameObject go = new GameObject (path);
			go.transform.Detach ();
			return go;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	public static class Physics
	{
		// The nearest active collider whose box the ray crosses within maxDistance.
		public static bool Raycast (Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit ();
			float best = maxDistance;
			foreach (Collider c in Engine.Active<Collider> ()) {
				float near = 0, far = maxDistance;
				for (int i = 0; i < 3; i++) {
					float o = ray.origin [i], d = ray.direction [i], low = c.transform.position [i] - c.size [i] / 2, high = low + c.size [i];
					if (d == 0) {
						far = o < low || o > high ? -1 : far;
					} else {
						near = Math.Max (near, Math.Min ((low - o) / d, (high - o) / d));
						far = Math.Min (far, Math.Max ((low - o) / d, (high - o) / d));
					}
				}
				if (near <= far && (hit.collider == null || near < best)) {
					best = near;
					hit.collider = c;
					hit.point = ray.origin + ray.direction * near;
				}
			}
			return hit.collider != null;
		}
	}

	public class Collider : Component
	{
		public Vector3 size;
	}

	public class Collision
	{
		public Collider collider;

		public Collision (Collider collider)
		{
			this.collider = collider;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;

		public void AddForce (Vector3 force)
		{
			// Adds the force straight to velocity, with no mass or time step as in Unity's default
			// mode. Nothing here moves a body by its velocity.
			velocity += force;
		}
	}

	public class Animator : Component
	{
		// Which trigger enters which state: the controller's data, set by the scene.
		public Dictionary<string, string> transitions = new Dictionary<string, string> ();
		string state = "Idle";

		public void SetTrigger (string name)
		{
			if (transitions.ContainsKey (name)) {
				// The state changes at once; Unity applies a trigger on the animator's next
				// update.
				state = transitions [name];
			}
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex)
		{
			return new AnimatorStateInfo (state);
		}
	}

	public struct AnimatorStateInfo
	{
		string state;

		public AnimatorStateInfo (string state)
		{
			this.state = state;
		}

		public bool IsName (string name)
		{
			return state == name;
		}
	}

	public class AudioClip : Object
	{
	}

	// No sound device: playing prints the clip's name.
	public class AudioSource : Component
	{
		public AudioClip clip;

		public void Play ()
		{
			Debug.Log ("sound " + clip.name);
		}
	}

	// Orthographic, one world unit a screen unit.
	public class Camera : Component
	{
		public Vector3 ScreenToWorldPoint (Vector3 position)
		{
			return new Vector3 (position.x, position.y, 0);
		}

		public Ray ScreenPointToRay (Vector3 position)
		{
			return new Ray (new Vector3 (position.x, position.y, -10), new Vector3 (0, 0, 1));
		}
	}
}
