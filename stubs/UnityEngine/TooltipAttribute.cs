// Stand-in for the Unity engine (not available here): UnityEngine.TooltipAttribute, an editor tooltip (no effect here).
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip)
		{
			Tooltip = tooltip;
		}

		public string Tooltip { get; private set; }
	}
}
