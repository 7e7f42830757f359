// Stand-in for the maker's shared library UnityUtils (not available here): an int kept masked in memory,
// so a memory scanner does not find the plain value; a new mask is drawn each time the value is set.
using System;

namespace UnityUtils.Secure
{
	public class SecureInt32
	{
		private static readonly Random Masks = new Random();
		private int mask;
		private int masked;

		public SecureInt32(int value)
		{
			Value = value;
		}

		public int Value
		{
			get { return masked ^ mask; }
			set
			{
				lock (Masks)
				{
					mask = Masks.Next(int.MinValue, int.MaxValue);
				}
				masked = value ^ mask;
			}
		}
	}
}
