using Assets.Scripts.Utils.StoreKit;
using UnityEngine;

namespace Assets.Resources.Objects.Helicopters.Scripts.Info
{
	/// <summary>
	/// The fixed data of one helicopter model: names, price, the rank it needs, its parameters at
	/// each upgrade level, ammunition, upgrade and repair costs, its store product and the paths of
	/// its prefabs. HelicopterModelTypeDataFactory makes one per model.
	/// </summary>
	public class HelicopterModelTypeDataBase
	{
		/// <summary>
		/// The Product value of a model that is not sold in the store; no store product has it.
		/// </summary>
		public const Product NoProduct = (Product)(-1);

		/// <summary>
		/// Each upgrade level adds this many percent of the base value (Level3: +30%).
		/// </summary>
		private const int PercentPerUpgradeLevel = 10;

		private readonly int[] baseParameters;

		public HelicopterModelTypeDataBase(HelicopterModelType type, string fullName, string shortName, string modelName, Rank minRank,
			int cost, bool isGold, int speed, int strength, int bullet, int rocket, int autoAimingRocket,
			int maxBulletCount, int maxRocketCount, int maxAutoAimingRocketCount, float maxVerticalSpeed,
			float experienceMultiplier, float moneyMultiplier, Product product)
		{
			Type = type;
			FullName = fullName;
			ShortName = shortName;
			ModelName = modelName;
			MinRank = minRank;
			Cost = cost;
			IsGold = isGold;
			baseParameters = new[] { speed, strength, bullet, rocket, autoAimingRocket };
			MaxBulletCount = maxBulletCount;
			MaxRocketCount = maxRocketCount;
			MaxAutoAimingRocketCount = maxAutoAimingRocketCount;
			MaxVerticalSpeed = maxVerticalSpeed;
			ExperienceMultiplier = experienceMultiplier;
			MoneyMultiplier = moneyMultiplier;
			Product = product;
			IsSold = cost > 0;
			IsAutocorrectCrosshair = true;
			MainRotorAxis = Vector3.up;
			BackRotorAxis = Vector3.right;
		}

		public HelicopterModelType Type { get; private set; }

		public string FullName { get; private set; }

		public string ShortName { get; private set; }

		/// <summary>
		/// The lower-case name the model's resources are filed under (prefabs, skin textures).
		/// </summary>
		public string ModelName { get; private set; }

		public Rank MinRank { get; private set; }

		/// <summary>
		/// The price in gold when IsGold, otherwise in silver.
		/// </summary>
		public int Cost { get; private set; }

		public bool IsGold { get; private set; }

		/// <summary>
		/// False for a model only given away (bonus, event), never offered in the shop.
		/// </summary>
		public bool IsSold { get; private set; }

		/// <summary>
		/// A model sold before its release: it may be looked at in the hangar but not flown.
		/// </summary>
		public bool IsPrePurchase { get; private set; }

		public int MaxBulletCount { get; private set; }

		public int MaxRocketCount { get; private set; }

		public int MaxAutoAimingRocketCount { get; private set; }

		public float MaxVerticalSpeed { get; private set; }

		public float ExperienceMultiplier { get; private set; }

		public float MoneyMultiplier { get; private set; }

		public Product Product { get; private set; }

		/// <summary>
		/// Whether the crosshair leads a moving target on mobile devices.
		/// </summary>
		public bool IsAutocorrectCrosshair { get; private set; }

		public Vector3 MainRotorAxis { get; private set; }

		public Vector3 BackRotorAxis { get; internal set; }

		/// <summary>
		/// Silver for a full repair, from no condition left to intact.
		/// </summary>
		public int RepairCost
		{
			get { return 10000 + 10000 * (int)MinRank; }
		}

		public string PrefabPath
		{
			get { return "Objects/Helicopters/Prefabs/" + ModelName; }
		}

		public string CockpitPrefabPath
		{
			get { return "Objects/Helicopters/Prefabs/" + ModelName + "_cockpit"; }
		}

		/// <summary>
		/// Speed, hit points or damage at the given level: the base value plus 10% of it per level.
		/// </summary>
		public int GetParameterValue(HelicopterUpgradeType helicopterUpgradeType, HelicopterUpgradeLevel helicopterUpgradeLevel)
		{
			int baseValue = baseParameters[(int)helicopterUpgradeType];
			return baseValue * (100 + PercentPerUpgradeLevel * (int)helicopterUpgradeLevel) / 100;
		}

		/// <summary>
		/// The price of buying the given level of a parameter: silver for Level1 and Level2, gold
		/// for Level3, rising with the rank the model needs. WithoutUpgrade costs nothing.
		/// </summary>
		public int GetUpgradeCost(HelicopterUpgradeType helicopterUpgradeType, HelicopterUpgradeLevel helicopterUpgradeLevel)
		{
			int rank = (int)MinRank;
			switch (helicopterUpgradeLevel)
			{
				case HelicopterUpgradeLevel.Level1:
					return 5000 + 5000 * rank;
				case HelicopterUpgradeLevel.Level2:
					return 2 * (5000 + 5000 * rank);
				case HelicopterUpgradeLevel.Level3:
					return 10 + 5 * rank;
				default:
					return 0;
			}
		}
	}
}
