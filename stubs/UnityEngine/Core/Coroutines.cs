// Stand-in for the Unity engine (UnityEngine.YieldInstruction, WaitForSeconds, WaitForEndOfFrame, WaitForFixedUpdate,
// Coroutine, CustomYieldInstruction, AsyncOperation): plain .NET code so the client runs without the engine.
// EngineLoop.Frame resumes a coroutine according to what it yielded.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	/// <summary>A yield instruction that keeps the coroutine waiting while keepWaiting is true (checked once a frame).</summary>
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current
		{
			get { return null; }
		}

		public bool MoveNext()
		{
			return keepWaiting;
		}

		public virtual void Reset()
		{
		}
	}

	/// <summary>A running coroutine; yielding it waits until it ends.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal enum Wait
		{
			NextFrame,
			Seconds,
			EndOfFrame,
			FixedUpdate,
			Coroutine,
			Operation,
		}

		internal readonly MonoBehaviour m_Owner;
		internal readonly IEnumerator m_Routine;
		internal readonly string m_MethodName;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal bool m_Done;
		internal bool m_Running;
		internal Wait m_Wait;
		internal int m_YieldFrame;
		internal float m_WaitUntil;
		internal Coroutine m_WaitFor;
		internal AsyncOperation m_WaitOperation;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			m_Owner = owner;
			m_Routine = routine;
			m_MethodName = methodName;
			m_Stack.Push(routine);
		}

		internal void Stop()
		{
			m_Done = true;
			m_Stack.Clear();
		}
	}

	/// <summary>An operation that finishes later (a scene or asset load); yielding it waits until isDone.</summary>
	public class AsyncOperation : YieldInstruction
	{
		volatile bool m_IsDone;
		float m_Progress;

		public bool isDone
		{
			get { return m_IsDone; }
		}

		public float progress
		{
			get { return m_IsDone ? 1f : m_Progress; }
		}

		/// <summary>Not an engine member: marks the operation finished (isDone, progress 1).</summary>
		internal void Complete()
		{
			m_Progress = 1f;
			m_IsDone = true;
		}
	}
}
