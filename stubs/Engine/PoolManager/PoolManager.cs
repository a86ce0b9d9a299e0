// Stand-in for PoolManager (PathologicalGames.PoolManager, SpawnPoolsDict): the named SpawnPools, each registered as it wakes.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}

	public class SpawnPoolsDict
	{
		readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();
		internal string creating;

		public SpawnPool this[string key]
		{
			get { return pools[key]; }
		}

		// Adds a SpawnPool named poolName to owner; its instances become children of owner.
		public SpawnPool Create(string poolName, GameObject owner)
		{
			SpawnPool pool;
			creating = poolName;
			try
			{
				pool = owner.AddComponent<SpawnPool>();
			}
			finally
			{
				creating = null;
			}
			pool.poolName = poolName;
			Add(pool);
			return pool;
		}

		// Removes the pool and destroys its instances and the SpawnPool component; the owner GameObject stays.
		public bool Destroy(string poolName)
		{
			SpawnPool pool;
			if (!pools.TryGetValue(poolName, out pool))
			{
				Debug.LogError("PoolManager: a pool named " + poolName + " does not exist");
				return false;
			}
			pools.Remove(poolName);
			Object.Destroy(pool);
			return true;
		}

		public bool ContainsKey(string poolName)
		{
			return pools.ContainsKey(poolName);
		}

		public bool TryGetValue(string poolName, out SpawnPool spawnPool)
		{
			return pools.TryGetValue(poolName, out spawnPool);
		}

		internal void Add(SpawnPool pool)
		{
			SpawnPool found;
			if (!pools.TryGetValue(pool.poolName, out found) || !ReferenceEquals(found, pool))
			{
				pools.Add(pool.poolName, pool);
			}
		}

		internal void Remove(SpawnPool pool)
		{
			SpawnPool found;
			if (pools.TryGetValue(pool.poolName, out found) && ReferenceEquals(found, pool))
			{
				pools.Remove(pool.poolName);
			}
		}
	}
}
