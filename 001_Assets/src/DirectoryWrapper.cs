using System.IO;

/// <summary>Folder access for the game's caches; a missing folder lists no files.</summary>
public static class DirectoryWrapper
{
	public static bool Exists(string path)
	{
		return !string.IsNullOrEmpty(path) && Directory.Exists(path);
	}

	public static void CreateDirectory(string path)
	{
		if (!Exists(path))
		{
			Directory.CreateDirectory(path);
		}
	}

	public static string[] GetFiles(string path)
	{
		return GetFiles(path, "*");
	}

	public static string[] GetFiles(string path, string searchPattern)
	{
		if (!Exists(path))
		{
			return new string[0];
		}
		return Directory.GetFiles(path, searchPattern);
	}
}
