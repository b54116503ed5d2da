// Stand-in for the Unity engine (UnityEngine), the host of the game's scripts: a plain replacement
// with only the members the scripts and the example call. Members marked "stand-in's own" are the
// few calls a host needs to run the scripts without Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {

	public class SerializeField : Attribute { }

	public class Object {
		public string name;

		public static implicit operator bool(Object o) { return o != null; }

		public static void Destroy(Object o) {
			Component c = (Component)o;
			c.gameObject.components.Remove(c);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			Engine.Call(c, "Awake", null);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.Find(type.IsInstanceOfType); }

		/// <summary>Finds an active object by name.</summary>
		public static GameObject Find(string name) {
			return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
		}

		/// <summary>Calls the method on every script of this object, with the argument if it takes one.</summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour) Engine.Call(c, methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour { }

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		Transform parentTransform;
		List<Transform> children = new List<Transform>();

		public Transform parent {
			get { return parentTransform; }
			set { parentTransform = value; value.children.Add(this); }
		}

		public Transform GetChild(int index) { return children[index]; }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public float this[int i] {
			get { return i == 0 ? x : i == 1 ? y : z; }
			set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

		public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public class Camera : Behaviour {
		/// <summary>Screen points are world points here: the ray starts at the point and looks along z.</summary>
		public Ray ScreenPointToRay(Vector3 position) { return new Ray { origin = position }; }
	}

	public struct Ray {
		public Vector3 origin;
	}

	public struct RaycastHit {
		public Collider collider;
	}

	/// <summary>A unit box around its object's position.</summary>
	public class Collider : Component { }

	public static class Physics {
		/// <summary>Hits the collider of an active object whose box holds the ray's x and y.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit) {
			hit = new RaycastHit();
			foreach (GameObject o in Engine.objects) {
				Vector3 p = o.transform.position;
				Collider c = o.GetComponent<Collider>();
				if (c && o.activeInHierarchy && Math.Abs(p.x - ray.origin.x) <= 0.5f && Math.Abs(p.y - ray.origin.y) <= 0.5f) {
					hit.collider = c;
					return true;
				}
			}
			return false;
		}
	}

	public enum TouchPhase { Began, Ended }

	public struct Touch {
		public Vector3 position;
		public TouchPhase phase;
	}

	public enum KeyCode { None, Escape }

	public static class Input {
		// stand-in's own: what the host sets for the next frame
		public static List<Touch> touches = new List<Touch>();
		public static bool mouseDown, mouseUp;
		public static KeyCode keyHeld;

		public static Vector3 mousePosition;
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetMouseButtonUp(int button) { return mouseUp; }
		public static bool GetKey(KeyCode key) { return key == keyHeld; }
	}

	public static class Time {
		public static float timeScale = 1f;
		public static float deltaTime;
		public static float timeSinceLevelLoad;
	}

	/// <summary>Preferences in memory.</summary>
	public static class PlayerPrefs {
		// stand-in's own: the stored values, by key
		public static SortedDictionary<string, object> values = new SortedDictionary<string, object>();

		public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) ? (int)v : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
	}

	public static class Resources {
		/// <summary>A sprite when Resources/&lt;path&gt;.png lies beside the build, else null.</summary>
		public static Object Load(string path, Type type) {
			if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png"))) return null;
			return new Sprite { name = Path.GetFileName(path) };
		}
	}

	public class Sprite : Object { }

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class TextMesh : Component {
		public string text;
	}

	public class AudioClip : Object { }

	/// <summary>Records what it plays and stops in the log.</summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;

		public void PlayOneShot(AudioClip clip) { Debug.Log("AudioSource plays " + clip.name); }

		public void Play() { Debug.Log("AudioSource plays " + clip.name + (loop ? " in a loop" : "")); }

		public void Stop() { Debug.Log("AudioSource stops"); }
	}

	/// <summary>Plays a clip for its length, then sends the clip's end event to its object.</summary>
	public class Animation : Behaviour {
		Dictionary<string, KeyValuePair<float, string>> clips = new Dictionary<string, KeyValuePair<float, string>>();
		string playing;
		float left;

		// stand-in's own: a clip with its length in seconds and the method its end event calls
		public void AddClip(string clipName, float length, string endEvent) {
			clips[clipName] = new KeyValuePair<float, string>(length, endEvent);
		}

		public void Play(string clipName) {
			playing = clipName;
			left = clips[clipName].Key;
		}

		public void Stop() { playing = null; }

		void Update() {
			if (playing == null) return;
			left -= Time.deltaTime;
			if (left > 0) return;
			string endEvent = clips[playing].Value;
			playing = null;
			gameObject.SendMessage(endEvent);
		}
	}

	public static class Debug {
		// stand-in's own: every line logged
		public static List<string> lines = new List<string>();

		public static void Log(object message) {
			lines.Add(message.ToString());
			Console.WriteLine(message);
		}
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public static class Application {
		public static RuntimePlatform platform;
		public static string loadedLevelName;
		// stand-in's own: the scene a script asked for, for the host to load
		public static string levelToLoad;

		public static void LoadLevel(string name) { levelToLoad = name; }
	}

	/// <summary>Stand-in's own: the host's calls that run the scene.</summary>
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		static HashSet<Behaviour> started = new HashSet<Behaviour>();

		/// <summary>Removes every object and starts the level time anew.</summary>
		public static void Clear() {
			objects.Clear();
			started.Clear();
			Time.timeSinceLevelLoad = 0f;
		}

		/// <summary>One frame: the press goes to the collider under the mouse, then Start on new behaviours,
		/// Update and LateUpdate on the enabled behaviours of active objects.</summary>
		public static void Frame(float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			Time.timeSinceLevelLoad += Time.deltaTime;
			RaycastHit hit;
			if (Input.mouseDown && Physics.Raycast(new Ray { origin = Input.mousePosition }, out hit))
				hit.collider.gameObject.SendMessage("OnMouseDown");
			foreach (Behaviour b in Live())
				if (started.Add(b)) Call(b, "Start", null);
			foreach (Behaviour b in Live()) {
				// a behaviour added during the Start pass still gets its Start before its first Update
				if (started.Add(b)) Call(b, "Start", null);
				Call(b, "Update", null);
			}
			foreach (Behaviour b in Live())
				Call(b, "LateUpdate", null);
		}

		/// <summary>Sends the message to every script of every active object.</summary>
		public static void Broadcast(string methodName, object value = null) {
			foreach (GameObject o in objects.ToArray())
				if (o.activeInHierarchy) o.SendMessage(methodName, value);
		}

		static List<Behaviour> Live() {
			List<Behaviour> live = new List<Behaviour>();
			foreach (GameObject o in objects.ToArray())
				foreach (Component c in o.components)
					if (c is Behaviour && Runs(c)) live.Add((Behaviour)c);
			return live;
		}

		static bool Runs(Component c) {
			Behaviour b = c as Behaviour;
			return b == null || b.enabled && b.gameObject.activeInHierarchy && b.gameObject.components.Contains(b);
		}

		internal static void Call(Component target, string methodName, object value) {
			if (!Runs(target)) return;
			MethodInfo m = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { value });
		}
	}
}
