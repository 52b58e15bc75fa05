// Stand-in for the Unity engine's Object, GameObject, Component and Behaviour: objects, components, prefabs and their copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public class Object
	{
		[SerializeField] string _name = string.Empty;
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		internal virtual bool alive { get { return !destroyed; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || !a.alive, bNull = (object)b == null || !b.alive;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override string ToString() { return name; }

		public static Object Instantiate(Object original) { return Engine.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }
		public static void Destroy(Object obj) { Engine.QueueDestroy(obj); }
		public static void DestroyObject(Object obj) { Engine.QueueDestroy(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.kept = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool prefabRoot;
		internal bool kept;
		internal bool activating;
		[SerializeField] string _tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			AddInternal(typeof(Transform));
			Engine.Register(this);
		}

		public string tag { get { return _tag; } set { _tag = value; } }
		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		internal bool isPrefab { get { return transform.root.gameObject.prefabRoot; } }
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy
		{
			get { return activeSelfValue && alive && (transform.parent == null ? !prefabRoot : transform.parent.gameObject.activeInHierarchy); }
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value) { Engine.SetActive(this, value); }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c) && c.alive) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in components) if (c.GetType().Name == type && c.alive) return c;
			return null;
		}
		public T GetComponentInChildren<T>() where T : class
		{
			// A component on this object is returned even when the object itself is inactive,
			// whereas Unity returns only components found on active GameObjects.
			T own = GetComponent<T>();
			if (own != null) return own;
			foreach (Transform child in transform.children.ToArray())
			{
				if (!child.gameObject.activeSelfValue) continue;
				T found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return null;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(req.type) == null) AddComponent(req.type);
			Component c = AddInternal(type);
			Engine.Added(c);
			return c;
		}
		internal Component AddInternal(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			return c;
		}

		public void SendMessage(string method) { Engine.Send(this, method, null, false); }
		public void SendMessage(string method, object value) { Engine.Send(this, method, value, false); }
		public void BroadcastMessage(string method) { Engine.Broadcast(this, method, null); }
		public void BroadcastMessage(string method, object value) { Engine.Broadcast(this, method, value); }
		public void SendMessageUpwards(string method)
		{
			for (Transform t = transform; t != null; t = t.parent) Engine.Send(t.gameObject, method, null, false);
		}

		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				Transform t = go.transform;
				bool match = true;
				for (int i = path.Length - 1; i >= 0 && match; i--, t = t?.parent)
					match = t != null && t.name == path[i];
				if (match) return go;
			}
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that no object carries gives null here, whereas Unity throws for a tag that is
			// not defined in its tag list.
			foreach (GameObject go in Engine.SceneObjects()) if (go.activeInHierarchy && go.tag == tag) return go;
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		internal override bool alive { get { return !destroyed && go != null && !go.destroyed; } }

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public AudioSource audio { get { return go.audio; } }
		public Renderer renderer { get { return go.renderer; } }
		public Animation animation { get { return go.animation; } }
		public Camera camera { get { return go.camera; } }
		public Collider collider { get { return go.collider; } }

		public T GetComponent<T>() where T : class { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public T GetComponentInChildren<T>() where T : class { return go.GetComponentInChildren<T>(); }
		public void SendMessage(string method) { go.SendMessage(method); }
		public void SendMessage(string method, object value) { go.SendMessage(method, value); }
		public void BroadcastMessage(string method) { go.BroadcastMessage(method); }
		public void BroadcastMessage(string method, object value) { go.BroadcastMessage(method, value); }
		public void SendMessageUpwards(string method) { go.SendMessageUpwards(method); }

		// Called on a copy made by Instantiate, once its fields are copied.
		internal virtual void OnCopied(Component original) { }
	}

	public class Behaviour : Component
	{
		[SerializeField] bool _enabled = true;
		internal bool awoken, started;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (awoken && alive && go.activeInHierarchy && !go.isPrefab)
					Engine.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName);
			return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
		}
		public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName); }
	}
}
