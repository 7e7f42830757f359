// Stand-in for the Unity engine (not available here): UnityEngine.Coroutine, a running coroutine (nested enumerators, waits).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal enum Phase
		{
			Fixed,
			Normal,
			EndOfFrame
		}

		private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		private object waitingFor;
		private double resumeTime;
		private int yieldFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Owner = owner;
			Routine = routine;
			MethodName = methodName;
			stack.Push(routine);
		}

		internal MonoBehaviour Owner { get; private set; }

		internal IEnumerator Routine { get; private set; }

		internal string MethodName { get; private set; }

		internal bool Done { get; private set; }

		internal void Stop()
		{
			Done = true;
		}

		// Whether what the coroutine last yielded lets it go on in this phase of the frame.
		internal bool IsReady(Phase phase)
		{
			if (Done)
			{
				return false;
			}
			if (waitingFor is WaitForEndOfFrame)
			{
				return phase == Phase.EndOfFrame;
			}
			if (waitingFor is WaitForFixedUpdate)
			{
				return phase == Phase.Fixed;
			}
			if (phase != Phase.Normal)
			{
				return false;
			}
			if (waitingFor is WaitForSeconds)
			{
				return Time.ExactTime >= resumeTime;
			}
			Coroutine other = waitingFor as Coroutine;
			if (other != null)
			{
				return other.Done;
			}
			AsyncOperation operation = waitingFor as AsyncOperation;
			if (operation != null)
			{
				return operation.isDone;
			}
			if (waitingFor != null)
			{
				// Anything else with an isDone property (such as WWW) is waited for.
				PropertyInfo isDone = waitingFor.GetType().GetProperty("isDone", BindingFlags.Instance | BindingFlags.Public);
				if (isDone != null && isDone.PropertyType == typeof(bool))
				{
					return (bool)isDone.GetValue(waitingFor, null);
				}
			}
			return Time.frameCount > yieldFrame;
		}

		internal void Advance()
		{
			while (stack.Count > 0 && !Done)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					EngineHost.ReportException(e);
					Done = true;
					return;
				}
				if (!more)
				{
					stack.Pop();
					continue;
				}
				object yielded = top.Current;
				IEnumerator nested = yielded as IEnumerator;
				if (nested != null)
				{
					stack.Push(nested);
					continue;
				}
				waitingFor = yielded;
				yieldFrame = Time.frameCount;
				WaitForSeconds wait = yielded as WaitForSeconds;
				if (wait != null)
				{
					resumeTime = Time.ExactTime + wait.Seconds;
				}
				return;
			}
			Done = true;
		}
	}
}
