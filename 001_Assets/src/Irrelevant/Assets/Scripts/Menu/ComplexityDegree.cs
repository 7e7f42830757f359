namespace Irrelevant.Assets.Scripts.Menu
{
	/// <summary>
	/// The difficulty of a mission or a bot. The value is used as a divisor (a mission target has
	/// 400000 / degree hit points), so none is zero.
	/// </summary>
	public enum ComplexityDegree
	{
		Easy = 1,
		Normal = 2,
		Hard = 3
	}
}
