/// <summary>
/// The helicopter's speed as it would be without a slowing hit: the measured speed divided by the
/// speed modifier (1 normally, less while slowed; a stopped helicopter, modifier 0, keeps the
/// measured speed).
/// </summary>
public static class SpeedHelper
{
	public static float GetFullSpeed(float speed, float speedModifier)
	{
		if (speedModifier <= 0f)
		{
			return speed;
		}
		return speed / speedModifier;
	}
}
