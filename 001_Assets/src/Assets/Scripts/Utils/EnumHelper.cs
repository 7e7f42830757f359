using System;

namespace Assets.Scripts.Utils
{
	public static class EnumHelper
	{
		/// <summary>The values of the enum in declaration (numeric) order.</summary>
		public static T[] GetValues<T>()
		{
			return (T[])Enum.GetValues(typeof(T));
		}
	}
}
