// Stand-in for the Unity engine (not available here): UnityEngine.BoxCollider, a box of the given size around its origin (in the object's frame).
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		private Vector3 sizeValue = new Vector3(1f, 1f, 1f);

		public Vector3 size
		{
			get { return sizeValue; }
			set { sizeValue = value; }
		}

		internal override Bounds WorldBounds()
		{
			return LocalBoxBounds(sizeValue);
		}
	}
}
