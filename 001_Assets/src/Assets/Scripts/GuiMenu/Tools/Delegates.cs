namespace Assets.Scripts.GuiMenu.Tools
{
	/// <summary>The callback types of the menu GUI.</summary>
	public static class Delegates
	{
		/// <summary>A click or alert handler; it gets the parameters given with it (may be null).</summary>
		public delegate void DelegateWithManyParameters(object[] parameters);
	}
}
