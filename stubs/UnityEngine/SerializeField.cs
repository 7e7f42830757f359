// Stand-in for the Unity engine (not available here): UnityEngine.SerializeField, marks a private field as kept by Instantiate (see Object.Instantiate).
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}
}
