// Stand-in for Unity's component lookup and AddComponent, the serialized-reference and placeholder rules (DESIGN.md), and GameObject.Find.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Components
	{
		static readonly Dictionary<string, Type> typesByName = new Dictionary<string, Type>();
		static int fillDepth;
		// Scripts added while a scene or a prefab is built: their references are filled when the build
		// ends, as Unity resolves a scene's references together.
		static List<MonoBehaviour> unfilled;

		internal static void Build(Action build)
		{
			List<MonoBehaviour> outer = unfilled;
			unfilled = new List<MonoBehaviour>();
			try
			{
				build();
			}
			finally
			{
				List<MonoBehaviour> added = unfilled;
				unfilled = outer;
				foreach (MonoBehaviour script in added)
				{
					Fill(script);
				}
			}
		}

		internal static bool CanAdd(Type type)
		{
			return typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.ContainsGenericParameters && (!typeof(Transform).IsAssignableFrom(type) || type == typeof(RectTransform))
				&& type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour);
		}

		internal static bool IsGameScript(Type type)
		{
			return typeof(MonoBehaviour).IsAssignableFrom(type) && type.Assembly != typeof(Object).Assembly;
		}

		internal static Component First(GameObject go, Type type)
		{
			foreach (Component c in go.components)
			{
				if (type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		internal static Component InChildren(GameObject go, Type type, bool includeInactive)
		{
			Component found = FirstInChildren(go, type, includeInactive);
			// Unity's GetComponentInChildren returns null on a miss. Here, an object marked
			// isPlaceholder gets the component added and returned instead.
			if (found == null && go.isPlaceholder && CanAdd(type))
			{
				return go.AddComponent(type);
			}
			return found;
		}

		internal static Component FirstInChildren(GameObject go, Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			AllInChildren(go, type, includeInactive, found);
			return found.Count > 0 ? found[0] : null;
		}

		internal static void AllInChildren<T>(GameObject go, Type type, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !go.activeInHierarchy)
			{
				return;
			}
			foreach (Component c in go.components)
			{
				if (type.IsInstanceOfType(c))
				{
					found.Add((T)(object)c);
				}
			}
			foreach (Transform child in go.transform.children)
			{
				AllInChildren(child.gameObject, type, includeInactive, found);
			}
		}

		internal static Component InParent(GameObject go, Type type)
		{
			for (Transform t = go.transform; t != null; t = t.parent)
			{
				if (t.gameObject.activeInHierarchy)
				{
					Component c = First(t.gameObject, type);
					if (c != null)
					{
						return c;
					}
				}
			}
			// When no active object up the chain has the component, a placeholder gets one added,
			// where Unity returns null.
			return go.isPlaceholder && CanAdd(type) ? go.AddComponent(type) : null;
		}

		internal static Component Add(GameObject go, Type type)
		{
			if (type == typeof(Transform))
			{
				return go.transform;
			}
			if (type == typeof(RectTransform))
			{
				return go.UseRectTransform();
			}
			if (!CanAdd(type))
			{
				Debug.LogError("AddComponent: " + type + " is not a component that can be added");
				return null;
			}
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				// Only the first type of each RequireComponent is read. Unity also adds the second
				// and third types the attribute names.
				Type needed = require.m_Type0;
				if (needed != null && First(go, needed) == null && CanAdd(needed))
				{
					Add(go, needed);
				}
			}
			Component c = Create(type);
			c.Attach(go);
			go.components.Add(c);
			if (IsGameScript(type))
			{
				if (unfilled != null)
				{
					unfilled.Add((MonoBehaviour)c);
				}
				else
				{
					Fill((MonoBehaviour)c);
				}
			}
			if (c is MonoBehaviour)
			{
				Loop.Refresh((MonoBehaviour)c);
			}
			return c;
		}

		// Unity makes a script that has no parameterless constructor all the same: the nearest base
		// class's constructor runs.
		internal static Component Create(Type type)
		{
			Component c = (Component)RuntimeHelpers.GetUninitializedObject(type);
			for (Type t = type; t != null; t = t.BaseType)
			{
				ConstructorInfo constructor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				if (constructor != null)
				{
					constructor.Invoke(c, null);
					break;
				}
			}
			return c;
		}

		/// <summary>
		/// Fills a game script's null serialized GameObject and component fields, which Unity never
		/// does. A game-script type is looked up nearest first and then under every scene root.
		/// Other types get a child object named after the field, marked as a placeholder. In Unity,
		/// an unassigned reference stays null.
		/// </summary>
		static void Fill(MonoBehaviour script)
		{
			if (fillDepth >= 3)
			{
				return;
			}
			fillDepth++;
			try
			{
				for (Type t = script.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
				{
					foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						Type ft = field.FieldType;
						bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField), false);
						bool reference = ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft);
						if (serialized && reference && !field.IsNotSerialized && !field.IsInitOnly && field.GetValue(script) == null)
						{
							object value = Reference(script, field.Name, ft);
							if (value != null)
							{
								field.SetValue(script, value);
							}
						}
						// Unity's serializer never leaves a serialized array or list null.
						bool list = ft.IsArray || (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>));
						if (serialized && list && !field.IsNotSerialized && !field.IsInitOnly && field.GetValue(script) == null)
						{
							field.SetValue(script, ft.IsArray ? Array.CreateInstance(ft.GetElementType(), 0) : Activator.CreateInstance(ft));
						}
					}
				}
			}
			finally
			{
				fillDepth--;
			}
		}

		static object Reference(MonoBehaviour script, string fieldName, Type type)
		{
			if (IsGameScript(type))
			{
				GameObject own = script.transform.root.gameObject;
				Component found = null;
				// The nearest one: under the script's own object first, then under each parent in turn.
				for (Transform t = script.transform; t != null && found == null; t = t.parent)
				{
					found = FirstInChildren(t.gameObject, type, true);
				}
				foreach (GameObject root in own.isTemplate ? new GameObject[0] : Loop.roots.ToArray())
				{
					found = found ?? FirstInChildren(root, type, true);
				}
				if (found != null)
				{
					return found;
				}
			}
			if (type != typeof(GameObject) && type != typeof(Transform) && !CanAdd(type))
			{
				return null;
			}
			// A direct child already named after the field is reused; otherwise a new child is
			// created under the script's object. Either way it becomes a placeholder.
			Transform named = script.transform.FindChild(fieldName);
			GameObject child = named != null ? named.gameObject : new GameObject(fieldName, script.transform);
			child.isPlaceholder = true;
			if (type == typeof(GameObject))
			{
				return child;
			}
			return child.GetComponent(type);
		}

		internal static Type FindType(string name)
		{
			Type found;
			if (!typesByName.TryGetValue(name, out found))
			{
				foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
				{
					Type t = assembly.GetType(name, false);
					if (t == null)
					{
						foreach (Type candidate in Types(assembly))
						{
							if (candidate.Name == name)
							{
								t = candidate;
								break;
							}
						}
					}
					if (t != null && typeof(Component).IsAssignableFrom(t) && (found == null || found.Assembly == typeof(Object).Assembly))
					{
						found = t;
					}
				}
				typesByName[name] = found;
			}
			return found;
		}

		internal static Type FindGameScript(string name)
		{
			Type t = FindType(name);
			return t != null && IsGameScript(t) && !t.IsAbstract ? t : null;
		}

		static Type[] Types(Assembly assembly)
		{
			try
			{
				return assembly.GetTypes();
			}
			catch (ReflectionTypeLoadException e)
			{
				return Array.FindAll(e.Types, t => t != null);
			}
		}

		internal static GameObject FindInScene(string name)
		{
			string path = name.TrimStart('/');
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			string rest = slash < 0 ? null : path.Substring(slash + 1);
			List<GameObject> candidates = new List<GameObject>();
			foreach (GameObject root in Loop.roots)
			{
				if (name.StartsWith("/"))
				{
					candidates.Add(root);
				}
				else
				{
					Walk(root, candidates);
				}
			}
			foreach (GameObject go in candidates)
			{
				if (go.name == first && go.activeInHierarchy)
				{
					Transform t = rest == null ? go.transform : go.transform.Find(rest);
					if (t != null && t.gameObject.activeInHierarchy)
					{
						return t.gameObject;
					}
				}
			}
			return null;
		}

		static void Walk(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform child in go.transform.children)
			{
				Walk(child.gameObject, list);
			}
		}
	}
}
