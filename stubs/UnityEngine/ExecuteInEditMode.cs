// Stand-in for the Unity engine (not available here): UnityEngine.ExecuteInEditMode, an editor marker (no effect here).
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}
}
