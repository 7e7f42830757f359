// Stand-in for the Unity engine (not available here): UnityEngine.AddComponentMenu, an editor menu entry (no effect here).
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
			MenuName = menuName;
		}

		public string MenuName { get; private set; }
	}
}
