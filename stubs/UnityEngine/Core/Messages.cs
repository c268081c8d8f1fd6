// Part of the engine stand-in: finds a script's message methods by name, as the engine does, and calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Messages
	{
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> cache = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		// The most derived method of that name, private ones of base classes included.
		internal static MethodInfo Find(Type type, string name)
		{
			Dictionary<string, MethodInfo> byName;
			if (!cache.TryGetValue(type, out byName))
				cache[type] = byName = new Dictionary<string, MethodInfo>();
			MethodInfo found;
			if (byName.TryGetValue(name, out found))
				return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(Flags))
					if (m.Name == name && m.GetParameters().Length <= 2 && !m.IsGenericMethod && (found == null || m.GetParameters().Length > found.GetParameters().Length))
						found = m;
			byName[name] = found;
			return found;
		}

		internal static bool Has(Component c, string name) { return Find(c.GetType(), name) != null; }

		// Calls the message with its arguments, as many as the method takes; a coroutine it returns is started.
		internal static object Invoke(Component c, string name, params object[] args)
		{
			IEnumerator routine = Call(c, name, args) as IEnumerator;
			if (routine != null && c is MonoBehaviour)
				Engine.StartCoroutine((MonoBehaviour)c, routine);
			return routine;
		}

		internal static object Call(Component c, string name, params object[] args)
		{
			MethodInfo m = Find(c.GetType(), name);
			if (m == null)
				return null;
			ParameterInfo[] ps = m.GetParameters();
			object[] callArgs = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
			{
				object a = args != null && i < args.Length ? args[i] : null;
				if (a == null && ps[i].ParameterType.IsValueType)
					a = Activator.CreateInstance(ps[i].ParameterType);
				callArgs[i] = a;
			}
			try
			{
				return m.Invoke(c, callArgs);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			catch (ArgumentException e)
			{
				Debug.LogException(e);
			}
			return null;
		}

		// Sends to every script on the object, enabled or not; true when one had the method.
		internal static bool Send(GameObject go, string name, object arg)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.destroyed || !Has(c, name))
					continue;
				received = true;
				Invoke(c, name, arg);
			}
			return received;
		}
	}
}
