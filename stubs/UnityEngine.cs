// Stand-in for the Unity engine (UnityEngine): only the members that the game's scripts call.
// The player loop that drives them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Object
	{
		private string objectName;
		internal bool destroyed;
		public virtual string name { get { return objectName; } set { objectName = value; } }
		internal virtual bool alive { get { return !destroyed; } }

		public static implicit operator bool(Object o) { return o != null && o.alive; }

		// note: only whole GameObjects are destroyed here
		public static void Destroy(Object o)
		{
			((GameObject)o).destroy();
		}

		public static void DontDestroyOnLoad(Object o)
		{
			((o as GameObject) ?? ((Component)o).gameObject).transform.root.gameObject.keep = true;
		}

		// clones a prefab GameObject; the clone is active, as one made from a prefab asset
		public static Object Instantiate(Object original)
		{
			// The clone keeps the original's name; Unity adds "(Clone)" to it.
			GameObject clone = ((GameObject)original).copy(null);
			clone.SetActive(true);
			return clone;
		}
	}

	public class GameObject : Object
	{
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		private bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			active = value;
			// No OnEnable or OnDisable message is sent here, unlike Unity; only a first activation
			// brings Awake.
			if (value) awaken();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy) c.awake();
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components) if (c is T) return c as T;
			return null;
		}

		public static GameObject Find(string name)
		{
			// Matches the exact name only; Unity's Find also takes a path, with parent and child
			// names joined by a slash.
			return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
		}

		public void SendMessage(string methodName, object value = null)
		{
			// A message that no component handles is dropped silently; Unity's default SendMessage
			// logs an error for it.
			foreach (Component c in components.ToArray()) Engine.Call(c, methodName, value == null ? new object[0] : new[] { value });
		}

		internal void awaken()
		{
			if (!activeInHierarchy) return;
			foreach (Component c in components.ToArray()) c.awake();
			foreach (Transform child in transform.children.ToArray()) child.gameObject.awaken();
		}

		internal void destroy()
		{
			// Takes effect at once; Unity delays destruction until after the current Update loop.
			destroyed = true;
			Engine.objects.Remove(this);
			foreach (Transform child in transform.children.ToArray()) child.gameObject.destroy();
			transform.parent = null;
		}

		internal GameObject copy(Transform parent)
		{
			GameObject clone = new GameObject(name);
			clone.active = false;
			clone.transform.position = transform.position;
			clone.transform.parent = parent;
			foreach (Component c in components)
			{
				if (c is Transform) continue;
				Component cc = c.copy();
				cc.gameObject = clone;
				clone.components.Add(cc);
			}
			foreach (Transform child in transform.children) child.gameObject.copy(clone.transform).active = child.gameObject.active;
			return clone;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken;
		internal bool started;

		internal override bool alive { get { return !destroyed && gameObject.alive; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }

		public T GetComponentInChildren<T>() where T : class
		{
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : null;
		}

		// like Unity: components of this object and its active children
		public T[] GetComponentsInChildren<T>() where T : class
		{
			List<T> found = new List<T>();
			collect(transform, found);
			return found.ToArray();
		}

		private static void collect<T>(Transform tr, List<T> found) where T : class
		{
			if (!tr.gameObject.activeSelf) return;
			foreach (Component c in tr.gameObject.components) if (c is T) found.Add(c as T);
			foreach (Transform child in tr.children) collect(child, found);
		}

		internal void awake()
		{
			if (awoken) return;
			awoken = true;
			Engine.Call(this, "Awake", new object[0]);
		}

		internal Component copy()
		{
			Component c = (Component)MemberwiseClone();
			c.awoken = c.started = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(this, routine);
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform parentTr;
		public Vector3 position;
		/// <summary>
		/// A fixed field here; Unity derives forward from the rotation.
		/// </summary>
		public Vector3 forward = new Vector3(0, 0, 1);

		public Transform parent
		{
			get { return parentTr; }
			set
			{
				if (parentTr != null) parentTr.children.Remove(this);
				parentTr = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Transform root { get { return parentTr == null ? this : parentTr.root; } }

		public Transform FindChild(string childName)
		{
			return children.Find(c => c.gameObject.name == childName);
		}
	}

	public class Texture : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public Material sharedMaterial = new Material();
	}

	public struct AnimatorStateInfo
	{
		public int nameHash;
	}

	// one row of an animator controller, given by the scene stand-in
	public class AnimatorState
	{
		public string name;
		public int value;
		public float length;
		public string next;
		public string eventName;
		public float eventTime;

		public AnimatorState(string name, int value, float length = 0, string next = null, string eventName = null, float eventTime = 0)
		{
			this.name = name;
			this.value = value;
			this.length = length;
			this.next = next;
			this.eventName = eventName;
			this.eventTime = eventTime;
		}
	}

	// the controller's states are started by its one integer parameter, "State"; a transition takes TRANSITION seconds
	public class Animator : Behaviour
	{
		private const float TRANSITION = 0.1f;

		public AnimatorState[] controller;
		public float speed = 1;

		private int stateParameter;
		private AnimatorState current, previous;
		private float time, transitionLeft;

		/// <summary>
		/// Uses string.GetHashCode, which differs from Unity's hash and may vary between runs of
		/// this program, so hashes only compare within one run.
		/// </summary>
		public static int StringToHash(string name) { return name.GetHashCode(); }

		/// <summary>
		/// The id is ignored: all integer parameters share one value, which Update reads as State;
		/// Unity keeps a value per parameter.
		/// </summary>
		public int GetInteger(int id) { return stateParameter; }

		public void SetInteger(int id, int value) { stateParameter = value; }

		public bool IsInTransition(int layer) { return transitionLeft > 0; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
		{
			return info(IsInTransition(layer) ? previous : state());
		}

		public AnimatorStateInfo GetNextAnimatorStateInfo(int layer) { return info(state()); }

		public void Update()
		{
			float dt = Time.deltaTime * speed;
			transitionLeft -= dt;
			AnimatorState wanted = Array.Find(controller, s => s.value == stateParameter);
			if (wanted != null && wanted != state())
			{
				enter(wanted);
				return;
			}

			float before = time;
			time += dt;
			if (current.eventName != null && before < current.eventTime && time >= current.eventTime)
			{
				gameObject.SendMessage(current.eventName);
			}
			if (current.next != null && time >= current.length)
			{
				enter(Array.Find(controller, s => s.name == current.next));
			}
		}

		private AnimatorState state() { return current ?? (current = controller[0]); }

		private void enter(AnimatorState s)
		{
			Debug.Log("[ANIM] " + name + ": " + state().name + " -> " + s.name);
			previous = current;
			current = s;
			time = 0;
			transitionLeft = TRANSITION;
		}

		private static AnimatorStateInfo info(AnimatorState s)
		{
			return new AnimatorStateInfo { nameHash = StringToHash(s.name) };
		}
	}

	public class ParticleSystem : Component
	{
		public float duration;
		private float playedAt = float.MinValue;

		/// <summary>
		/// Stops by itself duration seconds after Play; Unity's default system loops and plays
		/// until stopped.
		/// </summary>
		public bool isPlaying { get { return Time.time - playedAt < duration; } }

		public void Play() { playedAt = Time.time; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3(0, 0, 0);

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion
	{
		public static readonly Quaternion identity = new Quaternion();
	}

	public struct Color
	{
		public float r, g, b;
		public static readonly Color white = new Color { r = 1, g = 1, b = 1 };
		public static readonly Color gray = new Color { r = 0.5f, g = 0.5f, b = 0.5f };
	}

	public static class Mathf
	{
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Round(float f) { return (float)Math.Round(f); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random();

		public static float value { get { return (float)random.NextDouble(); } }
		public static float Range(float min, float max) { return min + value * (max - min); }
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
		public static int frameCount;
	}

	public static class Input
	{
		internal static bool tapped;

		public static bool GetMouseButtonDown(int button) { return button == 0 && tapped; }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Application
	{
		public static string loadedLevelName;

		public static void OpenURL(string url) { Debug.Log("[URL] " + url); }

		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
	}

	// kept in a file beside the built program, so that the next run sees this run's save
	public static class PlayerPrefs
	{
		private static readonly string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		private static Dictionary<string, string> values;

		private static Dictionary<string, string> all()
		{
			if (values != null) return values;
			values = new Dictionary<string, string>();
			if (File.Exists(path))
			{
				foreach (string line in File.ReadAllLines(path))
				{
					string[] kv = line.Split('=', 2);
					values[kv[0]] = kv[1];
				}
			}
			return values;
		}

		public static int GetInt(string key, int defaultValue = 0) { return all().ContainsKey(key) ? int.Parse(all()[key]) : defaultValue; }
		public static void SetInt(string key, int value) { all()[key] = value.ToString(); }
		public static string GetString(string key, string defaultValue = "") { return all().ContainsKey(key) ? all()[key] : defaultValue; }
		public static void DeleteAll() { all().Clear(); Save(); }

		/// <summary>
		/// Values reach the file only here; Unity also writes its PlayerPrefs when the application
		/// quits.
		/// </summary>
		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in all()) lines.Add(kv.Key + "=" + kv.Value);
			File.WriteAllLines(path, lines);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
