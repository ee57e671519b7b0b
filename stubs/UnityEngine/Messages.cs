// Stands in for the Unity engine: finding and calling messages (Awake, Update, SendMessage targets, ...) by name, private ones too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> s_cache = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
		const BindingFlags FLAGS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static MethodInfo Find(Type type, string name)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			MethodInfo found;
			if (s_cache.TryGetValue(key, out found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(FLAGS))
				{
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
					{
						found = m;
						if (m.GetParameters().Length == 0)
							break;
					}
				}
			}
			s_cache[key] = found;
			return found;
		}

		// Calls target.name(arg); a returned IEnumerator runs as a coroutine. Returns what the method returned.
		internal static object Call(MonoBehaviour target, string name, object arg, bool bCoroutine)
		{
			MethodInfo m = Find(target.GetType(), name);
			if (m == null)
				return null;
			object ret = Invoke(target, m, arg);
			if (bCoroutine && ret is IEnumerator)
				Coroutine.Start(target, (IEnumerator)ret);
			return ret;
		}

		// SendMessage: true when the component has the method.
		internal static bool Send(Component target, string name, object arg, bool bCoroutine)
		{
			MethodInfo m = Find(target.GetType(), name);
			if (m == null)
				return false;
			object ret = Invoke(target, m, arg);
			if (bCoroutine && ret is IEnumerator && target is MonoBehaviour)
				Coroutine.Start((MonoBehaviour)target, (IEnumerator)ret);
			return true;
		}

		static object Invoke(object target, MethodInfo m, object arg)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				if (arg == null && pt.IsValueType)
					arg = Activator.CreateInstance(pt);
				args = new object[] { arg };
			}
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				// Unity logs an exception thrown by a message and goes on with the frame.
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
		}
	}
}
