// Stand-in for the Unity engine's player loop: the scene, the frame order, Invoke, coroutines and LoadLevel.
// EngineHost holds the few hooks a host needs (build a scene, run a frame, due Starts, the sounds heard, empty the world, prefabs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		/// <summary>The host builds the named scene's objects; they are awoken once it returns.</summary>
		public static Action<string> BuildScene;

		/// <summary>Labels drawn by OnGUI this frame, with the object that drew them.</summary>
		public static readonly List<KeyValuePair<GameObject, string>> Labels = new List<KeyValuePair<GameObject, string>>();

		/// <summary>What Gizmos drew: shape, colour, centre and size.</summary>
		public static readonly List<string> Gizmos = new List<string>();

		public static bool QuitRequested { get { return World.quit; } }

		/// <summary>The scene's objects, active or not.</summary>
		public static GameObject[] Objects { get { return World.objects.ToArray(); } }

		public static void LoadScene(string name)
		{
			World.pendingLevel = name;
			World.LoadPending();
		}

		/// <summary>Keeps a host-made object out of the scene, as Unity keeps prefab assets.</summary>
		public static void Prefab(GameObject root)
		{
			World.objects.Remove(root);
			foreach (Transform child in root.transform.children) Prefab(child.gameObject);
		}

		/// <summary>Runs Start where due, as Unity does before a script's first physics message or Update.</summary>
		public static void StartDue()
		{
			foreach (MonoBehaviour mb in World.Live())
				if (!mb.started) { mb.started = true; World.Send(mb, "Start", null); }
		}

		/// <summary>Prints the sounds started since the last print that still play, as they are heard now.</summary>
		public static void PrintSounds()
		{
			foreach (AudioSource sound in World.soundsStarted)
				if (sound.isPlaying) Console.WriteLine(sound.Heard());
			World.soundsStarted.Clear();
		}

		/// <summary>One frame of step seconds: Start, FixedUpdate, Update, Invokes and coroutines, LateUpdate, OnGUI, the sounds heard, destroys, LoadLevel.</summary>
		public static void Frame(float step)
		{
			World.frameCount++;
			Time.deltaTime = step * Time.timeScale;
			World.now += Time.deltaTime;
			Time.time = (float)World.now;
			StartDue();
			if (Time.timeScale > 0)
			{
				World.fixedTime += Time.deltaTime;
				while (World.fixedTime >= Time.fixedDeltaTime - 1e-6)
				{
					World.fixedTime -= Time.fixedDeltaTime;
					World.Broadcast("FixedUpdate");
				}
			}
			World.Broadcast("Update");
			foreach (World.Scheduled item in World.scheduled.ToArray())
			{
				if (item.owner == null) { World.scheduled.Remove(item); continue; }
				if (item.frame >= World.frameCount || item.due > World.now + 1e-6) continue;
				World.scheduled.Remove(item);
				if (item.method != null) World.Send(item.owner, item.method, null);
				else World.Step(item);
			}
			World.Broadcast("LateUpdate");
			Labels.Clear();
			World.Broadcast("OnGUI");
			PrintSounds();
			World.DestroyQueued();
			World.LoadPending();
		}

		/// <summary>Empties the world (for tests): every object is destroyed and time starts again.</summary>
		public static void Reset()
		{
			foreach (GameObject go in World.objects.ToArray()) World.DestroyNow(go);
			World.objects.Clear();
			World.scheduled.Clear();
			World.destroyQueue.Clear();
			World.soundsStarted.Clear();
			World.pendingLevel = null;
			World.quit = false;
			World.now = World.fixedTime = 0;
			Time.time = 0;
			Time.timeScale = 1;
			Labels.Clear();
			Gizmos.Clear();
			Debug.lastLog = Debug.lastError = null;
		}
	}

	static class World
	{
		internal class Scheduled
		{
			public MonoBehaviour owner;
			public string method;
			public IEnumerator routine;
			public double due;
			public int frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Scheduled> scheduled = new List<Scheduled>();
		internal static readonly List<AudioSource> soundsStarted = new List<AudioSource>();
		internal static bool building;
		internal static bool quit;
		internal static string pendingLevel;
		internal static double now;
		internal static double fixedTime;
		internal static int frameCount;
		internal static GameObject drawing;

		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>Scripts of active scene objects that are enabled and awoken.</summary>
		internal static IEnumerable<MonoBehaviour> Live()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb && mb.enabled && mb.awoken && !mb.destroyed && !go.destroyed) yield return mb;
			}
		}

		internal static void Broadcast(string message)
		{
			foreach (MonoBehaviour mb in Live())
				if (mb.started) Send(mb, message, null);
		}

		/// <summary>Calls a message by name, public or private, with or without its one parameter.</summary>
		internal static void Send(MonoBehaviour target, string message, object value)
		{
			Type type = target.GetType();
			string key = type.FullName + "." + message;
			if (!methods.TryGetValue(key, out MethodInfo method))
			{
				for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == message && m.GetParameters().Length <= 1) { method = m; break; }
				methods[key] = method;
			}
			if (method == null) return;
			drawing = target.gameObject;
			try
			{
				method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}

		/// <summary>Runs a coroutine to its next yield and schedules the rest in scaled time.</summary>
		internal static void Step(Scheduled item)
		{
			bool more;
			try { more = item.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); return; }
			if (!more) return;
			var wait = item.routine.Current as WaitForSeconds;
			item.due = now + (wait == null ? 0 : wait.seconds);
			item.frame = frameCount;
			scheduled.Add(item);
		}

		internal static void Awaken(Component c)
		{
			if (!(c is MonoBehaviour mb)) { c.awoken = true; return; }
			if (!mb.awoken)
			{
				mb.awoken = true;
				Send(mb, "Awake", null);
				if (mb.enabled && !mb.destroyed) Send(mb, "OnEnable", null);
			}
			else if (mb.enabled) Send(mb, "OnEnable", null);
		}

		/// <summary>Awakes (or re-enables) the scripts of an object that became active, and of its children.</summary>
		internal static void AwakenTree(GameObject go)
		{
			if (building || !objects.Contains(go) || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) Awaken(c);
			foreach (Transform child in go.transform.children.ToArray()) AwakenTree(child.gameObject);
		}

		internal static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, Transform parent = null)
		{
			var copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.SetActive(source.activeSelf);
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.rotation = source.transform.rotation;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				var made = (Component)Activator.CreateInstance(c.GetType(), true);
				made.gameObject = copy;
				copy.components.Add(made);
				map[c] = made;
			}
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, map, copy.transform);
			return copy;
		}

		/// <summary>Copies a component's field values; references inside the cloned tree point at the copies.</summary>
		internal static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(from);
					if (value is Object o && map.TryGetValue(o, out Object mapped)) value = mapped;
					f.SetValue(to, value);
				}
		}

		internal static void DestroyNow(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
			objects.Remove(go);
		}

		internal static void DestroyQueued()
		{
			while (destroyQueue.Count > 0)
			{
				Object target = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				if (target is GameObject go)
				{
					if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
					DestroyNow(go);
				}
				else if (target is Component c)
				{
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				}
			}
		}

		/// <summary>Destroys every root not kept by DontDestroyOnLoad, then has the host build the scene.</summary>
		internal static void LoadPending()
		{
			if (pendingLevel == null) return;
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
			Application.loadedLevelName = level;
			building = true;
			try { EngineHost.BuildScene(level); }
			finally { building = false; }
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy && !go.destroyed)
					foreach (Component c in go.components.ToArray())
						if (!c.awoken) Awaken(c);
			DestroyQueued();
		}
	}
}
