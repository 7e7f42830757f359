// Stand-in for the Unity engine (not available here): UnityEngine.RectOffset, the padding of a GUIStyle.
namespace UnityEngine
{
	public class RectOffset
	{
		public RectOffset()
		{
		}

		public RectOffset(int left, int right, int top, int bottom)
		{
			this.left = left;
			this.right = right;
			this.top = top;
			this.bottom = bottom;
		}

		public int left { get; private set; }

		public int right { get; private set; }

		public int top { get; private set; }

		public int bottom { get; private set; }

		public int horizontal
		{
			get { return left + right; }
		}

		public int vertical
		{
			get { return top + bottom; }
		}
	}
}
