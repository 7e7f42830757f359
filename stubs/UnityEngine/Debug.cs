// Stand-in for the Unity engine (not available here): UnityEngine.Debug, logging to standard error (off when UNITY_LOG=0); every line is kept in LoggedLines.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Debug
	{
		private static readonly List<string> lines = new List<string>();

		// Every line logged in this run ("Log: ...", "Warning: ...", "Error: ...", "Exception: ...").
		public static List<string> LoggedLines
		{
			get { return lines; }
		}

		public static void Log(object message)
		{
			Write("Log", message);
		}

		public static void LogWarning(object message)
		{
			Write("Warning", message);
		}

		public static void LogError(object message)
		{
			Write("Error", message);
		}

		public static void LogException(Exception exception)
		{
			Write("Exception", exception);
		}

		private static void Write(string kind, object message)
		{
			string line = kind + ": " + (message == null ? "Null" : message.ToString());
			lock (lines)
			{
				lines.Add(line);
			}
			if (Environment.GetEnvironmentVariable("UNITY_LOG") != "0")
			{
				Console.Error.WriteLine(line);
			}
		}
	}
}
