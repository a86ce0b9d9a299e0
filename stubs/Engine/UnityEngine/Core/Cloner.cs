// Stand-in for Unity's Instantiate: a deep copy of the hierarchy and its serialized field values, references inside it remapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		internal static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation)
		{
			if (original == null)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject source = original as GameObject;
			if (source == null && original is Component)
			{
				source = ((Component)original).gameObject;
			}
			if (source == null)
			{
				// An object that is neither a GameObject nor a component is copied by
				// MemberwiseClone, so its reference fields (lists, nested objects) stay shared
				// with the original. Unity's Instantiate duplicates the asset's serialized data
				// instead.
				Object asset = (Object)memberwiseClone.Invoke(original, null);
				asset.name = original.name + "(Clone)";
				return asset;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> sources = new List<Component>();
			GameObject copy;
			Loop.building++;
			try
			{
				copy = Copy(source, null, map, sources);
				copy.name = source.name + "(Clone)";
				copy.transform.localScale = source.transform.localScale;
				copy.transform.position = placed ? position : source.transform.position;
				copy.transform.rotation = placed ? rotation : source.transform.rotation;
				foreach (Component c in sources)
				{
					CopyFields(c, (Component)map[c], map);
				}
			}
			finally
			{
				Loop.building--;
			}
			Loop.Refresh(copy);
			return (Object)map[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<object, object> map, List<Component> sources)
		{
			GameObject copy = new GameObject(source.name, parent);
			if (source.transform is RectTransform)
			{
				copy.UseRectTransform().rect = ((RectTransform)source.transform).rect;
			}
			copy.activeSelfFlag = source.activeSelfFlag;
			copy.layer = source.layer;
			copy.isPlaceholder = source.isPlaceholder;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed)
				{
					continue;
				}
				Component made = Components.Create(c.GetType());
				made.Attach(copy);
				copy.components.Add(made);
				map[c] = made;
				sources.Add(c);
			}
			foreach (Transform child in source.transform.children)
			{
				Copy(child.gameObject, copy.transform, map, sources);
			}
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			if (from is Behaviour)
			{
				((Behaviour)to).enabledFlag = ((Behaviour)from).enabledFlag;
			}
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (Serialized(field, engine))
					{
						field.SetValue(to, Map(field.GetValue(from), map, 0));
					}
				}
			}
		}

		static bool Serialized(FieldInfo field, bool engine)
		{
			if (field.IsNotSerialized || field.IsInitOnly || field.IsLiteral)
			{
				return false;
			}
			if (!engine && !field.IsPublic && !field.IsDefined(typeof(SerializeField), false))
			{
				return false;
			}
			return Copyable(field.FieldType);
		}

		static bool Copyable(Type type)
		{
			if (type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
			{
				return true;
			}
			if (type.IsArray)
			{
				return type.GetArrayRank() == 1 && Copyable(type.GetElementType());
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				return Copyable(type.GetGenericArguments()[0]);
			}
			return type.IsClass && type.IsSerializable && type.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(type);
		}

		static object Map(object value, Dictionary<object, object> map, int depth)
		{
			if (value == null || value is string || value.GetType().IsValueType)
			{
				return value;
			}
			object mapped;
			if (value is Object)
			{
				return map.TryGetValue(value, out mapped) ? mapped : value;
			}
			if (depth > 8)
			{
				return null;
			}
			if (value is Array)
			{
				Array from = (Array)value;
				Array to = Array.CreateInstance(from.GetType().GetElementType(), from.Length);
				for (int i = 0; i < from.Length; i++)
				{
					to.SetValue(Map(from.GetValue(i), map, depth + 1), i);
				}
				return to;
			}
			if (value is IList)
			{
				IList list = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value)
				{
					list.Add(Map(item, map, depth + 1));
				}
				return list;
			}
			Type type = value.GetType();
			object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true)
				: RuntimeHelpers.GetUninitializedObject(type);
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!field.IsNotSerialized && Copyable(field.FieldType))
					{
						field.SetValue(copy, Map(field.GetValue(value), map, depth + 1));
					}
				}
			}
			return copy;
		}
	}
}
