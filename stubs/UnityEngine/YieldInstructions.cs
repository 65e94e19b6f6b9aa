// Stand-in for Unity's yield instructions (UnityEngine.dll): what a coroutine may wait on; the frame loop (Scheduler) decides when each is over.
using System;
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour _owner;
		internal IEnumerator _routine;
		internal string _methodName;
		internal readonly System.Collections.Generic.Stack<IEnumerator> _stack = new System.Collections.Generic.Stack<IEnumerator>();
		internal object _wait;
		internal int _waitFrame;
		internal float _waitUntil;
		internal bool _done;
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool _isDone;

		/// <summary>
		/// Only isDone is offered. Unity's AsyncOperation also has progress, priority,
		/// allowSceneActivation and a completed event, which this stub lacks.
		/// </summary>
		public bool isDone { get { return _isDone; } }

		internal void Complete()
		{
			_isDone = true;
		}
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}
}
