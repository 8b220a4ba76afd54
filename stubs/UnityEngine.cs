// Stand-in for the Unity engine: only the members the scripts call, and a small frame loop (Engine) in place of the player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object o) { return o is not null && !o.destroyed; }

		public static T FindObjectOfType<T> () where T : Component {
			return Engine.objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<T> ().FirstOrDefault ();
		}
	}

	public class Component : Object {
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void Invoke (string methodName, float time) { Engine.invokes.Add ((this, methodName, Time.time + time)); }
		public void StartCoroutine (IEnumerator routine) { Engine.Resume (new Engine.Routine { owner = this, body = routine }); }
		public static void print (object message) { Debug.Log (message); }
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();
		bool active = true;
		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject (string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			Engine.objects.Add (this);
		}

		/// <summary>
		/// Deactivating sends no OnDisable here, unlike Unity, which sends it to each enabled
		/// script.
		/// </summary>
		public void SetActive (bool value) {
			bool was = activeInHierarchy;
			active = value;
			if (value && !was) {
				Engine.Activate (this);
			} else if (!value) {
				Engine.routines.RemoveAll (r => !r.owner.gameObject.activeInHierarchy);
			}
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T { gameObject = this, name = name };
			components.Add (c);
			Engine.Wake (c);
			return c;
		}

		public T GetComponent<T> () where T : Component { return components.OfType<T> ().FirstOrDefault (); }
	}

	public class Transform : Component {
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 position, eulerAngles, localScale = Vector3.one;
		/// <summary>
		/// localPosition is simply the world position here, unlike Unity, where it is relative to
		/// the parent.
		/// </summary>
		public Vector3 localPosition { get { return position; } set { position = value; } }
		public Vector3 forward { get { return Quaternion.Euler (eulerAngles.x, eulerAngles.y, eulerAngles.z) * Vector3.forward; } }

		public Transform parent {
			get { return _parent; }
			set { _parent?.children.Remove (this); _parent = value; value?.children.Add (this); }
		}

		public void LookAt (Transform target) {
			Vector3 d = target.position - position;
			float flat = MathF.Sqrt (d.x * d.x + d.z * d.z);
			if (flat > 0 || d.y != 0) {
				eulerAngles = new Vector3 (-MathF.Atan2 (d.y, flat) * Mathf.Rad2Deg, MathF.Atan2 (d.x, d.z) * Mathf.Rad2Deg, 0);
			}
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float k) { return new Vector3 (a.x * k, a.y * k, a.z * k); }
		public static Vector3 operator * (float k, Vector3 a) { return a * k; }
	}

	public struct Quaternion {
		System.Numerics.Quaternion q;

		// Like the engine: z first, then x, then y (roll, pitch, yaw).
		public static Quaternion Euler (float x, float y, float z) {
			return new Quaternion { q = System.Numerics.Quaternion.CreateFromYawPitchRoll (y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad) };
		}

		public static Vector3 operator * (Quaternion r, Vector3 v) {
			System.Numerics.Vector3 w = System.Numerics.Vector3.Transform (new System.Numerics.Vector3 (v.x, v.y, v.z), r.q);
			return new Vector3 (w.X, w.Y, w.Z);
		}
	}

	public static class Mathf {
		public const float Deg2Rad = MathF.PI / 180f, Rad2Deg = 180f / MathF.PI;
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Math.Clamp (t, 0f, 1f); }

		public static float LerpAngle (float a, float b, float t) {
			float delta = ((b - a) % 360f + 360f) % 360f;
			return Lerp (a, a + (delta > 180f ? delta - 360f : delta), t);
		}

		public static float Round (float f) { return MathF.Round (f); }
		public static int CeilToInt (float f) { return (int)MathF.Ceiling (f); }
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color green { get { return new Color (0, 1, 0); } }
		public static Color white { get { return new Color (1, 1, 1); } }
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage (AttributeTargets.Field)]
	public class Header : Attribute {
		public Header (string header) { }
	}

	public class Material : Object { }

	public class Sprite : Object { }

	public static class RenderSettings {
		public static Material skybox;
	}

	public class Animator : Behaviour {
		public string stateName { get; private set; }
		public void Play (string stateName) { this.stateName = stateName; }
	}

	public static class Application {
		/// <summary>
		/// The data path is the current working directory here, unlike Unity's per-application
		/// folder.
		/// </summary>
		public static string persistentDataPath = Directory.GetCurrentDirectory ();
	}

	public static class JsonUtility {
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
		public static string ToJson (object obj) { return JsonSerializer.Serialize (obj, obj.GetType (), options); }
		public static T FromJson<T> (string json) { return JsonSerializer.Deserialize<T> (json, options); }
	}

	/// <summary>
	/// The player's loop: Run steps frames of 1/60 s (times Time.timeScale); Clear unloads the scene.
	/// </summary>
	public static class Engine {
		public const float FrameTime = 1f / 60f;
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)> ();
		internal static readonly List<Routine> routines = new List<Routine> ();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo> ();

		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public float due;
		}

		/// <summary>Calls a message such as Update by name, private ones too, where the component has it.</summary>
		internal static void Send (Component c, string message) {
			if (!messages.TryGetValue ((c.GetType (), message), out MethodInfo m)) {
				m = c.GetType ().GetMethod (message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, Type.EmptyTypes);
				messages [(c.GetType (), message)] = m;
			}
			m?.Invoke (c, null);
		}

		internal static void Activate (GameObject g) {
			foreach (Component c in g.components.ToList ()) {
				Wake (c);
			}
			foreach (Transform child in g.transform.children.ToList ()) {
				if (child.gameObject.activeInHierarchy) {
					Activate (child.gameObject);
				}
			}
		}

		internal static void Wake (Component c) {
			if (!c.gameObject.activeInHierarchy) {
				return;
			}
			if (!c.awoken) {
				c.awoken = true;
				Send (c, "Awake");
			}
			if (c.gameObject.activeInHierarchy && (c is not Behaviour b || b.enabled)) {
				Send (c, "OnEnable");
			}
		}

		internal static void Resume (Routine r) {
			routines.Remove (r);
			if (r.body.MoveNext ()) {
				r.due = Time.time + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
				routines.Add (r);
			}
		}

		static List<Behaviour> Live () {
			return objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<Behaviour> ().ToList ();
		}

		static bool Running (Behaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		public static void Run (float seconds) {
			// Run steps Math.Round(seconds / FrameTime) frames, so 0.6 s is 36 frames. Each frame
			// runs Start for scripts not yet started, then Update, due Invokes, due coroutines and
			// LateUpdate. With timeScale 0, Update still runs, but time stops, so later Invokes
			// never come due.
			for (int frames = (int)Math.Round (seconds / FrameTime); frames > 0; frames--) {
				Time.deltaTime = FrameTime * Time.timeScale;
				Time.time += Time.deltaTime;
				List<Behaviour> live = Live ();
				foreach (Behaviour b in live.Where (b => !b.started)) {
					if (Running (b)) {
						b.started = true;
						Send (b, "Start");
					}
				}
				foreach (Behaviour b in live.Where (b => b.started)) {
					if (Running (b)) Send (b, "Update");
				}
				foreach (var due in invokes.Where (i => i.due <= Time.time).ToList ()) {
					invokes.Remove (due);
					Send (due.owner, due.method);
				}
				foreach (Routine r in routines.Where (r => r.due <= Time.time).ToList ()) {
					Resume (r);
				}
				foreach (Behaviour b in Live ()) {
					if (b.started && Running (b)) Send (b, "LateUpdate");
				}
			}
		}

		public static void Clear () {
			foreach (Component c in objects.SelectMany (g => g.components).ToList ()) {
				if (c.awoken) Send (c, "OnDestroy");
				c.destroyed = true;
			}
			objects.ForEach (g => g.destroyed = true);
			objects.Clear ();
			invokes.Clear ();
			routines.Clear ();
			Time.time = 0;
			Time.deltaTime = 0;
			Time.timeScale = 1;
		}
	}
}
