// Stand-in for PoolManager (PathologicalGames): named pools whose Spawn makes a live copy of a prefab.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    public class SpawnPoolsDict : Dictionary<string, SpawnPool>
    {
        public SpawnPool Create(string poolName)
        {
            var pool = new SpawnPool();
            Add(poolName, pool);
            return pool;
        }
    }

    public class SpawnPool
    {
        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
        {
            return Object.Instantiate(prefab, pos, rot);
        }
    }
}
