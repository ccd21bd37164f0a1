// A stand-in for the Unity engine: objects, the scene's game objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Game objects join Engine's roots when built, and components sit in their object's list. A
	/// destroyed flag makes an object compare equal to null. Find and Awake go through Engine.
	/// </summary>
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string name_;
		public virtual string name { get { return name_; } set { name_ = value; } }

		public static void Destroy(Object obj) { if (obj) Engine.destroys.Add(obj); }
		/// <summary>
		/// Casts to GameObject, so passing a component or any other object throws here, while Unity
		/// clones any object.
		/// </summary>
		public static Object Instantiate(Object original) { return Engine.Clone((GameObject)original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone((GameObject)original, position, rotation); }

		static bool isnull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return isnull(a) || isnull(b) ? isnull(a) && isnull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !isnull(o); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> comps = new List<Component>();
		internal bool activeSelf_ = true;
		internal bool prefab;
		public int layer;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			Transform t = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
			transform = t;
			t.gameObject = this;
			comps.Add(t);
			Engine.roots.Add(this);
			foreach (Type c in components) if (c != typeof(RectTransform) && c != typeof(Transform)) AddComponent(c);
		}
		internal GameObject(string name, Transform t)
		{
			this.name = name;
			transform = t;
			t.gameObject = this;
			comps.Add(t);
		}

		public bool activeSelf { get { return activeSelf_; } }
		public bool activeInHierarchy { get { return !destroyed && activeSelf_ && (transform.parent_ == null || transform.parent_.gameObject.activeInHierarchy); } }
		public bool active { get { return activeSelf_; } set { SetActive(value); } }
		internal bool inScene { get { return !transform.root.gameObject.prefab; } }
		internal bool live { get { return activeInHierarchy && inScene; } }

		public void SetActive(bool value)
		{
			activeSelf_ = value;
			if (value && live) Engine.AwakeTree(this);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject g in Engine.LiveObjects()) if (g.name == name) return g;
			return null;
		}

		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
		public Component GetComponent(Type type)
		{
			foreach (Component c in comps) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T GetComponentInParent<T>() where T : class { return GetComponentInParent(typeof(T)) as T; }
		public Component GetComponentInParent(Type type)
		{
			for (Transform t = transform; t != null; t = t.parent_)
			{
				Component c = t.gameObject.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}
		public T GetComponentInChildren<T>() where T : class
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}
		public T[] GetComponentsInChildren<T>() where T : class
		{
			List<T> found = new List<T>();
			Collect(this, found);
			return found.ToArray();
		}
		static void Collect<T>(GameObject g, List<T> found) where T : class
		{
			if (!g.activeInHierarchy) return;
			foreach (Component c in g.comps) if (c is T && !c.destroyed) found.Add(c as T);
			foreach (Transform ch in g.transform.children) Collect(ch.gameObject, found);
		}

		// Calls the method of that name on every component of the object, as a clip's event does.
		public void SendMessage(string methodName)
		{
			foreach (Component c in comps.ToArray()) Engine.Send(c, methodName);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			comps.Add(c);
			// Awake runs here only while Engine.inFrame is set, while Unity calls it at once on an
			// active object.
			if (Engine.inFrame && live) Engine.DoAwake(c);
			return c;
		}
	}

	public class Component : Object
	{
		[NonSerialized] public GameObject gameObject;
		[NonSerialized] internal bool awoken, started;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponentInParent<T>() where T : class { return gameObject.GetComponentInParent<T>(); }
		public Component GetComponentInParent(Type type) { return gameObject.GetComponentInParent(type); }
		public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : class { return gameObject.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		// Per-frame work of the stand-in's own components.
		internal virtual void Tick(float dt) { }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field: changing it calls no OnEnable or OnDisable, unlike Unity.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal class Routine { public string name; public IEnumerator it; public float until; public int frame; public bool stopped; }
		[NonSerialized] internal List<Routine> routines = new List<Routine>();

		public Coroutine StartCoroutine(string methodName)
		{
			IEnumerator it = Engine.Send(this, methodName) as IEnumerator;
			return it == null ? null : Run(methodName, it);
		}
		public Coroutine StartCoroutine(IEnumerator routine) { return Run(null, routine); }
		Coroutine Run(string methodName, IEnumerator it)
		{
			Routine r = new Routine { name = methodName, it = it };
			if (Engine.Step(r)) routines.Add(r);
			return new Coroutine();
		}
		public void StopCoroutine(string methodName)
		{
			foreach (Routine r in routines) if (r.name == methodName) r.stopped = true;
			routines.RemoveAll(r => r.stopped);
		}
	}

	public sealed class Coroutine { }

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform parent_;
		[NonSerialized] internal List<Transform> children = new List<Transform>();
		[NonSerialized] Vector3 localPosition_;
		[NonSerialized] Quaternion localRotation_ = Quaternion.identity;

		public Vector3 localPosition { get { return localPosition_; } set { localPosition_ = value; } }
		public Quaternion localRotation { get { return localRotation_; } set { localRotation_ = value; } }
		public Vector3 position
		{
			// Composes the parents' offsets and rotations with no scale, unlike Unity.
			get { return parent_ == null ? localPosition_ : parent_.position + parent_.rotation * localPosition_; }
			set { localPosition_ = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * (value - parent_.position); }
		}
		public Quaternion rotation
		{
			get { return parent_ == null ? localRotation_ : parent_.rotation * localRotation_; }
			set { localRotation_ = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value; }
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Transform root { get { Transform t = this; while (t.parent_ != null) t = t.parent_; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int i) { return children[i]; }
		public Transform parent
		{
			get { return parent_; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parent_ != null) parent_.children.Remove(this); else Engine.roots.Remove(gameObject);
				parent_ = value;
				if (value != null) value.children.Add(this); else if (!gameObject.prefab) Engine.roots.Add(gameObject);
				position = p;
				rotation = r;
			}
		}
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp) { rotation = Quaternion.LookRotation(worldPosition - position, worldUp); }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}

	public class RectTransform : Transform
	{
		public Vector2 anchorMin, anchorMax, anchoredPosition;
	}
}
