namespace Assets.Scripts.Utils.GameVideo
{
	/// <summary>
	/// The kind of an explosion recorded in a replay (ExplosionFrameData).
	/// </summary>
	public enum ExplosionType
	{
		AutoAimingRocketExplosion,
		HelicopterExplosion,
		HelicopterWaterExplosion
	}
}
