// Stand-in for the Unity player (not available here): scenes, fixed frames of 0.02 s, the messages
// and coroutines the game's scripts rely on, and a plain sphere physics. The start (example/) and
// the tests drive it through Engine.scenes, Engine.Load and Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		internal static int pendingLevel = -1;
		internal static bool building;
		static List<Routine> routines = new List<Routine>();
		static HashSet<long> touching = new HashSet<long>();
		static Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public int frame;
			public float wake;
		}

		// Forgets every object, coroutine and input of an earlier run (used between tests).
		public static void Reset ()
		{
			objects.Clear(); doomed.Clear(); routines.Clear(); touching.Clear();
			pendingLevel = -1;
			Input.keys.Clear();
			GUI.shown.Clear();
		}

		// Makes an object built by the start an asset: in no scene, seen by no Find call.
		public static GameObject Prefab (GameObject g)
		{
			objects.Remove(g);
			foreach (Transform child in g.transform.children) Prefab(child.gameObject);
			return g;
		}

		// Closes the open scene and opens scene n, as Application.LoadLevel does at the end of a frame.
		public static void Load (int n)
		{
			pendingLevel = -1;
			foreach (GameObject g in objects.ToArray())
				if (!g.transform.parent && !g.dontDestroy) Kill(g);
			var survivors = Live();
			Application.loadedLevel = n;
			building = true;
			scenes[n]();
			building = false;
			foreach (GameObject g in Live()) WakeAll(g);
			foreach (MonoBehaviour b in Behaviours(survivors)) Send(b, "OnLevelWasLoaded", n);
		}

		// Runs the frames of that many seconds, calling afterFrame (if given) after each one.
		public static void Run (float seconds, Action afterFrame = null)
		{
			for (int i = (int) Math.Round(seconds / Time.deltaTime); i > 0; i--) {
				Frame();
				if (afterFrame != null) afterFrame();
			}
		}

		public static void Frame ()
		{
			Time.frameCount++;
			for (bool any = true; any; ) {
				any = false;
				foreach (MonoBehaviour b in Behaviours(Live()))
					if (!b.started && b.owner.activeInHierarchy) {
						any = b.started = true;
						Wake(b);
						Send(b, "Start");
					}
			}
			Each("FixedUpdate");
			Touch();
			Each("Update");
			foreach (Routine r in routines.ToArray())
				if (!r.owner || !r.owner.owner.activeInHierarchy) routines.Remove(r);
				else if (r.frame < Time.frameCount && Time.time >= r.wake - 0.001f && !Step(r)) routines.Remove(r);
			Each("LateUpdate");
			GUI.shown.Clear();
			for (int pass = 0; pass < 2; pass++) {
				GUI.drawing.Clear();
				Each("OnGUI");
				if (GUI.drawing.Count > 0) GUI.shown = new List<string>(GUI.drawing);
			}
			GUI.clicked = null;
			foreach (var d in doomed.ToArray())
				if (d.Value <= Time.time + 0.001f) {
					doomed.Remove(d);
					Kill(d.Key);
				}
			if (pendingLevel >= 0) Load(pendingLevel);
		}

		internal static List<GameObject> Live () { return objects.FindAll(g => g.activeInHierarchy); }

		internal static GameObject Root (Object o)
		{
			Transform t = o is Component ? ((Component) o).transform : ((GameObject) o).transform;
			while (t.parent) t = t.parent;
			return t.gameObject;
		}

		static List<MonoBehaviour> Behaviours (List<GameObject> from)
		{
			var found = new List<MonoBehaviour>();
			foreach (GameObject g in from)
				foreach (Component c in g.components)
					if (c is MonoBehaviour) found.Add((MonoBehaviour) c);
			return found;
		}

		static void Each (string message)
		{
			foreach (MonoBehaviour b in Behaviours(Live()))
				if (b && b.started && b.enabled && b.owner.activeInHierarchy) Send(b, message);
		}

		internal static void Wake (MonoBehaviour b)
		{
			if (b.awoken) return;
			b.awoken = true;
			Send(b, "Awake");
		}

		static void WakeAll (GameObject g)
		{
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour && g.activeInHierarchy) Wake((MonoBehaviour) c);
		}

		// Calls a message by name on one behaviour, public or not; an IEnumerator result runs as a coroutine.
		internal static bool Send (MonoBehaviour b, string message, params object[] args)
		{
			string key = b.GetType().FullName + "." + message;
			MethodInfo m;
			if (!messages.TryGetValue(key, out m)) {
				for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				messages[key] = m;
			}
			if (m == null) return false;
			try {
				object result = m.Invoke(b, m.GetParameters().Length == args.Length ? args : new object[m.GetParameters().Length]);
				if (result is IEnumerator) StartCoroutine(b, (IEnumerator) result);
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine(e.InnerException);
			}
			return true;
		}

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator steps)
		{
			var r = new Routine { owner = owner, steps = steps };
			if (Step(r)) routines.Add(r);
			return new Coroutine();
		}

		static bool Step (Routine r)
		{
			try {
				if (!r.steps.MoveNext()) return false;
			} catch (Exception e) {
				Console.Error.WriteLine(e);
				return false;
			}
			r.frame = Time.frameCount;
			r.wake = r.steps.Current is WaitForSeconds ? Time.time + ((WaitForSeconds) r.steps.Current).seconds : 0f;
			return true;
		}

		static void Kill (Object o)
		{
			if (o is GameObject) {
				var g = (GameObject) o;
				if (!ReferenceEquals(g.transform.up, null)) g.transform.up.children.Remove(g.transform);
				Bury(g);
			} else if (o is Component) {
				((Component) o).owner.components.Remove((Component) o);
			}
			o.destroyed = true;
		}

		static void Bury (GameObject g)
		{
			g.destroyed = true;
			objects.Remove(g);
			foreach (Transform child in g.transform.children) Bury(child.gameObject);
		}

		// Instantiate: copies the hierarchy, its components and their public fields; references
		// into the original point to the matching copies.
		internal static Object Clone (Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original is Component ? ((Component) original).gameObject : (GameObject) original;
			var map = new Dictionary<Object, Object>();
			GameObject copy = Copy(source, null, map);
			copy.transform.localPos = position ?? source.transform.position;
			copy.transform.localRot = rotation ?? source.transform.rotation;
			// Only public fields are copied, while Unity's Instantiate also copies private
			// serialized fields.
			foreach (var pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
						if (!f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(pair.Value, CopyValue(f.GetValue(pair.Key), map));
			if (!building) WakeTree(copy);
			return map[original];
		}

		static void WakeTree (GameObject g)
		{
			WakeAll(g);
			foreach (Transform child in g.transform.children.ToArray()) WakeTree(child.gameObject);
		}

		static GameObject Copy (GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(source.name) { tag = source.tag, active = source.active };
			map[source] = g;
			map[source.transform] = g.transform;
			foreach (Component c in source.components)
				if (!(c is Transform)) map[c] = g.Attach((Component) Activator.CreateInstance(c.GetType(), true));
			g.transform.localPos = source.transform.localPos;
			g.transform.localRot = source.transform.localRot;
			g.transform.scale = source.transform.scale;
			g.transform.up = parent;
			if (parent) parent.children.Add(g.transform);
			foreach (Transform child in source.transform.children) Copy(child.gameObject, g.transform, map);
			return g;
		}

		static object CopyValue (object v, Dictionary<Object, Object> map)
		{
			Object copy;
			if (v is Object && map.TryGetValue((Object) v, out copy)) return copy;
			if (v is Material) return new Material((Material) v);
			if (!(v is System.Array)) return v;
			var a = (System.Array) ((System.Array) v).Clone();
			for (int i = 0; i < a.Length; i++) a.SetValue(CopyValue(a.GetValue(i), map), i);
			return a;
		}

		internal static List<Collider> Colliders ()
		{
			var found = new List<Collider>();
			foreach (GameObject g in Live())
				foreach (Component c in g.components)
					if (c is Collider) found.Add((Collider) c);
			return found;
		}

		// Sends OnTriggerEnter or OnCollisionEnter to both sides when two colliders begin to overlap.
		static void Touch ()
		{
			// Colliders here are spheres around each object's position that never block movement.
			// No Rigidbody is needed, and no Stay or Exit messages are sent, all unlike Unity's
			// physics.
			List<Collider> all = Colliders();
			var now = new HashSet<long>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all[i], b = all[j];
					if (Vector3.Distance(a.transform.position, b.transform.position) > a.radius + b.radius) continue;
					long key = (long) Math.Min(a.instanceId, b.instanceId) << 32 | (uint) Math.Max(a.instanceId, b.instanceId);
					now.Add(key);
					if (touching.Contains(key) || !a || !b || !a.owner.activeInHierarchy || !b.owner.activeInHierarchy) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					foreach (MonoBehaviour m in Behaviours(new List<GameObject> { a.owner }))
						if (trigger) Send(m, "OnTriggerEnter", b); else Send(m, "OnCollisionEnter", new Collision(b));
					foreach (MonoBehaviour m in Behaviours(new List<GameObject> { b.owner }))
						if (trigger) Send(m, "OnTriggerEnter", a); else Send(m, "OnCollisionEnter", new Collision(a));
				}
			touching = now;
		}
	}

	public static class Time
	{
		public static int frameCount { get; internal set; }
		/// <summary>
		/// Time advances by a fixed 0.02 s per frame, not by the clock, so after 50 frames time is
		/// exactly 1. In Unity, both time and deltaTime follow the real length of each frame.
		/// </summary>
		public static float time { get { return frameCount * 0.02f; } }
		public static float deltaTime { get { return 0.02f; } }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static void LoadLevel (int index) { Engine.pendingLevel = index; }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine(message); }
	}

	public static class Random
	{
		static System.Random numbers = new System.Random();
		public static int seed { set { numbers = new System.Random(value); } }
		public static int Range (int min, int max) { return max <= min ? min : numbers.Next(min, max); }
		public static float Range (float min, float max) { return min + (max - min) * (numbers.Next((1 << 24) + 1) / (float) (1 << 24)); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values are held in memory only and are lost when the program ends, unlike Unity, which
		/// saves them between runs.
		/// </summary>
		static Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt (string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int) v : 0; }
		public static string GetString (string key) { object v; return values.TryGetValue(key, out v) && v is string ? (string) v : ""; }
		public static void SetInt (string key, int value) { values[key] = value; }
		public static void SetString (string key, string value) { values[key] = value; }
		public static void DeleteAll () { values.Clear(); }
	}

	/// <summary>
	/// Only Escape and M exist, while Unity's KeyCode names every key.
	/// </summary>
	public enum KeyCode { Escape, M }

	public static class Input
	{
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static bool GetKey (KeyCode key) { return keys.Contains(key); }
		// The host holds or releases a key.
		public static void SetKey (KeyCode key, bool held) { if (held) keys.Add(key); else keys.Remove(key); }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 960 by 640 whatever the window, unlike Unity, which reports the real screen
		/// size.
		/// </summary>
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
	}
}
