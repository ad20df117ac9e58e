/*
 * Launches the object with an upward impulse when it starts, then keeps spawning pooled shots in
 * bursts until shooting is disabled. enableShoot and disableShoot share the curCount counter and
 * the handle of the running coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

public class BulletController : MonoBehaviour
{
	public GameObject muzzleFire;
	public GameObject explosion;
    public float damage;
    public GameObject[] detachOnDeath;
	public int weaponLevel;
	public int weaponGrade;
	public GameObject shot;
	public Transform shotSpawn;
	public AudioClip shotAudio;
	public bool bEnableShot = true;
    public float impulseForce = 10;
    int curCount;
    public int shotCount;
    public float delayPerShot;
    public float delayPerConsequence;
    Coroutine shootingRoutine;

	void Start ()
	{
		if (shotSpawn == null) {
			shotSpawn = this.gameObject.transform;
		}
        enableShoot();
		if (muzzleFire) {
			Instantiate (muzzleFire, transform.position, transform.rotation);
		}
		GetComponent<Rigidbody>().AddForce(transform.up * impulseForce, ForceMode.Impulse);

	}

	public void calcWeaponPower ()
	{		
		// Scales damage by a tenth of level and then by a tenth of grade. For example, damage 100
		// with level 10 and grade 5 gives 100 × 1.0 × 0.5 = 50, and each call compounds.
		damage *= (weaponLevel * 0.1f);
		damage *= (weaponGrade * 0.1f);
	}

    public void enableShoot () {
        curCount = shotCount;
        bEnableShot = true;
        shootingRoutine = StartCoroutine(StartShooting());
    }

    public void disableShoot () {
        bEnableShot = false;
        if (shootingRoutine != null) {
            StopCoroutine(shootingRoutine);
            shootingRoutine = null;
        }
    }

	IEnumerator StartShooting ()
	{
		while (bEnableShot) {
            PoolManager.Pools[Header.POOL_BULLET].Spawn (shot.transform, shotSpawn.position, shotSpawn.rotation);
            // Each burst spawns shotCount + 1 shots. With shotCount 2, the counter goes 2→1→0 with
            // a delayPerShot wait after each spawn; the third spawn finds 0, resets the counter
            // and waits delayPerConsequence.
            if (curCount == 0) {
                curCount = shotCount;
                yield return new WaitForSeconds(delayPerConsequence);
            } else if (curCount > 0) {
                curCount--;
                yield return new WaitForSeconds(delayPerShot);
            }
		}
	}
}
