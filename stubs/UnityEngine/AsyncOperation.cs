// Stand-in for the Unity engine (not available here): UnityEngine.AsyncOperation, a level load in progress (see Application.LoadLevelAsync).
namespace UnityEngine
{
	public class AsyncOperation
	{
		private bool done;

		public bool isDone
		{
			get { return done; }
		}

		internal void Complete()
		{
			done = true;
		}
	}
}
