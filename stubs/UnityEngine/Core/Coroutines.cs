// Stand-in for Unity's coroutine and yield types (UnityEngine): Coroutine, YieldInstruction, CustomYieldInstruction,
// AsyncOperation, ResourceRequest, WaitForSeconds(Realtime), WaitForEndOfFrame, WaitForFixedUpdate, WaitUntil, WaitWhile.
// Engine resumes a coroutine according to what it yielded.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal readonly string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal int waitFrame;
		internal int waitPhase;
		internal double waitUntil;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			this.routine = routine;
			this.methodName = methodName;
			stack.Push(routine);
		}
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public virtual void Reset() { }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool m_done;
		internal float m_progress;

		public virtual bool isDone => m_done;

		internal static AsyncOperation Finished() => new AsyncOperation { m_done = true };
	}

	public class ResourceRequest : AsyncOperation
	{
		internal Object m_asset;
		public Object asset => m_asset;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		double until = -1;
		public float waitTime { get; set; }
		public WaitForSecondsRealtime(float time) { waitTime = time; }
		public override bool keepWaiting
		{
			get
			{
				// The clock is Engine.unscaledTime, which moves 1/30 s per simulated frame, so a
				// 0.1 s wait yielded on frame N ends on frame N+3; Unity measures real time since
				// startup.
				if (until < 0) until = Engine.unscaledTime + waitTime;
				if (Engine.unscaledTime + 1e-6 < until) return true;
				until = -1;
				return false;
			}
		}
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting => !predicate();
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting => predicate();
	}
}
