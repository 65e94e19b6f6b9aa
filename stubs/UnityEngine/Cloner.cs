// Stand-in for Unity's Object.Instantiate (UnityEngine.dll): a deep copy of a GameObject hierarchy whose serialized fields pointing inside the copied hierarchy are remapped to the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine.StandIn
{
	internal static class Cloner
	{
		static readonly object Skip = new object();
		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
		static readonly MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		internal static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

		// Serialized fields as Unity sees them: public or [SerializeField] in the game's types; every field of the engine's own types.
		internal static FieldInfo[] SerializedFields(Type type)
		{
			FieldInfo[] found;
			if (s_Fields.TryGetValue(type, out found)) return found;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized) continue;
					if (IsEngineType(t) || (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsInitOnly)
						list.Add(f);
				}
			}
			found = list.ToArray();
			s_Fields[type] = found;
			return found;
		}

		internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
		{
			if ((object)original == null || original._destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if ((object)src == null)
			{
				// A non-GameObject asset is only a shallow member copy here, so its lists and
				// arrays stay shared with the original; Unity copies the asset's serialized data
				// into the clone.
				Object asset = (Object)s_MemberwiseClone.Invoke(original, null);
				asset._name = original._name + "(Clone)";
				return asset;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(src, map);
			copy._name = src._name + "(Clone)";
			foreach (KeyValuePair<Object, Object> p in map)
				if (p.Key is Component c) CopyFields(c, (Component)p.Value, map);
			Transform t = copy.transform;
			if ((object)parent != null)
			{
				t._parent = parent;
				parent._children.Add(t);
			}
			if (position.HasValue)
			{
				t.position = position.Value;
				t.rotation = rotation.Value;
			}
			else if ((object)parent != null && worldSpace)
			{
				t.position = src.transform.position;
				t.rotation = src.transform.rotation;
			}
			if ((object)parent == null || parent._gameObject._inScene) World.RegisterTree(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject dst = new GameObject(src._name, false, src.transform.GetType());
			dst._activeSelf = src._activeSelf;
			dst.tag = src.tag;
			dst.layer = src.layer;
			map[src] = dst;
			map[src.transform] = dst.transform;
			for (int i = 1; i < src._components.Count; i++)
			{
				Component sc = src._components[i];
				Component dc = (Component)Activator.CreateInstance(sc.GetType(), true);
				dc._gameObject = dst;
				if (sc is Behaviour sb) ((Behaviour)dc)._enabled = sb._enabled;
				dst._components.Add(dc);
				map[sc] = dc;
			}
			foreach (Transform child in src.transform._children)
			{
				GameObject cc = CopyTree(child._gameObject, map);
				cc.transform._parent = dst.transform;
				dst.transform._children.Add(cc.transform);
			}
			return dst;
		}

		internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in SerializedFields(src.GetType()))
			{
				object v = CopyValue(f.GetValue(src), map, 0);
				if (v != Skip) f.SetValue(dst, v);
			}
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			if (v is Object o)
			{
				Object m;
				return map.TryGetValue(o, out m) ? m : o;
			}
			Type t = v.GetType();
			if (v is string || (t.IsValueType && (t.IsPrimitive || t.IsEnum || !t.IsDefined(typeof(SerializableAttribute), false)))) return v;
			// an event keeps its persistent calls (their targets remapped), not the listeners added in code
			if (v is UnityEngine.Events.UnityEventBase ev)
			{
				UnityEngine.Events.UnityEventBase ne = (UnityEngine.Events.UnityEventBase)Activator.CreateInstance(t, true);
				ne.m_PersistentCalls = (List<UnityEngine.Events.PersistentCall>)CopyValue(ev.m_PersistentCalls, map, depth + 1);
				return ne;
			}
			if (depth > 8 || v is Delegate) return Skip;
			if (v is Array a)
			{
				Array na = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object e = CopyValue(a.GetValue(i), map, depth + 1);
					if (e != Skip) na.SetValue(e, i);
				}
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList nl = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v)
				{
					object c = CopyValue(e, map, depth + 1);
					nl.Add(c == Skip ? null : c);
				}
				return nl;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && !(v is IEnumerable))
			{
				object n = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
				foreach (FieldInfo f in SerializedFields(t))
				{
					object e = CopyValue(f.GetValue(v), map, depth + 1);
					if (e != Skip) f.SetValue(n, e);
				}
				return n;
			}
			return Skip;
		}
	}
}
