// Stand-in for the Unity engine (not available here): UnityEngine.Application, level loading, platform, paths and quitting.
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
		private static int loadedIndex;
		private static string pendingLevel;
		private static int pendingFrame;
		private static readonly List<AsyncOperation> pendingOperations = new List<AsyncOperation>();
		private static int frameRate = -1;
		private static bool background;

		public static string loadedLevelName
		{
			get { return loadedName; }
		}

		public static int loadedLevel
		{
			get { return loadedIndex; }
		}

		public static bool isLoadingLevel
		{
			get { return pendingLevel != null; }
		}

		// The level changes at the end of the current frame.
		public static void LoadLevel(string name)
		{
			RequestLoad(name, Time.frameCount, null);
		}

		public static void LoadLevel(int index)
		{
			LoadLevel(NameOf(index));
		}

		// The level changes at the end of the next frame; then the operation is done.
		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			AsyncOperation operation = new AsyncOperation();
			RequestLoad(levelName, Time.frameCount + 1, operation);
			return operation;
		}

		public static AsyncOperation LoadLevelAsync(int index)
		{
			return LoadLevelAsync(NameOf(index));
		}

		private static string NameOf(int index)
		{
			if (index < 0 || index >= levelNames.Count)
			{
				Debug.LogError("Level " + index + " is not known (levels are numbered as first loaded)");
				return null;
			}
			return levelNames[index];
		}

		private static void RequestLoad(string name, int frame, AsyncOperation operation)
		{
			if (name == null)
			{
				return;
			}
			pendingLevel = name;
			pendingFrame = frame;
			if (operation != null)
			{
				pendingOperations.Add(operation);
			}
		}

		// Levels are numbered in the order their names are first seen.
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
			loadedIndex = 0;
			pendingLevel = null;
			pendingOperations.Clear();
			frameRate = -1;
			background = false;
		}

		internal static void LoadFirstLevel(string name)
		{
			loadedIndex = IndexOf(name);
			loadedName = name;
			Time.LevelLoaded();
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
			loadedIndex = IndexOf(name);
			loadedName = name;
			Time.LevelLoaded();
			BuildLevel(name);
			EngineHost.BroadcastMessageToAll("OnLevelWasLoaded", loadedIndex);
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

		public static bool isEditor
		{
			get { return false; }
		}

		public static bool isMobilePlatform
		{
			get
			{
				RuntimePlatform value = platform;
				return value == RuntimePlatform.IPhonePlayer || value == RuntimePlatform.Android || value == RuntimePlatform.WP8Player || value == RuntimePlatform.BB10Player || value == RuntimePlatform.TizenPlayer;
			}
		}

		// Records the request; the host stops (and OnApplicationQuit is sent at the end of the frame).
		public static void Quit()
		{
			EngineHost.QuitRequested = true;
		}

		public static void OpenURL(string url)
		{
			EngineHost.LastOpenedUrl = url;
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

		public static string dataPath
		{
			get { return AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar); }
		}

		public static string temporaryCachePath
		{
			get
			{
				string path = Path.Combine(Path.GetTempPath(), "helicopter-game");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static string version
		{
			get { return "1.0"; }
		}

		public static string bundleIdentifier
		{
			get { return "com.helicopter.game"; }
		}

		public static NetworkReachability internetReachability
		{
			get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
		}

		public static int targetFrameRate
		{
			get { return frameRate; }
			set { frameRate = value; }
		}

		public static bool runInBackground
		{
			get { return background; }
			set { background = value; }
		}

		public static SystemLanguage systemLanguage
		{
			get { return SystemLanguage.English; }
		}
	}
}
