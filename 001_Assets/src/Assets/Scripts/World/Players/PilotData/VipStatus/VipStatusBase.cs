using System;
using Assets.Scripts.Utils.StoreKit;
using UpgradeBonusKind = Assets.Scripts.World.Players.PilotData.UpgradeBonus.UpgradeBonus;

namespace Assets.Scripts.World.Players.PilotData.VipStatus
{
	/// <summary>
	/// A VIP status bought in the store for a number of days: on purchase it pays silver, gold and a
	/// boost, and while it lasts it gives discounts on armory, boosts and helicopters.
	/// </summary>
	public abstract class VipStatusBase
	{
		protected VipStatusBase()
		{
			ExpiryTime = DateTime.UtcNow.AddDays(Days);
		}

		public abstract Product Product { get; }

		public abstract int Days { get; }

		public abstract int SilverBonus { get; }

		public abstract int GoldBonus { get; }

		public abstract UpgradeBonusKind BoostBonus { get; }

		public abstract int BoostDays { get; }

		public abstract int ArmoryDiscountInPercentages { get; }

		public abstract int BoostDiscountInPercentages { get; }

		public abstract int HelicopterDiscountInPercentages { get; }

		/// <summary>
		/// When the status ends (UTC). A new status ends Days days after it is made.
		/// </summary>
		public DateTime ExpiryTime { get; set; }

		/// <summary>
		/// Seconds until the status ends, 0 once it has ended. Setting it moves the end.
		/// </summary>
		public int SecondsLeft
		{
			get
			{
				double seconds = (ExpiryTime - DateTime.UtcNow).TotalSeconds;
				return seconds > 0 ? (int)seconds : 0;
			}
			set
			{
				ExpiryTime = DateTime.UtcNow.AddSeconds(value);
			}
		}

		/// <summary>
		/// The status a store product gives, or null for a product that is not a VIP status.
		/// </summary>
		public static VipStatusBase GetInstance(Product product)
		{
			switch (product)
			{
				case Product.Vip3Days:
					return new VipStatus3Days();
				case Product.Vip14Days:
					return new VipStatus14Days();
				case Product.Vip30Days:
					return new VipStatus30Days();
				case Product.Vip365Days:
					return new VipStatus365Days();
				default:
					return null;
			}
		}
	}
}
