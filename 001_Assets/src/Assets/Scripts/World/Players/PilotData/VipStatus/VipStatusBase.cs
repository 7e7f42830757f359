using System;
using Assets.Scripts.Utils.StoreKit;
using UpgradeBonusKind = Assets.Scripts.World.Players.PilotData.UpgradeBonus.UpgradeBonus;

namespace Assets.Scripts.World.Players.PilotData.VipStatus
{
	/// <summary>
	/// A VIP status bought in the store for a number of days: on purchase it pays silver, gold and a
	/// boost, and while it lasts it gives discounts on armory, boosts and helicopters.
	/// </summary>
	public class VipStatusBase
	{
		private VipStatusBase(Product product, int days, int silverBonus, int goldBonus, int discountInPercentages, int helicopterDiscountInPercentages)
		{
			Product = product;
			Days = days;
			SilverBonus = silverBonus;
			GoldBonus = goldBonus;
			BoostBonus = UpgradeBonusKind.Xp;
			BoostDays = days;
			ArmoryDiscountInPercentages = discountInPercentages;
			BoostDiscountInPercentages = discountInPercentages;
			HelicopterDiscountInPercentages = helicopterDiscountInPercentages;
			ExpiryTime = DateTime.UtcNow.AddDays(days);
		}

		public Product Product { get; private set; }

		public int Days { get; private set; }

		public int SilverBonus { get; private set; }

		public int GoldBonus { get; private set; }

		public UpgradeBonusKind BoostBonus { get; private set; }

		public int BoostDays { get; private set; }

		public int ArmoryDiscountInPercentages { get; private set; }

		public int BoostDiscountInPercentages { get; private set; }

		public int HelicopterDiscountInPercentages { get; private set; }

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
		/// The status a store product gives, or null for a product that is not a VIP status. Each
		/// gives an experience boost for its days, and the same discount on armory and boosts.
		/// </summary>
		public static VipStatusBase GetInstance(Product product)
		{
			switch (product)
			{
				case Product.Vip3Days:
					return new VipStatusBase(product, 3, 50000, 10, 10, 5);
				case Product.Vip14Days:
					return new VipStatusBase(product, 14, 250000, 50, 15, 10);
				case Product.Vip30Days:
					return new VipStatusBase(product, 30, 600000, 120, 20, 15);
				case Product.Vip365Days:
					return new VipStatusBase(product, 365, 8000000, 1500, 30, 20);
				default:
					return null;
			}
		}
	}
}
