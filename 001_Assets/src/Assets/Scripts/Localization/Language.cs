namespace Assets.Scripts.Localization
{
	/// <summary>
	/// The languages a pilot can choose. Only the English text table is shipped (see LocalizationManager).
	/// </summary>
	public enum Language
	{
		English,
		Russian,
		German,
		French
	}
}
