// Stand-in for Unity's coroutine and Invoke scheduler (UnityEngine.dll): resumes coroutines on the simulated frame loop.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
	internal static class Scheduler
	{
		static readonly List<Coroutine> s_Running = new List<Coroutine>();

		class Invocation
		{
			public MonoBehaviour Owner;
			public string Method;
			public float Time;
			public float Repeat;
		}
		static readonly List<Invocation> s_Invokes = new List<Invocation>();

		internal static void Reset()
		{
			s_Running.Clear();
			s_Invokes.Clear();
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!owner._gameObject._inScene || !owner._gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { _owner = owner, _routine = routine, _methodName = methodName };
			co._stack.Push(routine);
			s_Running.Add(co);
			Step(co);
			return co;
		}

		// Runs the coroutine up to its next wait.
		static void Step(Coroutine co)
		{
			while (!co._done)
			{
				IEnumerator top = co._stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (System.Exception ex)
				{
					Debug.LogException(ex);
					Finish(co);
					return;
				}
				if (co._done) return;
				if (!moved)
				{
					co._stack.Pop();
					if (co._stack.Count == 0) { Finish(co); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested)
				{
					co._stack.Push(nested);
					continue;
				}
				co._wait = y;
				co._waitFrame = Time.frameCount;
				if (y is WaitForSeconds w) co._waitUntil = Time.time + w.m_Seconds;
				return;
			}
		}

		static void Finish(Coroutine co)
		{
			co._done = true;
			s_Running.Remove(co);
		}

		static bool Ready(Coroutine co)
		{
			object w = co._wait;
			if (w is WaitForEndOfFrame || w is WaitForFixedUpdate) return false;
			if (w is Coroutine other) return other._done;
			if (w is AsyncOperation op) return op.isDone;
			if (Time.frameCount <= co._waitFrame) return false;
			if (w is WaitForSeconds) return Time.time >= co._waitUntil - 1e-5f;
			return true;
		}

		/// <summary>
		/// This only skips a coroutine whose owner is destroyed or inactive, and the coroutine
		/// stays in s_Running. In Unity, destroying the behaviour or deactivating its GameObject
		/// stops its coroutines.
		/// </summary>
		static bool Alive(Coroutine co)
		{
			MonoBehaviour o = co._owner;
			return !co._done && !o._destroyed && o._gameObject.activeInHierarchy;
		}

		// The coroutine phase after Update.
		internal static void ResumeCoroutines()
		{
			foreach (Coroutine co in s_Running.ToArray())
				if (Alive(co) && Ready(co)) Step(co);
		}

		internal static void ResumeEndOfFrame()
		{
			foreach (Coroutine co in s_Running.ToArray())
				if (Alive(co) && co._wait is WaitForEndOfFrame && co._waitFrame <= Time.frameCount) Step(co);
		}

		internal static void ResumeFixedUpdate()
		{
			foreach (Coroutine co in s_Running.ToArray())
				if (Alive(co) && co._wait is WaitForFixedUpdate && co._waitFrame < Time.frameCount) Step(co);
		}

		internal static void Stop(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine co in s_Running.ToArray())
				if (ReferenceEquals(co._owner, owner) && co._routine == routine) Finish(co);
		}

		internal static void Stop(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine co in s_Running.ToArray())
				if (ReferenceEquals(co._owner, owner) && co._methodName == methodName) Finish(co);
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine co in s_Running.ToArray())
				if (ReferenceEquals(co._owner, owner)) Finish(co);
		}

		// Invoke / InvokeRepeating
		internal static void Invoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			s_Invokes.Add(new Invocation { Owner = owner, Method = method, Time = Time.time + time, Repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			s_Invokes.RemoveAll(i => ReferenceEquals(i.Owner, owner) && (method == null || i.Method == method));
		}

		internal static void RunInvokes()
		{
			foreach (Invocation i in s_Invokes.ToArray())
			{
				if (!s_Invokes.Contains(i) || i.Time > Time.time + 1e-5f) continue;
				if (i.Owner._destroyed) { s_Invokes.Remove(i); continue; }
				if (i.Repeat > 0f) i.Time += i.Repeat;
				else s_Invokes.Remove(i);
				MethodInfo m = Messages.Find(i.Owner.GetType(), i.Method, 0);
				if (m == null) Debug.LogError("Trying to Invoke method: " + i.Owner.GetType().Name + "." + i.Method + " couldn't be called.");
				else Messages.Invoke(i.Owner, m, null);
			}
		}
	}
}
