// Stand-in for the Unity engine (not available here): UnityEngine.Coroutine, a running coroutine (waits for WaitForSeconds and WWW).
using System;
using System.Collections;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		private readonly IEnumerator routine;
		private object waitingFor;
		private double resumeTime;
		private int yieldFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Owner = owner;
			this.routine = routine;
		}

		internal MonoBehaviour Owner { get; private set; }

		internal bool Done { get; private set; }

		internal void Stop()
		{
			Done = true;
		}

		// Whether what the coroutine last yielded lets it go on: the seconds have passed, the WWW is done, anything else
		// after one frame.
		internal bool IsReady()
		{
			if (Done)
			{
				return false;
			}
			if (waitingFor is WaitForSeconds)
			{
				return Time.ExactTime >= resumeTime;
			}
			WWW www = waitingFor as WWW;
			if (www != null)
			{
				return www.isDone;
			}
			return Time.frameCount > yieldFrame;
		}

		internal void Advance()
		{
			bool more;
			try
			{
				more = routine.MoveNext();
			}
			catch (Exception e)
			{
				EngineHost.ReportException(e);
				Done = true;
				return;
			}
			if (!more)
			{
				Done = true;
				return;
			}
			waitingFor = routine.Current;
			yieldFrame = Time.frameCount;
			WaitForSeconds wait = waitingFor as WaitForSeconds;
			if (wait != null)
			{
				resumeTime = Time.ExactTime + wait.Seconds;
			}
		}
	}
}
