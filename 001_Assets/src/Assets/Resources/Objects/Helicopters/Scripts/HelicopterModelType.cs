namespace Assets.Resources.Objects.Helicopters.Scripts
{
	/// <summary>
	/// The helicopter models. The numbers are sent over the network and by the tournament server
	/// (a requirement holds the number), so each model keeps its number. Bots are picked from
	/// 0..19; the models after that are not given to bots.
	/// </summary>
	public enum HelicopterModelType
	{
		Ah1W = 0,
		Ah64 = 1,
		As332 = 2,
		At99 = 3,
		Ch14 = 4,
		Csh2 = 5,
		Ka50 = 6,
		Ka52 = 7,
		Ka58 = 8,
		Ka85 = 9,
		Lynx = 10,
		Md500 = 11,
		Mi24 = 12,
		Mi28 = 13,
		Mi8 = 14,
		Pah2 = 15,
		Rah66 = 16,
		Uh1 = 17,
		Uh60 = 18,
		W3A = 19,
		X2 = 20,
		Z10 = 21,
		Rah66Shambi = 22
	}
}
