/*
 * Repeatedly marks the player's position and then fires at those marks. Each cycle records
 * shotCount positions at delayPerShot intervals, putting a pooled target mark at each. It then
 * waits delayBtwLockOnNFire, fires one pooled bullet at each stored position in order, and rests
 * for delayPerConsequence. startShoot and stopShoot control the cycle through the stored coroutine
 * handle.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
using DarkTonic.MasterAudio;

public class EnemyTargetWeaponController : MonoBehaviour {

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

		player = GameObject.FindGameObjectWithTag ("PlayerHitPoint");
		startShoot ();
	}
	
	/// <summary>
	/// Looks the player up again if Start missed it, so a later call can still begin firing.
	/// </summary>
	public void startShoot() {
		if (player == null) {
			player = GameObject.FindGameObjectWithTag ("PlayerHitPoint");
		}
		if (player != null) {
			lockOnFireRoutine = StartCoroutine (StartLockOnFire ());
		} else {
			Debug.Log ("=======> PlayerBody == null ");
		}
	}

	public void stopShoot() {
			if (lockOnFireRoutine != null) {
				StopCoroutine (lockOnFireRoutine);
				lockOnFireRoutine = null;
			}
	}

	IEnumerator StartLockOnFire() {
		// Allocated once per run, and each cycle overwrites the stored positions.
		Vector3[] position = new Vector3[shotCount];

		yield return new WaitForSeconds (firstShotDelay);

		while (true) {
			for (int i = 0; i < shotCount; i++) {
				position[i] = player.transform.position;
				Transform targetMarkObj = PoolManager.Pools [Header.POOL_PARTICLE].Spawn (targetMark.transform, position[i], shotSpawn.rotation);
				// Marks outlive the lock-on wait by one second, so they are still visible as the
				// first shot leaves.
				PoolManager.Pools[Header.POOL_PARTICLE].Despawn(targetMarkObj, delayBtwLockOnNFire + 1.0f);
				yield return new WaitForSeconds (delayPerShot);	
			}

			yield return new WaitForSeconds (delayBtwLockOnNFire);

			for (int i = 0; i < shotCount; i++) {
				MasterAudio.PlaySound ("UL_Short_burst_21");
				shotSpawn.transform.LookAt( position[i], Vector3.up);
				Transform bullet = PoolManager.Pools [Header.POOL_BULLET].Spawn (shot.transform, shotSpawn.position, shotSpawn.rotation);
				
				// Velocity points at the stored mark, not the player's current position, so shots
				// go where the player was when marked.
				bullet.GetComponent<Rigidbody2D>().velocity = ( position[i] - bullet.position).normalized * bulletSpeed;

				yield return new WaitForSeconds (delayPerShot);
			}
			yield return new WaitForSeconds (delayPerConsequence);
	
		}
	}
}
