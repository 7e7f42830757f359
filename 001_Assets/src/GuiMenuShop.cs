using Assets.Resources.Objects.Helicopters.Scripts;

/// <summary>
/// The helicopter shop's members that the hangar uses: the flag of its information overlay and
/// the overlay's button and drawing. The shop screen itself is not in this code, so its button
/// and overlay draw nothing; the flag keeps what is set.
/// </summary>
public static class GuiMenuShop
{
	public static bool IsShowingAdditionalInfo { get; set; }

	/// <summary>The overlay describing the helicopter model (not in this code: nothing is drawn).</summary>
	public static void ShowAdditionalInfo(HelicopterModelType helicopterModelType)
	{
	}

	/// <summary>The button that opens the overlay (not in this code: nothing is drawn).</summary>
	public static void DrawInfoButton()
	{
	}

	/// <summary>The overlay's input (not in this code: nothing to update).</summary>
	public static void Update()
	{
	}
}
