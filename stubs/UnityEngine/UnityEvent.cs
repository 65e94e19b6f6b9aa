// Stand-in for Unity's UnityEvent, UnityAction and PersistentCall (UnityEngine.dll): an event runs the persistent calls its view
// gives it (a target object or component, a public method, at most one argument), then the runtime listeners in the order added.
// A persistent call with an argument passes it (converted to the method's parameter type); without one, a method of one
// parameter gets the event's own value. A GameObject target: its own method, else the first of its components that has it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.StandIn;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	[Serializable]
	public class PersistentCall
	{
		public Object target;
		public string method;
		public string argument;
		public Object objectArgument;

		internal void Invoke(object[] eventArgs)
		{
			if (target == null || string.IsNullOrEmpty(method)) return;
			bool fixedArg = argument != null || objectArgument != null;
			IEnumerable<object> receivers = target is GameObject go ? new object[] { go }.Concat(go.GetComponents<Component>()) : new object[] { target };
			foreach (object r in receivers)
			{
				MethodInfo m = r.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public).FirstOrDefault(x => x.Name == method && !x.IsGenericMethodDefinition && Fits(x.GetParameters(), fixedArg, eventArgs));
				if (m == null) continue;
				object[] values = null;
				if (m.GetParameters().Length == 1)
					values = new[] { objectArgument != null ? objectArgument : argument != null ? Host.Convert(argument, m.GetParameters()[0].ParameterType) : eventArgs[0] };
				try { m.Invoke(r, values); }
				catch (TargetInvocationException ex) { ExceptionDispatchInfo.Capture(ex.InnerException ?? ex).Throw(); }
				return;
			}
			Debug.LogWarning("No method " + method + " on " + target.name + " for a persistent call");
		}

		static bool Fits(ParameterInfo[] ps, bool fixedArg, object[] eventArgs)
		{
			if (fixedArg) return ps.Length == 1;
			if (ps.Length == 0) return true;
			return ps.Length == 1 && eventArgs.Length == 1 && (eventArgs[0] == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(eventArgs[0]));
		}
	}

	public abstract class UnityEventBase
	{
		[SerializeField] internal List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
		[NonSerialized] internal readonly List<Delegate> _calls = new List<Delegate>();

		protected void Add(Delegate call) { _calls.Add(call); }
		protected Delegate[] Calls(params object[] eventArgs)
		{
			foreach (PersistentCall c in m_PersistentCalls.ToArray()) c.Invoke(eventArgs);
			return _calls.ToArray();
		}

		public override string ToString() { return base.ToString() + " " + GetType().FullName; }
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		/// <summary>
		/// Unlike Unity, there is no RemoveListener, so a listener stays for the life of the event.
		/// </summary>
		public void AddListener(UnityAction call) { Add(call); }
		public void Invoke() { foreach (UnityAction a in Calls()) a(); }
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { Add(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in Calls(arg0)) a(arg0); }
	}
}
