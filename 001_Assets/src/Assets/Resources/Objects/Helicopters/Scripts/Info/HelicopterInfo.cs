using UnityEngine;
using UnityUtils.Secure;

namespace Assets.Resources.Objects.Helicopters.Scripts.Info
{
	/// <summary>
	/// The live state of one helicopter in a game: its limits (speed, hit points, ammunition) worked
	/// out from the model, the upgrade levels and the wear, and what is left of hit points, shield,
	/// energy and ammunition. For the player's own helicopter the ammunition and actives are the
	/// counts of the selected armory items, so shots and uses spend the bought items; only the free
	/// default items are refilled.
	/// </summary>
	public class HelicopterInfo
	{
		/// <summary>
		/// Seconds of charging (at the normal rate) that fill the energy.
		/// </summary>
		private const float FullEnergy = 20f;

		/// <summary>
		/// The wear a pilot's helicopter takes for losing all its hit points once.
		/// </summary>
		private const float WearPerLostLife = 0.05f;

		private readonly PilotHelicopter pilotHelicopter;
		private readonly bool useArmory;
		private int bullets;
		private int rockets;
		private int autoAimingRockets;
		private int actives;
		private float hitPoints;
		private float shieldHitPoints;
		private float energy;

		/// <summary>
		/// pilotHelicopter gives the upgrade levels and wear (null: no upgrades, intact, and no wear
		/// taken). useArmory ties ammunition, actives and passive items to ArmoryManager, for the
		/// player's own helicopter only.
		/// </summary>
		public HelicopterInfo(HelicopterModelTypeDataBase data, PilotHelicopter pilotHelicopter, bool useArmory)
		{
			this.pilotHelicopter = pilotHelicopter;
			this.useArmory = useArmory;

			float wear = pilotHelicopter != null ? pilotHelicopter.Wear : 1f;
			MaxSpeed = GetValue(data, HelicopterUpgradeType.Speed) * wear;
			if (useArmory && ArmoryManager.SelectedPassive == ArmoryItem.PassiveSpeed)
			{
				MaxSpeed = MaxSpeed * (100 + ArmoryManager.GetValueModifier(ArmoryItem.PassiveSpeed)) / 100f;
			}

			MaxVerticalSpeed = data.MaxVerticalSpeed;
			MaxHitPoints = new SecureInt32(Mathf.Max(1, Mathf.RoundToInt(GetValue(data, HelicopterUpgradeType.Strength) * wear)));
			BulletDamage = GetValue(data, HelicopterUpgradeType.Bullet);
			RocketDamage = GetValue(data, HelicopterUpgradeType.Rocket);
			AutoAimingRocketDamage = GetValue(data, HelicopterUpgradeType.AutoAimingRocket);
			MaxBulletsCount = new SecureInt32(data.MaxBulletCount);
			MaxRocketsCount = new SecureInt32(data.MaxRocketCount);
			MaxAutoAimingRocketsCount = new SecureInt32(data.MaxAutoAimingRocketCount);
			PowerShieldMaxCount = new SecureInt32(ArmoryManager.GetValueModifier(ArmoryItem.ActiveShield));
			MaxEnergy = FullEnergy;

			ResetHelicopterInfo();
		}

		public float MaxSpeed { get; private set; }

		public float MaxVerticalSpeed { get; private set; }

		public SecureInt32 MaxHitPoints { get; private set; }

		public SecureInt32 MaxBulletsCount { get; private set; }

		public SecureInt32 MaxRocketsCount { get; private set; }

		public SecureInt32 MaxAutoAimingRocketsCount { get; private set; }

		/// <summary>
		/// The shield hit points an activated power shield gives.
		/// </summary>
		public SecureInt32 PowerShieldMaxCount { get; private set; }

		public int BulletDamage { get; private set; }

		public int RocketDamage { get; private set; }

		public int AutoAimingRocketDamage { get; private set; }

		public float MaxEnergy { get; private set; }

		/// <summary>
		/// Kept between 0 and MaxHitPoints.
		/// </summary>
		public float HitPoints
		{
			get { return hitPoints; }
			set { hitPoints = Mathf.Clamp(value, 0f, MaxHitPoints.Value); }
		}

		public float ShieldHitPoints
		{
			get { return shieldHitPoints; }
			set { shieldHitPoints = Mathf.Max(0f, value); }
		}

		/// <summary>
		/// Kept between 0 and MaxEnergy, so a full charge equals MaxEnergy exactly.
		/// </summary>
		public float Energy
		{
			get { return energy; }
			set { energy = Mathf.Clamp(value, 0f, MaxEnergy); }
		}

		public int Bullets
		{
			get { return useArmory ? ArmoryManager.CountGun : bullets; }
			set
			{
				if (useArmory)
				{
					ArmoryManager.CountGun = value;
				}
				else
				{
					bullets = value;
				}
			}
		}

		public int Rockets
		{
			get { return useArmory ? ArmoryManager.CountRocket : rockets; }
			set
			{
				if (useArmory)
				{
					ArmoryManager.CountRocket = value;
				}
				else
				{
					rockets = value;
				}
			}
		}

		public int AutoAimingRockets
		{
			get { return useArmory ? ArmoryManager.CountMissile : autoAimingRockets; }
			set
			{
				if (useArmory)
				{
					ArmoryManager.CountMissile = value;
				}
				else
				{
					autoAimingRockets = value;
				}
			}
		}

		/// <summary>
		/// Uses of the selected active item left. Actives are bought, so a reset does not refill
		/// them.
		/// </summary>
		public int Actives
		{
			get { return useArmory ? ArmoryManager.CountActive : actives; }
			set
			{
				if (useArmory)
				{
					ArmoryManager.CountActive = value;
				}
				else
				{
					actives = value;
				}
			}
		}

		/// <summary>
		/// Back to full hit points, with no shield and no energy, and the free ammunition refilled
		/// (at each respawn). Bought ammunition is not refilled (nor cut down to the maximum).
		/// </summary>
		public void ResetHelicopterInfo()
		{
			HitPoints = MaxHitPoints.Value;
			ShieldHitPoints = 0;
			Energy = 0;
			if (!useArmory || ArmoryManager.IsDefaultItem(HelicopterUpgradeType.Bullet))
			{
				Bullets = MaxBulletsCount.Value;
			}

			if (!useArmory || ArmoryManager.IsDefaultItem(HelicopterUpgradeType.Rocket))
			{
				Rockets = MaxRocketsCount.Value;
			}

			if (!useArmory || ArmoryManager.IsDefaultItem(HelicopterUpgradeType.AutoAimingRocket))
			{
				AutoAimingRockets = MaxAutoAimingRocketsCount.Value;
			}
		}

		/// <summary>
		/// Armor (a selected passive item) takes its percentage off the damage, the shield absorbs
		/// what it can, and the rest comes off the hit points. A pilot's helicopter wears in
		/// proportion to the hit points it lost.
		/// </summary>
		public void SetDamage(int damage)
		{
			float left = damage;
			if (useArmory && ArmoryManager.SelectedPassive == ArmoryItem.PassiveArmor)
			{
				left -= left * ArmoryManager.GetValueModifier(ArmoryItem.PassiveArmor) / 100f;
			}

			if (ShieldHitPoints > 0 && left > 0)
			{
				float absorbed = Mathf.Min(ShieldHitPoints, left);
				ShieldHitPoints -= absorbed;
				left -= absorbed;
			}

			float before = HitPoints;
			HitPoints -= left;
			if (pilotHelicopter != null && HitPoints < before)
			{
				pilotHelicopter.Wear -= (before - HitPoints) / MaxHitPoints.Value * WearPerLostLife;
			}
		}

		private HelicopterUpgradeLevel GetLevel(HelicopterUpgradeType helicopterUpgradeType)
		{
			return pilotHelicopter != null ? pilotHelicopter.GetUpgradeLevel(helicopterUpgradeType) : HelicopterUpgradeLevel.WithoutUpgrade;
		}

		private int GetValue(HelicopterModelTypeDataBase data, HelicopterUpgradeType helicopterUpgradeType)
		{
			return data.GetParameterValue(helicopterUpgradeType, GetLevel(helicopterUpgradeType));
		}
	}
}
