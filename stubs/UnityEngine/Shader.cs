// Stand-in for the Unity engine (not available here): UnityEngine.Shader, known by its name only.
namespace UnityEngine
{
	public class Shader : Object
	{
		public static Shader Find(string name)
		{
			Shader shader = new Shader();
			shader.name = name;
			return shader;
		}
	}
}
