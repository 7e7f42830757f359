// Stand-in for the Unity engine (not available here): UnityEngine.RangeAttribute, an editor slider range (no effect here).
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max)
		{
			Min = min;
			Max = max;
		}

		public float Min { get; private set; }

		public float Max { get; private set; }
	}
}
