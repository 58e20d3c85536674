// Stand-in for the Unity 4 engine (UnityEngine), which can't be had here: only the members that
// the game's scripts call, plus Engine, the host's side (scenes, prefabs, frames, touches, keys).
// It is not Unity; ../shared/DESIGN.md says what it keeps of Unity's rules.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float m = d.magnitude;
			if (m <= maxDistanceDelta || m == 0) return target;
			return current + d * (maxDistanceDelta / m);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	public enum TouchPhase { Began, Moved, Ended }
	public enum KeyCode { Escape }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// A fixed step of timeScale/60 each frame, where Unity measures the real time the last
		/// frame took.
		/// </summary>
		public static float deltaTime { get { return timeScale / 60f; } }
	}

	public static class Input
	{
		internal static Touch[] current = new Touch[0];
		internal static KeyCode[] keys = new KeyCode[0];
		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static int touchCount { get { return current.Length; } }
		public static Touch GetTouch(int index) { return current[index]; }
		public static bool GetKeyDown(KeyCode key) { return Array.IndexOf(keys, key) >= 0; }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed width of 854, where Unity reports the real screen's width.
		/// </summary>
		public static int width = 854;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Mathf
	{
		public static int Min(int a, int b) { return Math.Min(a, b); }
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		public static int seed { set { rng = new System.Random(value); } }
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		public static float Range(float min, float max) { return min + (max - min) * rng.Next(0, 1000001) / 1000000f; }
	}

	public static class Application
	{
		public static bool quitting;
		public static void LoadLevel(string name) { Engine.nextLevel = name; }
		/// <summary>
		/// The same as LoadLevel here, whereas Unity's LoadLevelAsync loads in the background over
		/// several frames and returns an AsyncOperation.
		/// </summary>
		public static void LoadLevelAsync(string name) { Engine.nextLevel = name; }
		public static void Quit() { quitting = true; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();
		public static void Register(string name, GameObject prefab) { loaded[name] = prefab; }
		// Any name the host did not register is missing art: a blank placeholder.
		public static Object Load(string name)
		{
			// Unity's Resources.Load returns null for a missing asset; here the placeholder is
			// cached, so later loads of that name give the same object.
			GameObject prefab;
			if (!loaded.TryGetValue(name, out prefab))
			{
				Engine.Offstage(() => { prefab = new GameObject(name); });
				loaded[name] = prefab;
			}
			return prefab;
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs;
		/// <summary>
		/// The prefs live in a tab-separated text file, named by the PLAYERPREFS variable or else
		/// playerprefs.txt, rather than in the platform's own store as in Unity.
		/// </summary>
		static string file { get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt"; } }
		static Dictionary<string, object> all
		{
			get
			{
				if (prefs != null) return prefs;
				prefs = new Dictionary<string, object>();
				if (File.Exists(file))
					foreach (string line in File.ReadAllLines(file))
					{
						string[] p = line.Split('\t');
						if (p.Length != 3) continue;
						if (p[1] == "f") prefs[p[0]] = float.Parse(p[2], CultureInfo.InvariantCulture);
						else prefs[p[0]] = int.Parse(p[2], CultureInfo.InvariantCulture);
					}
				return prefs;
			}
		}
		public static int GetInt(string key, int defaultValue = 0) { object v; return all.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { object v; return all.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static void SetInt(string key, int value) { all[key] = value; }
		public static void SetFloat(string key, float value) { all[key] = value; }
		public static void DeleteAll() { all.Clear(); }
		public static void Save()
		{
			File.WriteAllLines(file, all.Select(p => p.Key + "\t" + (p.Value is float ? "f" : "i") + "\t"
				+ Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}
	}

	public class Object
	{
		internal bool destroyed;
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object ? this == (Object)other : other == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original) { return Engine.Clone(original, null); }
		/// <summary>
		/// The rotation argument is ignored, unlike in Unity.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position); }
		// Takes effect at the end of the frame.
		public static void Destroy(Object obj) { if ((object)obj != null) Engine.doomed.Add(obj); }
	}

	public class AudioClip : Object { }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool inPlay;
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			if (Engine.staged != null) Engine.staged.Add(this);
			else { inPlay = true; Engine.live.Add(this); }
		}

		internal void Attach(Component c) { c.gameObject = this; components.Add(c); }

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		/// <summary>
		/// Only sets the flag: behaviours that entered play inactive get no Awake when activated,
		/// unlike Unity, which runs Awake on first activation.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			if (inPlay && activeInHierarchy) Engine.Call(c, "Awake");
			return c;
		}
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return Engine.Walk(this, true).SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
				foreach (MethodInfo m in b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (m.Name != methodName || m.GetParameters().Length > 1) continue;
					received = true;
					object r = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
					if (r is IEnumerator) b.StartCoroutine((IEnumerator)r);
					break;
				}
			if (!received) Console.WriteLine("SendMessage " + methodName + " has no receiver!");
		}

		// Active objects in play, by name or by a/b path.
		public static GameObject Find(string name) { return Engine.FindAll(name).FirstOrDefault(); }
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.Walk(null, true).Where(g => g.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Collider collider { get { return gameObject.collider; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			c.Step();
			if (!c.done) Engine.routines.Add(c);
			return c;
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
		internal int frame;
		internal bool done;
		internal void Step()
		{
			if (!routine.MoveNext()) { done = true; return; }
			frame = Engine.frame;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			resumeAt = wait == null ? Engine.clock : Engine.clock + wait.seconds;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// Translation only: position is the parent's position plus localPosition.
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;
		public Vector3 eulerAngles;

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}
		// Setting the parent keeps the world position, as in Unity.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = world;
			}
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }
		/// <summary>
		/// Only adds to eulerAngles and leaves rotation unchanged, where Unity rotates the
		/// transform.
		/// </summary>
		public void Rotate(Vector3 eulers) { eulerAngles += eulers; }
		/// <summary>
		/// Moves in world space, whereas Unity's Translate without a Space argument moves along the
		/// transform's own rotated axes.
		/// </summary>
		public void Translate(Vector3 translation) { position += translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		/// <summary>
		/// A default of 0.2 by 0.2 with no depth, where a box added in Unity to an object with no
		/// mesh is 1 by 1 by 1.
		/// </summary>
		public Vector3 size = new Vector3(0.2f, 0.2f, 0);
	}

	public class Camera : Behaviour
	{
		public static Camera mainCamera = new Camera();
		// A screen point is the world point of the same x and y; the ray runs along +z.
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(new Vector3(position.x, position.y, -1000), Vector3.forward); }
	}

	public static class Physics
	{
		/// <summary>
		/// Ignores the ray's direction and the distance, testing only x and y against the box's
		/// size and taking the smallest z; Unity casts along the ray, stops at the distance and
		/// uses the box's scaled, rotated volume.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			foreach (GameObject g in Engine.Walk(null, true))
			{
				BoxCollider box = g.GetComponent<BoxCollider>();
				if (box == null || !box.enabled) continue;
				Vector3 p = g.transform.position;
				if (Math.Abs(ray.origin.x - p.x) > box.size.x / 2 || Math.Abs(ray.origin.y - p.y) > box.size.y / 2) continue;
				if (hit.collider == null || p.z < hit.point.z)
				{
					hit.collider = box;
					hit.point = new Vector3(ray.origin.x, ray.origin.y, p.z);
				}
			}
			return hit.collider != null;
		}
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public int fontSize;
	}

	public class LineRenderer : Component
	{
		internal Vector3[] positions = new Vector3[2];
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	// A device: a blank clip plays; a non-looping one ends with its frame.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		internal void EndFrame() { if (!loop) isPlaying = false; }
	}

	// The host's side: it builds scenes and prefabs, steps frames and passes touches and keys.
	public static class Engine
	{
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		internal static readonly List<GameObject> live = new List<GameObject>();
		internal static List<GameObject> staged;
		internal static readonly List<Object> doomed = new List<Object>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static string nextLevel;
		internal static float clock;
		internal static int frame;
		public static int errors;
		public static string scene { get; private set; }

		public static void AddScene(string name, Action build) { scenes[name] = build; }

		// Objects made here stay out of play: prefabs.
		public static void Offstage(Action build)
		{
			List<GameObject> outer = staged;
			staged = new List<GameObject>();
			try { build(); } finally { staged = outer; }
		}

		public static void LoadScene(string name)
		{
			foreach (GameObject g in live.ToArray()) Kill(g);
			live.Clear();
			routines.Clear();
			doomed.Clear();
			nextLevel = null;
			scene = name;
			Console.WriteLine("[scene " + name + "]");
			List<GameObject> made = null;
			Offstage(() => { scenes[name](); made = staged; });
			Enter(made);
		}

		static void Enter(List<GameObject> made)
		{
			foreach (GameObject g in made) { g.inPlay = true; live.Add(g); }
			foreach (GameObject root in made.Where(g => g.transform.parent == null || !made.Contains(g.transform.parent.gameObject)).ToList())
				foreach (GameObject g in Walk(root, true))
					foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray()) Call(b, "Awake");
		}

		// The object and its active descendants, parents first; with no object, every active root in play.
		public static IEnumerable<GameObject> Walk(GameObject from, bool activeOnly)
		{
			List<GameObject> result = new List<GameObject>();
			Action<GameObject> visit = null;
			visit = g =>
			{
				result.Add(g);
				foreach (Transform c in g.transform.children.ToArray())
					if (!c.gameObject.destroyed && (!activeOnly || c.gameObject.activeSelf)) visit(c.gameObject);
			};
			if (from != null) visit(from);
			else foreach (GameObject g in live.ToArray())
					if (g.transform.parent == null && !g.destroyed && (!activeOnly || g.activeSelf)) visit(g);
			return result;
		}

		public static IEnumerable<GameObject> FindAll(string path)
		{
			string[] names = path.Trim('/').Split('/');
			return Walk(null, true).Where(g =>
			{
				Transform t = g.transform;
				for (int i = names.Length - 1; i >= 0; i--, t = t.parent)
					if (t == null || t.name != names[i]) return false;
				return true;
			});
		}

		internal static void Call(Component c, string name)
		{
			Type type = c.GetType();
			Dictionary<string, MethodInfo> table;
			if (!methods.TryGetValue(type, out table))
			{
				table = new Dictionary<string, MethodInfo>();
				foreach (string n in new[] { "Awake", "Start", "Update" })
				{
					for (Type t = type; t != null && t != typeof(MonoBehaviour) && !table.ContainsKey(n); t = t.BaseType)
					{
						MethodInfo m = t.GetMethod(n, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
						if (m != null) table[n] = m;
					}
				}
				methods[type] = table;
			}
			MethodInfo method;
			if (!table.TryGetValue(name, out method)) return;
			// As in Unity, a script's exception is logged and the frame goes on.
			try { method.Invoke(c, null); }
			catch (TargetInvocationException e)
			{
				Exception inner = e;
				while (inner is TargetInvocationException) inner = inner.InnerException;
				errors++;
				Console.WriteLine("Exception in " + type.Name + "." + name + ": " + inner.GetType().Name + ": " + inner.Message
					+ Environment.NewLine + string.Join(Environment.NewLine, inner.StackTrace.Split('\n').Take(3)));
			}
		}

		// One frame: Start for behaviours not yet started, Update, coroutines, then what was put off
		// to the end of the frame (Destroy, sounds that end, a level load).
		public static void Frame(Touch[] touches = null, params KeyCode[] keys)
		{
			Input.current = touches ?? new Touch[0];
			Input.keys = keys;
			frame++;
			clock += Time.deltaTime;
			List<GameObject> order = Walk(null, true).ToList();
			foreach (GameObject g in order)
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
					if (!b.started && b.enabled && !g.destroyed) { b.started = true; Call(b, "Start"); }
			foreach (GameObject g in order)
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
					if (b.started && b.enabled && !b.destroyed && g.activeInHierarchy) Call(b, "Update");
			foreach (Coroutine c in routines.ToArray())
			{
				if (c.owner.destroyed) c.done = true;
				else if (c.frame < frame && clock >= c.resumeAt) c.Step();
			}
			routines.RemoveAll(c => c.done);
			foreach (GameObject g in live) foreach (AudioSource a in g.components.OfType<AudioSource>()) a.EndFrame();
			foreach (Object o in doomed.ToArray()) Kill(o);
			doomed.Clear();
			Input.current = new Touch[0];
			Input.keys = new KeyCode[0];
			if (nextLevel != null)
			{
				string level = nextLevel;
				nextLevel = null;
				LoadScene(level);
			}
		}

		static void Kill(Object o)
		{
			if (o.destroyed) return;
			GameObject g = o as GameObject;
			Component c = o as Component;
			if (g == null)
			{
				if (c is Transform) { Kill(c.gameObject); return; }
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (Transform child in g.transform.children.ToArray()) Kill(child.gameObject);
			g.destroyed = true;
			foreach (Component part in g.components) part.destroyed = true;
			if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
			live.Remove(g);
		}

		// A deep copy in play: each behaviour a new instance with the original's public fields; a
		// field pointing into the copied hierarchy points at the copy; arrays are copied.
		internal static Object Clone(Object original, Vector3? position)
		{
			Component asComponent = original as Component;
			GameObject source = asComponent != null ? asComponent.gameObject : (GameObject)original;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = null;
			List<GameObject> made = null;
			Offstage(() => { copy = Copy(source, null, map); made = staged; });
			copy.name = source.name + "(Clone)";
			copy.transform.position = position ?? source.transform.position;
			foreach (KeyValuePair<object, object> pair in map.ToList())
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			Enter(made);
			return asComponent != null ? (Object)map[asComponent] : copy;
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
			map[source] = g;
			map[source.transform] = g.transform;
			g.transform.localPosition = source.transform.localPosition;
			g.transform.localScale = source.transform.localScale;
			g.transform.rotation = source.transform.rotation;
			g.transform.eulerAngles = source.transform.eulerAngles;
			if (parent != null) { g.transform.parent = parent; g.transform.localPosition = source.transform.localPosition; }
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				g.Attach(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children) Copy(child.gameObject, g.transform, map);
			return g;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
			Assembly engine = typeof(Engine).Assembly;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsPublic && t.Assembly != engine) continue;
					object v = f.GetValue(from), mapped;
					if (v is Array) v = ((Array)v).Clone();
					else if (v != null && map.TryGetValue(v, out mapped)) v = mapped;
					f.SetValue(to, v);
				}
		}
	}
}
