namespace Assets.Scripts.Utils.StoreKit
{
	/// <summary>
	/// The store's products by their server ids, the ids of the price list the game's web server sends
	/// ("id,money,isGold,price,bonus|..."): money packs are 300..369 and unlocking all content is 370;
	/// the other products lie outside that range.
	/// </summary>
	public enum Product
	{
		OneGoldPosition = 300,
		TwoGoldPosition = 301,
		ThreeGoldPosition = 302,
		FourGoldPosition = 303,
		FiveGoldPosition = 304,
		SixGoldPosition = 305,

		OneSilverPosition = 310,
		TwoSilverPosition = 311,
		ThreeSilverPosition = 312,
		FourSilverPosition = 313,
		FiveSilverPosition = 314,
		SixSilverPosition = 315,

		UnlockAllContent = 370,

		NewPilotName = 380,

		HelicopterKa85 = 400,
		HelicopterAt99 = 401,
		HelicopterX2 = 402,
		HelicopterKa58 = 403,
		HelicopterRah66 = 404,
		HelicopterUh60 = 405,
		HelicopterMi28 = 406,
		HelicopterAh64 = 407,
		HelicopterKa52 = 408,
		HelicopterKa50 = 409,
		HelicopterPah2 = 410,
		HelicopterAh1W = 411,
		HelicopterZ10 = 412,

		Vip3Days = 500,
		Vip14Days = 501,
		Vip30Days = 502,
		Vip365Days = 503
	}
}
