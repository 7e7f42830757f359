namespace Assets.Scripts.Utils.Price
{
	/// <summary>
	/// Price rules shared by the shops, and the count of players the game's web server reports.
	/// </summary>
	public static class PriceManager
	{
		/// <summary>
		/// The price less the discount, rounded down; the discount is taken as 0..100 percent.
		/// Example: 1000 at 15% gives 850, 99 at 10% gives 89.
		/// </summary>
		public static int GetPriceWithDiscount(int price, int discountInPercentages)
		{
			int discount = discountInPercentages;
			if (discount < 0)
			{
				discount = 0;
			}
			else if (discount > 100)
			{
				discount = 100;
			}

			return (int)((long)price * (100 - discount) / 100);
		}

		/// <summary>
		/// Players on the game's other servers, added to Photon's count on the main menu. Every server of
		/// this build is the Photon one counted already, so there are none.
		/// </summary>
		public static int GetOnlinePlayersCount()
		{
			return 0;
		}
	}
}
