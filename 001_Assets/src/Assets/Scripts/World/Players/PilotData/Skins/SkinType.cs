namespace Assets.Scripts.World.Players.PilotData.Skins
{
	/// <summary>
	/// The kind of a paint, in the order the hangar lists them.
	/// </summary>
	public enum SkinType
	{
		Special = 0,
		Ghost = 1,
		Chaos = 2,
		Individuality = 3,
		Camouflage = 4,
		Stock = 5
	}
}
