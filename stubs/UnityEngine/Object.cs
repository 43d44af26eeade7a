// Stand-in for Unity's scene objects (UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour):
// the engine is not rebuilt; this keeps the objects and runs their messages as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return o != null; }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { return name; }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj) { if ((object)obj != null) World.destroyQueue.Add(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			// Marks the root of the object's hierarchy; Unity applies DontDestroyOnLoad only to
			// root objects and warns for a child.
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.root.gameObject.keepOnLoad = true;
		}

		/// <summary>Clones a GameObject with its children and components, named "NAME(Clone)".</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = World.CloneTree(source, map);
			foreach (var pair in map)
				if (pair.Key is Component from && !(from is Transform))
					World.CopyFields(from, (Component)pair.Value, map);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			World.AwakenTree(copy);
			return original is GameObject ? copy : map[original];
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad;
		bool active = true;

		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			World.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			// Turning an object off sends no message in this stub, unlike Unity, which calls
			// OnDisable on its enabled scripts.
			active = value;
			if (value) World.AwakenTree(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			var component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			components.Add(component);
			if (!World.building && World.objects.Contains(this) && activeInHierarchy) World.Awaken(component);
			return component;
		}

		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public T GetComponentInParent<T>() where T : class
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T found = t.gameObject.GetComponent<T>();
				if (found != null) return found;
			}
			return null;
		}

		public T GetComponentInChildren<T>() where T : class
		{
			if (!activeInHierarchy) return null;
			T found = GetComponent<T>();
			if (found != null) return found;
			foreach (Transform child in transform.children)
			{
				found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return null;
		}

		public T[] GetComponents<T>() where T : class
		{
			var found = new List<T>();
			foreach (Component c in components)
				if (c is T t && !c.destroyed) found.Add(t);
			return found.ToArray();
		}

		public T[] GetComponentsInChildren<T>() where T : class
		{
			// Inactive children are searched too, unlike Unity's GetComponentsInChildren, which by
			// default skips inactive objects.
			var found = new List<T>(GetComponents<T>());
			foreach (Transform child in transform.children) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return found.ToArray();
		}

		/// <summary>Calls the named message on every enabled script of this object.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			if (!activeInHierarchy) return;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && mb.enabled && !c.destroyed) World.Send(mb, methodName, value);
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public static GameObject Find(string name)
		{
			// Only whole names match here; Unity's GameObject.Find also accepts a path with
			// slashes.
			foreach (GameObject go in World.objects)
				if (go.name == name && go.activeInHierarchy && !go.destroyed) return go;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// An undefined tag gives null in this stub, where Unity throws; a defined tag with no
			// active object gives null in both.
			foreach (GameObject go in World.objects)
				if (go.tag == tag && go.activeInHierarchy && !go.destroyed) return go;
			return null;
		}
	}

	public class Component : Object
	{
		internal bool awoken;
		internal bool started;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponentInParent<T>() where T : class { return gameObject.GetComponentInParent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs to the first yield at once; the rest follows the frames, in scaled time.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var item = new World.Scheduled { owner = this, routine = routine };
			World.Step(item);
			return new Coroutine();
		}

		/// <summary>Drops this script's coroutines; its Invokes stay.</summary>
		public void StopAllCoroutines()
		{
			World.scheduled.RemoveAll(item => item.owner == this && item.routine != null);
		}

		public void Invoke(string methodName, float time)
		{
			World.scheduled.Add(new World.Scheduled { owner = this, method = methodName, due = World.now + time, frame = World.frameCount });
		}
	}

	public sealed class Coroutine { }

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position
		{
			// Adds only the parent's position, ignoring its rotation and scale, which Unity's
			// world position applies.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		/// <summary>Keeps the world position, as Unity does.</summary>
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

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Transform FindChild(string name)
		{
			foreach (Transform child in children)
				if (child.name == name) return child;
			return null;
		}

		public void Rotate(Vector3 eulerAngles)
		{
			// Adds the angles; Unity composes the turn in local space, which agrees with this only
			// for turns about a single axis.
			Vector3 e = rotation.eulerAngles + eulerAngles;
			rotation = Quaternion.Euler(new Vector3(e.x % 360f, e.y % 360f, e.z % 360f));
		}

		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			float pitch = -Mathf.Atan2(d.y, (float)Math.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg;
			rotation = Quaternion.Euler(new Vector3(pitch, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0));
		}
	}
}
