// Stand-in for UnityEngine.Resources (Unity 4.6): text assets from StandIn.Host.ResourcesFolder, prefabs from StandIn.Host.Prefabs or placeholders, blank art.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using StandIn;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return (T)Load(path, typeof(T));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance == typeof(Object))
			{
				// A plain Load picks TextAsset when a matching file exists and GameObject
				// otherwise, so no other asset type comes back, where Unity returns whatever asset
				// sits at the path.
				systemTypeInstance = TextFile(path) != null ? typeof(TextAsset) : typeof(GameObject);
			}
			string key = systemTypeInstance.FullName + ":" + path;
			Object asset;
			if (!loaded.TryGetValue(key, out asset) || asset == null)
			{
				asset = Make(path, systemTypeInstance);
				loaded[key] = asset;
			}
			return asset;
		}

		public static ResourceRequest LoadAsync<T>(string path) where T : Object
		{
			ResourceRequest request = new ResourceRequest();
			request.loaded = Load(path, typeof(T));
			request.isDone = true;
			return request;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			// Nothing is unloaded here, and the operation is done at once.
			AsyncOperation op = new AsyncOperation();
			op.isDone = true;
			return op;
		}

		internal static void Reset()
		{
			foreach (Object asset in loaded.Values)
			{
				if (asset is GameObject)
				{
					Loop.DestroyNow(asset);
				}
			}
			loaded.Clear();
		}

		static Object Make(string path, Type type)
		{
			if (type == typeof(TextAsset))
			{
				string file = TextFile(path);
				return file == null ? null : TextAsset.FromFile(file);
			}
			if (type == typeof(GameObject))
			{
				return Prefab(path);
			}
			if (typeof(Component).IsAssignableFrom(type))
			{
				return ((GameObject)Load(path, typeof(GameObject))).GetComponent(type);
			}
			if (type.IsAbstract)
			{
				return null;
			}
			Object blank = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? (Object)Activator.CreateInstance(type, true)
				: (Object)RuntimeHelpers.GetUninitializedObject(type);
			blank.name = LastSegment(path);
			return blank;
		}

		static GameObject Prefab(string path)
		{
			string name = LastSegment(path);
			GameObject prefab = GameObject.Template(name);
			Action<GameObject> build;
			if (Host.Prefabs != null && (Host.Prefabs.TryGetValue(path, out build) || FolderRule(path, out build)))
			{
				Loop.building++;
				try
				{
					Components.Build(() => build(prefab));
				}
				finally
				{
					Loop.building--;
				}
				return prefab;
			}
			// With no builder the path still gives a placeholder object, where Unity returns null
			// for a missing resource.
			prefab.isPlaceholder = true;
			Type script = Components.FindGameScript(name);
			if (script != null)
			{
				prefab.AddComponent(script);
			}
			return prefab;
		}

		// A key "Folder/*" builds every prefab under Folder that has no key of its own.
		static bool FolderRule(string path, out Action<GameObject> build)
		{
			build = null;
			for (int slash = path.LastIndexOf('/'); slash > 0 && build == null; slash = path.LastIndexOf('/', slash - 1))
			{
				Host.Prefabs.TryGetValue(path.Substring(0, slash + 1) + "*", out build);
			}
			return build != null;
		}

		static string TextFile(string path)
		{
			if (string.IsNullOrEmpty(Host.ResourcesFolder))
			{
				return null;
			}
			string full = Path.Combine(Host.ResourcesFolder, path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir))
			{
				return null;
			}
			if (File.Exists(full))
			{
				return full;
			}
			string[] files = Directory.GetFiles(dir, Path.GetFileName(full) + ".*");
			return files.Length > 0 ? files[0] : null;
		}

		static string LastSegment(string path)
		{
			int slash = path.LastIndexOf('/');
			return slash < 0 ? path : path.Substring(slash + 1);
		}
	}
}
