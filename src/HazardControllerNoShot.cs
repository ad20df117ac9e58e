/*
 * Tracks a pooled hazard's health as it takes hits from player projectiles and laser beams. Hits
 * count only after the hazard has entered a Boundary trigger and delayBeforeTriggerEnable has
 * passed, which sets activeState. Each hit starts a red flash, and the isflashing flag keeps
 * flashes from stacking. When health reaches zero, procEnemyDead spawns a pooled explosion,
 * despawns the hazard back into the hazard pool, restores its health and colour for reuse, and
 * adds enemyScore. Laser contact is checked on every physics step, but only every
 * beamHitDivider-th step deals damage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SWS;
using PathologicalGames;

public class HazardControllerNoShot : MonoBehaviour {

	private GameController gameController;
	private PlayerController playerController;
	public Header.HazardHealthGrade hazardHealthGrade;

	public GameObject explosion;
	public int explosionTimes;
	public GameObject coin;
	public GameObject powerOrb;
	public float enemyHealth;
	/// <summary>
	/// Copied from enemyHealth in init and used to restore health when the pooled object dies and
	/// is later reused.
	/// </summary>
	private float orgHealth;
	public int enemyScore;
	private bool enemyDead;
	private Transform explosionStart;
	private SpriteRenderer spRenderer;
	private Vector3 coinForce;
	/// <summary>
	/// Gates all damage. It is false until the Boundary delay enables it, and it is cleared again
	/// on death.
	/// </summary>
	private bool activeState;
	private splineMove enemySplineMove;
	public float splineMoveOrgSpeed;
	private bool initialized;
	private int beamHitCounter;
	private bool isflashing;
	/// <summary>
	/// Seconds between touching the Boundary trigger and accepting hits.
	/// </summary>
	private float delayBeforeTriggerEnable = 0.5f;
	
	void Start () {
		init ();
	}
	
	void init() {
		GameObject gameControllerObject = GameObject.FindGameObjectWithTag ("GameController");
		if (gameControllerObject != null)
		{
			gameController = gameControllerObject.GetComponent <GameController>();
		}
		if (gameController == null)
		{
			Debug.Log ("Cannot find 'GameController' script");
		}
		// Must run before the first death, since procEnemyDead resets health from this value.
		orgHealth = enemyHealth;
		spRenderer = gameObject.GetComponentInChildren<SpriteRenderer>();
		initialized = true;
	}

	void OnTriggerEnter2D(Collider2D other) {
			
		if (other.tag == "Boundary")
		{
			StartCoroutine(CR_enableState());
		}
		
		// laserBeam appears here for the entry frame and again in OnTriggerStay2D for continued
		// contact.
		if (other.tag == "ubhPlayerBullet" || other.tag == "ubhPlayerBulletExplode" || other.tag == "ubhPlayerBulletPiercing" || other.tag == "Bolt" || other.tag == "piercingBolt" || other.tag == "ExplodeBolt" || other.tag == "laserBeam") {

			if (enemyDead || !activeState) {
				return;
			}
			procHit(other);
		}
	}
	
	IEnumerator CR_enableState() 
	{
		yield return new WaitForSeconds(delayBeforeTriggerEnable);
		setStateEnable();
	}

	void OnTriggerStay2D(Collider2D other) {

		if (other.tag == "laserBeam") {
			
			if (enemyDead || !activeState) {
				return;
			}

			// The counter starts at 0, so the first contact step hits. With beamHitDivider 3,
			// steps 0, 3, 6 and so on deal damage, which is one in three.
			if (beamHitCounter % gameController.beamHitDivider == 0)
			{
				procHit(other);
			}
			
			beamHitCounter++;
			// Wrapping back to 0 keeps the counter bounded, and 0 is itself a hitting step, so the
			// pattern continues.
			if (beamHitCounter >= 50000)
			{
				beamHitCounter = 0;
			}
		}
	}

	public void setStatedisable() {
		activeState = false;
	}

	public void setStateEnable() {
		activeState = true;
	}

	private void procHit(Collider2D other)
	{
		if (gameObject.activeSelf) {
			// Unity cannot start a coroutine on an inactive GameObject, hence the activeSelf
			// check.
			StartCoroutine(flashWhenHit(Header.DELAY_HIT_FLASH));
		}
		
		WeaponPower weaponPower = other.gameObject.GetComponent<WeaponPower> ();
		
		float damage = 0f;
		// A collider without WeaponPower deals zero damage but still causes a flash and the bullet
		// handling below.
		if(weaponPower != null) {
			damage = Header.getBulletDamage(weaponPower.weaponGroupName, weaponPower.weaponBaseDamage);
		}

		enemyHealth = enemyHealth - damage;
		
		if (enemyHealth <= 0) {
			procEnemyDead(other);
		}
		
		// Explode bullets spawn their blast. Piercing bullets and lasers are left alone so they
		// keep going. Every other projectile is released back to the UbhObjectPool.
		if (other.gameObject.tag == "ubhPlayerBulletExplode") {

			SpawnExplodeObj explodeCreator = other.gameObject.GetComponent <SpawnExplodeObj> ();
			explodeCreator.spawnExplode();
		}
		else if (other.gameObject.tag == "ubhPlayerBulletPiercing") {
		}
		else if (other.gameObject.tag == "laserBeam") {
		}
		else {
			UbhBullet ubhBullet = other.transform.parent.GetComponentInParent<UbhBullet> ();
			if (ubhBullet != null) {
				UbhSingletonMonoBehavior<UbhObjectPool>.instance.ReleaseBullet (ubhBullet, false);
			}
		}

		enemyDead = false;
	}
	
	void procEnemyDead(Collider2D other)
	{
		enemyDead = true;
		setStatedisable();
		// The explosion appears at the hazard's position and is despawned after 1.1 seconds.
		Transform explosionObj = PoolManager.Pools[Header.POOL_EXPLOSION].Spawn (explosion.gameObject.transform, 
		                                           transform.position, 
		                                           transform.rotation
		                                           );
		PoolManager.Pools[Header.POOL_EXPLOSION].Despawn(explosionObj, 1.1f);
		PoolManager.Pools[Header.POOL_HAZARD].Despawn (gameObject.transform);
		
		
		// A reused hazard must not start red or with isflashing stuck true if it died mid-flash.
		spRenderer.color = Color.white;
		isflashing = false;
		
		enemyHealth = orgHealth;
		
		GameController gc = gameController.GetComponent <GameController>();
		gc.addScore (enemyScore);
	}

	IEnumerator flashWhenHit(float delayTime)
	{	
		// A hit that lands during a flash neither restarts nor extends it.
		if (!isflashing) {
			isflashing = true;
			spRenderer.color = Color.red;
			yield return new WaitForSeconds (delayTime);
			spRenderer.color = Color.white;
			isflashing = false;
		}
	}
	
	IEnumerator waitUntilInit(float delayTime)
	{
		while (!initialized) 
		{
			yield return new WaitForSeconds (delayTime);
		}

		enemyDead = false;
		enemyHealth = orgHealth;
	}
}
