// Stand-in for Unity's player loop (not Unity API): Start before a behaviour's first Update, Update for
// active and enabled behaviours, coroutines stepped after Update, a level load at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		private class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float resumeAt;
			public int startFrame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static string pendingLevel;
		private static readonly List<Routine> routines = new List<Routine>();
		private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		private static bool tapQueued;
		private static string pressQueued;

		/* === INPUT === */
		public static void Tap() { tapQueued = true; }

		// in the next frame, after Start, presses the active button of that name if it is enabled
		public static void Press(string buttonName) { pressQueued = buttonName; }

		/* === THE FRAME === */
		public static void Frame(float dt)
		{
			Time.deltaTime = dt;
			Time.time += dt;
			Time.frameCount++;
			Input.tapped = tapQueued;
			tapQueued = false;

			List<Behaviour> behaviours = objects.SelectMany(o => o.components).OfType<Behaviour>().ToList();
			foreach (Behaviour b in behaviours)
			{
				if (!b.started && running(b))
				{
					b.started = true;
					Call(b, "Start", new object[0]);
				}
			}
			if (pressQueued != null) press();
			foreach (Behaviour b in behaviours)
			{
				if (b.started && running(b)) Call(b, "Update", new object[0]);
			}
			stepRoutines();

			if (pendingLevel != null) load();
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body, startFrame = Time.frameCount };
			if (step(r)) routines.Add(r);
		}

		internal static void Call(Component target, string name, object[] args)
		{
			string key = target.GetType().FullName + "." + name + "/" + args.Length;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				// Searches every component type, private methods included, and takes the first
				// method with that name and argument count without checking argument types; Unity
				// sends its messages to MonoBehaviour scripts only.
				m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
				methods[key] = m;
			}
			if (m != null) m.Invoke(target, args);
		}

		/* === PRIVATE METHODS === */
		private static bool running(Behaviour b)
		{
			return b && b.enabled && b.gameObject.activeInHierarchy;
		}

		private static void press()
		{
			string name = pressQueued;
			pressQueued = null;
			GameObject o = objects.Find(x => x.name == name && x.activeInHierarchy && x.GetComponent<UIButton>() != null);
			if (o != null && o.GetComponent<UIButton>().isEnabled) EventDelegate.Execute(o.GetComponent<UIButton>().onClick);
			else Debug.Log("[INPUT] no enabled button named " + name);
		}

		private static void stepRoutines()
		{
			foreach (Routine r in routines.ToArray())
			{
				if (!r.owner || !r.owner.gameObject.activeInHierarchy)
				{
					routines.Remove(r);
				}
				else if (r.startFrame != Time.frameCount && Time.time >= r.resumeAt && !step(r))
				{
					routines.Remove(r);
				}
			}
		}

		private static bool step(Routine r)
		{
			if (!r.body.MoveNext()) return false;
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.resumeAt = wait == null ? 0 : Time.time + wait.seconds;
			return true;
		}

		private static void load()
		{
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject o in objects.ToArray())
			{
				if (o.transform.parent == null && !o.keep) Object.Destroy(o);
			}
			Application.loadedLevelName = level;
			Debug.Log("[SCENE] " + level);
			Scenes.Build(level);
		}
	}
}
