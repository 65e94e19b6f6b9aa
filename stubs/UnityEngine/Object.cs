// Stand-in for Unity's Object (UnityEngine.dll): name, null-after-Destroy comparison, Destroy, Instantiate as a deep copy, Find.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextId;

		internal string _name = "";
		internal bool _destroyed;
		readonly int _instanceId = -(++s_NextId) * 2;

		public string name
		{
			get { return this is Component c && (object)c._gameObject != null ? c._gameObject._name : _name; }
			set
			{
				if (this is Component c && (object)c._gameObject != null) c._gameObject._name = value;
				else _name = value;
			}
		}

		public HideFlags hideFlags { get; set; }

		public int GetInstanceID() { return _instanceId; }

		public override int GetHashCode() { return _instanceId; }

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object)) return false;
			return this == (Object)other;
		}

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		static bool IsNull(Object o) { return (object)o == null || o._destroyed; }

		public static bool operator ==(Object x, Object y)
		{
			bool xn = IsNull(x), yn = IsNull(y);
			if (xn || yn) return xn && yn;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public static implicit operator bool(Object exists) { return !IsNull(exists); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { World.Destroy(obj, t); }
		public static void DestroyImmediate(Object obj) { World.DestroyNow(obj); }
		public static void DestroyObject(Object obj) { Destroy(obj, 0f); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go == null) return;
			// For a GameObject under a parent, this stub keeps that object's whole root with no
			// message, while Unity logs a warning that DontDestroyOnLoad works only for root
			// GameObjects.
			go.transform.root.gameObject._keep = true;
		}

		public static Object Instantiate(Object original) { return Cloner.Instantiate(original, null, false, null, null); }
		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return Cloner.Instantiate(original, parent, instantiateInWorldSpace, null, null); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Instantiate((Object)original, parent, worldPositionStays); }

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type) { return World.FindObjects(type, false).FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return World.FindObjects(typeof(T), false).Cast<T>().ToArray(); }
	}
}
