/*
 * Fires a one-shot piercing laser. procStartShooting shows an optional muzzle effect, enables the
 * box collider for delay seconds (0.5 by default) so anything inside it registers, then disables
 * it and returns this object to the bullet pool. The object must therefore have been spawned from
 * the bullet pool.
 */
using System.Collections;
using DarkTonic.MasterAudio;
using PathologicalGames;
using UnityEngine;

public class LaserController_Piearcing : MonoBehaviour
{
    public GameObject impactEffect;
    public GameObject muzzleEffect;

    public BoxCollider boxCollider;

    public float delay = 0.5f;

    public void procStartShooting()
	{
		StartCoroutine (StartShooting (delay));
	}
	
	IEnumerator StartShooting (float delay)
	{
        if (muzzleEffect != null)
        {
            Transform muzzle = PoolManager.Pools[Header.POOL_MUZZLE].Spawn(muzzleEffect.transform, transform.position, transform.rotation);
            PoolManager.Pools[Header.POOL_MUZZLE].Despawn(muzzle, 0.3f);
        }

        boxCollider.GetComponent<Collider>().enabled = true;

        yield return new WaitForSeconds(delay);

        boxCollider.GetComponent<Collider>().enabled = false;

        PoolManager.Pools[Header.POOL_BULLET].Despawn(gameObject.transform);
    }
}
