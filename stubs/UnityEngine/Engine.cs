// Stand-in for the Unity engine's player loop: the scene, the life cycle, messages, coroutines, copies, destroys and level loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// The scene builders, by level name: the editor's scenes, written in code by the host.
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		// Where every printed line goes.
		public static Action<string> Output = Console.WriteLine;
		public static bool quitRequested;

		static readonly List<GameObject> all = new List<GameObject>();
		static readonly List<Behaviour> behaviours = new List<Behaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static List<Component> pendingAwake;
		internal static string pendingLevel;
		internal static int frame;
		internal static bool inFixedUpdate;

		public static IEnumerable<GameObject> SceneObjects()
		{
			return all.Where(g => !g.destroyed && !g.isPrefab).ToList();
		}

		// A prefab: a GameObject kept out of the scene, for Instantiate.
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go.prefabRoot = true;
			return go;
		}

		internal static void Register(GameObject go) { all.Add(go); }

		internal static void Added(Component c)
		{
			if (c is Behaviour b) behaviours.Add(b);
			if (pendingAwake != null) pendingAwake.Add(c);
			else if (!c.go.isPrefab && c.go.activeInHierarchy) Wake(c);
		}

		static void Wake(Component c)
		{
			if (!(c is Behaviour b) || b.awoken || !b.alive) return;
			b.awoken = true;
			Call(b, "Awake");
			if (b.enabled && b.alive && b.go.activeInHierarchy) Call(b, "OnEnable");
		}

		// Runs a scene builder; the life cycle starts once every object and field is in place.
		internal static void Build(Action builder)
		{
			pendingAwake = new List<Component>();
			try { builder(); }
			finally
			{
				List<Component> list = pendingAwake;
				pendingAwake = null;
				foreach (Component c in list) if (!c.go.isPrefab && c.go.activeInHierarchy) Wake(c);
			}
		}

		// ---- reflection calls ----
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			methods[(type, name)] = m;
			return m;
		}

		internal static object Call(Component c, string name, object arg = null)
		{
			if (!(c is MonoBehaviour)) return null;
			MethodInfo m = FindMethod(c.GetType(), name);
			if (m == null) return null;
			try
			{
				return m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null);
			}
			catch (TargetInvocationException e)
			{
				// As in Unity: the exception is logged and the game goes on.
				Exception inner = e.InnerException;
				Output("Exception: " + inner.GetType().Name + ": " + inner.Message + " in " + c.GetType().Name + "." + name + "\n" + inner.StackTrace);
				return null;
			}
		}

		internal static void Send(GameObject go, string name, object arg, bool onlyEnabled)
		{
			foreach (Component c in go.components.ToArray())
				if (c.alive && c is MonoBehaviour b && (!onlyEnabled || b.enabled)) Call(c, name, arg);
		}

		internal static void Broadcast(GameObject go, string name, object arg)
		{
			Send(go, name, arg, false);
			foreach (Transform child in go.transform.children.ToArray())
				if (child.alive && child.gameObject.activeSelf) Broadcast(child.gameObject, name, arg);
		}

		// ---- activation ----
		internal static void SetActive(GameObject go, bool value)
		{
			if (go.activeSelfValue == value || go.activating) return;
			List<GameObject> tree = new List<GameObject>();
			Collect(go, tree);
			Dictionary<GameObject, bool> before = tree.ToDictionary(g => g, g => g.activeInHierarchy);
			foreach (GameObject g in tree) g.activating = true;
			try
			{
				go.activeSelfValue = value;
				if (go.isPrefab) return;
				foreach (GameObject g in tree)
				{
					if (before[g] == g.activeInHierarchy) continue;
					foreach (Component c in g.components.ToArray())
					{
						if (!(c is Behaviour b) || !b.alive) continue;
						if (value) { if (!b.awoken) Wake(b); else if (b.enabled) Call(b, "OnEnable"); }
						else if (b.awoken && b.enabled) { Call(b, "OnDisable"); StopCoroutines(b, null); }
					}
				}
			}
			finally { foreach (GameObject g in tree) g.activating = false; }
		}

		static void Collect(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform c in go.transform.children) Collect(c.gameObject, list);
		}

		// ---- Instantiate ----
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			// An object that is neither a GameObject nor a Component comes back as itself,
			// uncopied, unlike Unity, whose Instantiate also copies assets such as materials.
			if (source == null) return original;
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = CloneTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in map.ToArray())
				if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
			copy.transform._localPosition = position ?? source.transform.position;
			copy.transform._localRotation = rotation ?? source.transform.rotation;
			foreach (KeyValuePair<object, object> pair in map.ToArray())
				if (pair.Key is Component c) ((Component)pair.Value).OnCopied(c);
			List<GameObject> tree = new List<GameObject>();
			Collect(copy, tree);
			// Children's behaviours come first in the frame's order.
			foreach (GameObject g in Enumerable.Reverse(tree))
				foreach (Component c in g.components.ToArray())
					if (c is Behaviour b) { behaviours.Add(b); if (pendingAwake != null) pendingAwake.Add(b); }
			if (pendingAwake == null)
				foreach (GameObject g in tree)
					if (g.activeInHierarchy) foreach (Component c in g.components.ToArray()) Wake(c);
			return original is Component oc ? (Object)map[oc] : copy;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.activeSelfValue = source.activeSelfValue;
			copy.tag = source.tag;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
				if (!(c is Transform) && c.alive) map[c] = copy.AddInternal(c.GetType());
			if (parent != null) copy.transform.SetParentRaw(parent);
			foreach (Transform child in source.transform.children)
				if (child.alive) CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
		static FieldInfo[] SerializedFields(Type type)
		{
			if (fieldCache.TryGetValue(type, out FieldInfo[] f)) return f;
			List<FieldInfo> list = new List<FieldInfo>();
			// Public fields marked NonSerialized are copied here too, unlike Unity, which leaves
			// them at the new instance's own values.
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo fi in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((fi.IsPublic || fi.IsDefined(typeof(SerializeField))) && !fi.IsInitOnly) list.Add(fi);
			return fieldCache[type] = list.ToArray();
		}

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in SerializedFields(from.GetType()))
			{
				if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
				f.SetValue(to, CopyValue(f.GetValue(from), map));
			}
		}

		static object CopyValue(object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			if (map.TryGetValue(value, out object mapped)) return mapped;
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			// Any other reference, including an instance of a plain serializable class, is shared
			// with the original, unlike Unity, which gives the clone its own copy of such fields.
			return value;
		}

		// ---- Destroy ----
		internal static void QueueDestroy(Object obj)
		{
			if ((object)obj != null && !destroyQueue.Contains(obj)) destroyQueue.Add(obj);
		}

		static void RunDestroys()
		{
			while (destroyQueue.Count > 0)
			{
				Object[] list = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object obj in list)
				{
					if (obj.destroyed) continue;
					if (obj is GameObject go) DestroyTree(go);
					else if (obj is Component c && !(c is Transform)) DestroyComponent(c);
				}
			}
		}

		static void DestroyTree(GameObject go)
		{
			if (go.destroyed) return;
			bool wasActive = go.activeInHierarchy && !go.isPrefab;
			foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
			foreach (Component c in go.components.ToArray())
			{
				if (c is Behaviour b && b.awoken)
				{
					if (wasActive && b.enabled) Call(b, "OnDisable");
					Call(b, "OnDestroy");
				}
				c.destroyed = true;
			}
			go.destroyed = true;
			if (go.transform.parentValue != null && !go.transform.parentValue.gameObject.destroyed)
				go.transform.parentValue.children.Remove(go.transform);
		}

		static void DestroyComponent(Component c)
		{
			if (c is Behaviour b && b.awoken)
			{
				if (c.go.activeInHierarchy && b.enabled) Call(b, "OnDisable");
				Call(b, "OnDestroy");
			}
			c.destroyed = true;
			c.go.components.Remove(c);
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine, name = name, startFrame = frame };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(Behaviour owner, string name)
		{
			foreach (Coroutine co in coroutines) if (co.owner == owner && (name == null || co.name == name)) co.done = true;
		}

		static void Step(Coroutine co)
		{
			if (co.done) return;
			if (!co.routine.MoveNext()) { co.done = true; return; }
			co.wait = co.routine.Current;
			co.startFrame = frame;
			if (co.wait is WaitForSeconds w) co.until = Time.time + w.seconds;
		}

		static bool Ready(Coroutine co)
		{
			switch (co.wait)
			{
				case WaitForSeconds _: return Time.time >= co.until - 1e-5f;
				case Coroutine other: return other.done;
				case AsyncOperation op: return op.isDone;
				default: return co.startFrame < frame;
			}
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (!co.owner.alive || !co.owner.go.activeInHierarchy) { co.done = true; continue; }
				if (Ready(co)) Step(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		// ---- the frame ----
		static List<Behaviour> Live()
		{
			behaviours.RemoveAll(b => b.destroyed || b.go.destroyed);
			return behaviours.ToList();
		}

		static bool Runs(Behaviour b) { return b.alive && b.enabled && b.awoken && b.go.activeInHierarchy; }

		// Calls Start once, before the behaviour's first frame; false if it no longer runs after it.
		static bool Started(Behaviour b)
		{
			if (!b.started)
			{
				b.started = true;
				if (Call(b, "Start") is IEnumerator routine) StartCoroutine((MonoBehaviour)b, routine, null);
			}
			return Runs(b);
		}

		static void Starts()
		{
			foreach (Behaviour b in Live()) if (Runs(b)) Started(b);
		}

		static void Each(string method)
		{
			foreach (Behaviour b in Live()) if (Runs(b) && Started(b)) Call(b, method);
		}

		// Runs one frame of the given real duration.
		public static void Frame(float realSeconds)
		{
			frame++;
			Time.realtime += realSeconds;
			Starts();
			Time.fixedAccumulator += realSeconds * Time.timeScale;
			// A long frame runs every fixed step it owes here, with no cap, while Unity limits
			// that catch-up by Time.maximumDeltaTime.
			while (Time.fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
			{
				Time.fixedAccumulator -= Time.fixedDeltaTime;
				inFixedUpdate = true;
				Each("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				inFixedUpdate = false;
			}
			Time.frameDelta = realSeconds * Time.timeScale;
			Time.time += Time.frameDelta;
			Input.DeliverMouse();
			Each("Update");
			RunCoroutines();
			foreach (Behaviour b in Live())
				if (b is IAnimated a && b.alive && b.enabled && b.go.activeInHierarchy) a.Advance(Time.deltaTime);
			Each("LateUpdate");
			GUILayout.labels.Clear();
			// OnGUI runs once a frame here, unlike Unity, which calls it several times per frame,
			// once for each GUI event such as layout and repaint.
			Each("OnGUI");
			RunDestroys();
			if (pendingLevel != null) LoadNow();
			RunDestroys();
			Input.EndFrame();
		}

		static void LoadNow()
		{
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in SceneObjects())
				if (go.transform.parent == null && !go.kept) DestroyTree(go);
			all.RemoveAll(g => g.destroyed);
			coroutines.RemoveAll(c => !c.owner.alive);
			Application.loadedLevel = level;
			Output("level: " + level);
			if (Scenes.TryGetValue(level, out Action builder)) Build(builder);
			else Debug.Log("Level '" + level + "' couldn't be loaded");
		}

		// Loads the first level and clears what an earlier run left: for a fresh start in one process.
		public static void Start(string level)
		{
			foreach (GameObject go in all.ToArray()) if (!go.destroyed) DestroyTree(go);
			all.Clear();
			behaviours.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			methods.Clear();
			Time.Reset();
			PlayerPrefs.Reload();
			AudioListener.volume = 1;
			Input.EndFrame();
			Input.EndFrame();
			quitRequested = false;
			pendingLevel = level;
			LoadNow();
			RunDestroys();
		}
	}

	internal interface IAnimated { void Advance(float deltaTime); }

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal object wait;
		internal float until;
		internal int startFrame;
		internal bool done;
	}
	public class AsyncOperation : YieldInstruction
	{
		/// <summary>
		/// Every operation reports done at once, so a coroutine yielding one goes on at its next
		/// check, unlike Unity, where isDone turns true only when the work ends.
		/// </summary>
		public bool isDone { get { return true; } }
	}
}

namespace UnityEngine
{
	// What the host (the example) does in Unity's place: settings, input and the screen print.
	public static class Host
	{
		public static void Configure(int screenWidth, int screenHeight, RuntimePlatform platform, int seed)
		{
			Screen.w = screenWidth;
			Screen.h = screenHeight;
			Application.platformValue = platform;
			Random.seed = seed;
		}

		public static void Click(GameObject target)
		{
			Camera cam = Camera.main;
			if (cam != null) Input.mouse = cam.WorldToScreenPoint(target.transform.position);
			Input.fire = true;
			Input.mouseDownTarget = target;
			Input.pressed = target;
		}
		public static void Release() { Input.mouseUpTarget = Input.pressed; Input.pressed = null; }
		public static void MoveMouse(float dy) { Input.mouse.y += dy; }
		public static void Fire() { Input.fire = true; }
		public static void Key(KeyCode key) { Input.down.Add(key); }
		public static void Touch(GameObject target)
		{
			Camera cam = Camera.main;
			Input.touches.Add(new Touch { phase = TouchPhase.Began, position = cam.WorldToScreenPoint(target.transform.position) });
		}
		public static string PathOf(GameObject go) { return go.transform.path; }
		public static System.Collections.Generic.IEnumerable<string> GuiLabels() { return GUILayout.labels; }
	}
}
