using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using UnityUtils;
using UnityUtils.Secure;
using Plugins.GameCenter.Web;
using Plugins.ChaosGameCenter.Web;

/// <summary>
/// The Armory contains items such as bonus items.
/// </summary>
public class ArmoryManager
{
    #region Constants

    /// <summary>
    /// @constant TagArmory The armory tag.
    /// </summary>
    private const string TagArmory = "armory";

    /// <summary>
    /// @constant TagArmoryItems The armory items tag.
    /// </summary>
    private const string TagArmoryItems = "armoryItems";

    /// <summary>
    /// @constant TagArmoryItem The armory item tag.
    /// </summary>
    private const string TagArmoryItem = "ai";

    /// <summary>
    /// @constant TagSelectedItems The selected items tag.
    /// </summary>
    private const string TagSelectedItems = "selectedItems";

    /// <summary>
    /// @constant AttributeItem The attribute Item
    /// </summary>
    private const string AttributeItem = "i";

    /// <summary>
    /// @constant AttributeCount The attribute Count
    /// </summary>
    private const string AttributeCount = "c";

    /// <summary>
    /// @constant AttributeSelectedGun The attribute SelectedGun
    /// </summary>
    private const string AttributeSelectedGun = "sg";

    /// <summary>
    /// @constant AttributeSelectedRocket The attribute SelectedRocket
    /// </summary>
    private const string AttributeSelectedRocket = "sr";

    /// <summary>
    /// @constant AttributeSelectedMissile The attribute SelectedMissile
    /// </summary>
    private const string AttributeSelectedMissile = "sm";

    /// <summary>
    /// @constant AttributeSelectedActive The attribute SelectedActive
    /// </summary>
    private const string AttributeSelectedActive = "sa";

    /// <summary>
    /// @constant AttributeSelectedPassive The attribute SelectedPassive
    /// </summary>
    private const string AttributeSelectedPassive = "sp";

    #endregion Constants

    #region Private Class Members

    /// <summary>
    /// The current Armory Data.
    /// </summary>
    static ArmoryData currentData = new ArmoryData();

    /// <summary>
    /// Determines if the armory settings are currently being loaded.
    /// </summary>
    private static bool isLoadingArmorySettings = false;

    /// <summary>
    /// The armory setting list from the web service.
    /// </summary>
    private static List<ArmorySettings> armorySettingsList = new List<ArmorySettings>();

    #endregion  Private Class Members

    #region In-Game Members

    /// <summary>
    /// Gets or sets the items.
    /// </summary>
    /// <value>
    /// The items.
    /// </value>
    public static List<ArmoryItemBase> Items
    {
        get { return currentData.Items; }
        private set { currentData.Items = value; }
    }

    /// <summary>
    /// Gets the selected gun.
    /// </summary>
    /// <value>
    /// The selected gun.
    /// </value>
    public static ArmoryItem SelectedGun
    {
        get { return currentData.SelectedGun; }
        private set { currentData.SelectedGun = value; }
    }

    /// <summary>
    /// Gets the selected rocket.
    /// </summary>
    /// <value>
    /// The selected rocket.
    /// </value>
    public static ArmoryItem SelectedRocket
    {
        get { return currentData.SelectedRocket; }
        private set { currentData.SelectedRocket = value; }
    }

    /// <summary>
    /// Gets the selected missile.
    /// </summary>
    /// <value>
    /// The selected missile.
    /// </value>
    public static ArmoryItem SelectedMissile
    {
        get { return currentData.SelectedMissile; }
        private set { currentData.SelectedMissile = value; }
    }

    /// <summary>
    /// Gets the selected active.
    /// </summary>
    /// <value>
    /// The selected active.
    /// </value>
    public static ArmoryItem SelectedActive
    {
        get { return currentData.SelectedActive; }
        private set { currentData.SelectedActive = value; }
    }

    /// <summary>
    /// Gets the selected passive.
    /// </summary>
    /// <value>
    /// The selected passive.
    /// </value>
    public static ArmoryItem SelectedPassive
    {
        get { return currentData.SelectedPassive; }
        private set { currentData.SelectedPassive = value; }
    }

    /// <summary>
    /// Gets or sets the count gun.
    /// </summary>
    /// <value>
    /// The count gun.
    /// </value>
    public static int CountGun
    {
        get
        {
			// First() throws if Items has no entry for the selected gun, so Items must contain
			// every selectable item.
			ArmoryItemBase armoryItem = Items.Where(item => item.ArmoryItem == SelectedGun).First();
			return armoryItem.CountPurchased;
        }
        set
        {
			ArmoryItemBase armoryItem = Items.Where (item => item.ArmoryItem == SelectedGun).First ();
			// A count may only be lowered or kept, never raised, unless the default gun is
			// selected. A value above the owned count is silently ignored.
			if(IsDefaultItem(SelectedGun) || value <= armoryItem.CountPurchased)
			{
				armoryItem.CountPurchased = value;
			}
        }
    }

    /// <summary>
    /// Gets or sets the count rocket.
    /// </summary>
    /// <value>
    /// The count rocket.
    /// </value>
    public static int CountRocket
    {
        get
        {
			ArmoryItemBase armoryItem = Items.Where(item => item.ArmoryItem == SelectedRocket).First();
			return armoryItem.CountPurchased;
        }
        set
        {
			ArmoryItemBase armoryItem = Items.Where (item => item.ArmoryItem == SelectedRocket).First ();
			// Same rule as CountGun: only the default rocket may be raised through this setter.
			if(IsDefaultItem(SelectedRocket) || value <= armoryItem.CountPurchased)
			{
				armoryItem.CountPurchased = value;
			}
        }
    }

    /// <summary>
    /// Gets or sets the count missile.
    /// </summary>
    /// <value>
    /// The count missile.
    /// </value>
    public static int CountMissile
    {
        get
        {
			ArmoryItemBase armoryItem = Items.Where(item => item.ArmoryItem == SelectedMissile).First();
			return armoryItem.CountPurchased;
        }
        set
        {
			ArmoryItemBase armoryItem = Items.Where (item => item.ArmoryItem == SelectedMissile).First ();
			// Same rule as CountGun: only the default missile may be raised through this setter.
			if(IsDefaultItem(SelectedMissile) || value <= armoryItem.CountPurchased)
			{
				armoryItem.CountPurchased = value;
			}
        }
    }

    /// <summary>
    /// Gets or sets the count active.
    /// </summary>
    /// <value>
    /// The count active.
    /// </value>
    public static int CountActive
    {
        get
        {
            ArmoryItemBase armoryItem = Items.Where(item => item.ArmoryItem == SelectedActive).First();
            return armoryItem.CountPurchased;
        }
        set
        {
            // A negative value deselects the active item instead of storing a count, and leaves
            // the stored count unchanged.
            if (value < 0)
                SelectedActive = ArmoryItem.ActiveNone;
            else
            {
                ArmoryItemBase armoryItem = Items.Where(item => item.ArmoryItem == SelectedActive).First();
                // Only ActiveNone may be raised through this setter. Any other item can only be
                // lowered or kept.
                if (IsDefaultItem(SelectedActive) || value <= armoryItem.CountPurchased)
                {
                    armoryItem.CountPurchased = value;
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets the count passive.
    /// </summary>
    /// <value>
    /// The count passive.
    /// </value>
    public static int CountPassive
    {
        get
        {
            ArmoryItemBase armoryItem = Items.Where(item => item.ArmoryItem == SelectedPassive).First();
            return armoryItem.CountPurchased;
        }
        set
        {
            // A negative value deselects the passive item instead of storing a count, and leaves
            // the stored count unchanged.
            if (value < 0)
                SelectedPassive = ArmoryItem.PassiveNone;
            else
            {
                ArmoryItemBase armoryItem = Items.Where(item => item.ArmoryItem == SelectedPassive).First();
                // Only PassiveNone may be raised through this setter. Any other item can only be
                // lowered or kept.
                if (IsDefaultItem(SelectedPassive) || value <= armoryItem.CountPurchased)
                {
                    armoryItem.CountPurchased = value;
                }
            }
        }
    }

    /// <summary>
    /// Gets the armory setting list.
    /// </summary>
    /// <value>
    /// The armory setting list.
    /// </value>
    public static List<UnityUtils.ArmorySettings> ArmorySettingsList
    {
        get
        {
            // An empty list, before the web response arrives or after it returns no entries, is
            // filled with defaults on first read. This getter therefore never returns an empty
            // list.
            if (ArmoryManager.armorySettingsList.Count == 0)
            {
                SetDefaultArmorySettings();
            }

            return ArmoryManager.armorySettingsList;
        }
    }

    /// <summary>
    /// Gets if the armory settings are loaded.
    /// </summary>
    /// <value>
    /// <c>true</c> if the armory settings are loaded]; otherwise, <c>false</c>.
    /// </value>
    public static bool IsArmorySettingsLoaded { get; set; }
    #endregion  In-Game Members

    #region Class Methods

    public static void Init()
    {
    }

	/// <summary>
	/// Sets the data.
	/// </summary>
	/// <param name='data'>
	/// Data.
	/// </param>
	public static void SetData(ArmoryData data)
	{
		// This replaces the reference without copying. Later changes through ArmoryManager modify
		// the passed object, and also an object earlier taken from GetData.
		currentData = data;
	}

	/// <summary>
	/// Gets the data.
	/// </summary>
	/// <returns>
	/// The data.
	/// </returns>
	public static ArmoryData GetData()
	{
		return currentData;

	}

    /// <summary>
    /// Serializes the specified players data.
    /// </summary>
    /// <returns>
    /// The serialized player data.
    /// </returns>
    /// <param name='data'>
    /// Data.
    /// </param>
    public static string Serialize(ArmoryData data)
    {
        // The output is one string without whitespace. Items are written as their int enum value
        // and count, and the selection as five int enum values. Deserialize reads the same tags
        // back.
        StringBuilder profileBuilder = new StringBuilder(100);
        profileBuilder.Append(string.Format("<{0}>", TagArmory));

        //Armory Items
        profileBuilder.Append(string.Format("<{0}>", TagArmoryItems));
        foreach (ArmoryItemBase item in data.Items)
        {
            // The item value is written as an int, which Enum.Parse accepts on read. The order of
            // the enum values must stay stable for saved data to load into the same items.
            profileBuilder.Append(string.Format(
                "<{0} {1}=\"{2}\" {3}=\"{4}\"></{0}>",
                TagArmoryItem,
                AttributeItem, (int)item.ArmoryItem,
                AttributeCount, item.CountPurchased.ToString()));
        }

        profileBuilder.Append(string.Format("</{0}>", TagArmoryItems));

        //Selected Items
        profileBuilder.Append(string.Format(
            "<{0} {1}=\"{2}\" {3}=\"{4}\" {5}=\"{6}\" {7}=\"{8}\" {9}=\"{10}\"></{0}>",
            TagSelectedItems,
            AttributeSelectedGun, (int)data.SelectedGun,
            AttributeSelectedRocket, (int)data.SelectedRocket,
            AttributeSelectedMissile, (int)data.SelectedMissile,
            AttributeSelectedActive, (int)data.SelectedActive,
            AttributeSelectedPassive, (int)data.SelectedPassive));

        profileBuilder.Append(string.Format("</{0}>", TagArmory));
        return profileBuilder.ToString();
    }

    /// <summary>
    /// Deserializes the current player data.
    /// </summary>
    /// <param name='helicopter'>
    /// Helicopter.
    /// </param>
    /// <returns>
    /// The current player data.
    /// </returns>
    public static ArmoryData Deserialize(XmlElement helicopter)
    {
        // A new ArmoryData is the starting point, so items or selections missing from the XML keep
        // ArmoryData's own defaults.
        ArmoryData data = new ArmoryData();
        if (helicopter != null)
        {
            // The path is relative to the given element, so the element passed in must be the
            // parent of the armory tag.
            XmlNodeList armoryItems = helicopter.SelectNodes(string.Format("{0}/{1}/{2}", TagArmory, TagArmoryItems, TagArmoryItem));
            if (armoryItems != null)
            {
                foreach (XmlElement armoryItem in armoryItems)
                {
                    if (armoryItem != null && SystemXMLExtensions.HasAttributes(armoryItem) && armoryItem.HasAttribute(AttributeItem))
                    {
                        // Enum.Parse throws on a non-numeric or unknown-name value. A number with
                        // no matching member still parses and then fails at First() below.
                        ArmoryItem aItem = (ArmoryItem)Enum.Parse(typeof(ArmoryItem), armoryItem.GetAttribute(AttributeItem));

                        if (armoryItem.HasAttribute(AttributeCount))
                        {
                            int armoryItemCount = 0;
                            // A count that fails to parse becomes 0 rather than skipping the item.
                            int.TryParse(armoryItem.GetAttribute(AttributeCount), out armoryItemCount);

                            // First() throws if the new ArmoryData has no entry for the parsed
                            // item.
                            data.Items.Where(i => i.ArmoryItem == aItem).First().CountPurchased = armoryItemCount;
                        }
                    }
                }
            }

            XmlNodeList selectedWeaponSystems = helicopter.SelectNodes(string.Format("{0}/{1}", TagArmory, TagSelectedItems));
            if (selectedWeaponSystems != null)
            {
                // If several selectedItems elements exist, later ones overwrite earlier ones
                // attribute by attribute.
                foreach (XmlElement selectedWeaponSystem in selectedWeaponSystems)
                {
                    if (selectedWeaponSystem != null && SystemXMLExtensions.HasAttributes(selectedWeaponSystem))
                    {
                        if (selectedWeaponSystem.HasAttribute(AttributeSelectedGun))
                        {
                            // The selection is stored as parsed and not routed through SelectGun,
                            // so it is not reset to the default when it names another type's item.
                            ArmoryItem selected = (ArmoryItem)Enum.Parse(typeof(ArmoryItem), selectedWeaponSystem.GetAttribute(AttributeSelectedGun));
                            data.SelectedGun = selected;
                        }

                        if (selectedWeaponSystem.HasAttribute(AttributeSelectedRocket))
                        {
                            ArmoryItem selected = (ArmoryItem)Enum.Parse(typeof(ArmoryItem), selectedWeaponSystem.GetAttribute(AttributeSelectedRocket));
                            data.SelectedRocket = selected;
                        }

                        if (selectedWeaponSystem.HasAttribute(AttributeSelectedMissile))
                        {
                            ArmoryItem selected = (ArmoryItem)Enum.Parse(typeof(ArmoryItem), selectedWeaponSystem.GetAttribute(AttributeSelectedMissile));
                            data.SelectedMissile = selected;
                        }
                        if (selectedWeaponSystem.HasAttribute(AttributeSelectedActive))
                        {
                            ArmoryItem selected = (ArmoryItem)Enum.Parse(typeof(ArmoryItem), selectedWeaponSystem.GetAttribute(AttributeSelectedActive));
                            data.SelectedActive = selected;
                        }
                        if (selectedWeaponSystem.HasAttribute(AttributeSelectedPassive))
                        {
                            ArmoryItem selected = (ArmoryItem)Enum.Parse(typeof(ArmoryItem), selectedWeaponSystem.GetAttribute(AttributeSelectedPassive));
                            data.SelectedPassive = selected;
                        }
                    }
                }
            }
        }

        return data;
    }

    /// <summary>
    /// Purchases the item.
    /// </summary>
    /// <param name='purchaseItem'>
    /// Purchase item.
    /// </param>
    /// <param name='count'>
    /// Count.
    /// </param>
    /// <param name='discountInPercentages'>
    /// Discount in percentages.
    /// </param>
    public static void PurchaseItem(ArmoryItem purchaseItem, int count = 1, int discountInPercentages = 0)
    {
        var item = Items.Where(item1 => item1.ArmoryItem == purchaseItem).First();
        // The discount is applied per unit and then multiplied. Example: unit price 100 at 10% for
        // 3 packs gives 3 × GetPriceWithDiscount(100, 10), which depends on PriceManager's
        // rounding.
        int price = count * GetPriceWithDiscount(purchaseItem, discountInPercentages);
        // The count buys whole packs, so the owned count grows by count × PackSize, not by count.
        // Example: 2 packs of size 50 add 100.
        int packSize = count * item.PackSize.Value;
        if (item.IsGold)
        {
            // Gold is only taken when the full price is available. Otherwise nothing changes and
            // the shortage message is shown.
            if (Profile.Pilot.Gold >= price)
            {
                Profile.Pilot.Gold -= price;
                item.CountPurchased += packSize;
                // The price is logged as negative with an Income type. The discount goes into the
                // note text.
                NetworkManager.LogMoney(Enums.MoneyHistoryType.Income, item.Name, -price, true, false, String.Format("Discount={0}%", discountInPercentages));
            }
            else
            {
                Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw.ShowNotEnoughMoneyMessage(true, price);
            }
        }
        else
        {
            // Money is checked and charged like gold. The flag passed to the log and to the
            // message tells the two currencies apart.
            if (Profile.Pilot.Money >= price)
            {
                Profile.Pilot.Money -= price;
                item.CountPurchased += packSize;
                NetworkManager.LogMoney(Enums.MoneyHistoryType.Income, item.Name, -price, false, false, String.Format("Discount={0}%", discountInPercentages));
            }
            else
            {
                Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw.ShowNotEnoughMoneyMessage(false, price);
            }
        }
    }

    /// <summary>
    /// Adds the bonus item.
    /// </summary>
    /// <param name='bonusItem'>
    /// Bonus item.
    /// </param>
    /// <param name='count'>
    /// Count.
    /// </param>
    public static void AddBonus(ArmoryItem bonusItem, int count = 1)
    {
        var item = Items.Where(item1 => item1.ArmoryItem == bonusItem).First();
        // A bonus adds raw units, not packs, and costs nothing. Nothing here checks for a negative
        // count.
        item.CountPurchased += count;
    }

    /// <summary>
    /// Uses the item.
    /// </summary>
    /// <returns>
    /// The count that could not be used.
    /// </returns>
    /// <param name='useItem'>
    /// Use item.
    /// </param>
    /// <param name='count'>
    /// Count.
    /// </param>
    public static int UseItem(ArmoryItem useItem, int count = 1)
    {
        var item = Items.Where(item1 => item1.ArmoryItem == useItem).First();
        // Enough stock means the full count is used and 0 is returned.
        if (item.CountPurchased > 0 && item.CountPurchased >= count)
        {
            item.ActivateEffect(count);
            item.CountPurchased -= count;
            return 0;
        }
        else
        {
            // Short stock uses everything left and returns the shortfall. Example: 3 owned and 5
            // requested uses 3 and returns 2. With 0 owned the effect is activated with 0.
            int remaining = count - item.CountPurchased;
            item.ActivateEffect(item.CountPurchased);
            item.CountPurchased = 0;
            return remaining;
        }
    }

    /// <summary>
    /// Gets the description.
    /// </summary>
    /// <returns>
    /// The description.
    /// </returns>
    /// <param name='useItem'>
    /// Use item.
    /// </param>
    public static string GetDescription(ArmoryItem useItem)
    {
        var item = Items.Where(item1 => item1.ArmoryItem == useItem).First();
        return item.Description;
    }

    /// <summary>
    /// Gets the name.
    /// </summary>
    /// <returns>
    /// The name.
    /// </returns>
    /// <param name='useItem'>
    /// Use item.
    /// </param>
    public static string GetName(ArmoryItem useItem)
    {
		var item = Items.Where(item1 => item1.ArmoryItem == useItem).First();
        return item.Name;
    }

    /// <summary>
    /// Gets the short name.
    /// </summary>
    /// <returns>
    /// The short name.
    /// </returns>
    /// <param name='useItem'>
    /// Use item.
    /// </param>
    public static string GetShortName(ArmoryItem useItem)
    {
        var item = Items.Where(item1 => item1.ArmoryItem == useItem).First();
        return item.NameShort;
    }

    /// <summary>
    /// Gets the image.
    /// </summary>
    /// <returns>
    /// The image.
    /// </returns>
    /// <param name='useItem'>
    /// Use item.
    /// </param>
    public static Texture GetImage(ArmoryItem useItem)
    {
		var item = Items.Where(item1 => item1.ArmoryItem == useItem).First();
        return item.ItemTexture;
    }

    /// <summary>
    /// Gets the loading image.
    /// </summary>
    /// <returns>
    /// The loading image.
    /// </returns>
    /// <param name='useItem'>
    /// Use item.
    /// </param>
    public static Texture GetImageLoading(ArmoryItem useItem)
    {
		var item = Items.Where(item1 => item1.ArmoryItem == useItem).First();
        return item.ItemLoadingTexture;
    }

    /// <summary>
    /// Gets the short image.
    /// </summary>
    /// <returns>
    /// The short image.
    /// </returns>
    /// <param name='useItem'>
    /// Use item.
    /// </param>
    public static Texture GetImageShort(ArmoryItem useItem)
    {
        var item = Items.Where(item1 => item1.ArmoryItem == useItem).First();
        return item.ItemShortTexture;
    }

    /// <summary>
    /// Gets the icon.
    /// </summary>
    /// <returns>
    /// The icon.
    /// </returns>
    /// <param name='useItem'>
    /// Use item.
    /// </param>
    public static Texture GetIcon(ArmoryItem useItem)
    {
        var item = Items.Where(item1 => item1.ArmoryItem == useItem).First();
        return item.ItemIcon;
    }

    /// <summary>
    /// Gets the count.
    /// </summary>
    /// <returns>
    /// The count.
    /// </returns>
    /// <param name='useItem'>
    /// Use item.
    /// </param>
    public static int GetCount(ArmoryItem useItem)
    {
		var item = Items.Where(item1 => item1.ArmoryItem == useItem).First();
        return item.CountPurchased;
    }

    /// <summary>
    /// Gets the price.
    /// </summary>
    /// <returns>
    /// The price.
    /// </returns>
    /// <param name='useItem'>
    /// Use item.
    /// </param>
    public static int GetPrice(ArmoryItem useItem)
    {
        var item = Items.Where(item1 => item1.ArmoryItem == useItem).First();
        return item.Price.Value;
    }

    /// <summary>
    /// Gets the price with discount.
    /// </summary>
    /// <returns>
    /// The price with discount.
    /// </returns>
    /// <param name='useItem'>
    /// Use item.
    /// </param>
    /// <param name='discountInPercentages'>
    /// Discount in percentages.
    /// </param>
    public static int GetPriceWithDiscount(ArmoryItem useItem, int discountInPercentages = 0)
    {
        var item = Items.Where(item1 => item1.ArmoryItem == useItem).First();
        // Rounding and the range of the discount are handled by PriceManager. This method only
        // looks up the base price.
        return Assets.Scripts.Utils.Price.PriceManager.GetPriceWithDiscount(item.Price.Value, discountInPercentages);
    }

    /// <summary>
    /// Gets the size of the pack.
    /// </summary>
    /// <returns>
    /// The pack size.
    /// </returns>
    /// <param name='useItem'>
    /// Use item.
    /// </param>
    public static int GetPackSize(ArmoryItem useItem)
    {
        var item = Items.Where(item1 => item1.ArmoryItem == useItem).First();
        return item.PackSize.Value;
    }

    /// <summary>
    /// Gets the is gold.
    /// </summary>
    /// <returns>
    /// The is gold.
    /// </returns>
    /// <param name='useItem'>
    /// Use item.
    /// </param>
    public static bool GetIsGold(ArmoryItem useItem)
    {
        var item = Items.Where(item1 => item1.ArmoryItem == useItem).First();
        return item.IsGold;
    }

    /// <summary>
    /// Gets the value modifier.
    /// </summary>
    /// <returns>
    /// The value modifier.
    /// </returns>
    /// <param name='useItem'>
    /// Use item.
    /// </param>
    public static int GetValueModifier(ArmoryItem useItem)
    {
        var item = Items.Where(item1 => item1.ArmoryItem == useItem).First();
        return item.ValueModifier;
    }

    /// <summary>
    /// Gets the time modifier.
    /// </summary>
    /// <returns>
    /// The time modifier.
    /// </returns>
    /// <param name='useItem'>
    /// Use item.
    /// </param>
    public static int GetTimeModifier(ArmoryItem useItem)
    {
        var item = Items.Where(item1 => item1.ArmoryItem == useItem).First();
        return item.TimeModifier;
    }

	/// <summary>
	/// Selects the item.
	/// </summary>
	/// <param name='selectItem'>
	/// Select item.
	/// </param>
	/// <param name='selectItemType'>
	/// Select item type.
	/// </param>
	public static void SelectItem(ArmoryItem selectItem, ArmoryItemType selectItemType)
	{
		switch(selectItemType)
		{
            case ArmoryItemType.Gun:
				SelectGun(selectItem);
				break;
            case ArmoryItemType.Rocket:
				SelectRocket(selectItem);
				break;
            case ArmoryItemType.Missile:
				SelectMissile(selectItem);
				break;
            case ArmoryItemType.Active:
                SelectActive(selectItem);
                break;
            case ArmoryItemType.Passive:
                SelectPassive(selectItem);
                break;
			default:
				break;
		}
	}

	/// <summary>
	/// Selects the gun.
	/// </summary>
	/// <param name='selectItem'>
	/// Select item.
	/// </param>
    public static void SelectGun(ArmoryItem selectItem)
    {
        // Only gun members are accepted. Any other item resets the gun slot to GunDefault instead
        // of storing a foreign item.
        switch (selectItem)
        {
            case ArmoryItem.GunDefault:
                SelectedGun = selectItem;
                break;
            case ArmoryItem.GunFire:
                SelectedGun = selectItem;
                break;
            case ArmoryItem.GunTracer:
                SelectedGun = selectItem;
                break;
            case ArmoryItem.GunPiercing:
                SelectedGun = selectItem;
                break;
            default:
                SelectedGun = ArmoryItem.GunDefault;;
                break;
        }
    }
	
	/// <summary>
	/// Selects the rocket.
	/// </summary>
	/// <param name='selectItem'>
	/// Select item.
	/// </param>
    public static void SelectRocket(ArmoryItem selectItem)
    {
        // Only rocket members are accepted. Anything else resets the slot to RocketDefault.
        switch (selectItem)
        {
            case ArmoryItem.RocketDefault:
                SelectedRocket = selectItem;
                break;
            case ArmoryItem.RocketFire:
                SelectedRocket = selectItem;
                break;
            case ArmoryItem.RocketBlind:
                SelectedRocket = selectItem;
                break;
            case ArmoryItem.RocketExplosive:
                SelectedRocket = selectItem;
                break;
            default:
                SelectedRocket = ArmoryItem.RocketDefault;;
                break;
        }
    }
	
	/// <summary>
	/// Selects the missile.
	/// </summary>
	/// <param name='selectItem'>
	/// Select item.
	/// </param>
    public static void SelectMissile(ArmoryItem selectItem)
    {
        // Only missile members are accepted. Anything else resets the slot to MissileDefault.
        switch (selectItem)
        {
            case ArmoryItem.MissileDefault:
                SelectedMissile = selectItem;
                break;
            case ArmoryItem.MissileEM:
                SelectedMissile = selectItem;
                break;
            case ArmoryItem.MissileFast:
                SelectedMissile = selectItem;
                break;
            case ArmoryItem.MissileNuclear:
                SelectedMissile = selectItem;
                break;
            case ArmoryItem.MissileSlow:
                SelectedMissile = selectItem;
                break;
            case ArmoryItem.MissileStun:
                SelectedMissile = selectItem;
                break;
            default:
                SelectedMissile = ArmoryItem.MissileDefault;;
                break;
        }
    }

    /// <summary>
    /// Selects the active.
    /// </summary>
    /// <param name='selectItem'>
    /// Select item.
    /// </param>
    private static void SelectActive(ArmoryItem selectItem)
    {
        // Only active members are accepted. Anything else resets the slot to ActiveNone.
        switch (selectItem)
        {
            case ArmoryItem.ActiveNone:
                SelectedActive = selectItem;
                break;
            case ArmoryItem.ActiveAmmo:
                SelectedActive = selectItem;
                break;
            case ArmoryItem.ActiveIRCM:
                SelectedActive = selectItem;
                break;
            case ArmoryItem.ActiveRepair:
                SelectedActive = selectItem;
                break;
            case ArmoryItem.ActiveShield:
                SelectedActive = selectItem;
                break;
            case ArmoryItem.ActiveStealth:
                SelectedActive = selectItem;
                break;
            default:
                SelectedActive = ArmoryItem.ActiveNone;;
                break;
        }
    }
	
	/// <summary>
	/// Selects the passive.
	/// </summary>
	/// <param name='selectItem'>
	/// Select item.
	/// </param>
    private static void SelectPassive(ArmoryItem selectItem)
    {
        // Only passive members are accepted. Anything else resets the slot to PassiveNone.
        switch (selectItem)
        {
            case ArmoryItem.PassiveNone:
                SelectedPassive = selectItem;
                break;
            case ArmoryItem.PassiveLock:
                SelectedPassive = selectItem;
                break;
            case ArmoryItem.PassiveArmor:
                SelectedPassive = selectItem;
                break;
            case ArmoryItem.PassiveSpeed:
                SelectedPassive = selectItem;
                break;
            default:
                SelectedPassive = ArmoryItem.PassiveNone;;
                break;
        }
    }

    /// <summary>
    /// Gets the guns.
    /// </summary>
    /// <returns>The guns.</returns>
    private static List<ArmoryItemBase> GetGuns()
    {
        return Items.Where(item => item.ArmoryItemType == ArmoryItemType.Gun).ToList();
    }

    /// <summary>
    /// Gets the rockets.
    /// </summary>
    /// <returns>The rockets.</returns>
    private static List<ArmoryItemBase> GetRockets()
    {
        return Items.Where(item => item.ArmoryItemType == ArmoryItemType.Rocket).ToList();
    }

    /// <summary>
    /// Gets the missiles.
    /// </summary>
    /// <returns>The missiles.</returns>
    private static List<ArmoryItemBase> GetMissiles()
    {
        return Items.Where(item => item.ArmoryItemType == ArmoryItemType.Missile).ToList();
    }

    /// <summary>
    /// Gets the actives.
    /// </summary>
    /// <returns>The actives.</returns>
    private static List<ArmoryItemBase> GetActives()
    {
        return Items.Where(item => item.ArmoryItemType == ArmoryItemType.Active).ToList();
    }

    /// <summary>
    /// Gets the passives.
    /// </summary>
    /// <returns> The passives.</returns>
    private static List<ArmoryItemBase> GetPassives()
    {
        return Items.Where(item => item.ArmoryItemType == ArmoryItemType.Passive).ToList();
    }

	/// <summary>
	/// Gets the name for type.
	/// </summary>
	/// <returns>
	/// The name for type.
	/// </returns>
	/// <param name='armoryItemType'>
	/// Armory item type.
	/// </param>
	public static string GetNameForType(ArmoryItemType armoryItemType)
	{
		string value = string.Empty;;
		switch(armoryItemType)
		{
		case ArmoryItemType.Gun:
			value = GetName(SelectedGun);
			break;
		case ArmoryItemType.Rocket:
			value = GetName(SelectedRocket);
			break;
		case ArmoryItemType.Missile:
			value = GetName(SelectedMissile);
			break;
        case ArmoryItemType.Active:
            value = GetName(SelectedActive);
            break;
        case ArmoryItemType.Passive:
            value = GetName(SelectedPassive);
            break;
		default:
			// An unknown type falls back to the default gun's name rather than an empty string.
			value = GetName(ArmoryItem.GunDefault);
			break;
		}
		return value;
	}

	/// <summary>
	/// Gets the short name for type.
	/// </summary>
	/// <returns>
	/// The short name for type.
	/// </returns>
	/// <param name='armoryItemType'>
	/// Armory item type.
	/// </param>
	public static string GetShortNameForType(ArmoryItemType armoryItemType)
	{
		string value = string.Empty;
		switch(armoryItemType)
		{
		case ArmoryItemType.Gun:
			value = GetShortName(SelectedGun);
			break;
		case ArmoryItemType.Rocket:
			value = GetShortName(SelectedRocket);
			break;
		case ArmoryItemType.Missile:
			value = GetShortName(SelectedMissile);
			break;
        case ArmoryItemType.Active:
            value = GetShortName(SelectedActive);
            break;
        case ArmoryItemType.Passive:
            value = GetShortName(SelectedPassive);
            break;
		default:
			value = GetShortName(ArmoryItem.GunDefault);
			break;
		}
		return value;
	}
	
	/// <summary>
	/// Gets the image for type.
	/// </summary>
	/// <returns>
	/// The image for type.
	/// </returns>
	/// <param name='armoryItemType'>
	/// Armory item type.
	/// </param>
	public static Texture GetImageForType(ArmoryItemType armoryItemType)
	{
		Texture value = null;
		switch(armoryItemType)
		{
		case ArmoryItemType.Gun:
			value = GetImage(SelectedGun);
			break;
		case ArmoryItemType.Rocket:
			value = GetImage(SelectedRocket);
			break;
		case ArmoryItemType.Missile:
			value = GetImage(SelectedMissile);
			break;
        case ArmoryItemType.Active:
            value = GetImage(SelectedActive);
            break;
        case ArmoryItemType.Passive:
            value = GetImage(SelectedPassive);
            break;
		default:
			value = GetImage(ArmoryItem.GunDefault);
			break;
		}
		return value;
	}

    /// <summary>
    /// Gets the image for upgrade type.
    /// </summary>
    /// <returns>The image for upgrade type.</returns>
    /// <param name="helicopterUpgradeType">Helicopter upgrade type.</param>
    public static Texture GetImageForUpgradeType(HelicopterUpgradeType helicopterUpgradeType)
    {
        Texture value = null;
        // Upgrade types map to slots as Bullet→gun, Rocket→rocket, AutoAimingRocket→missile,
        // Speed→active and Strength→passive. The same mapping is used in GetCountForUpgradeType
        // and GetArmoryItemTypeForUpgradeType.
        switch (helicopterUpgradeType)
        {
            case HelicopterUpgradeType.Bullet:
                value = GetImageShort(SelectedGun);
                break;
            case HelicopterUpgradeType.Rocket:
                value = GetImageShort(SelectedRocket);
                break;
            case HelicopterUpgradeType.AutoAimingRocket:
                value = GetImageShort(SelectedMissile);
                break;
            case HelicopterUpgradeType.Speed:
                value = GetImageShort(SelectedActive);
                break;
            case HelicopterUpgradeType.Strength:
                value = GetImageShort(SelectedPassive);
                break;
            default:
                value = GetImageShort(ArmoryItem.GunDefault);
                break;
        }
        return value;
    }

	/// <summary>
	/// Gets the icon for type.
	/// </summary>
	/// <returns>The icon for type.</returns>
	/// <param name="armoryItemType">Armory item type.</param>
	public static Texture GetIconForType(ArmoryItemType armoryItemType)
	{
		Texture value = null;
		switch(armoryItemType)
		{
		case ArmoryItemType.Gun:
			value = GetIcon(SelectedGun);
			break;
		case ArmoryItemType.Rocket:
			value = GetIcon(SelectedRocket);
			break;
		case ArmoryItemType.Missile:
			value = GetIcon(SelectedMissile);
			break;
        case ArmoryItemType.Active:
            value = GetIcon(SelectedActive);
            break;
        case ArmoryItemType.Passive:
            value = GetIcon(SelectedPassive);
            break;
		default:
			value = GetIcon(ArmoryItem.GunDefault);
			break;
		}
		return value;
	}

    /// <summary>
    /// Gets the image loading for type.
    /// </summary>
    /// <returns>The image loading for type.</returns>
    /// <param name="armoryItemType">Armory item type.</param>
    public static Texture GetImageLoadingForType(ArmoryItemType armoryItemType)
    {
        Texture value = null;
        switch (armoryItemType)
        {
            case ArmoryItemType.Gun:
                value = GetImageLoading(SelectedGun);
                break;
            case ArmoryItemType.Rocket:
                value = GetImageLoading(SelectedRocket);
                break;
            case ArmoryItemType.Missile:
                value = GetImageLoading(SelectedMissile);
                break;
            case ArmoryItemType.Active:
                value = GetImageLoading(SelectedActive);
                break;
            case ArmoryItemType.Passive:
                value = GetImageLoading(SelectedPassive);
                break;
            default:
                value = GetImageLoading(ArmoryItem.GunDefault);
                break;
        }
        return value;
    }

    /// <summary>
    /// Gets the image short for type.
    /// </summary>
    /// <returns>The image short for type.</returns>
    /// <param name="armoryItemType">Armory item type.</param>
    public static Texture GetImageShortForType(ArmoryItemType armoryItemType)
    {
        Texture value = null;
        switch (armoryItemType)
        {
            case ArmoryItemType.Gun:
                value = GetImageShort(SelectedGun);
                break;
            case ArmoryItemType.Rocket:
                value = GetImageShort(SelectedRocket);
                break;
            case ArmoryItemType.Missile:
                value = GetImageShort(SelectedMissile);
                break;
            case ArmoryItemType.Active:
                value = GetImageShort(SelectedActive);
                break;
            case ArmoryItemType.Passive:
                value = GetImageShort(SelectedPassive);
                break;
            default:
                value = GetImageShort(ArmoryItem.GunDefault);
                break;
        }
        return value;
    }
	
	/// <summary>
	/// Gets the count for type.
	/// </summary>
	/// <returns>
	/// The count for type.
	/// </returns>
	/// <param name='armoryItemType'>
	/// Armory item type.
	/// </param>
	public static int GetCountForType(ArmoryItemType armoryItemType)
	{
		int value = 0;
		switch(armoryItemType)
		{
		case ArmoryItemType.Gun:
			value = GetCount(SelectedGun);
			break;
		case ArmoryItemType.Rocket:
			value = GetCount(SelectedRocket);
			break;
		case ArmoryItemType.Missile:
			value = GetCount(SelectedMissile);
			break;
        case ArmoryItemType.Active:
            value = GetCount(SelectedActive);
            break;
        case ArmoryItemType.Passive:
            value = GetCount(SelectedPassive);
            break;
		default:
			value = GetCount(ArmoryItem.GunDefault);
			break;
		}
		return value;
	}

    /// <summary>
    /// Gets the count for upgrade type.
    /// </summary>
    /// <returns>The count for upgrade type.</returns>
    /// <param name="helicopterUpgradeType">Helicopter upgrade type.</param>
    public static int GetCountForUpgradeType(HelicopterUpgradeType helicopterUpgradeType)
    {
        int value = 0;
        switch (helicopterUpgradeType)
        {
            case HelicopterUpgradeType.Bullet:
                value = GetCount(SelectedGun);
                break;
            case HelicopterUpgradeType.Rocket:
                value = GetCount(SelectedRocket);
                break;
            case HelicopterUpgradeType.AutoAimingRocket:
                value = GetCount(SelectedMissile);
                break;
            case HelicopterUpgradeType.Speed:
                value = GetCount(SelectedActive);
                break;
            case HelicopterUpgradeType.Strength:
                value = GetCount(SelectedPassive);
                break;
            default:
                value = GetCount(ArmoryItem.GunDefault);
                break;
        }
        return value;
    }

	/// <summary>
	/// Gets the items for type.
	/// </summary>
	/// <returns>The items for type.</returns>
	/// <param name="armoryItemType">Armory item type.</param>
    /// <param name="reverseOrder">Reverse the order if wanted.</param>
	public static List<ArmoryItemBase> GetItemsForType(ArmoryItemType armoryItemType, bool reverseOrder = true)
	{
        List<ArmoryItemBase> collection = null;
		switch(armoryItemType)
		{
		case ArmoryItemType.Gun:
			collection = GetGuns();
			break;
		case ArmoryItemType.Rocket:
			collection = GetRockets();
			break;
		case ArmoryItemType.Missile:
			collection = GetMissiles();
			break;
        case ArmoryItemType.Active:
            collection = GetActives();
            break;
        case ArmoryItemType.Passive:
            collection = GetPassives();
            break;
		default:
            // An unknown type yields an empty list, never null, so the Reverse below is safe to
            // call.
            collection = new List<ArmoryItemBase>();
			break;
		}

        if (reverseOrder)
        {
            // Reversing is the default. The filtered lists are fresh copies, so Items itself keeps
            // its order.
            collection.Reverse();//hack to display gun starting from bottom
        }

		return collection;
	}

    /// <summary>
    /// Gets the selected item for type.
    /// </summary>
    /// <returns>The selected item for type.</returns>
    /// <param name="armoryItemType">Armory item type.</param>
    public static ArmoryItem GetSelectedItemForType(ArmoryItemType armoryItemType)
    {
        // An unknown type returns GunDefault.
        ArmoryItem value = ArmoryItem.GunDefault;
        switch (armoryItemType)
        {
            case ArmoryItemType.Gun:
                value = SelectedGun;
                break;
            case ArmoryItemType.Rocket:
                value = SelectedRocket;
                break;
            case ArmoryItemType.Missile:
                value = SelectedMissile;
                break;
            case ArmoryItemType.Active:
                value = SelectedActive;
                break;
            case ArmoryItemType.Passive:
                value = SelectedPassive;
                break;
            default:
                break;
        }

        return value;
    }

    /// <summary>
    /// Gets the armory item type for upgrade type.
    /// </summary>
    /// <returns>The armory item type for upgrade type.</returns>
    /// <param name="helicopterUpgradeType">Helicopter upgrade type.</param>
    public static ArmoryItemType GetArmoryItemTypeForUpgradeType(HelicopterUpgradeType helicopterUpgradeType)
    {
        // An unknown upgrade type maps to Gun.
        ArmoryItemType armoryItemType = ArmoryItemType.Gun;
        switch (helicopterUpgradeType)
        {
            case HelicopterUpgradeType.Bullet:
                armoryItemType = ArmoryItemType.Gun;
                break;
            case HelicopterUpgradeType.Rocket:
                armoryItemType = ArmoryItemType.Rocket;
                break;
            case HelicopterUpgradeType.AutoAimingRocket:
                armoryItemType = ArmoryItemType.Missile;
                break;
            case HelicopterUpgradeType.Speed:
                armoryItemType = ArmoryItemType.Active;
                break;
            case HelicopterUpgradeType.Strength:
                armoryItemType = ArmoryItemType.Passive;
                break;
            default:
                break;
        }
        return armoryItemType;
    }

    /// <summary>
    /// Determines if the item is the default item (always personal).
    /// </summary>
    /// <returns><c>true</c> if is default item; otherwise, <c>false</c>.</returns>
    /// <param name="item">Item.</param>
    public static bool IsDefaultItem(ArmoryItem item)
    {
        // Default and "None" items are the ones whose counts the Count setters may raise freely.
        if (item == ArmoryItem.GunDefault || 
            item == ArmoryItem.RocketDefault ||
            item == ArmoryItem.MissileDefault ||
            item == ArmoryItem.ActiveNone ||
            item == ArmoryItem.PassiveNone)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Determines if the helicopter upgrade is the default item.
    /// </summary>
    /// <returns><c>true</c> if is default item; otherwise, <c>false</c>.</returns>
    /// <param name="helicopterUpgradeType">Helicopter upgrade type.</param>
    public static bool IsDefaultItem(HelicopterUpgradeType helicopterUpgradeType)
    {
        // This checks the current selection for the slot, not a given item. Unknown upgrade types
        // return false.
        switch (helicopterUpgradeType)
        {
            case HelicopterUpgradeType.Bullet:
                if (SelectedGun == ArmoryItem.GunDefault)
                    return true;
                break;
            case HelicopterUpgradeType.Rocket:
                if (SelectedRocket == ArmoryItem.RocketDefault)
                    return true;
                break;
            case HelicopterUpgradeType.AutoAimingRocket:
                if (SelectedMissile == ArmoryItem.MissileDefault)
                    return true;
                break;
            case HelicopterUpgradeType.Speed:
                if (SelectedActive == ArmoryItem.ActiveNone)
                    return true;
                break;
            case HelicopterUpgradeType.Strength:
                if (SelectedPassive == ArmoryItem.PassiveNone)
                    return true;
                break;
            default:
                break;
        }
        return false;
    }

    /// <summary>
    /// Gets the default item for type.
    /// </summary>
    /// <returns>The default item for type.</returns>
    /// <param name="armoryItemType">Armory item type.</param>
    public static ArmoryItem GetDefaultItemForType(ArmoryItemType armoryItemType)
    {
        // An unknown type returns GunDefault.
        ArmoryItem armoryItem = ArmoryItem.GunDefault;
        switch (armoryItemType)
        {
            case ArmoryItemType.Gun:
                armoryItem = ArmoryItem.GunDefault;
                break;
            case ArmoryItemType.Rocket:
                armoryItem = ArmoryItem.RocketDefault;
                break;
            case ArmoryItemType.Missile:
                armoryItem = ArmoryItem.MissileDefault;
                break;
            case ArmoryItemType.Active:
                armoryItem = ArmoryItem.ActiveNone;
                break;
            case ArmoryItemType.Passive:
                armoryItem = ArmoryItem.PassiveNone;
                break;
            default:
                break;
        }
        return armoryItem;
    }

    /// <summary>
    /// Gets the byte mask for the Set Of selected Items.
    /// </summary>
    /// <returns>The byte mask.</returns>
    public static int GetByteMask()
    {
        int byteMask = 0;
        // Each selected item sets the bit at its enum value, so the mask holds up to five set
        // bits, one per slot. Enum values must stay below 32 or the shift wraps in a 32-bit int
        // and bits collide. Example: values 0, 4, 9, 15 and 20 give 1 + 16 + 512 + 32768 + 1048576
        // = 1082881.
        int bit = 1 << (int)SelectedGun;
        byteMask = byteMask | bit;

        bit = 1 << (int)SelectedRocket;
        byteMask = byteMask | bit;

        bit = 1 << (int)SelectedMissile;
        byteMask = byteMask | bit;

        bit = 1 << (int)SelectedActive;
        byteMask = byteMask | bit;

        bit = 1 << (int)SelectedPassive;
        byteMask = byteMask | bit;
        return byteMask;
    }

    /// <summary>
    /// Getting the gun from bytemask
    /// </summary>
    /// <param name="byteMask">bytemask == 01100</param>
    /// <returns>the owned gun.</returns>
    public static ArmoryItem getGunFromByteMask(int byteMask)
    {
        // Decoding returns the first gun in Items order whose bit is set, so a mask is only
        // unambiguous if it came from GetByteMask with a single gun selected. A mask with no gun
        // bit falls back to GunDefault.
        var gunList = GetGuns();
        foreach (ArmoryItemBase gun in gunList)
        {
            var bit = 1 << (int)gun.ArmoryItem;
            if ((byteMask & bit) != 0)
                return gun.ArmoryItem;
        }
        return ArmoryItem.GunDefault;
    }

    /// <summary>
    /// Getting the rocket from bytemask
    /// </summary>
    /// <param name="byteMask">bytemask == 01100</param>
    /// <returns>the owned rocket.</returns>
    public static ArmoryItem getRocketFromByteMask(int byteMask)
    {
        // Same first-match rule as for guns. With no rocket bit set the result is RocketDefault.
        var rocketList = GetRockets();
        foreach (ArmoryItemBase rocket in rocketList)
        {
            var bit = 1 << (int)rocket.ArmoryItem;
            if ((byteMask & bit) != 0)
                return rocket.ArmoryItem;
        }
        return ArmoryItem.RocketDefault;
    }

    /// <summary>
    /// Getting the missile from bytemask
    /// </summary>
    /// <param name="byteMask">bytemask == 01100</param>
    /// <returns>the owned missile.</returns>
    public static ArmoryItem getMissileFromByteMask(int byteMask)
    {
        // Same first-match rule as for guns. With no missile bit set the result is MissileDefault.
        var missileList = GetMissiles();
        foreach (ArmoryItemBase missile in missileList)
        {
            var bit = 1 << (int)missile.ArmoryItem;
            if ((byteMask & bit) != 0)
                return missile.ArmoryItem;
        }
        return ArmoryItem.MissileDefault;
    }

    /// <summary>
    /// Getting the active from bytemask
    /// </summary>
    /// <param name="byteMask">bytemask == 01100</param>
    /// <returns>the owned active.</returns>
    public static ArmoryItem getActiveFromByteMask(int byteMask)
    {
        // Same first-match rule as for guns. With no active bit set the result is ActiveNone.
        var activeList = GetActives();
        foreach (ArmoryItemBase active in activeList)
        {
            var bit = 1 << (int)active.ArmoryItem;
            if ((byteMask & bit) != 0)
                return active.ArmoryItem;
        }
        return ArmoryItem.ActiveNone;
    }

    /// <summary>
    /// Getting the passive from the bytemask
    /// </summary>
    /// <param name="byteMask">bytemask == 01100</param>
    /// <returns>The owned passive.</returns>
    public static ArmoryItem getPassiveFromByteMask(int byteMask)
    {
        // Same first-match rule as for guns. With no passive bit set the result is PassiveNone.
        var passiveList = GetPassives();
        foreach (ArmoryItemBase passive in passiveList)
        {
            var bit = 1 << (int)passive.ArmoryItem;
            if ((byteMask & bit) != 0)
                return passive.ArmoryItem;
        }
        return ArmoryItem.PassiveNone;
    }

    /// <summary>
    /// Starts the loading armory settings from the web service (and parses it).
    /// </summary>
    public static void StartLoadingArmorySettings()
    {
        // When we have internet and we are not loading the settings and we didn't load them yet:
        // Load the armory settings from the web service.
        if (!ArmoryManager.isLoadingArmorySettings && !ArmoryManager.IsArmorySettingsLoaded && NetworkManager.IsInternetAvailable)
        {
            // The flag is raised before the request is queued, so a second call made while the
            // request is in flight does nothing.
            ArmoryManager.isLoadingArmorySettings = true;

            WebRequestManager.AddWebRequest(
            "http://game-settings.example/GetArmorySettings.ashx", 
            60, 
            delegate(Plugins.GameCenter.Web.WwwRequest sender, string result)
                {
                    // Any parse failure replaces the list with the built-in defaults, so the
                    // settings list is never left half-filled by a bad response.
                    try
                    {
                        ArmoryManager.armorySettingsList = JsonUtils.DeserializeJsonList<ArmorySettings>(result);
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(ex.GetBaseException().Message);
                        SetDefaultArmorySettings();
                    }
                    finally
                    {
                        // Both flags are set in finally, so the settings count as loaded even
                        // after a failed parse. StartLoadingArmorySettings will not request them
                        // again for the rest of the session.
                        ArmoryManager.isLoadingArmorySettings = false;
                        ArmoryManager.IsArmorySettingsLoaded = true;
                    }
                });
        }
    }
    #endregion Class Methods

    #region Debugging

    /// <summary>
    /// To text for debugging.
    /// </summary>
    /// <returns>The string.</returns>
    public override string ToString()
    {
        // This method is an instance override but reads only static state, so every instance
        // prints the same data.
        string toSTring = "ArmoryManager Current Data:\n";
        foreach (ArmoryItemBase item in Items)
        {
            toSTring += "Name: " + item.Name + " Count: " + item.CountPurchased + "\n";
        }
        toSTring += "Selected Gun     : " + GetName(SelectedGun) + "\n";
        toSTring += "Selected Rocket  : " + GetName(SelectedRocket) + "\n";
        toSTring += "Selected Missile : " + GetName(SelectedMissile) + "\n";
        toSTring += "Selected Active  : " + GetName(SelectedActive) + "\n";
        toSTring += "Selected Passive : " + GetName(SelectedPassive) + "\n";
        return toSTring;
    }

    #endregion Debugging

    #region Private Class Methods

    /// <summary>
    /// Sets the default armory settings.
    /// </summary>
    private static void SetDefaultArmorySettings()
    {
        // The list is cleared first so that repeated calls replace the entries rather than
        // duplicate them.
        ArmoryManager.armorySettingsList.Clear();

        // Each entry takes the item's enum value as an int, then three numbers. Default and "None"
        // items get zeros, except that PassiveNone carries 3 in its last field.
        ArmoryManager.armorySettingsList.Add(new ArmorySettings(Parser.To<int>(ArmoryItem.GunDefault, 0), 0, 0, 0));
        ArmoryManager.armorySettingsList.Add(new ArmorySettings(Parser.To<int>(ArmoryItem.GunTracer, 0), 50, 0, 600));
        ArmoryManager.armorySettingsList.Add(new ArmorySettings(Parser.To<int>(ArmoryItem.GunPiercing, 0), 20, 0, 600));
        ArmoryManager.armorySettingsList.Add(new ArmorySettings(Parser.To<int>(ArmoryItem.GunFire, 0), 2, 0, 600));

        ArmoryManager.armorySettingsList.Add(new ArmorySettings(Parser.To<int>(ArmoryItem.RocketDefault, 0), 0, 0, 0));
        ArmoryManager.armorySettingsList.Add(new ArmorySettings(Parser.To<int>(ArmoryItem.RocketFire, 0), 3, 5, 120));
        ArmoryManager.armorySettingsList.Add(new ArmorySettings(Parser.To<int>(ArmoryItem.RocketExplosive, 0), 10, 0, 120));
        ArmoryManager.armorySettingsList.Add(new ArmorySettings(Parser.To<int>(ArmoryItem.RocketBlind, 0), 100, 5, 120));

        ArmoryManager.armorySettingsList.Add(new ArmorySettings(Parser.To<int>(ArmoryItem.MissileDefault, 0), 0, 0, 0));
        ArmoryManager.armorySettingsList.Add(new ArmorySettings(Parser.To<int>(ArmoryItem.MissileFast, 0), 50, 0, 7));
        ArmoryManager.armorySettingsList.Add(new ArmorySettings(Parser.To<int>(ArmoryItem.MissileEM, 0), 1, 0, 7));
        ArmoryManager.armorySettingsList.Add(new ArmorySettings(Parser.To<int>(ArmoryItem.MissileNuclear, 0), 1, 5, 5));
        ArmoryManager.armorySettingsList.Add(new ArmorySettings(Parser.To<int>(ArmoryItem.MissileSlow, 0), 50, 8, 7));
        ArmoryManager.armorySettingsList.Add(new ArmorySettings(Parser.To<int>(ArmoryItem.MissileStun, 0), 1, 4, 7));

        ArmoryManager.armorySettingsList.Add(new ArmorySettings(Parser.To<int>(ArmoryItem.ActiveNone, 0), 0, 0, 0));
        ArmoryManager.armorySettingsList.Add(new ArmorySettings(Parser.To<int>(ArmoryItem.ActiveStealth, 0), 1, 30, 3));
        ArmoryManager.armorySettingsList.Add(new ArmorySettings(Parser.To<int>(ArmoryItem.ActiveShield, 0), 200, 0, 3));
        ArmoryManager.armorySettingsList.Add(new ArmorySettings(Parser.To<int>(ArmoryItem.ActiveRepair, 0), 5, 10, 3));
        ArmoryManager.armorySettingsList.Add(new ArmorySettings(Parser.To<int>(ArmoryItem.ActiveAmmo, 0), 100, 0, 3));
        ArmoryManager.armorySettingsList.Add(new ArmorySettings(Parser.To<int>(ArmoryItem.ActiveIRCM, 0), 1, 0, 3));

        ArmoryManager.armorySettingsList.Add(new ArmorySettings(Parser.To<int>(ArmoryItem.PassiveNone, 0), 0, 0, 3));
        // The passive items use -1 as their second number, unlike every other entry.
        ArmoryManager.armorySettingsList.Add(new ArmorySettings(Parser.To<int>(ArmoryItem.PassiveArmor, 0), 20, -1, 3));
        ArmoryManager.armorySettingsList.Add(new ArmorySettings(Parser.To<int>(ArmoryItem.PassiveSpeed, 0), 25, -1, 3));
        ArmoryManager.armorySettingsList.Add(new ArmorySettings(Parser.To<int>(ArmoryItem.PassiveLock, 0), 50, -1, 3));
    }

    #endregion Private Class Methods
}
