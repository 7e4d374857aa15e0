// Stand-in for the Unity engine (not the engine itself): objects, components and the scene graph,
// with Unity's null semantics for destroyed objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate(Object original)
		{
			if (original is GameObject go) return Cloner.Clone(go);
			if (original is Component c) return Cloner.Clone(c.gameObject).GetComponent(c.GetType());
			// Any other Object comes back as the same instance in this stub, where Unity's
			// Instantiate would make a copy.
			return original;
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		public static void Destroy(Object obj) { if (obj) Engine.QueueDestroy(obj); }
		public static void DestroyImmediate(Object obj) { if (obj) Engine.DestroyNow(obj); }

		public static Object FindObjectOfType(Type type)
		{
			foreach (var go in Engine.Objects())
				if (go.activeInHierarchy)
					foreach (var c in go.components)
						if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal string sceneName;
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			// Every GameObject gets a RectTransform in this stub, where Unity gives a plain
			// Transform to objects outside the UI.
			transform = new RectTransform();
			transform.go = this;
			components.Add(transform);
			sceneName = Engine.loadingScene;
			Engine.Register(this);
			foreach (var t in types) AddComponent(t);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool before = activeInHierarchy;
			active = value;
			if (before != activeInHierarchy) Engine.ActivationChanged(this, !before);
		}

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.go = this;
			components.Add(c);
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(req.type) == null) AddComponent(req.type);
			Engine.ComponentAdded(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (var c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			Collect(this, list, includeInactive);
			return list.ToArray();
		}
		static void Collect<T>(GameObject go, List<T> list, bool includeInactive)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (var c in go.components) if (c is T t && !c.destroyed) list.Add(t);
			foreach (var child in go.transform.children.ToArray()) Collect(child.gameObject, list, includeInactive);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value)
		{
			// A message that no component handles passes silently in this stub, where Unity by
			// default logs an error for a missing receiver.
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour mb) Messages.Call(mb, methodName, value);
		}

		public static GameObject Find(string name)
		{
			// The name is matched whole in this stub, with none of the '/' path lookup that
			// Unity's Find does.
			return Engine.Objects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined just finds nothing in this stub, unlike Unity, which
			// throws.
			return Engine.Objects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; else base.name = value; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName, object value = null) { go.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (go != null && go.activeInHierarchy && awoken) Messages.Call(this, value ? "OnEnable" : "OnDisable", null);
			}
		}
		public bool isActiveAndEnabled { get { return isEnabled && go != null && go.activeInHierarchy; } }
		internal bool awoken, started;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }
		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var co = StartCoroutine((IEnumerator)Messages.Call(this, methodName, value));
			co.methodName = methodName;
			return co;
		}
		public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(this, routine); }
		public void StopCoroutine(string methodName) { Engine.StopNamedCoroutines(this, methodName); }
		public void StopAllCoroutines() { Engine.StopCoroutines(this, null); }

		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal IEnumerator root;
		internal string methodName;
		internal object waiting;
		internal float resumeAt;
		internal int resumeFrame;
		internal bool done;
	}

	/// <summary>Calls a method by name, as the engine's messages, Invoke and SendMessage do.</summary>
	internal static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo Find(Type type, string name)
		{
			lock (cache)
			{
				if (cache.TryGetValue((type, name), out var m)) return m;
				for (var t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				cache[(type, name)] = m;
				return m;
			}
		}

		internal static object Call(Component target, string name, object arg)
		{
			var m = Find(target.GetType(), name);
			if (m == null) return null;
			var args = m.GetParameters().Length == 0 ? null : new[] { arg };
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}
	}

	/// <summary>Copies a GameObject with its children and components, pointing references inside the copy at the copy.</summary>
	internal static class Cloner
	{
		/// <summary>
		/// The top copy keeps the original's name in this stub, while Unity's Instantiate adds
		/// "(Clone)" to it.
		/// </summary>
		internal static GameObject Clone(GameObject original)
		{
			var map = new Dictionary<Object, Object>();
			var pairs = new List<(Component from, Component to)>();
			string saved = Engine.loadingScene;
			Engine.loadingScene = null;
			Engine.deferLifecycle++;
			GameObject copy;
			try { copy = Copy(original, null, map, pairs); }
			finally { Engine.deferLifecycle--; Engine.loadingScene = saved; }
			foreach (var (from, to) in pairs) CopyFields(from, to, map);
			Engine.Wake(copy);
			return copy;
		}

		static GameObject Copy(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
		{
			var go = new GameObject(src.name) { tag = src.tag, active = src.active };
			map[src] = go;
			map[src.transform] = go.transform;
			pairs.Add((src.transform, go.transform));
			if (parent != null) go.transform.SetParent(parent, false);
			foreach (var c in src.components.Skip(1))
			{
				var n = (Component)Activator.CreateInstance(c.GetType());
				n.go = go;
				go.components.Add(n);
				map[c] = n;
				pairs.Add((c, n));
			}
			foreach (var child in src.transform.children.ToArray()) Copy(child.gameObject, go.transform, map, pairs);
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (var t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsLiteral) continue;
					bool engineType = t.Assembly == typeof(Object).Assembly;
					// Private fields of game scripts are never copied in this stub, even ones
					// Unity serializes, and public fields are copied whatever their type, where
					// Unity copies only serializable ones.
					if (!engineType && !f.IsPublic) continue;
					if (f.FieldType == typeof(Material[])) continue;
					if (engineType && (f.Name == "children" || f.Name == "parentT" || f.Name == "awoken" || f.Name == "started")) continue;
					// A cloned event starts with no listeners in this stub, while Unity's copy
					// keeps the listeners saved in the scene or prefab.
					if (typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType) && f.GetValue(from) != null)
					{
						f.SetValue(to, Activator.CreateInstance(f.GetValue(from).GetType()));
						continue;
					}
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out var m) ? m : o;
			if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
			{
				var copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (var item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}
	}
}
