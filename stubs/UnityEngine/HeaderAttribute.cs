// Stand-in for the Unity engine (not available here): UnityEngine.HeaderAttribute, an editor header (no effect here).
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
			Header = header;
		}

		public string Header { get; private set; }
	}
}
