namespace Assets.Resources.Objects.Helicopters.Scripts
{
	/// <summary>
	/// Which mesh a helicopter is drawn with: the full one nearby, the simple one ("level2") far away.
	/// </summary>
	public enum ModelQualityLevel
	{
		Nearest,
		Farest
	}
}
