// Stand-in for Unity's script message dispatch (UnityEngine.dll): finds Awake/Update/SendMessage targets by name, private or public, most-derived first.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
	internal static class Messages
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<(Type, string, int), MethodInfo> s_Cache = new Dictionary<(Type, string, int), MethodInfo>();

		// argCount 0 or 1; -1 accepts either
		internal static MethodInfo Find(Type type, string name, int argCount)
		{
			var key = (type, name, argCount);
			MethodInfo found;
			if (s_Cache.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(Object) && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(Flags))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (argCount < 0 ? n <= 1 : n == argCount) { found = m; break; }
				}
			}
			s_Cache[key] = found;
			return found;
		}

		internal static void Call(Component c, string name)
		{
			MethodInfo m = Find(c.GetType(), name, 0);
			if (m != null) Invoke(c, m, null);
		}

		internal static void Invoke(Component c, MethodInfo m, object[] args)
		{
			try
			{
				object r = m.Invoke(c, args);
				if (r is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
			}
			catch (TargetInvocationException ex)
			{
				Debug.LogException(ex.InnerException ?? ex);
			}
			catch (ArgumentException ex)
			{
				Debug.LogException(ex);
			}
		}

		// SendMessage: calls the method on every component of the object (with the value when it takes one); true when some component has it.
		internal static bool Send(GameObject go, string method, object value, bool enabledOnly)
		{
			bool any = false;
			foreach (Component c in go._components.ToArray())
			{
				if (c._destroyed || (enabledOnly && !(c is MonoBehaviour && c._on))) continue;
				MethodInfo m = Find(c.GetType(), method, 1);
				if (m != null && (value == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
				{
					any = true;
					Invoke(c, m, new[] { value });
					continue;
				}
				m = Find(c.GetType(), method, 0);
				if (m != null)
				{
					any = true;
					Invoke(c, m, null);
				}
			}
			return any;
		}
	}
}
