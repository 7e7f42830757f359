using UnityEngine;

/// <summary>
/// The quality of the water's reflections (the profile's WaterReflectionLevel: 0 none, 1 simple,
/// 2 full), given to the material of every water surface (objects named "water") of the level.
/// </summary>
public static class WaterReflectionHelper
{
	private const string WaterObjectName = "water";
	private const string ReflectionProperty = "_ReflectionLevel";

	public static void ChangeWaterReflectionLevel(int level)
	{
		level = Mathf.Clamp(level, 0, 2);
		foreach (var renderer in Object.FindObjectsOfType<Renderer>())
		{
			if (renderer.gameObject.name == WaterObjectName)
			{
				renderer.material.SetFloat(ReflectionProperty, level);
			}
		}
	}
}
