using System;
using System.Globalization;

namespace Assets.Scripts.Localization
{
	/// <summary>
	/// Dates written in the language of the text table, which is English.
	/// </summary>
	public static class LanguageHelper
	{
		/// <summary>
		/// Date and time, e.g. "March 5, 18:30".
		/// </summary>
		public static string GetDateStringLocalized(DateTime dateTime)
		{
			return dateTime.ToString("MMMM d, HH:mm", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Day, month and year, e.g. "Mar 5, 2014".
		/// </summary>
		public static string GetShortDateStringLocalized(DateTime dateTime)
		{
			return dateTime.ToString("MMM d, yyyy", CultureInfo.InvariantCulture);
		}
	}
}
