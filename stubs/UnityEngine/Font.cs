// Stand-in for the Unity engine (not available here): UnityEngine.Font, a font known by its name (nothing is rendered).
namespace UnityEngine
{
	public class Font : Object
	{
		public Font()
		{
		}

		public Font(string name)
		{
			this.name = name;
		}
	}
}
