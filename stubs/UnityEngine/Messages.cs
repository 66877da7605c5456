// Stand-in for the Unity engine: messages by name (engine callbacks and SendMessage/BroadcastMessage/SendMessageUpwards).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		internal static readonly object NoArgument = new object();
		static readonly Dictionary<Type, Dictionary<string, List<MethodInfo>>> cache = new Dictionary<Type, Dictionary<string, List<MethodInfo>>>();

		// Methods of that name, any visibility, most derived first; only the ones taking no or one parameter.
		static List<MethodInfo> Methods(Type type, string name)
		{
			Dictionary<string, List<MethodInfo>> byName;
			if (!cache.TryGetValue(type, out byName))
			{
				byName = new Dictionary<string, List<MethodInfo>>();
				cache[type] = byName;
			}
			List<MethodInfo> list;
			if (byName.TryGetValue(name, out list)) return list;
			list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
			byName[name] = list;
			return list;
		}

		static bool Accepts(Type parameter, object value)
		{
			if (value == null) return !parameter.IsValueType || Nullable.GetUnderlyingType(parameter) != null;
			return parameter.IsInstanceOfType(value);
		}

		static MethodInfo Pick(Type type, string name, object arg, out object[] args)
		{
			List<MethodInfo> methods = Methods(type, name);
			args = null;
			if (arg != NoArgument)
				foreach (MethodInfo m in methods)
				{
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1 && Accepts(ps[0].ParameterType, arg))
					{
						args = new object[] { arg };
						return m;
					}
				}
			foreach (MethodInfo m in methods)
				if (m.GetParameters().Length == 0)
				{
					args = new object[0];
					return m;
				}
			if (arg == NoArgument)
				foreach (MethodInfo m in methods)
				{
					Type p = m.GetParameters()[0].ParameterType;
					args = new object[] { p.IsValueType ? Activator.CreateInstance(p) : null };
					return m;
				}
			return null;
		}

		internal static bool HasMethod(Component target, string name)
		{
			return Methods(target.GetType(), name).Count > 0;
		}

		// Calls the method; exceptions are logged and the caller goes on, as in the engine.
		// A method returning IEnumerator on a MonoBehaviour runs as a coroutine.
		internal static bool Call(Component target, string name, object arg)
		{
			object[] args;
			MethodInfo m = Pick(target.GetType(), name, arg, out args);
			if (m == null) return false;
			object result;
			try
			{
				result = m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return true;
			}
			IEnumerator routine = result as IEnumerator;
			MonoBehaviour b = target as MonoBehaviour;
			if (routine != null && b != null && !b.engineDestroyed) b.StartCoroutine(routine);
			return true;
		}

		internal static void CallEngine(MonoBehaviour target, string name)
		{
			Call(target, name, NoArgument);
		}

		internal static void CallEngine(MonoBehaviour target, string name, object arg)
		{
			Call(target, name, arg);
		}

		static bool SendTo(GameObject go, string name, object arg)
		{
			bool any = false;
			foreach (Component c in go.engineComponents.ToArray())
			{
				if (c.engineDestroyed || !go.activeInHierarchy) continue;
				if (Call(c, name, arg)) any = true;
			}
			return any;
		}

		static void NoReceiver(GameObject go, string name, SendMessageOptions options)
		{
			if (options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver! (" + go.name + ")");
		}

		internal static void Send(GameObject go, string name, object arg, SendMessageOptions options)
		{
			if (go == null || !go.activeInHierarchy) return;
			if (!SendTo(go, name, arg)) NoReceiver(go, name, options);
		}

		static bool BroadcastTo(GameObject go, string name, object arg)
		{
			if (go.engineDestroyed || !go.activeInHierarchy) return false;
			bool any = SendTo(go, name, arg);
			foreach (Transform child in go.transform.engineChildren.ToArray())
				if (BroadcastTo(child.gameObject, name, arg)) any = true;
			return any;
		}

		internal static void Broadcast(GameObject go, string name, object arg, SendMessageOptions options)
		{
			if (go == null || !go.activeInHierarchy) return;
			if (!BroadcastTo(go, name, arg)) NoReceiver(go, name, options);
		}

		internal static void Upwards(GameObject go, string name, object arg, SendMessageOptions options)
		{
			if (go == null || !go.activeInHierarchy) return;
			bool any = false;
			for (Transform t = go.transform; t != null; t = t.engineParent)
				if (!t.engineDestroyed && SendTo(t.gameObject, name, arg)) any = true;
			if (!any) NoReceiver(go, name, options);
		}
	}
}
