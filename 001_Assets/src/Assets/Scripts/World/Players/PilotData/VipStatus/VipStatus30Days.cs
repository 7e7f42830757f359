using Assets.Scripts.Utils.StoreKit;
using UpgradeBonusKind = Assets.Scripts.World.Players.PilotData.UpgradeBonus.UpgradeBonus;

namespace Assets.Scripts.World.Players.PilotData.VipStatus
{
	/// <summary>
	/// VIP status for 30 days.
	/// </summary>
	public class VipStatus30Days : VipStatusBase
	{
		public override Product Product
		{
			get { return Product.Vip30Days; }
		}

		public override int Days
		{
			get { return 30; }
		}

		public override int SilverBonus
		{
			get { return 600000; }
		}

		public override int GoldBonus
		{
			get { return 120; }
		}

		public override UpgradeBonusKind BoostBonus
		{
			get { return UpgradeBonusKind.Xp; }
		}

		public override int BoostDays
		{
			get { return 30; }
		}

		public override int ArmoryDiscountInPercentages
		{
			get { return 20; }
		}

		public override int BoostDiscountInPercentages
		{
			get { return 20; }
		}

		public override int HelicopterDiscountInPercentages
		{
			get { return 15; }
		}
	}
}
