// Stand-in for the Unity 4 engine (not available here): the [RPC] attribute that PUN classic uses to mark RPC methods.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
	public sealed class RPC : Attribute
	{
	}
}
