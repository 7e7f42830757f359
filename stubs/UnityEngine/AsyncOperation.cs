// Stand-in for the Unity engine (not available here): UnityEngine.AsyncOperation, a level load in progress (see Application.LoadLevelAsync).
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		private bool done;

		public bool isDone
		{
			get { return done; }
		}

		public float progress
		{
			get { return done ? 1f : 0f; }
		}

		public int priority { get; set; }

		internal void Complete()
		{
			done = true;
		}
	}
}
