// Stand-in for the Unity engine (not available here): UnityEngine.MonoBehaviour, a game script: messages, coroutines and Invoke.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool engineAwoken;
		internal bool engineStarted;
		internal bool engineEnabled;
		internal bool engineDestroying;

		internal override void RefreshState()
		{
			GameObject owner = gameObject;
			if (owner == null || !owner.engineInScene || engineDestroyed || engineDestroying)
			{
				return;
			}
			if (owner.activeInHierarchy && !engineAwoken)
			{
				engineAwoken = true;
				Messenger.Send(this, "Awake", null);
				if (engineDestroyed)
				{
					return;
				}
			}
			bool active = owner.activeInHierarchy;
			if (!active)
			{
				StopAllCoroutines();
			}
			bool shouldBeEnabled = engineAwoken && active && enabled;
			if (shouldBeEnabled && !engineEnabled)
			{
				engineEnabled = true;
				Messenger.Send(this, "OnEnable", null);
			}
			else if (!shouldBeEnabled && engineEnabled)
			{
				engineEnabled = false;
				Messenger.Send(this, "OnDisable", null);
			}
		}

		// Runs the enumerator at once up to its first yield, then once per frame as its yields allow.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null)
			{
				return null;
			}
			if (gameObject != null && gameObject.engineInScene && !gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine coroutine = new Coroutine(this, routine);
			EngineHost.AddCoroutine(coroutine);
			coroutine.Advance();
			return coroutine;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine coroutine in EngineHost.CoroutinesOf(this))
			{
				coroutine.Stop();
			}
		}

		// Invoke: calls the named method (no argument) after a delay in game time.
		public void Invoke(string methodName, float time)
		{
			EngineHost.AddInvoke(this, methodName, time);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
