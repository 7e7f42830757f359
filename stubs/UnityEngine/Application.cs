// Stand-in for the Unity engine (not available here): UnityEngine.Application, level loading, platform, the data folder, reachability, URLs and quitting.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		private static Action<string> levelBuilder;
		private static readonly List<string> levelNames = new List<string>();
		private static string loadedName = "";
		private static string pendingLevel;
		private static int pendingFrame;
		private static readonly List<AsyncOperation> pendingOperations = new List<AsyncOperation>();

		public static string loadedLevelName
		{
			get { return loadedName; }
		}

		public static bool isLoadingLevel
		{
			get { return pendingLevel != null; }
		}

		// The level changes at the end of the next frame; then the operation is done.
		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			AsyncOperation operation = new AsyncOperation();
			if (levelName != null)
			{
				pendingLevel = levelName;
				pendingFrame = Time.frameCount + 1;
				pendingOperations.Add(operation);
			}
			return operation;
		}

		// Levels are numbered in the order their names are first seen (the number OnLevelWasLoaded gets).
		private static int IndexOf(string name)
		{
			int index = levelNames.IndexOf(name);
			if (index < 0)
			{
				levelNames.Add(name);
				index = levelNames.Count - 1;
			}
			return index;
		}

		internal static void Reset(Action<string> builder)
		{
			levelBuilder = builder;
			levelNames.Clear();
			loadedName = "";
			pendingLevel = null;
			pendingOperations.Clear();
		}

		internal static void LoadFirstLevel(string name)
		{
			IndexOf(name);
			loadedName = name;
			BuildLevel(name);
		}

		internal static void ProcessPendingLoad()
		{
			if (pendingLevel == null || Time.frameCount < pendingFrame)
			{
				return;
			}
			string name = pendingLevel;
			AsyncOperation[] operations = pendingOperations.ToArray();
			pendingLevel = null;
			pendingOperations.Clear();
			EngineHost.DestroyLevelObjects();
			int index = IndexOf(name);
			loadedName = name;
			BuildLevel(name);
			EngineHost.BroadcastMessageToAll("OnLevelWasLoaded", index);
			foreach (AsyncOperation operation in operations)
			{
				operation.Complete();
			}
		}

		private static void BuildLevel(string name)
		{
			if (levelBuilder == null)
			{
				return;
			}
			try
			{
				levelBuilder(name);
			}
			catch (Exception e)
			{
				EngineHost.ReportException(e);
			}
		}

		// A desktop player unless the environment variable UNITY_PLATFORM names another RuntimePlatform.
		public static RuntimePlatform platform
		{
			get
			{
				string setting = Environment.GetEnvironmentVariable("UNITY_PLATFORM");
				RuntimePlatform value;
				if (!string.IsNullOrEmpty(setting) && Enum.TryParse<RuntimePlatform>(setting, true, out value))
				{
					return value;
				}
				return RuntimePlatform.WindowsPlayer;
			}
		}

		// Records the request; the host stops (and OnApplicationQuit is sent at the end of the frame).
		public static void Quit()
		{
			EngineHost.QuitRequested = true;
		}

		// No browser here: the address is logged.
		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL: " + url);
		}

		// The folder named by the environment variable UNITY_PERSISTENT_DATA_PATH, else ~/.local/share/helicopter-game.
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path))
				{
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "helicopter-game");
				}
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static NetworkReachability internetReachability
		{
			get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
		}
	}
}
