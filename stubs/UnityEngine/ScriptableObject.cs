// Stand-in for Unity's ScriptableObject (UnityEngine.dll): a data asset; CreateInstance calls its Awake and OnEnable.
using System;
using System.Reflection;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject so = Create(type);
			Created(so);
			return so;
		}

		internal static ScriptableObject Create(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }

		// Awake and OnEnable, after the fields are set
		internal static void Created(ScriptableObject so)
		{
			foreach (string name in new[] { "Awake", "OnEnable" })
			{
				MethodInfo m = Messages.Find(so.GetType(), name, 0);
				if (m == null) continue;
				try { m.Invoke(so, null); }
				catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
			}
		}
	}
}
