// Stand-in for the Unity engine (not available here): how Unity finds and calls a script's messages (Awake, Update, OnGUI, SendMessage, ...).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	// A message is a method found by name on the most-derived class first, walking up to MonoBehaviour,
	// private ones included: the first class that declares it wins (a private method hiding a base one is the
	// one called). It takes no parameter or one; a method returning IEnumerator runs as a coroutine.
	internal static class Messenger
	{
		private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> cache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		internal static MethodInfo Find(Type type, string methodName)
		{
			Dictionary<string, MethodInfo> methods;
			if (!cache.TryGetValue(type, out methods))
			{
				methods = new Dictionary<string, MethodInfo>();
				cache[type] = methods;
			}
			MethodInfo found;
			if (methods.TryGetValue(methodName, out found))
			{
				return found;
			}
			for (Type step = type; step != null && step != typeof(MonoBehaviour) && step != typeof(object); step = step.BaseType)
			{
				foreach (MethodInfo method in step.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (method.Name == methodName && !method.IsGenericMethodDefinition && method.GetParameters().Length <= 1)
					{
						found = method;
						break;
					}
				}
				if (found != null)
				{
					break;
				}
			}
			methods[methodName] = found;
			return found;
		}

		// Calls the message if the script has it; exceptions are reported and the frame goes on.
		internal static bool Send(MonoBehaviour target, string methodName, object value)
		{
			MethodInfo method = Find(target.GetType(), methodName);
			if (method == null)
			{
				return false;
			}
			object result = Call(target, method, value);
			IEnumerator routine = result as IEnumerator;
			if (routine != null && !target.engineDestroyed)
			{
				target.StartCoroutine(routine);
			}
			return true;
		}

		private static object Call(MonoBehaviour target, MethodInfo method, object value)
		{
			ParameterInfo[] parameters = method.GetParameters();
			object[] arguments = null;
			if (parameters.Length == 1)
			{
				if (value != null && !parameters[0].ParameterType.IsInstanceOfType(value))
				{
					Debug.LogError("Failed to call function " + method.Name + " of class " + target.GetType().Name + ": the argument is a " + value.GetType().Name);
					return null;
				}
				if (value == null && parameters[0].ParameterType.IsValueType)
				{
					arguments = new object[] { Activator.CreateInstance(parameters[0].ParameterType) };
				}
				else
				{
					arguments = new object[] { value };
				}
			}
			try
			{
				return method.Invoke(target, arguments);
			}
			catch (TargetInvocationException e)
			{
				EngineHost.ReportException(e.InnerException != null ? e.InnerException : e);
				return null;
			}
		}

		// SendMessage to one GameObject: every MonoBehaviour on it, disabled ones included.
		internal static bool SendToObject(GameObject target, string methodName, object value)
		{
			bool received = false;
			foreach (Component component in target.ComponentList.ToArray())
			{
				MonoBehaviour behaviour = component as MonoBehaviour;
				if (behaviour != null && !behaviour.engineDestroyed && Send(behaviour, methodName, value))
				{
					received = true;
				}
			}
			return received;
		}
	}
}
