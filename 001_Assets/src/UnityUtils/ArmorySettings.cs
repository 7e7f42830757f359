namespace UnityUtils
{
	/// <summary>
	/// The settings of one armory item, as the game-settings web service sends them (a JSON list) and as
	/// ArmoryManager's built-in defaults give them.
	/// </summary>
	public class ArmorySettings
	{
		/// <summary>
		/// For the JSON reader.
		/// </summary>
		public ArmorySettings()
		{
		}

		public ArmorySettings(int armoryItem, int valueModifier, int timeModifier, int packSize)
		{
			ArmoryItem = armoryItem;
			ValueModifier = valueModifier;
			TimeModifier = timeModifier;
			PackSize = packSize;
		}

		/// <summary>
		/// The item, as the int value of ArmoryItem.
		/// </summary>
		public int ArmoryItem { get; set; }

		/// <summary>
		/// The strength of the item's effect, e.g. the slowed speed of MissileSlow.
		/// </summary>
		public int ValueModifier { get; set; }

		/// <summary>
		/// How long the effect lasts, in seconds.
		/// </summary>
		public int TimeModifier { get; set; }

		/// <summary>
		/// How many units one purchase adds.
		/// </summary>
		public int PackSize { get; set; }
	}
}
