/*
 * Fires pooled bullets at whatever collider on the target layer lies within range: Start builds
 * the layer mask, StartShoot begins trackTarget, and that coroutine loops forever, scanning,
 * aiming shotSpawn and spawning a bullet on each pass that finds a target, then pacing the passes
 * in bursts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

public class AimBulletController : MonoBehaviour {

	public float scanTargetRange;
	public float scanMinDepth;
	public float scanMaxDepth;
	public float bulletSpeed;
	public Transform aimTarget;
	public GameObject shot;
	public GameObject shotSpawn;

	public bool explode;
	public float explodePower;
	public float explodeRange;
	private Vector2 curPosition;
	public GameObject explodeParticle;

	private int curCount;
	public int shotCount;
	public int targetLayer = Header.TARGET_LAYER;
	public float delayPerShot;
	public float delayPerConsequence;
	private LayerMask mTargetLayer;
	private int layerMask;
	private LineRenderer lineRenderer;


	// Use this for initialization
	void Start () {
		// Turns the layer index into a single-bit mask for the overlap query; for example, layer 8
		// gives 256.
		layerMask = 1 << targetLayer;
		StartShoot ();
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void StartShoot () {
		lineRenderer = gameObject.GetComponent<LineRenderer> ();
		StartCoroutine (trackTarget ());
	}

	IEnumerator trackTarget () {
		while (true) {
			var cols = Physics2D.OverlapCircle (transform.position, scanTargetRange, layerMask, scanMinDepth, scanMaxDepth);
			if (cols != null) {
				aimTarget = cols.transform;
				Vector2 aimPos = new Vector2(aimTarget.transform.position.x, aimTarget.transform.position.y);
				shotSpawn.transform.LookAt(aimPos);
				
				Transform newShot = PoolManager.Pools[Header.POOL_BULLET].Spawn(shot.transform, shotSpawn.transform.position, shotSpawn.transform.rotation);
				newShot.GetComponent<Mover> ().resetMove();

			}


			// curCount starts at 0, so the first pass is followed by delayPerConsequence; with
			// shotCount 3 each following cycle is four passes, three followed by delayPerShot and
			// the last by delayPerConsequence.
			if (curCount > 0) {
				curCount--;
				yield return new WaitForSeconds (delayPerShot);
			} else if (curCount == 0) {
				curCount = shotCount;
				yield return new WaitForSeconds (delayPerConsequence);
			}
			
		}
	}
}
