using System.Collections.Generic;

/// <summary>
/// The pilot's armory: every item the armory sells with its owned count, and the item selected in
/// each slot. A new ArmoryData holds every item (ArmoryManager looks items up with First()), with the
/// default items selected. The default items (GunDefault, RocketDefault, MissileDefault, ActiveNone,
/// PassiveNone) are always owned: they start with a count of 1, so the count checks made before
/// firing pass; their real ammunition is the helicopter's own.
/// </summary>
public class ArmoryData
{
	private const int DefaultItemCount = 1;
	private ArmoryItem selectedGun = ArmoryItem.GunDefault;
	private ArmoryItem selectedRocket = ArmoryItem.RocketDefault;
	private ArmoryItem selectedMissile = ArmoryItem.MissileDefault;
	private ArmoryItem selectedActive = ArmoryItem.ActiveNone;
	private ArmoryItem selectedPassive = ArmoryItem.PassiveNone;

	public ArmoryData()
	{
		// Prices are per pack: guns and rockets in silver, the others in gold.
		Items = new List<ArmoryItemBase>
		{
			new ArmoryItemBase(ArmoryItem.GunDefault, ArmoryItemType.Gun, 0, false, DefaultItemCount),
			new ArmoryItemBase(ArmoryItem.GunTracer, ArmoryItemType.Gun, 5000, false, 0),
			new ArmoryItemBase(ArmoryItem.GunPiercing, ArmoryItemType.Gun, 8000, false, 0),
			new ArmoryItemBase(ArmoryItem.GunFire, ArmoryItemType.Gun, 10000, false, 0),

			new ArmoryItemBase(ArmoryItem.RocketDefault, ArmoryItemType.Rocket, 0, false, DefaultItemCount),
			new ArmoryItemBase(ArmoryItem.RocketFire, ArmoryItemType.Rocket, 6000, false, 0),
			new ArmoryItemBase(ArmoryItem.RocketExplosive, ArmoryItemType.Rocket, 9000, false, 0),
			new ArmoryItemBase(ArmoryItem.RocketBlind, ArmoryItemType.Rocket, 12000, false, 0),

			new ArmoryItemBase(ArmoryItem.MissileDefault, ArmoryItemType.Missile, 0, false, DefaultItemCount),
			new ArmoryItemBase(ArmoryItem.MissileFast, ArmoryItemType.Missile, 3, true, 0),
			new ArmoryItemBase(ArmoryItem.MissileEM, ArmoryItemType.Missile, 4, true, 0),
			new ArmoryItemBase(ArmoryItem.MissileNuclear, ArmoryItemType.Missile, 10, true, 0),
			new ArmoryItemBase(ArmoryItem.MissileSlow, ArmoryItemType.Missile, 4, true, 0),
			new ArmoryItemBase(ArmoryItem.MissileStun, ArmoryItemType.Missile, 5, true, 0),

			new ArmoryItemBase(ArmoryItem.ActiveNone, ArmoryItemType.Active, 0, false, DefaultItemCount),
			new ArmoryItemBase(ArmoryItem.ActiveStealth, ArmoryItemType.Active, 3, true, 0),
			new ArmoryItemBase(ArmoryItem.ActiveShield, ArmoryItemType.Active, 3, true, 0),
			new ArmoryItemBase(ArmoryItem.ActiveRepair, ArmoryItemType.Active, 2, true, 0),
			new ArmoryItemBase(ArmoryItem.ActiveAmmo, ArmoryItemType.Active, 2, true, 0),
			new ArmoryItemBase(ArmoryItem.ActiveIRCM, ArmoryItemType.Active, 2, true, 0),

			new ArmoryItemBase(ArmoryItem.PassiveNone, ArmoryItemType.Passive, 0, false, DefaultItemCount),
			new ArmoryItemBase(ArmoryItem.PassiveArmor, ArmoryItemType.Passive, 4, true, 0),
			new ArmoryItemBase(ArmoryItem.PassiveSpeed, ArmoryItemType.Passive, 4, true, 0),
			new ArmoryItemBase(ArmoryItem.PassiveLock, ArmoryItemType.Passive, 3, true, 0)
		};
	}

	public List<ArmoryItemBase> Items { get; set; }

	public ArmoryItem SelectedGun
	{
		get { return selectedGun; }
		set { Profile.Change(ref selectedGun, value); }
	}

	public ArmoryItem SelectedRocket
	{
		get { return selectedRocket; }
		set { Profile.Change(ref selectedRocket, value); }
	}

	public ArmoryItem SelectedMissile
	{
		get { return selectedMissile; }
		set { Profile.Change(ref selectedMissile, value); }
	}

	public ArmoryItem SelectedActive
	{
		get { return selectedActive; }
		set { Profile.Change(ref selectedActive, value); }
	}

	public ArmoryItem SelectedPassive
	{
		get { return selectedPassive; }
		set { Profile.Change(ref selectedPassive, value); }
	}
}
