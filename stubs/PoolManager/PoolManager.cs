// Stand-in for PoolManager (Path-o-logical Games, asset store): PoolManager.Pools by name and
// SpawnPool, a scene component that spawns prefab copies under itself and reuses despawned ones.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    /// <summary>The live pools by name.</summary>
    public class SpawnPoolsDict
    {
        readonly Dictionary<string, SpawnPool> m_pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string poolName]
        {
            get
            {
                SpawnPool pool;
                if (!TryGetValue(poolName, out pool))
                {
                    throw new KeyNotFoundException("A Pool with the name '" + poolName + "' not found. Pools: "
                        + string.Join(", ", m_pools.Keys));
                }
                return pool;
            }
        }

        public bool TryGetValue(string poolName, out SpawnPool pool)
        {
            if (poolName != null && m_pools.TryGetValue(poolName, out pool) && pool != null)
            {
                return true;
            }
            pool = null;
            return false;
        }

        internal void Register(SpawnPool pool, string oldName)
        {
            if (!string.IsNullOrEmpty(oldName))
            {
                Remove(oldName, pool);
            }
            if (!string.IsNullOrEmpty(pool.poolName))
            {
                m_pools[pool.poolName] = pool;
            }
        }

        internal void Unregister(SpawnPool pool)
        {
            Remove(pool.poolName, pool);
        }

        /// <summary>Removes the name only while it still maps to this pool.</summary>
        void Remove(string poolName, SpawnPool pool)
        {
            SpawnPool current;
            if (poolName != null && m_pools.TryGetValue(poolName, out current) && ReferenceEquals(current, pool))
            {
                m_pools.Remove(poolName);
            }
        }
    }

    public class SpawnPool : MonoBehaviour
    {
        string m_poolName = "";
        // Prefab -> its instances; keys in registration order (nothing removes a prefab).
        readonly Dictionary<Transform, List<Transform>> m_instances = new Dictionary<Transform, List<Transform>>();
        readonly Dictionary<Transform, int> m_spawnCount = new Dictionary<Transform, int>();

        /// <summary>The name PoolManager.Pools knows this pool by (registered as soon as it is set).</summary>
        public string poolName
        {
            get { return m_poolName; }
            set
            {
                string old = m_poolName;
                m_poolName = value ?? "";
                PoolManager.Pools.Register(this, old);
            }
        }

        void Awake()
        {
            if (string.IsNullOrEmpty(m_poolName))
            {
                poolName = gameObject.name;
            }
            else
            {
                PoolManager.Pools.Register(this, null);
            }
        }

        void OnDestroy()
        {
            PoolManager.Pools.Unregister(this);
        }

        public void AddPrefab(Transform prefab)
        {
            if (prefab != null && !m_instances.ContainsKey(prefab))
            {
                m_instances.Add(prefab, new List<Transform>());
            }
        }

        public Transform Spawn(GameObject prefab, Vector3 pos, Quaternion rot)
        {
            return Spawn(prefab != null ? prefab.transform : null, pos, rot);
        }

        /// <summary>Spawns the held prefab of that name (null, with a warning, if there is none).</summary>
        public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot)
        {
            Transform prefab = null;
            foreach (Transform p in m_instances.Keys)
            {
                if (p != null && p.name == prefabName)
                {
                    prefab = p;
                    break;
                }
            }
            if (prefab == null)
            {
                Debug.LogWarning("SpawnPool " + poolName + ": no prefab named '" + prefabName + "'");
                return null;
            }
            return Spawn(prefab, pos, rot);
        }

        /// <summary>
        /// Reuses a despawned (inactive) copy of the prefab, else instantiates one under the pool;
        /// places it at pos/rot and activates it.
        /// </summary>
        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
        {
            if (prefab == null)
            {
                Debug.LogWarning("SpawnPool " + poolName + ": Spawn called with no prefab");
                return null;
            }
            AddPrefab(prefab);
            List<Transform> list = m_instances[prefab];
            list.RemoveAll(t =>
            {
                if (t != null) return false;
                m_spawnCount.Remove(t);
                return true;
            });

            Transform inst = list.Find(t => !t.gameObject.activeSelf);
            if (inst == null)
            {
                GameObject go = Instantiate(prefab.gameObject, pos, rot);
                inst = go.transform;
                inst.SetParent(transform);
                list.Add(inst);
            }
            inst.position = pos;
            inst.rotation = rot;
            m_spawnCount[inst] = SpawnCount(inst) + 1;
            inst.gameObject.SetActive(true);
            return inst;
        }

        /// <summary>True if this pool made the instance and it is out (active).</summary>
        public bool IsSpawned(Transform instance)
        {
            return instance != null && m_spawnCount.ContainsKey(instance) && instance.gameObject.activeSelf;
        }

        /// <summary>Deactivates an instance this pool spawned; anything else is left alone with a warning.</summary>
        public void Despawn(Transform instance)
        {
            if (!Owns(instance))
            {
                return;
            }
            instance.gameObject.SetActive(false);
        }

        /// <summary>Despawns the instance after seconds of game time, unless it was despawned and spawned again meanwhile.</summary>
        public void Despawn(Transform instance, float seconds)
        {
            if (!Owns(instance))
            {
                return;
            }
            if (seconds <= 0f)
            {
                Despawn(instance);
                return;
            }
            StartCoroutine(DespawnAfter(instance, seconds, SpawnCount(instance)));
        }

        IEnumerator DespawnAfter(Transform instance, float seconds, int spawnCount)
        {
            yield return new WaitForSeconds(seconds);
            if (instance != null && SpawnCount(instance) == spawnCount)
            {
                instance.gameObject.SetActive(false);
            }
        }

        int SpawnCount(Transform instance)
        {
            int n;
            return m_spawnCount.TryGetValue(instance, out n) ? n : 0;
        }

        bool Owns(Transform instance)
        {
            if (instance == null)
            {
                Debug.LogWarning("SpawnPool " + poolName + ": Despawn called with no instance");
                return false;
            }
            if (!m_spawnCount.ContainsKey(instance))
            {
                Debug.LogWarning("SpawnPool " + poolName + ": " + instance.name + " was not spawned by this pool; left alone");
                return false;
            }
            return true;
        }
    }
}
