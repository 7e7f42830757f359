// Stand-in for the Unity engine (not available here): UnityEngine.ScaleMode, how GUI.DrawTexture fits a texture in its rect.
namespace UnityEngine
{
	public enum ScaleMode
	{
		StretchToFill = 0,
		ScaleAndCrop = 1,
		ScaleToFit = 2
	}
}
