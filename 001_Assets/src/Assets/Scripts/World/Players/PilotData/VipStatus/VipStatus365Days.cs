using Assets.Scripts.Utils.StoreKit;
using UpgradeBonusKind = Assets.Scripts.World.Players.PilotData.UpgradeBonus.UpgradeBonus;

namespace Assets.Scripts.World.Players.PilotData.VipStatus
{
	/// <summary>
	/// VIP status for 365 days.
	/// </summary>
	public class VipStatus365Days : VipStatusBase
	{
		public override Product Product
		{
			get { return Product.Vip365Days; }
		}

		public override int Days
		{
			get { return 365; }
		}

		public override int SilverBonus
		{
			get { return 8000000; }
		}

		public override int GoldBonus
		{
			get { return 1500; }
		}

		public override UpgradeBonusKind BoostBonus
		{
			get { return UpgradeBonusKind.Xp; }
		}

		public override int BoostDays
		{
			get { return 365; }
		}

		public override int ArmoryDiscountInPercentages
		{
			get { return 30; }
		}

		public override int BoostDiscountInPercentages
		{
			get { return 30; }
		}

		public override int HelicopterDiscountInPercentages
		{
			get { return 20; }
		}
	}
}
