// Stand-in for UnityEngine.GameObject (Unity 4.6): components, activation, messages, scene-wide Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool keepOnLoad;
		internal bool isTemplate;
		internal bool isPlaceholder;
		Transform ownTransform;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, null)
		{
		}

		internal static GameObject Template(string name)
		{
			return new GameObject(name, null, true);
		}

		internal GameObject(string name, Transform parent) : this(name, parent, false)
		{
		}

		GameObject(string name, Transform parent, bool template)
		{
			this.name = name;
			isTemplate = template;
			ownTransform = new Transform();
			ownTransform.Attach(this);
			components.Add(ownTransform);
			if (parent != null)
			{
				ownTransform.SetParentRaw(parent);
			}
			else if (!template)
			{
				Loop.roots.Add(this);
			}
		}

		public Transform transform
		{
			get { return ownTransform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		/// <summary>
		/// Any value is stored here, whereas Unity logs an error for a layer outside 0 to 31.
		/// </summary>
		public int layer { get; set; }

		public bool activeSelf
		{
			get { return activeSelfFlag; }
		}

		public bool activeInHierarchy
		{
			get
			{
				Transform parent = ownTransform.parent;
				if (!activeSelfFlag)
				{
					return false;
				}
				return parent == null ? !isTemplate && !destroyed : parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value)
			{
				return;
			}
			activeSelfFlag = value;
			Loop.Refresh(this);
		}

		public GUIText guiText
		{
			get { return GetComponent<GUIText>(); }
		}

		public static GameObject Find(string name)
		{
			return Components.FindInScene(name);
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			Component c = Components.First(this, type);
			// Unity's GetComponent never adds a component. In this stub a placeholder object adds
			// the missing one whenever Components.CanAdd allows the type.
			if (c == null && isPlaceholder && Components.CanAdd(type))
			{
				c = AddComponent(type);
			}
			return c;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
			{
				if (c.GetType().Name == type)
				{
					return c;
				}
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			Components.AllInChildren(this, typeof(T), includeInactive, found);
			return found.ToArray();
		}

		public T GetComponentInParent<T>()
		{
			return (T)(object)Components.InParent(this, typeof(T));
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			return Components.Add(this, type);
		}

		// Unity's AddComponent<RectTransform>() (or a uGUI script that requires one): the Transform gives its place to a RectTransform.
		internal RectTransform UseRectTransform()
		{
			if (!(ownTransform is RectTransform))
			{
				RectTransform rect = new RectTransform();
				rect.Attach(this);
				ownTransform.MoveTo(rect);
				components[components.IndexOf(ownTransform)] = rect;
				ownTransform = rect;
			}
			return (RectTransform)ownTransform;
		}

		public Component AddComponent(string className)
		{
			Type type = Components.FindType(className);
			if (type == null)
			{
				Debug.LogError("AddComponent: no type named " + className);
				return null;
			}
			return AddComponent(type);
		}

		public void SendMessage(string methodName)
		{
			Messages.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			Messages.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			Messages.Send(this, methodName, null, false, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Messages.Send(this, methodName, value, true, options);
		}

		public void BroadcastMessage(string methodName)
		{
			Messages.Broadcast(this, methodName, null, false, SendMessageOptions.RequireReceiver);
		}

		public void BroadcastMessage(string methodName, object parameter)
		{
			Messages.Broadcast(this, methodName, parameter, true, SendMessageOptions.RequireReceiver);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			Messages.Broadcast(this, methodName, null, false, options);
		}

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			Messages.Broadcast(this, methodName, parameter, true, options);
		}
	}
}
