using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A cache of assets loaded from Resources by path on first use. The paths given to the
/// constructor are the set's own assets; any other path can be asked for too and is loaded the
/// same way.
/// </summary>
public class LazyObjects<T> where T : Object
{
	private readonly List<string> listedPaths = new List<string>();
	private readonly Dictionary<string, T> loaded = new Dictionary<string, T>();

	public LazyObjects(params string[] paths)
	{
		if (paths != null)
		{
			listedPaths.AddRange(paths);
		}
	}

	public T this[string path]
	{
		get
		{
			T asset;
			if (!loaded.TryGetValue(path, out asset) || asset == null)
			{
				asset = Resources.Load(path, typeof(T)) as T;
				loaded[path] = asset;
			}
			return asset;
		}
	}

	/// <summary>
	/// Forgets loaded assets so they are loaded again when next asked for. With false, the assets
	/// of the paths given to the constructor are kept and only the others are dropped.
	/// </summary>
	public void Clear(bool includeListedObjects)
	{
		if (includeListedObjects)
		{
			loaded.Clear();
			return;
		}

		List<string> paths = new List<string>(loaded.Keys);
		foreach (string path in paths)
		{
			if (!listedPaths.Contains(path))
			{
				loaded.Remove(path);
			}
		}
	}
}
