using Assets.Scripts.Localization;
using Enums;
using UnityEngine;

namespace Assets.Scripts.World.Players.Rewards
{
	/// <summary>
	/// A reward earned in a round: a silver prize with a title and a line saying what earned it (text
	/// keys Reward&lt;Kind&gt; and Reward&lt;Kind&gt;Description) and a picture,
	/// Resources/GUI/Textures/Rewards/&lt;Kind&gt;.
	/// </summary>
	public class RewardBase
	{
		private const string IconFolder = "GUI/Textures/Rewards/";

		public RewardBase(string kind, int money)
		{
			Kind = kind;
			Money = money;
		}

		/// <summary>
		/// The kind's name in the text keys and the picture's name, e.g. "Revenge".
		/// </summary>
		private string Kind { get; set; }

		/// <summary>
		/// Silver paid for the reward.
		/// </summary>
		public int Money { get; private set; }

		public string Name
		{
			get { return LocalizationManager.ToLocalizedString(GetKey(string.Empty)); }
		}

		public string Description
		{
			get { return LocalizationManager.ToLocalizedString(GetKey("Description")); }
		}

		public Texture Icon
		{
			get { return CommonGameObject.Instance.MenuAndGameTextures[IconFolder + Kind]; }
		}

		/// <summary>
		/// Pays the prize to the pilot and writes it to the money log.
		/// </summary>
		public void Give()
		{
			Profile.Pilot.Money += Money;
			NetworkManager.LogMoney(MoneyHistoryType.Bonus, "Reward" + Kind, Money, false, false, "RoundReward");
		}

		private LocalizationKey GetKey(string suffix)
		{
			return (LocalizationKey)System.Enum.Parse(typeof(LocalizationKey), "Reward" + Kind + suffix);
		}
	}
}
