// Stand-in for the Unity engine (not available here): UnityEngine.HideInInspector, an editor marker (no effect here).
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}
}
