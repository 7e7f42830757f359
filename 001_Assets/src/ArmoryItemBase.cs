using System;
using Assets.Scripts.Localization;
using UnityEngine;
using UnityUtils;
using UnityUtils.Secure;

/// <summary>
/// One armory item with the count the pilot owns. Price and currency are fixed per item; the pack
/// size and the effect's modifiers come from ArmoryManager.ArmorySettingsList (the web service's
/// settings, or the built-in defaults). Texts come from the text table (keys Armory&lt;Item&gt;,
/// Armory&lt;Item&gt;Short, Armory&lt;Item&gt;Description) and pictures from
/// Resources/GUI/Textures/Armory/&lt;Item&gt;[Loading|Short|Icon].
/// </summary>
public class ArmoryItemBase
{
	private const string TextureFolder = "GUI/Textures/Armory/";

	private readonly SecureInt32 price;
	private readonly LocalizationKey nameKey;
	private readonly LocalizationKey shortNameKey;
	private readonly LocalizationKey descriptionKey;
	private int countPurchased;
	private Texture itemTexture;
	private Texture itemLoadingTexture;
	private Texture itemShortTexture;
	private Texture itemIcon;

	public ArmoryItemBase(ArmoryItem armoryItem, ArmoryItemType armoryItemType, int price, bool isGold, int countPurchased)
	{
		ArmoryItem = armoryItem;
		ArmoryItemType = armoryItemType;
		this.price = new SecureInt32(price);
		IsGold = isGold;
		this.countPurchased = countPurchased;
		nameKey = GetKey(string.Empty);
		shortNameKey = GetKey("Short");
		descriptionKey = GetKey("Description");
	}

	public ArmoryItem ArmoryItem { get; private set; }

	public ArmoryItemType ArmoryItemType { get; private set; }

	/// <summary>
	/// How many units the pilot owns.
	/// </summary>
	public int CountPurchased
	{
		get { return countPurchased; }
		set { Profile.Change(ref countPurchased, value); }
	}

	/// <summary>
	/// The price of one pack, in gold when IsGold, otherwise in silver.
	/// </summary>
	public SecureInt32 Price
	{
		get { return price; }
	}

	public bool IsGold { get; private set; }

	/// <summary>
	/// How many units one purchase adds; 0 when the settings have no entry for the item.
	/// </summary>
	public SecureInt32 PackSize
	{
		get
		{
			ArmorySettings settings = Settings;
			return new SecureInt32(settings == null ? 0 : settings.PackSize);
		}
	}

	/// <summary>
	/// The strength of the effect; 0 when the settings have no entry for the item.
	/// </summary>
	public int ValueModifier
	{
		get
		{
			ArmorySettings settings = Settings;
			return settings == null ? 0 : settings.ValueModifier;
		}
	}

	/// <summary>
	/// How long the effect lasts, in seconds; 0 when the settings have no entry for the item.
	/// </summary>
	public int TimeModifier
	{
		get
		{
			ArmorySettings settings = Settings;
			return settings == null ? 0 : settings.TimeModifier;
		}
	}

	public string Name
	{
		get { return LocalizationManager.ToLocalizedString(nameKey); }
	}

	public string NameShort
	{
		get { return LocalizationManager.ToLocalizedString(shortNameKey); }
	}

	public string Description
	{
		get { return LocalizationManager.ToLocalizedString(descriptionKey); }
	}

	public Texture ItemTexture
	{
		get { return LoadTexture(ref itemTexture, string.Empty); }
	}

	public Texture ItemLoadingTexture
	{
		get { return LoadTexture(ref itemLoadingTexture, "Loading"); }
	}

	public Texture ItemShortTexture
	{
		get { return LoadTexture(ref itemShortTexture, "Short"); }
	}

	public Texture ItemIcon
	{
		get { return LoadTexture(ref itemIcon, "Icon"); }
	}

	/// <summary>
	/// Called when units are used up (ArmoryManager.UseItem). The effects themselves are applied where
	/// the selected item is read: by the helicopter (active items, hits by special missiles) and by the
	/// projectiles it fires; using units only takes them from the stock, so there is nothing to do here.
	/// </summary>
	public void ActivateEffect(int count)
	{
	}

	private ArmorySettings Settings
	{
		get
		{
			int item = (int)ArmoryItem;
			foreach (ArmorySettings settings in ArmoryManager.ArmorySettingsList)
			{
				if (settings != null && settings.ArmoryItem == item)
				{
					return settings;
				}
			}

			return null;
		}
	}

	private LocalizationKey GetKey(string suffix)
	{
		return (LocalizationKey)Enum.Parse(typeof(LocalizationKey), "Armory" + ArmoryItem + suffix);
	}

	private Texture LoadTexture(ref Texture texture, string suffix)
	{
		if (texture == null)
		{
			texture = Resources.Load<Texture2D>(TextureFolder + ArmoryItem + suffix);
		}

		return texture;
	}
}
