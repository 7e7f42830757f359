// Stand-in for the Unity engine (not available here): UnityEngine.FontStyle, the style of a font.
namespace UnityEngine
{
	public enum FontStyle
	{
		Normal = 0,
		Bold = 1,
		Italic = 2,
		BoldAndItalic = 3
	}
}
