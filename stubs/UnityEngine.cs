// A plain stand-in for the Unity engine, so that the game's scripts run here without Unity: GameObjects
// with components in one loaded scene, scenes that the host registers and loads, frames that call Awake,
// Start and Update, coroutines and Invoke in scaled time, and PlayerPrefs kept in memory. It draws, plays
// and simulates nothing.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static void Destroy(GameObject obj)
		{
			// Unity's Destroy takes any Object and takes effect after the current frame's updates;
			// this stub accepts only a GameObject and removes it at once.
			Host.objects.Remove(obj);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		bool active = true;
		readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { active = value; }
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public static GameObject Find(string name)
		{
			return Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		public void SendMessage(string methodName, object value)
		{
			// Unity by default logs an error when no script receives a message; here the message
			// is silently dropped.
			foreach (MonoBehaviour behaviour in behaviours) behaviour.Call(methodName, value);
		}

		internal List<MonoBehaviour> behaviours { get { return components.OfType<MonoBehaviour>().ToList(); } }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 forward = new Vector3(0, 0, 1);
		public Transform parent { get; private set; }
		readonly List<Transform> children = new List<Transform>();

		public int childCount { get { return children.Count; } }
		public string tag { get { return gameObject.tag; } }
		public Transform GetChild(int index) { return children[index]; }
		public void LookAt(Transform target) { forward = (target.position - position).normalized; }

		public void SetParent(Transform newParent)
		{
			// Unlike Unity, the transform stays in its old parent's child list, and a null parent
			// throws here where Unity detaches.
			parent = newParent;
			newParent.children.Add(this);
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) { Host.Run(this, routine); }
		public void Invoke(string methodName, float time) { StartCoroutine(Later(methodName, time)); }
		public static void print(object message) { Debug.Log(message); }

		IEnumerator Later(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			Call(methodName, null);
		}

		internal object Call(string methodName, object value)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) return null;
			return method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public float magnitude { get { return MathF.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized
		{
			get
			{
				float length = magnitude;
				// Unity returns the zero vector for a very small magnitude; this divides anyway,
				// so a zero vector gives NaN.
				return new Vector3(x / length, y / length, z / length);
			}
		}
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public class Material : Object { }
	public class Renderer : Component { public Material material; }
	public class Collision { public Transform transform; }

	public class AudioSource : Component
	{
		public bool isPlaying;
		/// <summary>
		/// Unity clears isPlaying when a clip ends; here it stays true until the scene is rebuilt.
		/// </summary>
		public void Play() { isPlaying = true; }
	}

	public static class AudioListener { public static bool pause; }
	public static class Time { public static float timeScale = 1; }

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) { return ints.GetValueOrDefault(key); }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteAll() { ints.Clear(); }
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		public static KeyCode held;
		public static bool GetKey(KeyCode key) { return key == held; }
	}

	public enum ScreenOrientation { Portrait, LandscapeLeft }
	public static class Screen { public static ScreenOrientation orientation; }

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("error: " + message); }
	}

	public class AsyncOperation
	{
		public float progress;
		public bool isDone;
		internal string scene;
	}

	public static class Application
	{
		public static void LoadLevel(int index) { Host.pending = index; }
		public static AsyncOperation LoadLevelAsync(string name) { return Host.loading = new AsyncOperation { scene = name }; }
	}

	/// <summary>
	/// The host's part: it registers the scenes by index and name, holds the objects of the loaded one, and plays
	/// frames. A load asked for during a frame happens at the start of the next; an async load rises a quarter a
	/// frame and the scene follows the frame after it is done. Waits count in scaled time.
	/// </summary>
	public static class Host
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static string scene;
		static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
		static readonly List<Routine> routines = new List<Routine>();
		static double now;
		internal static object pending;
		internal static AsyncOperation loading;

		public static void Register(int index, string name, Action build) { scenes[index] = (name, build); }

		public static void Frame(float seconds)
		{
			if (loading != null && loading.isDone) pending = loading.scene;
			if (pending != null) Load(pending);
			if (loading != null) { loading.progress = Math.Min(1, loading.progress + 0.25f); loading.isDone = loading.progress >= 1; }
			now += seconds * Time.timeScale;
			List<MonoBehaviour> live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.behaviours).ToList();
			foreach (MonoBehaviour b in live.Where(b => !b.awoken)) { b.awoken = true; b.Call("Awake", null); }
			foreach (MonoBehaviour b in live.Where(b => !b.started))
			{
				b.started = true;
				if (b.Call("Start", null) is IEnumerator routine) b.StartCoroutine(routine);
			}
			foreach (MonoBehaviour b in live.Where(b => b.gameObject.activeInHierarchy)) b.Call("Update", null);
			foreach (Routine r in routines.ToList())
			{
				// Unity stops a GameObject's coroutines when it is deactivated; here they are only
				// skipped while it is inactive and resume later.
				if (now >= r.until - 0.0001f && objects.Contains(r.owner.gameObject) && r.owner.gameObject.activeInHierarchy) Step(r);
			}
		}

		class Routine { public MonoBehaviour owner; public IEnumerator body; public double until; }

		internal static void Run(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r)
		{
			if (!r.body.MoveNext()) { routines.Remove(r); return; }
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.until = now + (wait == null ? 0 : wait.seconds);
		}

		static void Load(object key)
		{
			var next = scenes.First(s => key.Equals(s.Key) || key.Equals(s.Value.name)).Value;
			pending = null;
			loading = null;
			objects.Clear();
			routines.Clear();
			scene = next.name;
			next.build();
		}
	}
}
