using System.Collections.Generic;
using Assets.Scripts.GuiMenu.Tools;
using UnityEngine;

namespace Irrelevant.Assets.Scripts.Utils
{
	/// <summary>
	/// Runs handlers after a delay in seconds of real (unscaled) time. The countdown is driven by
	/// a small object kept across levels, made on the first Add.
	/// </summary>
	public static class DelayHelper
	{
		private static List<DelayedAction> actions = new List<DelayedAction>();
		private static DelayHelperRunner runner;

		public static void Add(float delay, Delegates.DelegateWithManyParameters action, object[] parameters)
		{
			if (action == null)
			{
				return;
			}

			DelayedAction delayedAction = new DelayedAction();
			delayedAction.TimeLeft = delay;
			delayedAction.Action = action;
			delayedAction.Parameters = parameters;
			actions.Add(delayedAction);

			if (runner == null)
			{
				GameObject runnerObject = new GameObject("DelayHelper");
				UnityEngine.Object.DontDestroyOnLoad(runnerObject);
				runner = runnerObject.AddComponent<DelayHelperRunner>();
			}
		}

		/// <summary>Counts the delays down; the handlers that are due run in the order they were added.</summary>
		private static void Tick(float deltaTime)
		{
			if (actions.Count == 0)
			{
				return;
			}

			List<DelayedAction> dueActions = new List<DelayedAction>();
			foreach (DelayedAction delayedAction in actions)
			{
				delayedAction.TimeLeft -= deltaTime;
				if (delayedAction.TimeLeft <= 0)
				{
					dueActions.Add(delayedAction);
				}
			}

			foreach (DelayedAction delayedAction in dueActions)
			{
				actions.Remove(delayedAction);
				delayedAction.Action(delayedAction.Parameters);
			}
		}

		private class DelayedAction
		{
			public float TimeLeft;
			public Delegates.DelegateWithManyParameters Action;
			public object[] Parameters;
		}

		private class DelayHelperRunner : MonoBehaviour
		{
			private void Update()
			{
				Tick(Time.unscaledDeltaTime);
			}
		}
	}
}
