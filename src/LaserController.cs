/*
 * Fires a repeating hitscan laser. A coroutine calls shootLaser in bursts, and each shot raycasts
 * along the object's forward axis against one layer, stretches a box collider to the hit distance
 * and enables it only while something is hit. Start builds the layer mask and begins shooting;
 * disableShoot ends the loop. Muzzle and impact effects come from the muzzle pool and are
 * despawned after half a second.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
using DarkTonic.MasterAudio;

public class LaserController : MonoBehaviour
{
	
	public bool piearce;
	public int damage = 3;
    public float waitTime = 0.3f;

	public BoxCollider boxCollider;

	public GameObject impactEffect;
	public GameObject muzzleEffect;

    public bool bEnableShot = true;

    private int curCount;
    public int shotCount;
    public float delayPerShot;
    public float delayPerConsequence;
    public GameObject shotSpawn;

	public int targetLayer = Header.TARGET_LAYER;
	int layerMask;
	Coroutine shootRoutine;

	void Start ()
	{
		if(shotSpawn ==null)
		{
			shotSpawn = gameObject;
		}

		// One bit per layer, so targetLayer 8 gives 256 and the raycast sees that layer only.
		layerMask =  1 << targetLayer;

		enableShoot ();

	}

	public void enableShoot()
	{
		// Resets the burst count so each enable starts a full burst.
		curCount = shotCount;

		bEnableShot = true;
		// Each call starts another loop and shootRoutine keeps only the latest one, though any
		// loop exits at its next check once bEnableShot is false.
		shootRoutine = StartCoroutine(StartShooting());
	}

	public void disableShoot()
	{
		// Stops the running loop at once, in its current wait, and the last hit's collider.
		bEnableShot = false;
		if (shootRoutine != null) StopCoroutine(shootRoutine);
		boxCollider.GetComponent<Collider>().enabled = false;
	}

    IEnumerator StartShooting()
    {
        while (bEnableShot)
        {
            
			shootLaser ();

            // With shotCount 3, shots one to three count curCount down to 0 with delayPerShot
            // waits, and the fourth shot resets it and waits delayPerConsequence, so a burst is
            // shotCount + 1 shots.
            if (curCount == 0)
			{
                curCount = shotCount;
                yield return new WaitForSeconds(delayPerConsequence);
			}
			else if(curCount > 0)
			{
                curCount--;
                yield return new WaitForSeconds(delayPerShot);
            }
        }
    }

	public void shootLaser()
	{
		// Every shot starts with the collider off, so a miss leaves it disabled.
		boxCollider.GetComponent<Collider>().enabled = false;
 	
		if(muzzleEffect)
		{
            Transform muzzle = PoolManager.Pools[Header.POOL_MUZZLE].Spawn(muzzleEffect.transform, transform.position, transform.rotation);
            PoolManager.Pools[Header.POOL_MUZZLE].Despawn(muzzle, 0.5f);
		}

		Vector3 fwd = transform.TransformDirection (Vector3.forward);
		RaycastHit hit;
		
		if (Physics.Raycast(transform.position, fwd, out hit, Mathf.Infinity, layerMask))
		{
			Vector3 newSize = boxCollider.size;
			// Only the y length changes, so a hit 12 units away makes the box 12 long on y,
			// centred on its own origin by the next line.
			newSize.Set(boxCollider.size.x, hit.distance, boxCollider.size.z);
			boxCollider.size = newSize;
			
			boxCollider.center = Vector3.zero;
			boxCollider.GetComponent<Collider>().enabled = true;
			
			if(impactEffect)
			{
				// The impact effect sits at the hit point, turned like the object that was hit.
				Transform impact = PoolManager.Pools[Header.POOL_MUZZLE].Spawn(impactEffect.transform, hit.point, hit.transform.rotation);
				PoolManager.Pools[Header.POOL_MUZZLE].Despawn(impact, 0.5f);
			}
		}
		else
		{
			boxCollider.GetComponent<Collider>().enabled = false;
		}
	}
	
	void OnTriggerEnter(Collider other) 
	{
	}
}
