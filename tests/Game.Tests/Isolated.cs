using System;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;

namespace Game.Tests
{
	/// <summary>
	/// Runs a test body with new copies of the game, the stand-ins and this assembly, so the game's
	/// static state starts as in a new process. The body must capture nothing.
	/// </summary>
	public static class Isolated
	{
		private class ProcessContext : AssemblyLoadContext
		{
			public ProcessContext() : base(true)
			{
			}

			protected override Assembly Load(AssemblyName name)
			{
				if (name.Name == "Game" || name.Name == "Stubs" || name.Name == "Game.Tests")
					return LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll"));
				return null;
			}
		}

		public static void Run(Action body)
		{
			var context = new ProcessContext();
			try
			{
				Type type = context.LoadFromAssemblyName(typeof(Isolated).Assembly.GetName()).GetType(body.Method.DeclaringType.FullName);
				MethodInfo method = type.GetMethod(body.Method.Name, BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				object target = method.IsStatic ? null : Activator.CreateInstance(type, true);
				try
				{
					method.Invoke(target, null);
				}
				catch (TargetInvocationException e)
				{
					ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
			}
			finally
			{
				context.Unload();
			}
		}
	}
}
