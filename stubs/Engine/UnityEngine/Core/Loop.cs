// Stand-in for the Unity player loop: Awake/OnEnable/Start/FixedUpdate/Update/LateUpdate/OnDisable/OnDestroy, Destroy at frame end.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using StandIn;

namespace UnityEngine
{
	internal static class Loop
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static int frame;
		internal static double clock;
		internal static int building;
		static double fixedClock;
		static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();

		internal static void Step(float deltaTime)
		{
			frame++;
			Time.unscaledDelta = deltaTime;
			Time.scaledDelta = deltaTime * Time.timeScale;
			Time.unscaledTotal += deltaTime;
			clock += Time.scaledDelta;
			Action action;
			while (Host.posted.TryDequeue(out action))
			{
				Protect(action);
			}
			Levels.RunPending();
			List<MonoBehaviour> live = Live();
			foreach (MonoBehaviour mb in live)
			{
				if (!mb.started && mb.onEnabled && !mb.destroyed)
				{
					mb.started = true;
					Call(mb, Hooks.Of(mb).Start);
				}
			}
			// Catch-up fixed steps are not capped here, while Unity limits them through
			// Time.maximumDeltaTime.
			while (Time.fixedDeltaTime > 0f && fixedClock + Time.fixedDeltaTime <= clock)
			{
				fixedClock += Time.fixedDeltaTime;
				Time.inFixedUpdate = true;
				Phase(live, "FixedUpdate");
				Time.inFixedUpdate = false;
			}
			Phase(live, "Update");
			Coroutines.Tick();
			Invokes.Tick();
			Phase(live, "LateUpdate");
			RunDestroys();
		}

		static void Phase(List<MonoBehaviour> live, string name)
		{
			foreach (MonoBehaviour mb in live)
			{
				if (mb.started && mb.onEnabled && !mb.destroyed)
				{
					Call(mb, Hooks.Of(mb).Get(name));
				}
			}
		}

		static List<MonoBehaviour> Live()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject root in roots.ToArray())
			{
				Collect(root, list);
			}
			return list;
		}

		static void Collect(GameObject go, List<MonoBehaviour> list)
		{
			if (!go.activeSelfFlag)
			{
				return;
			}
			foreach (Component c in go.components)
			{
				if (c is MonoBehaviour)
				{
					list.Add((MonoBehaviour)c);
				}
			}
			foreach (Transform child in go.transform.children)
			{
				Collect(child.gameObject, list);
			}
		}

		internal static void Refresh(GameObject go)
		{
			if (building > 0)
			{
				return;
			}
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour)
				{
					Refresh((MonoBehaviour)c);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				Refresh(child.gameObject);
			}
		}

		internal static void Refresh(Behaviour behaviour)
		{
			MonoBehaviour mb = behaviour as MonoBehaviour;
			if (mb == null || building > 0 || mb.destroyed)
			{
				return;
			}
			GameObject go = mb.gameObject;
			if (go.activeInHierarchy && !mb.awoken)
			{
				mb.awoken = true;
				Call(mb, Hooks.Of(mb).Awake);
			}
			bool on = mb.awoken && mb.enabledFlag && go.activeInHierarchy && !mb.destroyed;
			if (on && !mb.onEnabled)
			{
				mb.onEnabled = true;
				Call(mb, Hooks.Of(mb).OnEnable);
			}
			else if (!on && mb.onEnabled)
			{
				mb.onEnabled = false;
				Call(mb, Hooks.Of(mb).OnDisable);
			}
			if (!go.activeInHierarchy)
			{
				Coroutines.StopAll(mb);
			}
		}

		/// <summary>
		/// Any hook that returns an IEnumerator is started as a coroutine here, Awake and Update
		/// included. Unity allows this for Start but rejects it for Awake and Update.
		/// </summary>
		internal static void Call(MonoBehaviour mb, MethodInfo method)
		{
			if (method == null)
			{
				return;
			}
			object result = Invoke(mb, method, null);
			if (result is IEnumerator)
			{
				Coroutines.Start(mb, (IEnumerator)result, null);
			}
		}

		internal static object Invoke(object target, MethodInfo method, object[] args)
		{
			try
			{
				return method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
			catch (Exception e)
			{
				Debug.LogError(e);
			}
			return null;
		}

		internal static void Protect(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				Debug.LogError(e);
			}
		}

		internal static void DestroyLater(Object obj, float delay)
		{
			doomed.Add(new KeyValuePair<Object, double>(obj, clock + delay));
		}

		static void RunDestroys()
		{
			foreach (KeyValuePair<Object, double> entry in doomed.ToArray())
			{
				if (entry.Value <= clock + 1e-6)
				{
					doomed.Remove(entry);
					DestroyNow(entry.Key);
				}
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null || obj.dying)
			{
				return;
			}
			obj.dying = true;
			GameObject go = obj as GameObject;
			Component component = obj as Component;
			if (go != null)
			{
				Disable(go);
				Ending(go);
				Transform parent = go.transform.parent;
				if (parent != null)
				{
					parent.children.Remove(go.transform);
				}
				roots.Remove(go);
				Kill(go);
			}
			else if (component is Transform)
			{
				Debug.LogError("Destroying the transform component is not allowed.");
			}
			else if (component != null)
			{
				MonoBehaviour mb = component as MonoBehaviour;
				if (mb != null)
				{
					if (mb.onEnabled)
					{
						mb.onEnabled = false;
						Call(mb, Hooks.Of(mb).OnDisable);
					}
					if (mb.awoken)
					{
						Call(mb, Hooks.Of(mb).OnDestroy);
					}
					Coroutines.StopAll(mb);
					Invokes.Cancel(mb, null);
				}
				component.gameObject.components.Remove(component);
				component.destroyed = true;
			}
			else
			{
				obj.destroyed = true;
			}
		}

		static void Disable(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.onEnabled)
				{
					mb.onEnabled = false;
					Call(mb, Hooks.Of(mb).OnDisable);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				Disable(child.gameObject);
			}
		}

		static void Ending(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.awoken && !mb.destroyed)
				{
					Call(mb, Hooks.Of(mb).OnDestroy);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				Ending(child.gameObject);
			}
		}

		static void Kill(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components)
			{
				c.destroyed = true;
				if (c is MonoBehaviour)
				{
					Coroutines.StopAll((MonoBehaviour)c);
					Invokes.Cancel((MonoBehaviour)c, null);
				}
			}
			foreach (Transform child in go.transform.children)
			{
				Kill(child.gameObject);
			}
		}

		internal static void Reset()
		{
			building = 0;
			for (int pass = 0; pass < 3 && roots.Count > 0; pass++)
			{
				foreach (GameObject root in roots.ToArray())
				{
					DestroyNow(root);
				}
			}
			roots.Clear();
			doomed.Clear();
			Coroutines.Clear();
			Invokes.Clear();
			Levels.Reset();
			Resources.Reset();
			Time.Reset();
			frame = 0;
			clock = 0;
			fixedClock = 0;
		}
	}

	internal sealed class Hooks
	{
		static readonly Dictionary<Type, Hooks> cache = new Dictionary<Type, Hooks>();
		readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal MethodInfo Awake;
		internal MethodInfo OnEnable;
		internal MethodInfo Start;
		internal MethodInfo OnDisable;
		internal MethodInfo OnDestroy;

		internal static Hooks Of(MonoBehaviour mb)
		{
			Type type = mb.GetType();
			Hooks hooks;
			if (!cache.TryGetValue(type, out hooks))
			{
				hooks = new Hooks();
				foreach (string name in new[] { "Awake", "OnEnable", "Start", "FixedUpdate", "Update", "LateUpdate", "OnDisable", "OnDestroy" })
				{
					hooks.methods[name] = Find(type, name);
				}
				hooks.Awake = hooks.methods["Awake"];
				hooks.OnEnable = hooks.methods["OnEnable"];
				hooks.Start = hooks.methods["Start"];
				hooks.OnDisable = hooks.methods["OnDisable"];
				hooks.OnDestroy = hooks.methods["OnDestroy"];
				cache[type] = hooks;
			}
			return hooks;
		}

		internal MethodInfo Get(string name)
		{
			return methods[name];
		}

		static MethodInfo Find(Type type, string name)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null)
				{
					return m;
				}
			}
			return null;
		}
	}

	internal static class Levels
	{
		sealed class Pending
		{
			internal string name;
			internal bool additive;
			internal AsyncOperation op;
		}

		static readonly List<string> names = new List<string>();
		static readonly List<Pending> pending = new List<Pending>();
		internal static int loadedIndex;
		internal static string loadedName;

		/// <summary>
		/// Every request, async or not, is queued and fully loaded in one pass at the start of the
		/// next Step, and isDone is set then. Unity's LoadLevelAsync spreads loading over several
		/// frames.
		/// </summary>
		internal static AsyncOperation Request(string name, bool additive)
		{
			AsyncOperation op = new AsyncOperation();
			if (name == null || Host.Scenes == null || !Host.Scenes.ContainsKey(name))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				op.isDone = true;
				return op;
			}
			Pending p = new Pending();
			p.name = name;
			p.additive = additive;
			p.op = op;
			pending.Add(p);
			return op;
		}

		internal static string NameOf(int index)
		{
			return index >= 0 && index < names.Count ? names[index] : null;
		}

		internal static void RunPending()
		{
			Pending[] now = pending.ToArray();
			pending.Clear();
			foreach (Pending p in now)
			{
				Load(p);
			}
		}

		static void Load(Pending p)
		{
			if (!p.additive)
			{
				foreach (GameObject root in Loop.roots.ToArray())
				{
					if (!root.keepOnLoad)
					{
						Loop.DestroyNow(root);
					}
				}
				if (!names.Contains(p.name))
				{
					names.Add(p.name);
				}
				// loadedIndex is the order in which this stub first loaded each scene, not the
				// build-settings index Unity reports.
				loadedIndex = names.IndexOf(p.name);
				loadedName = p.name;
			}
			Loop.building++;
			try
			{
				Loop.Protect(() => Components.Build(Host.Scenes[p.name]));
			}
			finally
			{
				Loop.building--;
			}
			foreach (GameObject root in Loop.roots.ToArray())
			{
				Loop.Refresh(root);
			}
			p.op.isDone = true;
		}

		internal static void Reset()
		{
			pending.Clear();
			names.Clear();
			loadedIndex = 0;
			loadedName = null;
		}
	}
}
