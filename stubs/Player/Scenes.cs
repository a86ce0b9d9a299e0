// The start's scene and prefab tables: what the unwritten scenes and prefabs held that code finds by
// name or that a job needs. "Name+Script+Script" is a root object (or "Root/Child" a child) with its scripts.
using System.Collections.Generic;
using StandIn;
using UnityEngine;

public static class Scenes
{
	static readonly Dictionary<string, string[]> scenes = new Dictionary<string, string[]>
	{
		{ "JalvedorLogo", new[] { "Logo+LogoScene" } },
		{ "Start", new[] { "SceneRoot+SceneRoot", "LoadingPanel+SceneLoading", "NetLoadingPanel+NetLoadingPanel", "UI Root" } },
		{ "Login", new[] { "Login+LoginScene+LoginUIController", "Login/GameTip+UILabel+LoginTip" } },
		{ "Lobby", new[] { "Lobby+LobbyScene+LobbyManagement" } },
	};

	static readonly Dictionary<string, string[]> prefabs = new Dictionary<string, string[]>
	{
	};

	public static void Register()
	{
		foreach (KeyValuePair<string, string[]> scene in scenes)
		{
			string[] objects = scene.Value;
			Host.Scenes[scene.Key] = () =>
			{
				Dictionary<string, GameObject> roots = new Dictionary<string, GameObject>();
				foreach (string spec in objects)
					Build(null, spec, roots);
			};
		}
		foreach (KeyValuePair<string, string[]> prefab in prefabs)
		{
			string[] objects = prefab.Value;
			Host.Prefabs[prefab.Key] = go =>
			{
				foreach (string spec in objects)
					Build(go, spec, null);
			};
		}
	}

	// Builds "Path+Script+Script" under parent, or from a scene's roots: a prefab's own scripts have an empty path.
	static void Build(GameObject parent, string spec, Dictionary<string, GameObject> roots)
	{
		string[] parts = spec.Split('+');
		GameObject go = parent;
		if (parts[0].Length > 0)
		{
			foreach (string name in parts[0].Split('/'))
			{
				GameObject child = null;
				if (go == null)
					roots.TryGetValue(name, out child);
				else if (go.transform.FindChild(name) != null)
					child = go.transform.FindChild(name).gameObject;
				if (child == null)
				{
					child = new GameObject(name);
					if (go == null)
						roots[name] = child;
					else
						child.transform.parent = go.transform;
				}
				go = child;
			}
		}
		for (int i = 1; i < parts.Length; i++)
			go.AddComponent(parts[i]);
	}
}
