// Stand-in for Unity's native scene registry (UnityEngine.dll): the scene objects and the life-cycle calls made when they are created, activated, enabled or destroyed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.StandIn
{
	internal static class World
	{
		// every GameObject placed in the scene (not prefab templates), in creation order
		static readonly List<GameObject> s_Objects = new List<GameObject>();
		// root transforms in sibling order
		static readonly List<Transform> s_Roots = new List<Transform>();
		static readonly List<KeyValuePair<Object, float>> s_PendingDestroy = new List<KeyValuePair<Object, float>>();

		internal static List<Transform> RootOrder() { return s_Roots; }

		// Every scene object in hierarchy order: roots in sibling order, each followed by its children depth first.
		internal static List<GameObject> HierarchyOrder()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (Transform t in s_Roots.ToArray()) list.AddRange(Subtree(t._gameObject));
			return list;
		}
		internal static void RootOrderChanged(List<Transform> list) { }

		internal static void Register(GameObject go)
		{
			go._inScene = true;
			s_Objects.Add(go);
			if ((object)go.transform._parent == null) s_Roots.Add(go.transform);
		}

		// Places a built hierarchy (an Instantiate copy) in the scene and wakes it.
		internal static void RegisterTree(GameObject root)
		{
			foreach (GameObject go in Subtree(root)) Register(go);
			if ((object)root.transform._parent != null) s_Roots.Remove(root.transform);
			if (root.activeInHierarchy) Activate(root);
		}

		internal static IEnumerable<GameObject> Subtree(GameObject go)
		{
			yield return go;
			foreach (Transform c in go.transform._children.ToArray())
				foreach (GameObject g in Subtree(c._gameObject)) yield return g;
		}

		internal static IEnumerable<Component> InChildren(GameObject go, bool includeInactive)
		{
			if (!includeInactive && !go.activeInHierarchy) yield break;
			foreach (Component c in go._components.ToArray()) yield return c;
			foreach (Transform t in go.transform._children.ToArray())
				if (includeInactive || t._gameObject._activeSelf)
					foreach (Component c in InChildren(t._gameObject, includeInactive)) yield return c;
		}

		// Every live scene component (of active objects unless includeInactive) of the type.
		internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
		{
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (go._destroyed || (!includeInactive && !go.activeInHierarchy)) continue;
				if (type.IsInstanceOfType(go)) yield return go;
				foreach (Component c in go._components.ToArray())
					if (type.IsInstanceOfType(c)) yield return c;
			}
		}

		// an array whose element type is the type asked for, as Unity returns it (so "as Transform[]" works)
		internal static Object[] Typed(IEnumerable<Object> objects, Type type)
		{
			Object[] list = objects.ToArray();
			Array a = Array.CreateInstance(typeof(Object).IsAssignableFrom(type) ? type : typeof(Object), list.Length);
			Array.Copy(list, a, list.Length);
			return (Object[])a;
		}

		internal static Component[] AllComponents()
		{
			List<Component> list = new List<Component>();
			foreach (GameObject go in s_Objects) list.AddRange(go._components);
			return list.ToArray();
		}

		internal static GameObject Find(string name)
		{
			if (name.IndexOf('/') >= 0)
			{
				bool rootOnly = name.StartsWith("/");
				string[] parts = name.Trim('/').Split('/');
				string rest = string.Join("/", parts.Skip(1));
				foreach (GameObject go in s_Objects)
				{
					if (go.name != parts[0] || !go.activeInHierarchy) continue;
					if (rootOnly && (object)go.transform._parent != null) continue;
					Transform t = rest.Length == 0 ? go.transform : go.transform.Find(rest);
					if ((object)t != null && t._gameObject.activeInHierarchy) return t._gameObject;
				}
				return null;
			}
			foreach (GameObject go in s_Objects)
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		// Life cycle
		static bool Live(GameObject go) { return go._inScene && !go._destroyed; }

		static bool IsEnabled(Component c) { return !(c is Behaviour b) || b._enabled; }

		// While a scene builder runs, nothing wakes: like a loaded scene, every object and field is in place before the first Awake.
		static bool s_Deferring;

		internal static void BeginSceneBuild() { s_Deferring = true; }

		internal static void EndSceneBuild()
		{
			s_Deferring = false;
			foreach (Transform t in s_Roots.ToArray())
				if (!t._gameObject._destroyed && t._gameObject.activeInHierarchy) Activate(t._gameObject);
		}

		internal static void Wake(Component c)
		{
			if (s_Deferring || c._destroyed || !Live(c._gameObject) || !c._gameObject.activeInHierarchy) return;
			if (!c._awoken)
			{
				c._awoken = true;
				Messages.Call(c, "Awake");
			}
			if (!c._on && IsEnabled(c) && !c._destroyed && c._gameObject.activeInHierarchy)
			{
				c._on = true;
				Messages.Call(c, "OnEnable");
			}
		}

		static void Sleep(Component c)
		{
			if (c._on)
			{
				c._on = false;
				Messages.Call(c, "OnDisable");
			}
		}

		static void Activate(GameObject go)
		{
			foreach (Component c in go._components.ToArray()) Wake(c);
			foreach (Transform t in go.transform._children.ToArray())
				if (t._gameObject._activeSelf && go.activeInHierarchy) Activate(t._gameObject);
		}

		static void Deactivate(GameObject go)
		{
			foreach (Component c in go._components.ToArray())
			{
				Sleep(c);
				if (c is MonoBehaviour mb) Scheduler.StopAll(mb);
			}
			foreach (Transform t in go.transform._children.ToArray())
				if (t._gameObject._activeSelf) Deactivate(t._gameObject);
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			if (!Live(go)) return;
			bool now = go.activeInHierarchy;
			if (!was && now) Activate(go);
			else if (was && !now) Deactivate(go);
		}

		internal static void ParentChanged(Transform t, bool was)
		{
			GameObject go = t._gameObject;
			if (!go._inScene) return;
			s_Roots.Remove(t);
			if ((object)t._parent == null) s_Roots.Add(t);
			ActiveChanged(go, was);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if ((object)b._gameObject == null || !Live(b._gameObject) || !b._gameObject.activeInHierarchy) return;
			if (b._enabled) Wake(b);
			else Sleep(b);
		}

		internal static void ComponentAdded(Component c)
		{
			if (Live(c._gameObject) && c._gameObject.activeInHierarchy) Wake(c);
		}

		// [RequireComponent] types the object lacks are added first, as Unity does
		internal static void AddRequired(GameObject go, Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (t != null && go.GetComponent(t) == null && !t.IsAbstract) go.AddComponent(t);
		}

		internal static Transform ReplaceTransform(GameObject go, Type type)
		{
			Transform old = go.transform;
			Transform t = (Transform)Activator.CreateInstance(type, true);
			t._gameObject = go;
			t._parent = old._parent;
			t._localPosition = old._localPosition;
			t._localRotation = old._localRotation;
			t._localScale = old._localScale;
			t._children.AddRange(old._children);
			foreach (Transform c in t._children) c._parent = t;
			if ((object)old._parent != null) old._parent._children[old._parent._children.IndexOf(old)] = t;
			int i = s_Roots.IndexOf(old);
			if (i >= 0) s_Roots[i] = t;
			go._components[0] = t;
			old._destroyed = true;
			return t;
		}

		// Destroy
		internal static void Destroy(Object obj, float delay)
		{
			if ((object)obj == null || obj._destroyed) return;
			s_PendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void RunPendingDestroys()
		{
			foreach (KeyValuePair<Object, float> p in s_PendingDestroy.ToArray())
			{
				if (p.Value > Time.time + 1e-5f) continue;
				s_PendingDestroy.Remove(p);
				DestroyNow(p.Key);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if ((object)obj == null || obj._destroyed) return;
			// Destroying a Transform here destroys its whole GameObject, unlike Unity, which
			// refuses to destroy a Transform component, logs an error and leaves the object in
			// place.
			if (obj is GameObject go) DestroyObject(go);
			else if (obj is Transform t) DestroyObject(t._gameObject);
			else if (obj is Component c)
			{
				DestroyComponent(c);
				c._gameObject._components.Remove(c);
			}
			else obj._destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c._destroyed) return;
			Sleep(c);
			if (c is MonoBehaviour mb)
			{
				Scheduler.StopAll(mb);
				Scheduler.CancelInvoke(mb, null);
			}
			if (c._awoken) Messages.Call(c, "OnDestroy");
			c._destroyed = true;
		}

		static void DestroyObject(GameObject go)
		{
			if (go._destroyed) return;
			GameObject[] tree = Subtree(go).ToArray();
			if (Live(go) && go.activeInHierarchy) Deactivate(go);
			foreach (GameObject g in tree)
				foreach (Component c in g._components.ToArray()) DestroyComponent(c);
			Transform tr = go.transform;
			if ((object)tr._parent != null) tr._parent._children.Remove(tr);
			s_Roots.Remove(tr);
			foreach (GameObject g in tree)
			{
				g._destroyed = true;
				s_Objects.Remove(g);
			}
		}

		// Scene change: destroys every root not kept by DontDestroyOnLoad (or every root).
		internal static void DestroyRoots(bool all)
		{
			foreach (Transform t in s_Roots.ToArray())
				if (all || !t._gameObject._keep) DestroyObject(t._gameObject);
			// objects made by OnDestroy code during a full reset go too
			for (int pass = 0; all && pass < 3 && s_Objects.Count > 0; pass++)
				foreach (GameObject go in s_Objects.ToArray()) DestroyObject(go);
			if (all)
			{
				s_Objects.Clear();
				s_Roots.Clear();
				s_PendingDestroy.Clear();
			}
		}
	}
}
