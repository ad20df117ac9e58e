/*
 * Runs the same lock-on-then-fire cycle as the targeted weapon, with three differences. It seeks
 * the object tagged playerBody, it looks that object up only at Start, and it sets bullet velocity
 * on a 3D Rigidbody instead of a 2D one.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
using DarkTonic.MasterAudio;

public class EnemyTargetWeaponController_Expolde : MonoBehaviour {

	GameObject player;
	public GameObject targetMark;
	public GameObject shot;
	public Transform shotSpawn;
	public AudioClip shotAudio;
	public int shotCount;
	public float bulletSpeed;
	public float firstShotDelay;
	public float delayPerShot;
	public float delayPerConsequence;
	public float delayPerLockOn;
	public float delayBtwLockOnNFire;

	Coroutine lockOnFireRoutine;


	// Use this for initialization
	void Start () {
		if (shotSpawn == null) {
			shotSpawn = gameObject.transform;
		}

		player = GameObject.FindGameObjectWithTag ("playerBody");
		startShoot ();
	}

	public void startShoot() {
		// This never retries the lookup, so if no playerBody existed at Start, every call only
		// logs.
		if (player != null) {
			lockOnFireRoutine = StartCoroutine (StartLockOnFire ());
		} else {
			Debug.Log ("=======> PlayerBody == null ");
		}
	}

	public void stopShoot() {
		// Clearing the handle lets a later startShoot begin a fresh cycle, and makes repeat calls
		// do nothing.
		if (lockOnFireRoutine != null) {
			StopCoroutine (lockOnFireRoutine);
			lockOnFireRoutine = null;
		}
	}

	IEnumerator StartLockOnFire() {

		Vector3[] position = new Vector3[shotCount];

		yield return new WaitForSeconds (firstShotDelay);
		
		while (true) {
			for (int i = 0; i < shotCount; i++) {
				position[i] = player.transform.position;
				Transform targetMarkObj = PoolManager.Pools [Header.POOL_PARTICLE].Spawn (targetMark.transform, position[i], shotSpawn.rotation);
				// The mark stays one second past the lock-on wait, covering the start of firing.
				PoolManager.Pools[Header.POOL_PARTICLE].Despawn(targetMarkObj, delayBtwLockOnNFire + 1.0f);
				yield return new WaitForSeconds (delayPerShot);
			}
			
			yield return new WaitForSeconds (delayBtwLockOnNFire);
			
			for (int i = 0; i < shotCount; i++) {
				MasterAudio.PlaySound ("UL_Short_burst_21");
				shotSpawn.transform.LookAt( position[i], Vector3.up);
				Transform bullet = PoolManager.Pools [Header.POOL_BULLET].Spawn (shot.transform, shotSpawn.position, shotSpawn.rotation);
				// Speed is bulletSpeed along the line from the spawn point to the stored mark. A
				// mark 4 units away at speed 8 is reached in 0.5 seconds.
				bullet.GetComponent<Rigidbody>().velocity = ( position[i] - bullet.position).normalized * bulletSpeed;
				
				yield return new WaitForSeconds (delayPerShot);
			}
			yield return new WaitForSeconds (delayPerConsequence);
			
		}
	}
}
