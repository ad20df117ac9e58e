/*
 * Runs a pooled enemy's life from spawn to death. Re-enabling restarts its waypoint path. Touching
 * the Boundary arms it half a second later, and from then on player bullets or a laser subtract
 * weapon damage from its health. Hits are ignored before arming and after death. At zero health a
 * normal enemy drops its items, spawns a pooled explosion and despawns at once, while a boss stops
 * its shot spawners and plays a timed explosion sequence before it despawns. Health is restored
 * from the value saved at Start on death and on each re-enable, and a boss also reports its health
 * to the shared game controller.
 */
using UnityEngine;
using System;
using System.Collections;
using PathologicalGames;
using DarkTonic.MasterAudio;
using SWS;

public class EnemyControllerNoShot : MonoBehaviour
{
	public GameController gameController;
	public Header.EnemySizeType enemySizeType = Header.EnemySizeType.ENEMY_LITE;
	public Header.EnemyHealthGrade enemyHealthGrade = Header.EnemyHealthGrade.ENEMY_HP_GRADE_1;
	public bool partOfBody = false;
	public GameObject explosion;
	public int explosionTimes;
	public AudioClip explosionSnd;
	public AudioClip explosionSndBoss;
	public GameObject coin;
	public GameObject powerOrb;
	
	public float enemyHealth;
	/// <summary>
	/// Health as it was when Start ran. Death and each re-enable copy it back into enemyHealth, and
	/// it is the amount handed to the boss drop.
	/// </summary>
	float orgHealth = 0;
	int bossHealthCurPercent;
	public GameObject healthBar;
	public int enemyScore;
	
	/// <summary>
	/// Set once health reaches zero, so later hits, including a laser still touching the enemy, do
	/// nothing. waitUntilInit clears it.
	/// </summary>
	bool enemyDead = false;

	Transform explosionStart;
	Transform explosionEnd;

	public float explosionStartDelayTime;
	public float explosionDelayTimeBig;

	/// <summary>
	/// Seconds between touching the Boundary and becoming hittable.
	/// </summary>
	float delayBeforeTriggerEnable = 0.5f;


	SpriteRenderer spRenderer;
	Vector3 zeroPos = new Vector3(0, 0, 0);
	Vector3 coinForce;

	public GameObject[] shotSpawn;
	public GameObject[] coinBank;
	public GameObject bossDropper;
	public GameObject[] explosionStarts;
	public GameObject[] explosionEnds;
	public GameObject bossEnergyBarObj;

	/// <summary>
	/// Stays false until the delayed Boundary arming, and hits are ignored while it is false. Death
	/// clears it again.
	/// </summary>
	bool activeState = false;

	splineMove enemySplineMove;
	public float splineMoveOrgSpeed;
	/// <summary>
	/// Guards waitUntilInit, because OnEnable can run before Start has saved orgHealth and found
	/// the sprite.
	/// </summary>
	bool initialized = false;

	UbhShotCtrl shotCtrl;
	UbhLaserController laserCtrl;
	/// <summary>
	/// Counts frames of laser contact, so only every beamHitDivider-th frame deals damage.
	/// </summary>
	int beamHitCounter = 0;

	void Start()
	{
		init();
	}

	void init() {
		orgHealth = enemyHealth;
		spRenderer = gameObject.GetComponentInChildren<SpriteRenderer> ();
		initialized = true;
	}
		
	void OnTriggerEnter2D(Collider2D other)
	{
		// Arming goes through a coroutine rather than happening here, so an enemy entering the
		// play area stays unhittable for delayBeforeTriggerEnable seconds.
		if (other.tag == "Boundary") {
			StartCoroutine( CR_enableState());
		}
		
		if (other.tag == "ubhPlayerBullet" || other.tag == "ubhPlayerBulletExplode" || other.tag == "ubhPlayerBulletPiercing" || other.tag == "Bolt" || other.tag == "piercingBolt" || other.tag == "ExplodeBolt" || other.tag == "laserBeam") {

			if (enemyDead || !activeState) {	// 파괴 된 상태고 tween 도 끝나서 trigger 됐을 수도 있기때문에 적용함
				return;
			}
			procHit (other);

		}
		
			
		
	}

	void OnTriggerStay2D(Collider2D other) {
		if (other.tag == "laserBeam") {
			if (enemyDead || !activeState) {	// 파괴 된 상태고 tween 도 끝나서 trigger 됐을 수도 있기때문에 적용함
				return;
			}
			// Throttles continuous laser damage. With beamHitDivider 5, only the stay frames where
			// the counter reads 0, 5, 10 and so on deal a hit, which is one frame in five.
			if (beamHitCounter % gameController.beamHitDivider == 0) {
				procHit (other);
			}
			
			beamHitCounter++;
			// Wraps the counter back to 0, so it never grows without bound during a long laser
			// contact.
			if (beamHitCounter >= 50000) {
				beamHitCounter = 0;
			}
		}

	}

	IEnumerator CR_enableState() {
		yield return new WaitForSeconds (delayBeforeTriggerEnable);
		enableState ();
		
	}

	public void disableState() {
		activeState = false;
	}
	/// <summary>
	/// Public, so other code can arm the enemy directly. For a boss it also sets the shared boss
	/// bar to the current health and shows it.
	/// </summary>
	public void enableState() {
		activeState = true;

		if (gameObject.tag == "EnemyBoss") {
			gameController.initBossHealth ((int) enemyHealth);
			gameController.showBossHealthBar ();
		}
	}

	
	/// <summary>
	/// Applies one hit. It flashes the sprite, subtracts the projectile's WeaponPower damage (zero
	/// if the projectile has none), forwards boss health, starts death at or below zero, and then
	/// disposes of the projectile according to its tag.
	/// </summary>
	void procHit(Collider2D other) {
		if (enemyDead) {
			return;
		}
		
		// A coroutine cannot be started on an inactive object, so the flash is skipped there.
		if (gameObject.activeSelf) {
			StartCoroutine (flashWhenHit ( Header.DELAY_HIT_FLASH));
		}
		
		WeaponPower wp = other.gameObject.GetComponent<WeaponPower> ();
		float bulletDamage = 0;
		if (wp != null) {
			bulletDamage = Header.getBulletDamage (wp.weaponGroupName, wp.weaponBaseDamage);
		}
		
		// Health can go negative: with 3 left, a 5-damage bolt leaves -2. That still passes the
		// death check, and it is the value a boss bar receives.
		enemyHealth -= bulletDamage;
		if (gameObject.tag == "EnemyBoss") {
			gameController.updateBossHealth ((int) enemyHealth);
		}
		
		if (enemyHealth <= 0) {
			enemyDead = true;
			// The bullet handling below still runs after death, so the killing shot is used up
			// like any other.
			procEnemyDead (other);
		}
		
		// Explosive bullets spawn their blast. Piercing bullets and lasers pass on untouched.
		// Every other kind is released to the bullet pool and moved to the origin.
		if (other.gameObject.tag == "ubhPlayerBulletExplode") {
			other.gameObject.GetComponent<SpawnExplodeObj>().spawnExplode();
			
		} else if (other.gameObject.tag != "ubhPlayerBulletPiercing" && other.gameObject.tag != "laserBeam") {

			//ubhPlayerBullet - 관통하지 않는 탄을 이용해서 오브젝트를 파괴하는 경우 삭제함
			UbhBullet ubhBase = other.transform.parent.GetComponentInParent<UbhBullet>();
			if (ubhBase != null) {
				UbhObjectPool.instance.ReleaseBullet(ubhBase, false);
			}

			other.gameObject.transform.parent.gameObject.transform.position = zeroPos;		//delete fire after bullet hit
			other.transform.position = zeroPos;
		}
	}		
	
	/// <summary>
	/// Shared death path. The tag chooses between the boss sequence and the immediate normal
	/// despawn, and the common tail resets colour, the flash flag and health, adds the score and
	/// disarms the enemy.
	/// </summary>
	void procEnemyDead(Collider2D other) {
		if (explosionSnd != null) {
			MasterAudio.PlaySound (explosionSnd.name);
		}

		// Only these tags carry shot spawners, so stopping them keeps shot routines and lasers
		// from firing on from a dead enemy.
		if (gameObject.tag == "EnemyUbh" || gameObject.tag == "EnemyBoss") {
			StopUbhShot();
		}
			
		if (gameObject.tag == "EnemyBoss") {
			StartCoroutine( procBossDeadExplosion());
			gameController.hideBossHealthBar ();
		}
		else {
			procNormalDrop ();
			Transform explosionObj = PoolManager.Pools[Header.POOL_EXPLOSION].Spawn(explosion.gameObject.transform, transform.position, transform.rotation);
			explosionObj.GetComponent<SelfDestructByTime> ().resetTimer ();
			// The explosion returns to its pool after 3 seconds, while the enemy itself is
			// despawned immediately.
			PoolManager.Pools[Header.POOL_EXPLOSION].Despawn(explosionObj, 3f);
			PoolManager.Pools [Header.POOL_ENEMY].Despawn (gameObject.transform);
		}

		enemyDead = true;
		// A flash cut short by deactivation would otherwise leave the sprite red on reuse, and
		// isflashing would stay true and block every later flash.
		spRenderer.color = Color.white;
		isflashing = false;
		enemyHealth = orgHealth;
		gameController.addScore (enemyScore); 
		disableState ();
	}

	/// <summary>
	/// Boss death: random small blasts, the boss drop, then each large explosion in order, then one
	/// randomly chosen final explosion, then despawn.
	/// </summary>
	IEnumerator procBossDeadExplosion() {
		splineMove enemySplineMove = gameObject.GetComponent<splineMove> ();

		gameController.procCleanAllEnemyBullet ();

		// The speed is saved before the boss is slowed to 1 for the sequence and restored at the
		// end, so the pooled instance moves at its configured pace next time.
		splineMoveOrgSpeed = enemySplineMove.speed;
		enemySplineMove.ChangeSpeed (1);
		for (int i = 0; i < explosionTimes ; i++) {
			// Each small blast lands within 3 units of the boss on both axes.
			Vector3 explosionPos = getRandomPosV3 (gameObject);
			PoolManager.Pools [Header.POOL_EXPLOSION].Spawn (explosion.gameObject.transform, explosionPos, transform.rotation);

			MasterAudio.PlaySound (explosionSnd.name);

			yield return new WaitForSeconds (explosionStartDelayTime);
		}
		procBossDrop ();

		for (int i = 0; i < explosionStarts.Length ; i++) {
			explosionStart = PoolManager.Pools [Header.POOL_EXPLOSION].Spawn (explosionStarts[i].transform, transform.position,transform.rotation);

			MasterAudio.PlaySound (explosionSnd.name);

			yield return new WaitForSeconds (explosionDelayTimeBig);
		}

		if (explosionEnds.Length > 0) {
			// The int overload of Random.Range excludes its upper bound, so with 2 end explosions
			// index 0 or 1 is chosen.
			explosionEnd = PoolManager.Pools [Header.POOL_EXPLOSION].Spawn (explosionEnds[UnityEngine.Random.Range(0, explosionEnds.Length)].transform, transform.position, transform.rotation);

			MasterAudio.PlaySound (explosionSndBoss.name);
		}

		// Clearing this lets the spawner's wave loop go back to spawning instead of waiting.
		gameController.bossEncounter = 0;

		enemySplineMove.ChangeSpeed (splineMoveOrgSpeed);
		
		spRenderer.color = Color.white;

		enemySplineMove.ResetToStart ();

		// A boss that is part of a larger body despawns its parent, so the whole body goes back to
		// the pool.
		if (partOfBody) {
			PoolManager.Pools [Header.POOL_ENEMY].Despawn (transform.parent);
		} else {
			PoolManager.Pools [Header.POOL_ENEMY].Despawn (gameObject.transform);
		}
	}

	void procBossDrop() {
		Transform dropperObj = PoolManager.Pools [Header.POOL_ITEM].Spawn (bossDropper.transform, transform.position , transform.rotation);
		dropperObj.GetComponent<ItemDropController> ().StartDrop (orgHealth);
	}

	void procNormalDrop() {
		if (coin != null) {
			Transform coinObj = PoolManager.Pools [Header.POOL_ITEM].Spawn (coin.transform, transform.position , transform.rotation);
		}
		if (powerOrb != null) {
			Transform powerOrbObj = PoolManager.Pools [Header.POOL_ITEM].Spawn (powerOrb.transform, transform.position , transform.rotation);
		}
	}

	bool isflashing = false;

	/// <summary>
	/// Only one flash runs at a time. Hits during the red interval start coroutines that end at
	/// once, so rapid hits don't lengthen the flash.
	/// </summary>
	IEnumerator flashWhenHit(float delayTime) {
		if (!isflashing) {
			isflashing = true;
			spRenderer.color = Color.red;
			yield return new WaitForSeconds (delayTime);
			spRenderer.color = Color.white; 
			isflashing = false;
		}
	}

	/// <summary>
	/// Offsets by up to 3 units each way. From (0, 10), with randX 1.5 and randY -2, the result is
	/// (-1.5, 12, 0). Z is always 0.
	/// </summary>
	Vector3 getRandomPosV3( GameObject obj ) {
		Vector3 objPos = obj.transform.position;
		float randX = UnityEngine.Random.Range (-3f, 3f);
		float randY = UnityEngine.Random.Range (-3f, 3f);
		Vector3 randPosV3 = new Vector3 (objPos.x - randX, objPos.y - randY, 0);
		return randPosV3;
	}



	/// <summary>
	/// Starts the same reset-and-move routine as OnEnable, so if both run, the path is restarted
	/// twice.
	/// </summary>
	public void startActing() {
		StartCoroutine (waitUntilInit (0.5f));
	}

	public void stopActing() {

		enemySplineMove = gameObject.GetComponent<splineMove> ();
		enemySplineMove.ResetToStart ();
	}

	/// <summary>
	/// Each pooled respawn re-enables the object, so every reuse restores health and restarts the
	/// path from here.
	/// </summary>
	void OnEnable() {
		StartCoroutine (waitUntilInit (0.5f));
	}

	/// <summary>
	/// On deactivation the path and all shooting stop, and the object is parked at (0, 40, 0) until
	/// its next spawn.
	/// </summary>
	void OnDisable() {
		transform.GetComponent<splineMove> ().ResetToStart ();

		StopUbhShot ();
		
		transform.position = new Vector3(0f, 40f, 0f);
	}

	/// <summary>
	/// Only spawners that are active start firing.
	/// </summary>
	public void StartUbhShotList() {
		for (int i = 0; i < shotSpawn.Length ; i++) {
			if (shotSpawn [i].activeSelf) { 
				shotSpawn[i].GetComponent<UbhShotCtrl> ().StartShotRoutine ();
			}
		}
	}

	void StopUbhShot() {
		for (int i = 0; i < shotSpawn.Length ; i++) {
			shotCtrl = shotSpawn [i].GetComponent<UbhShotCtrl> ();
			shotCtrl.StopShotRoutine ();

			// laser가 있다면 bkf off
			Component[] scriptList = shotCtrl.GetComponentsInChildren(typeof(UbhLaserController));
			for (int j = 0 ; j < scriptList.Length ; j++) {
				scriptList[j].GetComponent<UbhLaserController>().stopLaser();
			}

		}
	}

	/// <summary>
	/// Polls every delayTime seconds until init has run. It then clears the death flag, restores
	/// health and starts the spline path from waypoint 0.
	/// </summary>
	IEnumerator waitUntilInit(float delayTime) {
		while(!initialized) 
		{
			// Loop until model is initialized
			yield return new WaitForSeconds (delayTime);
		}

		if (gameObject.tag == "EnemyBoss") {
			// Marks a boss as present, which makes the spawner's wave loop wait instead of
			// spawning.
			gameController.bossEncounter = 1;
		}

		enemyDead = false;
		enemyHealth = orgHealth;

		// Only a boss resets the shared boss bar value on spawn.
		if (gameObject.tag == "EnemyBoss") {
			gameController.initBossHealth ((int) enemyHealth);
		}

		enemySplineMove = gameObject.GetComponent<splineMove> ();
		enemySplineMove.GoToWaypoint(0);
		enemySplineMove.StartMove ();
	}
}
