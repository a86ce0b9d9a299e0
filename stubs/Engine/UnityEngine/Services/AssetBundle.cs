// Stand-in for UnityEngine.AssetBundle: a bundle whose content is absent; Load gives a blank asset of the type asked, prefabs through Resources.
using System;
using System.IO;

namespace UnityEngine
{
	public sealed class AssetBundle : Object
	{
		bool unloaded;

		AssetBundle()
		{
		}

		public Object mainAsset
		{
			get { return null; }
		}

		public static AssetBundle CreateFromMemoryImmediate(byte[] binary)
		{
			return new AssetBundle();
		}

		public static AssetBundleCreateRequest CreateFromMemory(byte[] binary)
		{
			AssetBundleCreateRequest request = new AssetBundleCreateRequest();
			request.assetBundle = new AssetBundle();
			request.isDone = true;
			return request;
		}

		public static AssetBundle CreateFromFile(string path)
		{
			return File.Exists(path) ? new AssetBundle() : null;
		}

		public Object Load(string name)
		{
			return Load(name, typeof(Object));
		}

		public Object Load(string name, Type type)
		{
			if (unloaded)
			{
				return null;
			}
			if (type == typeof(Object) || type == typeof(GameObject))
			{
				return Resources.Load(name);
			}
			// Other types get a new blank asset named after the request, where Unity returns the
			// bundle's stored asset.
			Object asset = (Object)Activator.CreateInstance(type == typeof(Texture) ? typeof(Texture2D) : type, true);
			asset.name = name;
			return asset;
		}

		public AssetBundleRequest LoadAsync(string name, Type type)
		{
			AssetBundleRequest request = new AssetBundleRequest();
			request.asset = Load(name, type);
			request.isDone = true;
			return request;
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			// The flag is ignored and nothing is destroyed; later Load calls give null.
			unloaded = true;
		}
	}

	public sealed class AssetBundleCreateRequest : AsyncOperation
	{
		public AssetBundle assetBundle { get; internal set; }
	}

	public sealed class AssetBundleRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}
}
