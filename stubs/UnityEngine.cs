// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): the members the scripts call and the player loop that example/ drives; no physics, no rendering, no sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }
		public static bool operator ==(Object a, Object b) {
			bool aNull = !a, bNull = !b;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other && this == other; }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Gives the name alone, where Unity gives the name followed by the type in parentheses.
		/// </summary>
		public override string ToString() { return name; }

		/// <summary>
		/// The object or component ends at once, where Unity's Destroy waits until the end of the
		/// frame.
		/// </summary>
		public static void Destroy(Object o) {
			if (o is GameObject g) EngineLoop.DestroyObject(g);
			else if (o is Component c && c) EngineLoop.DestroyComponent(c);
		}
		/// <summary>
		/// Marks any object, where Unity keeps only root objects and warns about any other.
		/// </summary>
		public static void DontDestroyOnLoad(Object o) { ((o as Component)?.gameObject ?? (GameObject)o).persistent = true; }
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool persistent;
		bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			EngineLoop.objects.Add(this);
		}

		public void SetActive(bool value) {
			if (value == active) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) EngineLoop.Refresh(this);
		}

		public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }
		/// <summary>
		/// While a scene is being built, Awake and OnEnable are held back until the build ends,
		/// where Unity calls Awake inside AddComponent.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add(c);
			if (c is Behaviour b) EngineLoop.Refresh(b);
			return c;
		}
		/// <summary>
		/// A method that no component has is skipped silently, where Unity's SendMessage logs an
		/// error when nothing receives it.
		/// </summary>
		public void SendMessage(string method) { SendToAll(method); }
		public void SendMessage(string method, object value) { SendToAll(method, value); }
		void SendToAll(string method, params object[] args) {
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToList()) EngineLoop.Send(m, method, args);
		}
		/// <summary>
		/// An undefined tag gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return EngineLoop.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component, IEnumerable {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 position, localScale = Vector3.one, localEulerAngles;
		public Quaternion rotation;
		public Transform parent {
			get { return parentTransform; }
			set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
		}
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public class Behaviour : Component {
		bool isEnabled = true;
		internal bool awoken, live, started;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; EngineLoop.Refresh(this); } }
	}

	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.Start(this, routine); }
		public void StopCoroutine(IEnumerator routine) { EngineLoop.routines.RemoveAll(c => c.root == routine); }
		public void Invoke(string method, float time) { EngineLoop.invokes.Add(new EngineLoop.Call { owner = this, method = method, at = EngineLoop.time + time }); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public class WaitForEndOfFrame : YieldInstruction { }
	public class Coroutine : YieldInstruction {
		internal IEnumerator root;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal MonoBehaviour owner;
		internal float until;
		internal int frame;
		internal Coroutine waitFor;
		internal bool done;
	}

	/// <summary>The player loop that the example drives: scene loading, Awake/OnEnable/Start/Update, Invoke and coroutines.</summary>
	public static class EngineLoop {
		internal class Call { public MonoBehaviour owner; public string method; public float at; }
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Call> invokes = new List<Call>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static float time;
		static int frameCount;
		static bool loading;
		static string pendingScene;
		public static string sceneName { get; private set; }
		/// <summary>Builds the named scene's objects; the example fills it.</summary>
		public static Action<string> sceneBuilder;

		public static IEnumerable<GameObject> Objects { get { return objects.Where(g => g.activeInHierarchy); } }

		/// <summary>Ends every object, persistent ones too, and starts time again.</summary>
		public static void Reset() {
			foreach (GameObject g in objects.ToList()) DestroyObject(g);
			invokes.Clear();
			routines.Clear();
			pendingScene = null;
			Time.timeScale = 1f;
		}

		/// <summary>Builds objects as a scene load does: no message until all stand, then Awake and OnEnable.</summary>
		public static void Build(Action build) {
			int first = objects.Count;
			loading = true;
			try { build(); } finally { loading = false; }
			foreach (GameObject g in objects.Skip(first).ToList()) if (!g.destroyed) Refresh(g);
		}

		internal static void Request(string scene) { pendingScene = scene; }

		/// <summary>Carries out a SceneManager.LoadScene: the current scene's objects end and the named one is built.</summary>
		public static void LoadPending() {
			if (pendingScene == null) return;
			string scene = pendingScene;
			pendingScene = null;
			foreach (GameObject g in objects.Where(o => !o.persistent).ToList()) DestroyObject(g);
			sceneName = scene;
			Build(() => sceneBuilder(scene));
		}

		/// <summary>One frame of dt real seconds, scaled by Time.timeScale.</summary>
		public static void Step(float dt) {
			LoadPending();
			Time.deltaTime = dt * Time.timeScale;
			time += Time.deltaTime;
			frameCount++;
			List<Behaviour> live = Live();
			foreach (Behaviour b in live) {
				if (b.live && !b.started) {
					b.started = true;
					Send(b, "Start");
				}
			}
			foreach (Behaviour b in live) if (b.live && b.started) Send(b, "Update");
			foreach (Call c in invokes.Where(c => c.at <= time).ToList()) {
				invokes.Remove(c);
				if (c.owner) Send(c.owner, c.method);
			}
			foreach (Coroutine c in routines.ToList()) {
				bool ready = c.waitFor != null ? c.waitFor.done : frameCount > c.frame && time >= c.until;
				if (ready && routines.Contains(c)) Resume(c);
			}
		}

		static List<Behaviour> Live() {
			return objects.SelectMany(g => g.components).OfType<Behaviour>().Where(b => b.live).ToList();
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine) {
			Coroutine c = new Coroutine { owner = owner, root = routine };
			c.stack.Push(routine);
			routines.Add(c);
			Resume(c);
			return c;
		}

		static void Resume(Coroutine c) {
			c.waitFor = null;
			while (c.stack.Count > 0) {
				bool next;
				try { next = c.stack.Peek().MoveNext(); }
				catch (Exception e) { Debug.Log("Exception: " + e); c.stack.Clear(); break; }
				if (!next) { c.stack.Pop(); continue; }
				object current = c.stack.Peek().Current;
				if (current is IEnumerator nested) { c.stack.Push(nested); continue; }
				c.frame = frameCount;
				c.until = time + (current is WaitForSeconds w ? w.seconds : 0f);
				c.waitFor = current as Coroutine;
				return;
			}
			c.done = true;
			routines.Remove(c);
		}

		/// <summary>Calls a message by name, private ones too; an exception is logged, as the engine does.</summary>
		internal static void Send(Component target, string method, params object[] args) {
			Type type = target.GetType();
			if (!methods.TryGetValue((type, method, args.Length), out MethodInfo m)) {
				m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
				methods[(type, method, args.Length)] = m;
			}
			if (m == null) return;
			try {
				if (m.Invoke(target, args) is IEnumerator routine) Start((MonoBehaviour)target, routine);
			}
			catch (TargetInvocationException e) { Debug.Log("Exception in " + type.Name + "." + method + ": " + e.InnerException); }
		}

		internal static void Refresh(GameObject g) {
			foreach (Component c in g.components.ToList()) if (c is Behaviour b) Refresh(b);
			foreach (Transform child in g.transform.children.ToList()) Refresh(child.gameObject);
		}

		internal static void Refresh(Behaviour b) {
			if (loading || b.destroyed) return;
			bool active = b.gameObject.activeInHierarchy;
			if (active && !b.awoken) {
				b.awoken = true;
				Send(b, "Awake");
			}
			if (active && b.enabled && !b.live) {
				b.live = true;
				Send(b, "OnEnable");
			}
			else if ((!active || !b.enabled) && b.live) {
				b.live = false;
				Send(b, "OnDisable");
			}
			if (!active) routines.RemoveAll(c => c.owner == b);
		}

		internal static void DestroyComponent(Component c) {
			if (c is Behaviour b && b.live) {
				b.live = false;
				Send(b, "OnDisable");
			}
			c.destroyed = true;
			c.gameObject.components.Remove(c);
			routines.RemoveAll(r => r.owner == c);
		}

		internal static void DestroyObject(GameObject g) {
			if (g.destroyed) return;
			foreach (Transform child in g.transform.children.ToList()) DestroyObject(child.gameObject);
			foreach (Component c in g.components.ToList()) DestroyComponent(c);
			g.destroyed = true;
			g.transform.parent = null;
			objects.Remove(g);
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	/// <summary>
	/// Values live in memory only and are lost when the process ends, unlike Unity's PlayerPrefs,
	/// which are saved.
	/// </summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) { return ints.TryGetValue(key, out int v) ? v : 0; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteAll() { ints.Clear(); }
	}

	public static class Random {
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Mathf {
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color operator *(Color c, float f) { return new Color(c.r * f, c.g * f, c.b * f, c.a * f); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
	}

	public struct Quaternion { }

	public static class AudioListener {
		public static float volume = 1f;
	}

	public class AudioClip : Object { }
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public void Play() { }
	}

	public class Collider : Component { }
	public class Collision {
		public GameObject gameObject { get; }
		public Collision(GameObject gameObject) { this.gameObject = gameObject; }
	}

	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Animator : Behaviour {
		public void SetTrigger(string name) { }
	}

	public class Texture : Object { }
	public class Sprite : Object { }
	public class Material : Object {
		public Texture mainTexture;
	}

	public class HeaderAttribute : Attribute {
		public HeaderAttribute(string header) { }
	}
	public class HideInInspector : Attribute { }
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = string.Empty;
	}

	public class Image : Behaviour {
		public Color color = Color.white;
		public Sprite sprite;
		public float fillAmount = 1f;
		public bool raycastTarget = true;
	}

	public class Button : Behaviour {
		public bool interactable = true;
	}

	public class Dropdown : Behaviour {
		public int value;
		public Text captionText;
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		/// <summary>As in the engine, the load happens at the start of the next frame.</summary>
		public static void LoadScene(string sceneName) { EngineLoop.Request(sceneName); }
	}
}
