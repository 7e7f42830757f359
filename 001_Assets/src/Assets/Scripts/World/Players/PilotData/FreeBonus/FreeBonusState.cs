using System.Collections.Generic;
using Assets.Resources.Objects.Helicopters.Scripts;
using UnityUtils.Secure;

namespace Assets.Scripts.World.Players.PilotData.FreeBonus
{
	/// <summary>
	/// One step of a free bonus: the number of actions to reach and the prize for reaching it. The
	/// IsGiven* flags tell which kinds of prize the step has; FreeBonusHelper pays every kind it has.
	/// </summary>
	public class FreeBonusState
	{
		/// <summary>
		/// A step whose prize is money: gold when isGold, otherwise silver.
		/// </summary>
		public FreeBonusState(int actionsCountToDo, SecureInt32 money, bool isGold)
		{
			ActionsCountToDo = actionsCountToDo;
			Money = money;
			IsGold = isGold;
		}

		/// <summary>
		/// A step whose prize is boosts, each for the given number of hours.
		/// </summary>
		public FreeBonusState(int actionsCountToDo, Dictionary<UpgradeBonus.UpgradeBonus, int> upgradeBonusDictionary)
		{
			ActionsCountToDo = actionsCountToDo;
			UpgradeBonusDictionary = upgradeBonusDictionary;
		}

		public int ActionsCountToDo { get; private set; }

		public SecureInt32 Money { get; private set; }

		public bool IsGold { get; private set; }

		public bool IsGivenMoney
		{
			get { return Money != null; }
		}

		/// <summary>
		/// Boost hours by boost.
		/// </summary>
		public Dictionary<UpgradeBonus.UpgradeBonus, int> UpgradeBonusDictionary { get; private set; }

		public bool IsGivenUpgradeBonuses
		{
			get { return UpgradeBonusDictionary != null && UpgradeBonusDictionary.Count > 0; }
		}

		/// <summary>
		/// Helicopters given as the prize. No step of the game's bonuses gives any.
		/// </summary>
		public IEnumerable<HelicopterModelType> HelicopterModelTypes { get; private set; }

		public bool IsGivenHelicopter
		{
			get { return HelicopterModelTypes != null; }
		}

		/// <summary>
		/// Armory units by item, given as the prize. No step of the game's bonuses gives any.
		/// </summary>
		public Dictionary<ArmoryItem, int> ArmoryItemDictionary { get; private set; }

		public bool IsGivenArmory
		{
			get { return ArmoryItemDictionary != null && ArmoryItemDictionary.Count > 0; }
		}
	}
}
