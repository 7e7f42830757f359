// Stand-in for the Unity engine (not available here): the player's own loop (levels, frames, input), driven by the example and the tests.
// EngineHost does what the player does around the game's code: it loads levels, runs frames and feeds input;
// example/Program.cs and the tests drive the game through it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class EngineHost
	{
		private class PendingInvoke
		{
			public MonoBehaviour Owner;
			public string MethodName;
			public double Due;
			public bool Done;
		}

		private class PendingDestroy
		{
			public Object Target;
			public double Due;
		}

		private static readonly List<GameObject> objects = new List<GameObject>();
		private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		private static readonly List<PendingDestroy> destroys = new List<PendingDestroy>();
		private static readonly List<Exception> exceptions = new List<Exception>();
		private static bool quitSent;

		// Set by Application.Quit; the host stops.
		public static bool QuitRequested { get; internal set; }

		// Exceptions thrown by the game's code during messages, coroutines and level building (each also logged).
		public static IList<Exception> Exceptions
		{
			get { return exceptions; }
		}

		// Resets the scene, time, input, the PlayerPrefs cache, Resources and the log, then loads the first level:
		// levelBuilder(name) fills a level whenever one loads; Awake/OnEnable run as its objects are made.
		public static void Start(Action<string> levelBuilder, string firstLevel)
		{
			foreach (GameObject gameObject in objects)
			{
				foreach (Component component in gameObject.ComponentList)
				{
					component.engineDestroyed = true;
				}
				gameObject.engineDestroyed = true;
			}
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			exceptions.Clear();
			QuitRequested = false;
			quitSent = false;
			Time.Reset();
			Random.seed = 0; // the same sequence at every start, so runs repeat exactly
			Input.Reset();
			PlayerPrefs.Reset();
			Resources.Reset();
			Physics.Reset();
			UnityEngine.Screen.Reset();
			Debug.LoggedLines.Clear();
			Application.Reset(levelBuilder);
			Application.LoadFirstLevel(firstLevel);
		}

		// Per frame: time advances 1/30 s; Start for new scripts; Update; coroutines and Invokes due;
		// LateUpdate; contact messages; one OnGUI pass; destroys; a pending level load;
		// then the one-frame input (keys and buttons pressed/released, touches, typed text) is cleared.
		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++)
			{
				RunFrame();
			}
		}

		// A left click at (x, y) in GUI coordinates (top-left origin): button down in one frame, up in the next (2 frames).
		public static void Click(float x, float y)
		{
			Input.SetMouse(x, UnityEngine.Screen.height - y);
			Input.Press(KeyCode.Mouse0);
			Frames(1);
			Input.Release(KeyCode.Mouse0);
			Frames(1);
		}

		// Pressed for one frame (GetKeyDown and GetKey), released in the next (GetKeyUp): 2 frames.
		public static void Key(KeyCode key)
		{
			Hold(key, 1);
		}

		// Held for the given frames (GetKeyDown in the first), released in one more frame (GetKeyUp).
		public static void Hold(KeyCode key, int frames)
		{
			Input.Press(key);
			Frames(Math.Max(frames, 1));
			Input.Release(key);
			Frames(1);
		}

		// Typed text: Input.inputString for one frame (1 frame).
		public static void Type(string text)
		{
			Input.SetTyped(text);
			Frames(1);
		}

		// What the last OnGUI pass showed, one line each.
		public static IList<string> Screen()
		{
			return GUI.LastPassLines();
		}

		// A value for an axis other than Horizontal/Vertical (which follow the keys), kept until changed.
		public static void SetAxis(string axisName, float value)
		{
			Input.SetAxis(axisName, value);
		}

		// The device's tilt (Input.acceleration), kept until changed.
		public static void Tilt(float x, float y, float z)
		{
			Input.SetAcceleration(new Vector3(x, y, z));
		}

		// One finger put down at (fromX, fromY) in GUI coordinates (top-left origin), moved in even steps to (toX, toY)
		// over the given frames, then lifted there (frames + 2 frames); with 0 frames it is a tap.
		public static void Drag(float fromX, float fromY, float toX, float toY, int frames)
		{
			float x = fromX;
			float y = fromY;
			TouchFrame(x, y, 0f, 0f, TouchPhase.Began);
			for (int i = 1; i <= frames; i++)
			{
				float nextX = fromX + (toX - fromX) * i / frames;
				float nextY = fromY + (toY - fromY) * i / frames;
				TouchFrame(nextX, nextY, nextX - x, nextY - y, TouchPhase.Moved);
				x = nextX;
				y = nextY;
			}
			TouchFrame(x, y, 0f, 0f, TouchPhase.Ended);
		}

		private static void TouchFrame(float x, float y, float movedX, float movedY, TouchPhase phase)
		{
			Input.AddTouch(new Vector2(x, UnityEngine.Screen.height - y), new Vector2(movedX, -movedY), phase);
			Frames(1);
		}

		// The app sent to the background and brought back: OnApplicationPause(true), then OnApplicationPause(false) to
		// every script, with no frame between (the player stops in the background), then one frame.
		public static void Background()
		{
			BroadcastMessageToAll("OnApplicationPause", true);
			BroadcastMessageToAll("OnApplicationPause", false);
			Frames(1);
		}

		// Unity's SendMessage to every live GameObject that has a script (once per object), as PUN sends its callbacks.
		public static void BroadcastMessageToAll(string methodName, object arg)
		{
			HashSet<GameObject> visited = new HashSet<GameObject>(ReferenceEqualityComparer.Instance);
			foreach (MonoBehaviour behaviour in behaviours.ToArray())
			{
				if (behaviour.engineDestroyed || !behaviour.gameObject.activeInHierarchy || !visited.Add(behaviour.gameObject))
				{
					continue;
				}
				Messenger.SendToObject(behaviour.gameObject, methodName, arg);
			}
		}

		private static void RunFrame()
		{
			Time.NextFrame();
			RunStarts();
			SendToActive("Update");
			RunCoroutines();
			RunInvokes();
			SendToActive("LateUpdate");
			Physics.StepContacts();
			RunGuiPass();
			ProcessDestroys();
			Application.ProcessPendingLoad();
			if (QuitRequested && !quitSent)
			{
				quitSent = true;
				BroadcastMessageToAll("OnApplicationQuit", null);
			}
			Input.EndFrame();
			RemoveDestroyed();
		}

		private static void RunStarts()
		{
			for (int i = 0; i < behaviours.Count; i++)
			{
				MonoBehaviour behaviour = behaviours[i];
				if (!behaviour.engineDestroyed && !behaviour.engineStarted && behaviour.engineEnabled)
				{
					behaviour.engineStarted = true;
					Messenger.Send(behaviour, "Start", null);
				}
			}
		}

		// To started, enabled scripts of active objects; scripts made during this pass wait for the next frame.
		private static void SendToActive(string methodName)
		{
			int count = behaviours.Count;
			for (int i = 0; i < count; i++)
			{
				MonoBehaviour behaviour = behaviours[i];
				if (!behaviour.engineDestroyed && behaviour.engineStarted && behaviour.engineEnabled)
				{
					Messenger.Send(behaviour, methodName, null);
				}
			}
		}

		private static void RunGuiPass()
		{
			GUI.BeginPass();
			try
			{
				SendToActive("OnGUI");
			}
			finally
			{
				GUI.EndPass();
			}
		}

		private static void RunCoroutines()
		{
			foreach (Coroutine coroutine in coroutines.ToArray())
			{
				if (coroutine.Owner.engineDestroyed)
				{
					coroutine.Stop();
				}
				else if (coroutine.IsReady())
				{
					coroutine.Advance();
				}
			}
		}

		private static void RunInvokes()
		{
			foreach (PendingInvoke invoke in invokes.ToArray())
			{
				if (invoke.Done || invoke.Owner.engineDestroyed || Time.ExactTime + 1e-9 < invoke.Due)
				{
					continue;
				}
				invoke.Done = true;
				if (!Messenger.Send(invoke.Owner, invoke.MethodName, null))
				{
					Debug.LogError("Trying to Invoke method: " + invoke.Owner.GetType().Name + "." + invoke.MethodName + " couldn't be called.");
				}
			}
		}

		private static void ProcessDestroys()
		{
			int i = 0;
			while (i < destroys.Count)
			{
				PendingDestroy pending = destroys[i];
				if (pending.Due <= Time.ExactTime + 1e-9)
				{
					destroys.RemoveAt(i);
					if (!pending.Target.engineDestroyed)
					{
						DestroyNow(pending.Target);
					}
				}
				else
				{
					i++;
				}
			}
		}

		private static void RemoveDestroyed()
		{
			objects.RemoveAll(IsDestroyedObject);
			behaviours.RemoveAll(IsDestroyedObject);
			coroutines.RemoveAll(IsFinished);
			invokes.RemoveAll(IsInvoked);
			destroys.RemoveAll(IsDestroyedTarget);
		}

		private static bool IsDestroyedObject(Object target)
		{
			return target.engineDestroyed;
		}

		private static bool IsFinished(Coroutine coroutine)
		{
			return coroutine.Done || coroutine.Owner.engineDestroyed;
		}

		private static bool IsInvoked(PendingInvoke invoke)
		{
			return invoke.Done || invoke.Owner.engineDestroyed;
		}

		private static bool IsDestroyedTarget(PendingDestroy pending)
		{
			return pending.Target.engineDestroyed;
		}

		internal static void ReportException(Exception e)
		{
			exceptions.Add(e);
			Debug.LogException(e);
		}

		internal static void Register(GameObject gameObject)
		{
			objects.Add(gameObject);
		}

		internal static void Register(Component component)
		{
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null)
			{
				behaviours.Add(behaviour);
			}
		}

		internal static List<GameObject> LiveObjects()
		{
			List<GameObject> live = new List<GameObject>();
			foreach (GameObject gameObject in objects)
			{
				if (!gameObject.engineDestroyed)
				{
					live.Add(gameObject);
				}
			}
			return live;
		}

		// The live objects of that type on active GameObjects of the scene, in creation order.
		internal static List<Object> FindLive(System.Type type)
		{
			List<Object> found = new List<Object>();
			bool gameObjects = type.IsAssignableFrom(typeof(GameObject));
			foreach (GameObject gameObject in objects)
			{
				if (gameObject.engineDestroyed || !gameObject.activeInHierarchy)
				{
					continue;
				}
				if (gameObjects)
				{
					found.Add(gameObject);
				}
				foreach (Component component in gameObject.ComponentList)
				{
					if (!component.engineDestroyed && type.IsInstanceOfType(component))
					{
						found.Add(component);
					}
				}
			}
			return found;
		}

		internal static void AddCoroutine(Coroutine coroutine)
		{
			coroutines.Add(coroutine);
		}

		internal static List<Coroutine> CoroutinesOf(MonoBehaviour owner)
		{
			List<Coroutine> own = new List<Coroutine>();
			foreach (Coroutine coroutine in coroutines)
			{
				if (coroutine.Owner == owner && !coroutine.Done)
				{
					own.Add(coroutine);
				}
			}
			return own;
		}

		internal static void AddInvoke(MonoBehaviour owner, string methodName, float delay)
		{
			PendingInvoke invoke = new PendingInvoke();
			invoke.Owner = owner;
			invoke.MethodName = methodName;
			invoke.Due = Time.ExactTime + delay;
			invokes.Add(invoke);
		}

		internal static void QueueDestroy(Object target, float delay)
		{
			PendingDestroy pending = new PendingDestroy();
			pending.Target = target;
			pending.Due = Time.ExactTime + Math.Max(delay, 0f);
			destroys.Add(pending);
		}

		internal static void DestroyNow(Object target)
		{
			GameObject gameObject = target as GameObject;
			if (gameObject != null)
			{
				DestroyGameObject(gameObject);
				return;
			}
			Component component = target as Component;
			if (component == null)
			{
				target.engineDestroyed = true;
				return;
			}
			if (component is Transform)
			{
				Debug.LogError("Destroying the transform component is not allowed.");
				return;
			}
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null)
			{
				SendDestroyMessages(behaviour);
			}
			component.engineDestroyed = true;
			if (component.gameObject != null)
			{
				component.gameObject.ComponentList.Remove(component);
			}
		}

		// OnDisable for all the object's (and its children's) enabled scripts, then OnDestroy for the awoken ones.
		private static void DestroyGameObject(GameObject root)
		{
			if (root.engineDestroyed)
			{
				return;
			}
			List<GameObject> tree = new List<GameObject>();
			CollectTree(root, tree);
			foreach (GameObject gameObject in tree)
			{
				foreach (Component component in gameObject.ComponentList.ToArray())
				{
					MonoBehaviour behaviour = component as MonoBehaviour;
					if (behaviour != null && !behaviour.engineDestroyed && !behaviour.engineDestroying && behaviour.engineEnabled)
					{
						behaviour.engineEnabled = false;
						Messenger.Send(behaviour, "OnDisable", null);
					}
				}
			}
			foreach (GameObject gameObject in tree)
			{
				foreach (Component component in gameObject.ComponentList.ToArray())
				{
					MonoBehaviour behaviour = component as MonoBehaviour;
					if (behaviour != null && !behaviour.engineDestroyed)
					{
						SendDestroyMessages(behaviour);
					}
				}
			}
			foreach (GameObject gameObject in tree)
			{
				foreach (Component component in gameObject.ComponentList)
				{
					component.engineDestroyed = true;
				}
				gameObject.engineDestroyed = true;
			}
			root.transform.SetParentInternal(null);
		}

		private static void SendDestroyMessages(MonoBehaviour behaviour)
		{
			if (behaviour.engineDestroying)
			{
				return;
			}
			behaviour.engineDestroying = true;
			if (behaviour.engineEnabled)
			{
				behaviour.engineEnabled = false;
				Messenger.Send(behaviour, "OnDisable", null);
			}
			if (behaviour.engineAwoken)
			{
				Messenger.Send(behaviour, "OnDestroy", null);
			}
		}

		private static void CollectTree(GameObject gameObject, List<GameObject> tree)
		{
			tree.Add(gameObject);
			foreach (Transform child in gameObject.transform.ChildArray())
			{
				CollectTree(child.gameObject, tree);
			}
		}

		// Before a level loads: every root object not kept by DontDestroyOnLoad.
		internal static void DestroyLevelObjects()
		{
			foreach (GameObject gameObject in LiveObjects())
			{
				if (!gameObject.engineDestroyed && gameObject.transform.parent == null && !gameObject.engineKept)
				{
					DestroyGameObject(gameObject);
				}
			}
		}
	}
}
