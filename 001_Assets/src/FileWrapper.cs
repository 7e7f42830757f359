using System;
using System.IO;

/// <summary>
/// File access for the game's caches and logs (pictures, replays). It never throws for a file
/// or folder that is missing: Delete ignores it and AppendAllText creates the folder.
/// </summary>
public static class FileWrapper
{
	public static bool Exists(string path)
	{
		return !string.IsNullOrEmpty(path) && File.Exists(path);
	}

	public static void Delete(string path)
	{
		if (Exists(path))
		{
			File.Delete(path);
		}
	}

	public static void AppendAllText(string path, string text)
	{
		string directory = Path.GetDirectoryName(path);
		if (!string.IsNullOrEmpty(directory))
		{
			DirectoryWrapper.CreateDirectory(directory);
		}
		File.AppendAllText(path, text);
	}

	public static DateTime GetCreationTimeUtc(string path)
	{
		return File.GetCreationTimeUtc(path);
	}

	public static byte[] ReadAllBytes(string path)
	{
		return File.ReadAllBytes(path);
	}
}
