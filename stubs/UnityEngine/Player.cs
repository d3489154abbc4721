// Host side of the engine stand-in, in place of the Unity player: it holds the scenes and prefabs that the
// host gives, loads scenes, clones prefabs, runs frames (FixedUpdate, Update, coroutines, OnGUI, deferred
// Destroy, pending scene load), and starts afresh on a new data folder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		internal enum Build { None, Scene, Asset }
		internal static Build building;
		internal static readonly List<GameObject> live = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static string pendingScene;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>What reached a device: opened addresses, movies played, and the log.</summary>
		public static readonly List<string> OpenedURLs = new List<string>();
		public static readonly List<string> Movies = new List<string>();
		public static readonly List<string> Log = new List<string>();
		public static readonly List<string> Errors = new List<string>();
		/// <summary>Every object in the running game.</summary>
		public static IEnumerable<GameObject> Objects { get { return live.ToArray(); } }
		/// <summary>Called after each scene load with the scene's name.</summary>
		public static Action<string> SceneLoaded;
		/// <summary>Called on each fresh start, so asset stand-ins can drop their state.</summary>
		public static event Action Restarted;

		/// <summary>Starts afresh: every object gone, scenes and prefabs forgotten, time and data folder new.</summary>
		public static void Start(string dataFolder)
		{
			foreach (GameObject g in live.ToArray()) Kill(g);
			live.Clear(); behaviours.Clear(); pendingDestroy.Clear(); coroutines.Clear();
			scenes.Clear(); prefabs.Clear(); OpenedURLs.Clear(); Movies.Clear(); Log.Clear(); Errors.Clear();
			pendingScene = null; SceneLoaded = null; building = Build.None;
			Time.timeScale = 1; Time.time = 0; Time.realtimeSinceStartup = 0; Time.deltaTime = 0;
			Application.loadedLevelName = "";
			Application.persistentDataPath = dataFolder;
			System.IO.Directory.CreateDirectory(dataFolder);
			PlayerPrefs.Reload();
			GUILayout.pressed = null; GUILayout.shown.Clear();
			Restarted?.Invoke();
		}

		/// <summary>Gives a prefab: what build makes is an asset that never runs, for Resources.Load.</summary>
		public static GameObject Prefab(string name, Func<GameObject> build)
		{
			Build old = building;
			building = Build.Asset;
			try { GameObject g = build(); g.name = name; prefabs[name] = g; return g; }
			finally { building = old; }
		}

		/// <summary>Gives what a scene holds: build makes its objects and sets their fields.</summary>
		public static void Scene(string name, Action build) { scenes[name] = build; }

		internal static Object Resource(string name) { GameObject g; return prefabs.TryGetValue(name, out g) ? g : null; }

		/// <summary>Loads a scene now, as the player does for the first one.</summary>
		public static void Load(string name)
		{
			pendingScene = null;
			foreach (GameObject g in live.ToArray())
				if (!g.destroyed && g.transform.parent == null && !g.keepOnLoad) Kill(g);
			Application.loadedLevelName = name;
			int first = live.Count;
			Action build;
			if (scenes.TryGetValue(name, out build))
			{
				building = Build.Scene;
				try { build(); } finally { building = Build.None; }
			}
			else Debug.LogError("Scene '" + name + "' has no content from the host");
			foreach (GameObject g in live.GetRange(first, live.Count - first).ToArray())
				if (g.transform.parent == null) AwakeTree(g);
			SceneLoaded?.Invoke(name);
		}

		/// <summary>Runs one frame of dt seconds of real time.</summary>
		public static void Frame(float dt = 0.02f)
		{
			Time.unscaledDeltaTime = dt;
			Time.realtimeSinceStartup += dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Runnable()) if (!b.started && Runs(b)) { b.started = true; Call(b, "Start", null); }
			// FixedUpdate runs exactly once per frame, whatever dt is, whereas Unity runs it as
			// many times as fixedDeltaTime fits into the elapsed time, possibly none.
			if (Time.timeScale > 0)
				foreach (MonoBehaviour b in Runnable()) if (b.started && Runs(b)) Call(b, "FixedUpdate", null);
			foreach (MonoBehaviour b in Runnable()) if (b.started && Runs(b)) Call(b, "Update", null);
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || !c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
				if (Ready(c.routine.Current)) Step(c);
			}
			coroutines.RemoveAll(c => c.done);
			GUILayout.shown.Clear();
			// OnGUI is called once per frame here, whereas Unity calls it at least twice per
			// frame, for layout and repaint, and again for each input event.
			foreach (MonoBehaviour b in Runnable()) if (b.started && Runs(b)) Call(b, "OnGUI", null);
			GUILayout.pressed = null;
			foreach (Object o in pendingDestroy.ToArray()) Kill(o);
			pendingDestroy.Clear();
			if (pendingScene != null) Load(pendingScene);
		}

		/// <summary>Runs frames of dt for the given time.</summary>
		public static void Run(float seconds, float dt = 0.02f)
		{
			for (float t = 0; t < seconds - dt / 2; t += dt) Frame(dt);
		}

		static MonoBehaviour[] Runnable() { return behaviours.ToArray(); }
		static bool Runs(MonoBehaviour b) { return !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy; }

		static bool Ready(object wait)
		{
			if (wait is WaitForSeconds w) return Time.time >= w.until;
			if (wait is WWW www) return www.isDone;
			if (wait is Coroutine c) return c.done;
			return true;
		}

		internal static void Step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
				if (c.routine.Current is WaitForSeconds w) w.until = Time.time + w.seconds;
			}
			catch (Exception e) { c.done = true; Debug.LogError(e); }
		}

		/// <summary>Calls the named method of a behaviour, whatever its access; false when it has none.</summary>
		internal static bool Call(MonoBehaviour b, string name, object arg)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null) return false;
			// An exception from the called method reaches the caller as a
			// TargetInvocationException, ending the frame when Frame made the call, whereas Unity
			// logs it and goes on with the other scripts.
			object result = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
			if (result is IEnumerator e) b.StartCoroutine(e);
			return true;
		}

		static MethodInfo Method(Type type, string name)
		{
			MethodInfo found;
			if (methods.TryGetValue((type, name), out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
			return methods[(type, name)] = found;
		}

		internal static void Awake(Component c)
		{
			if (c is MonoBehaviour m && !m.awoken && !m.destroyed) { m.awoken = true; Call(m, "Awake", null); }
		}

		internal static void AwakeTree(GameObject g)
		{
			if (building != Build.None || g.destroyed || !g.activeInHierarchy) return;
			foreach (Component c in g.components.ToArray()) Awake(c);
			foreach (Transform t in g.transform) AwakeTree(t.gameObject);
		}

		/// <summary>
		/// No OnDestroy or OnDisable is sent to destroyed behaviours here, unlike Unity.
		/// </summary>
		static void Kill(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				foreach (Transform t in g.transform) Kill(t.gameObject);
				g.transform.parent?.children.Remove(g.transform);
				foreach (Component c in g.components) { c.destroyed = true; if (c is MonoBehaviour m) behaviours.Remove(m); }
				live.Remove(g);
			}
			else if (o is Component c)
			{
				c.gameObject.components.Remove(c);
				if (c is MonoBehaviour m) behaviours.Remove(m);
			}
			o.destroyed = true;
		}

		// Instantiate: clones the whole hierarchy with every component and its serialized fields;
		// references that point inside the original point at the clone's own objects; then Awake.
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> made = new List<Component>();
			GameObject copy = CloneTree(src, map, made);
			copy.name = src.name + "(Clone)";
			for (int i = 0; i < made.Count; i += 2) CopyFields(made[i], made[i + 1], map);
			copy.transform.localPosition = position ?? src.transform.position;
			copy.transform.localRotation = rotation ?? src.transform.rotation;
			AwakeTree(copy);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<Component> made)
		{
			GameObject go = new GameObject(src.name) { layer = src.layer, tag = src.tag, activeSelf = src.activeSelf };
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType());
				go.Attach(n);
				map[c] = n;
				made.Add(c);
				made.Add(n);
			}
			foreach (Transform t in src.transform)
			{
				GameObject child = CloneTree(t.gameObject, map, made);
				child.transform.Adopt(go.transform);
			}
			return go;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic && !f.IsNotSerialized && !f.IsInitOnly) || f.IsDefined(typeof(SerializeField), false))
						f.SetValue(to, Remap(f.GetValue(from), map));
			if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object o) { Object r; return map.TryGetValue(o, out r) ? r : o; }
			if (v is Array a)
			{
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
				return n;
			}
			if (v is IList l && v.GetType().IsGenericType)
			{
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l) n.Add(Remap(e, map));
				return n;
			}
			if (v.GetType().IsSerializable && !(v is Delegate))
			{
				object n = Activator.CreateInstance(v.GetType());
				CopyFields(v, n, map);
				return n;
			}
			// A field holding an object of a class not marked Serializable, or a delegate, is
			// shared with the clone, whereas Unity does not serialize it, so the clone keeps its
			// own initial value.
			return v;
		}
	}
}
