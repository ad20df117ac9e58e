/*
 * Spawns the explodeObj effect from the explosion pool at this object's position, plays the clip
 * through MasterAudio by the clip's name, and after 0.3 seconds returns this object itself to the
 * explosion pool.
 */
using System.Collections;
using DarkTonic.MasterAudio;
using PathologicalGames;
using UnityEngine;

public class Explode : MonoBehaviour
{
    public GameObject explodeObj;
    public AudioClip explodeFx;

    public void startExplode()
    {
        StartCoroutine(startExplodeCoroutine());
    }

    IEnumerator startExplodeCoroutine()
    {
        Transform explodeParticle = PoolManager.Pools[Header.POOL_EXPLOSION].Spawn(explodeObj.gameObject.transform, transform.position, transform.rotation);
        if (explodeFx != null)
        {
            MasterAudio.PlaySound(explodeFx.name);
        }

        yield return new WaitForSeconds(0.3f);
        // Despawns this object, not the spawned effect, so this object must itself come from the
        // explosion pool, as SpawnExplodeObj spawns it.
        PoolManager.Pools[Header.POOL_EXPLOSION].Despawn(transform);
    }
}
