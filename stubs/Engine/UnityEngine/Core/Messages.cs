// Stand-in for Unity's SendMessage/BroadcastMessage/SendMessageUpwards: by reflection, 0 or 1 argument, inactive objects skipped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> cache = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();

		internal static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = go.activeInHierarchy && Deliver(go, name, value, hasValue);
			Check(received, go, name, options);
		}

		internal static void Broadcast(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = go.activeInHierarchy && DeliverDown(go, name, value, hasValue);
			Check(received, go, name, options);
		}

		internal static void Upwards(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			for (Transform t = go.transform; t != null; t = t.parent)
			{
				if (t.gameObject.activeInHierarchy && Deliver(t.gameObject, name, value, hasValue))
				{
					received = true;
				}
			}
			Check(received, go, name, options);
		}

		static void Check(bool received, GameObject go, string name, SendMessageOptions options)
		{
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + name + " has no receiver! (" + go.name + ")");
			}
		}

		static bool DeliverDown(GameObject go, string name, object value, bool hasValue)
		{
			bool received = Deliver(go, name, value, hasValue);
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.gameObject.activeSelfFlag && !child.destroyed && DeliverDown(child.gameObject, name, value, hasValue))
				{
					received = true;
				}
			}
			return received;
		}

		static bool Deliver(GameObject go, string name, object value, bool hasValue)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed)
				{
					continue;
				}
				object[] args;
				MethodInfo method = Pick(mb.GetType(), name, value, out args);
				if (method != null)
				{
					received = true;
					object result = Loop.Invoke(mb, method, args);
					if (result is IEnumerator)
					{
						Coroutines.Start(mb, (IEnumerator)result, null);
					}
				}
			}
			return received;
		}

		internal static MethodInfo Pick(Type type, string name, object value, out object[] args)
		{
			MethodInfo none = null;
			MethodInfo one = null;
			foreach (MethodInfo m in Candidates(type, name))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0)
				{
					none = none ?? m;
				}
				else if (one == null && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
				{
					one = m;
				}
				else if (one == null && value == null)
				{
					one = m;
				}
			}
			// With no argument and no parameterless overload, the one-parameter method is still
			// called, with null or a default such as 0. Unity instead reports that the function
			// requires a parameter.
			if (one != null && (value != null || none == null))
			{
				Type p = one.GetParameters()[0].ParameterType;
				args = new object[] { value ?? (p.IsValueType ? Activator.CreateInstance(p) : null) };
				return one;
			}
			args = null;
			return none;
		}

		static MethodInfo[] Candidates(Type type, string name)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			MethodInfo[] found;
			if (!cache.TryGetValue(key, out found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters)
						{
							list.Add(m);
						}
					}
				}
				found = list.ToArray();
				cache[key] = found;
			}
			return found;
		}
	}
}
