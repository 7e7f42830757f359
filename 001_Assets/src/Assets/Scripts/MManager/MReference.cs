namespace Assets.Scripts.MManager
{
	/// <summary>
	/// The mission manager's reference kinds.
	/// </summary>
	public class MReference
	{
		/// <summary>
		/// What a mission actor is; the radar and the crosshair follow the vehicles.
		/// </summary>
		public enum ActorType
		{
			Vehicle
		}
	}
}
