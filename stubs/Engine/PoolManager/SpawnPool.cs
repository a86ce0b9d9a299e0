// Stand-in for PoolManager (PathologicalGames.SpawnPool, PrefabPool, PrefabsDict): spawning reuses despawned (inactive) instances, else instantiates under the pool.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public class PrefabPool
	{
		internal Transform prefab;
		public bool cullDespawned;
		internal readonly List<Transform> spawned = new List<Transform>();
		internal readonly List<Transform> despawned = new List<Transform>();

		public PrefabPool(Transform prefab)
		{
			this.prefab = prefab;
		}
	}

	public class PrefabsDict : Dictionary<string, Transform>
	{
	}

	public class SpawnPool : MonoBehaviour
	{
		public string poolName = "";
		public readonly PrefabsDict prefabs = new PrefabsDict();
		readonly Dictionary<string, PrefabPool> prefabPools = new Dictionary<string, PrefabPool>();

		// A pool placed in a scene is named after its GameObject without "Pool", unless poolName is set.
		void Awake()
		{
			if (poolName == "")
			{
				poolName = PoolManager.Pools.creating ?? gameObject.name.Replace("Pool", "");
			}
			PoolManager.Pools.Add(this);
		}

		// A destroyed pool takes its instances with it, spawned ones that were moved out from under it too.
		void OnDestroy()
		{
			PoolManager.Pools.Remove(this);
			DestroyInstances();
		}

		public void CreatePrefabPool(PrefabPool prefabPool)
		{
			if (prefabs.ContainsKey(prefabPool.prefab.name))
			{
				Debug.LogError("SpawnPool " + poolName + ": a prefab named " + prefabPool.prefab.name + " is already in the pool");
				return;
			}
			prefabs.Add(prefabPool.prefab.name, prefabPool.prefab);
			prefabPools.Add(prefabPool.prefab.name, prefabPool);
		}

		// The scene that held this pool is not written: a prefab name it doesn't know is loaded from Resources under that name
		// (the engine gives a placeholder carrying the game's script of that name) and added, as the scene's pool had it.
		public Transform Spawn(string prefabName)
		{
			if (!prefabs.ContainsKey(prefabName))
			{
				GameObject prefab = Resources.Load(prefabName) as GameObject;
				if (prefab == null)
				{
					throw new KeyNotFoundException("SpawnPool " + poolName + ": no prefab named " + prefabName);
				}
				prefab.name = prefabName;
				CreatePrefabPool(new PrefabPool(prefab.transform));
			}
			return Spawn(prefabPools[prefabName]);
		}

		Transform Spawn(PrefabPool pool)
		{
			Transform instance;
			if (pool.despawned.Count > 0)
			{
				instance = pool.despawned[0];
				pool.despawned.RemoveAt(0);
				instance.position = pool.prefab.position;
				instance.rotation = pool.prefab.rotation;
			}
			else
			{
				GameObject made = (GameObject)Instantiate(pool.prefab.gameObject, pool.prefab.position, pool.prefab.rotation);
				made.name = pool.prefab.name + (pool.spawned.Count + pool.despawned.Count + 1).ToString("000");
				instance = made.transform;
				instance.parent = transform;
			}
			pool.spawned.Add(instance);
			instance.gameObject.SetActive(true);
			return instance;
		}

		public void Despawn(Transform instance)
		{
			foreach (PrefabPool pool in prefabPools.Values)
			{
				if (pool.spawned.Remove(instance))
				{
					pool.despawned.Add(instance);
					instance.gameObject.SetActive(false);
					instance.parent = transform;
					return;
				}
			}
			Debug.LogError("SpawnPool " + poolName + ": " + instance.name + " was not spawned by this pool");
		}

		public void Despawn(Transform instance, float seconds)
		{
			StartCoroutine(DespawnAfter(instance, seconds));
		}

		IEnumerator DespawnAfter(Transform instance, float seconds)
		{
			yield return new WaitForSeconds(seconds);
			foreach (PrefabPool pool in prefabPools.Values)
			{
				if (pool.spawned.Contains(instance))
				{
					Despawn(instance);
					break;
				}
			}
		}

		internal void DestroyInstances()
		{
			foreach (PrefabPool pool in prefabPools.Values)
			{
				foreach (Transform instance in pool.spawned)
				{
					Destroy(instance.gameObject);
				}
				foreach (Transform instance in pool.despawned)
				{
					Destroy(instance.gameObject);
				}
			}
		}
	}
}
