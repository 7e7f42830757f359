namespace Irrelevant.Assets.Scripts.GuiMenu
{
	/// <summary>The direction a GuiMenuSlider scrolls in.</summary>
	public enum GuiMenuSliderType
	{
		Vertical
	}
}
