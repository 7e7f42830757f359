namespace Assets.Scripts.World.Players.PilotData.VipStatus
{
	/// <summary>
	/// The discounts the pilot's VIP status gives now; 0 without a status or once it has ended.
	/// </summary>
	public static class VipStatusHelper
	{
		public static int ArmoryDiscountInPercentages
		{
			get { return Profile.Pilot.HasVipStatus ? Profile.Pilot.VipStatus.ArmoryDiscountInPercentages : 0; }
		}

		public static int BoostDiscountInPercentages
		{
			get { return Profile.Pilot.HasVipStatus ? Profile.Pilot.VipStatus.BoostDiscountInPercentages : 0; }
		}

		public static int HelicopterDiscountInPercentages
		{
			get { return Profile.Pilot.HasVipStatus ? Profile.Pilot.VipStatus.HelicopterDiscountInPercentages : 0; }
		}
	}
}
