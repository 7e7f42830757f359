using Assets.Scripts.Utils.StoreKit;
using UpgradeBonusKind = Assets.Scripts.World.Players.PilotData.UpgradeBonus.UpgradeBonus;

namespace Assets.Scripts.World.Players.PilotData.VipStatus
{
	/// <summary>
	/// VIP status for 14 days.
	/// </summary>
	public class VipStatus14Days : VipStatusBase
	{
		public override Product Product
		{
			get { return Product.Vip14Days; }
		}

		public override int Days
		{
			get { return 14; }
		}

		public override int SilverBonus
		{
			get { return 250000; }
		}

		public override int GoldBonus
		{
			get { return 50; }
		}

		public override UpgradeBonusKind BoostBonus
		{
			get { return UpgradeBonusKind.Xp; }
		}

		public override int BoostDays
		{
			get { return 14; }
		}

		public override int ArmoryDiscountInPercentages
		{
			get { return 15; }
		}

		public override int BoostDiscountInPercentages
		{
			get { return 15; }
		}

		public override int HelicopterDiscountInPercentages
		{
			get { return 10; }
		}
	}
}
