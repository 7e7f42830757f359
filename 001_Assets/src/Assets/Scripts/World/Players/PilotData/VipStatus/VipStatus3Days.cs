using Assets.Scripts.Utils.StoreKit;
using UpgradeBonusKind = Assets.Scripts.World.Players.PilotData.UpgradeBonus.UpgradeBonus;

namespace Assets.Scripts.World.Players.PilotData.VipStatus
{
	/// <summary>
	/// VIP status for 3 days.
	/// </summary>
	public class VipStatus3Days : VipStatusBase
	{
		public override Product Product
		{
			get { return Product.Vip3Days; }
		}

		public override int Days
		{
			get { return 3; }
		}

		public override int SilverBonus
		{
			get { return 50000; }
		}

		public override int GoldBonus
		{
			get { return 10; }
		}

		public override UpgradeBonusKind BoostBonus
		{
			get { return UpgradeBonusKind.Xp; }
		}

		public override int BoostDays
		{
			get { return 3; }
		}

		public override int ArmoryDiscountInPercentages
		{
			get { return 10; }
		}

		public override int BoostDiscountInPercentages
		{
			get { return 10; }
		}

		public override int HelicopterDiscountInPercentages
		{
			get { return 5; }
		}
	}
}
