using UnityEngine;
using PathologicalGames;

/// <summary>
/// Returns its object to the pool that spawned it (or destroys it when no pool did) lifeTime
/// seconds after it is enabled; resetTimer starts the count again.
/// </summary>
public class SelfDestructByTime : MonoBehaviour
{
	public float lifeTime = 1.5f;

	/// <summary>
	/// Pool to return to; when empty, the pool above the object or the game's pools that spawned it.
	/// </summary>
	public string poolName;

	float elapsed;

	void OnEnable()
	{
		resetTimer();
	}

	public void resetTimer()
	{
		elapsed = 0f;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < lifeTime) {
			return;
		}
		elapsed = 0f;

		SpawnPool pool = findPool();
		if (pool != null) {
			pool.Despawn(transform);
		} else {
			Destroy(gameObject);
		}
	}

	SpawnPool findPool()
	{
		SpawnPool pool;
		if (!string.IsNullOrEmpty(poolName) && PoolManager.Pools.TryGetValue(poolName, out pool) && pool.IsSpawned(transform)) {
			return pool;
		}

		// Pooled instances sit under their SpawnPool unless something reparented them.
		pool = transform.GetComponentInParent<SpawnPool>();
		if (pool != null && pool.IsSpawned(transform)) {
			return pool;
		}

		string[] poolNames = { Header.POOL_EXPLOSION, Header.POOL_PARTICLE, Header.POOL_BULLET, Header.POOL_MUZZLE,
			Header.POOL_ITEM, Header.POOL_ENEMY, Header.POOL_HAZARD, Header.POOL_CLOUD, Header.POOL_DRONE };
		for (int i = 0; i < poolNames.Length; i++) {
			if (PoolManager.Pools.TryGetValue(poolNames[i], out pool) && pool.IsSpawned(transform)) {
				return pool;
			}
		}
		return null;
	}
}
