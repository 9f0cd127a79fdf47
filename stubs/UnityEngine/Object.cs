// Stand-in for the Unity engine (not available here): Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, as plain C# classes that the player loop in Engine.cs drives.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		internal int instanceId = ++lastId;
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }
		internal virtual bool Alive { get { return !destroyed; } }

		// As in Unity, a destroyed object counts as null.
		public static implicit operator bool (Object o) { return !ReferenceEquals(o, null) && o.Alive; }
		/// <summary>
		/// Two distinct destroyed objects compare equal here, because both count as false; Unity
		/// compares two non-null references by instance id, so there they would differ.
		/// </summary>
		public static bool operator == (Object a, Object b) { return (!a && !b) || ReferenceEquals(a, b); }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		/// <summary>
		/// Equals here is plain reference identity, so a destroyed object never Equals null;
		/// Unity's Equals uses the same null-aware comparison as ==.
		/// </summary>
		public override bool Equals (object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode () { return instanceId; }

		public static Object Instantiate (Object original) { return Engine.Clone(original, null, null); }
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }
		public static void Destroy (Object obj) { Destroy(obj, 0f); }
		public static void Destroy (Object obj, float t) { Engine.doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
		public static void DontDestroyOnLoad (Object obj) { Engine.Root(obj).dontDestroy = true; }

		// Scripts call this every frame while a reference is missing, so it stops at the first match.
		public static Object FindObjectOfType (Type type)
		{
			foreach (Object found in Found(type)) return found;
			return null;
		}

		public static Object[] FindObjectsOfType (Type type) { return new List<Object>(Found(type)).ToArray(); }

		static IEnumerable<Object> Found (Type type)
		{
			foreach (GameObject g in Engine.Live())
				foreach (Component c in g.components)
					if (type.IsInstanceOfType(c) && c) yield return c;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool active = true, dontDestroy;
		internal List<Component> components = new List<Component>();

		public GameObject (string name)
		{
			this.name = name;
			Attach(new Transform());
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform) components[0]; } }
		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return (Renderer) GetComponent(typeof(Renderer)); } }
		public AudioSource audio { get { return (AudioSource) GetComponent(typeof(AudioSource)); } }
		public bool activeSelf { get { return active; } }
		internal bool activeInHierarchy { get { return active && !destroyed && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's
		/// enabled scripts when it is switched.
		/// </summary>
		public void SetActive (bool value) { active = value; }
		public bool CompareTag (string t) { return tag == t; }

		internal Component Attach (Component c)
		{
			c.owner = this;
			components.Add(c);
			return c;
		}

		public Component AddComponent (Type type)
		{
			Component c = Attach((Component) Activator.CreateInstance(type, true));
			foreach (var f in type.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance)) {
				// Unity's serializer never leaves a public array or GUIStyle null.
				if (f.GetValue(c) != null) continue;
				if (f.FieldType.IsArray) f.SetValue(c, System.Array.CreateInstance(f.FieldType.GetElementType(), 0));
				else if (f.FieldType == typeof(GUIStyle)) f.SetValue(c, new GUIStyle());
			}
			if (c is MonoBehaviour && !Engine.building && activeInHierarchy && Engine.objects.Contains(this))
				Engine.Wake((MonoBehaviour) c);
			return c;
		}

		public T AddComponent<T> () where T : Component { return (T) AddComponent(typeof(T)); }

		public Component GetComponent (Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public Component[] GetComponentsInChildren (Type type)
		{
			var found = new List<Component>();
			if (!activeInHierarchy) return found.ToArray();
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) found.Add(c);
			foreach (Transform child in transform.children)
				found.AddRange(child.gameObject.GetComponentsInChildren(type));
			return found.ToArray();
		}

		/// <summary>
		/// The options argument is ignored, so a missing receiver passes silently; Unity logs an
		/// error for RequireReceiver.
		/// </summary>
		public void SendMessage (string methodName, SendMessageOptions options)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour) Engine.Send((MonoBehaviour) c, methodName);
		}

		/// <summary>
		/// A tag that is not defined gives null here (and an empty array from
		/// FindGameObjectsWithTag), unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag)
		{
			GameObject[] found = FindGameObjectsWithTag(tag);
			return found.Length > 0 ? found[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return Engine.Live().FindAll(g => g.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal override bool Alive { get { return !destroyed && owner.Alive; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public Renderer renderer { get { return owner.renderer; } }
		public AudioSource audio { get { return owner.audio; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public bool CompareTag (string t) { return owner.CompareTag(t); }
		public Component GetComponent (Type type) { return owner.GetComponent(type); }
		public Component[] GetComponentsInChildren (Type type) { return owner.GetComponentsInChildren(type); }
		public void SendMessage (string methodName, SendMessageOptions options) { owner.SendMessage(methodName, options); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public Coroutine StartCoroutine (IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
	}

	public class Transform : Component
	{
		internal Vector3 localPos;
		internal Quaternion localRot = Quaternion.identity;
		internal Vector3 scale = Vector3.one;
		internal Transform up;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Vector3 localScale { get { return scale; } set { scale = value; } }
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value.x, value.y, value.z); } }
		public Vector3 lossyScale { get { return up ? Vector3.Scale(up.lossyScale, scale) : scale; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 position {
			get { return up ? up.TransformPoint(localPos) : localPos; }
			set { localPos = up ? up.InverseTransformPoint(value) : value; }
		}

		public Quaternion rotation {
			get { return up ? up.rotation * localRot : localRot; }
			set { localRot = up ? Quaternion.Inverse(up.rotation) * value : value; }
		}

		// Like Unity's parent setter, the world position and rotation stay as they were.
		public Transform parent {
			get { return up; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (!ReferenceEquals(up, null)) up.children.Remove(this);
				up = value;
				if (value) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 TransformPoint (Vector3 v) { return position + rotation * Vector3.Scale(lossyScale, v); }

		public Vector3 InverseTransformPoint (Vector3 v)
		{
			Vector3 s = lossyScale, l = Quaternion.Inverse(rotation) * (v - position);
			return new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
		}

		public void Rotate (float x, float y, float z) { localRot = localRot * Quaternion.Euler(x, y, z); }
		public void Translate (float x, float y, float z) { position += rotation * new Vector3(x, y, z); }

		public void LookAt (Vector3 target)
		{
			Vector3 d = target - position;
			if (d.magnitude > 1e-5f) rotation = Quaternion.LookRotation(d);
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class HideInInspector : Attribute { }

	public class Coroutine { }

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}
}
