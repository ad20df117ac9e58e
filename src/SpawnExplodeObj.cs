/*
 * spawnExplode spawns explodeObj from the explosion pool at this position and starts its Explode,
 * which plays its own effect and despawns itself. It then finds the UbhBullet on or above this
 * object's parent and releases that bullet back to UbhObjectPool.
 */
using UnityEngine;
using PathologicalGames;

public class SpawnExplodeObj : MonoBehaviour
{
    public GameObject explodeObj;

    public void spawnExplode()
    {
        Transform explodeParticle = PoolManager.Pools[Header.POOL_EXPLOSION].Spawn(explodeObj.gameObject.transform, transform.position, transform.rotation);

        explodeParticle.GetComponent<Explode>().startExplode();

        //기존 탄막 제거
        UbhBullet ubhBullet = transform.parent.GetComponentInParent<UbhBullet>();
        // The lookup above starts at transform.parent itself, so that parent must exist; a null
        // result means there is no bullet to release.
        if (ubhBullet != null)
        {
            UbhSingletonMonoBehavior<UbhObjectPool>.instance.ReleaseBullet(ubhBullet, false);
        }
        
    }
}
