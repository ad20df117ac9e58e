/*
 * Drives the WeaponController_Player components on the shotSpawns array. In play, StartShot and
 * StopShot touch only active spawns, while activateShotSpawn and the speed methods change the
 * spawns in place. In demo mode StartShot does nothing, and StartDemo instead runs an endless
 * showcase coroutine chosen by shootType that keeps upgrading the spawns and resetting them.
 * activeShotSpawnNumber, set to 2 in Start, is shared by activateShotSpawn and the showcases as
 * the index of the first spawn not yet unlocked.
 */
using System.Collections;
using UnityEngine;


public class PlayerShotController : MonoBehaviour
{
	public bool isDemoMode;

	[Header("Shoot Option")]
	public ShootType shootType;
	private WeaponController_Player.BulletType bulletType;


	private PlayerShotController playerShotController;
	public GameObject[] shotSpawns;


	[HideInInspector]
	public bool showDemoShotCase;

	public float demoShotShowCaseDelay;
	int activeShotSpawnNumber;
	int orgShotCount;
	float orgShotTime;
	float orgShotDelay;
	/// <summary>
	/// Number of doublings in the more-bullet showcase before reset; the fire-rate showcase resets
	/// one step earlier.
	/// </summary>
	int maxUpgradeCount = 4;


	public enum ShootType{
		UNLOCK_SHOTSPAWN,
		MORE_SHOT,
		FIRE_RATE,
		SHOOT_TIME
	}


	// Use this for initialization
	void Start ()
	{
		if (isDemoMode) {
			// Only spawn 0 is sampled; orgShotCount is the value the more-bullet showcase
			// restores.
			orgShotDelay = shotSpawns [0].GetComponent<WeaponController_Player> ().delayPerShot * 2.0f;
			orgShotCount = shotSpawns [0].GetComponent<WeaponController_Player> ().shotCount;
		}

		// Treats the first two spawns as unlocked from the start.
		activeShotSpawnNumber = 2;
	}

	public void StartShot()
	{

		if(false == isDemoMode){
			for(int i=0; i<shotSpawns.Length; i++)
			{
				if(shotSpawns[i].activeSelf)
				{
					shotSpawns [i].GetComponent<WeaponController_Player> ().startShot ();
				}
			}
		}
	}

	public void StopShot()
	{
		for(int i=0; i<shotSpawns.Length; i++)
		{
			if(shotSpawns[i].activeSelf)
			{
				shotSpawns [i].GetComponent<WeaponController_Player> ().stopShot ();
			}
		}
	}


	public void StartDemo()
	{
		// A zero or negative delay is replaced by 1.5 s between showcase steps.
		if(demoShotShowCaseDelay <= 0)
		{
			demoShotShowCaseDelay = 1.5f;
		}


		if (ShootType.SHOOT_TIME== shootType) {
			// Coroutines started by name can be stopped with StopCoroutine using the same string.
			StartCoroutine ("showShotDemoMoreShotTime");
		} else if (ShootType.MORE_SHOT == shootType) {
			StartCoroutine ("showShotDemoMoreBullet");
		} else if (ShootType.FIRE_RATE == shootType) {
			StartCoroutine ("showShotDemoMoreFireRate");
		} else {
			StartCoroutine ("showShotDemoMoreShotSpawn");
		}
	}


	/// <summary>
	/// Halving delayPerShot doubles the fire rate, e.g. 0.2 s becomes 0.1 s; speedDownShot doubles
	/// it back.
	/// </summary>
	public void speedUpShot(float time)
	{
		for(int i=0; i<shotSpawns.Length; i++)
		{
			shotSpawns[i].GetComponent <WeaponController_Player> ().delayPerShot /= 2.0f;
		}
	}

	public void speedDownShot()
	{
		for (int i = 0; i < shotSpawns.Length; i++) {
			shotSpawns [i].GetComponent <WeaponController_Player>().delayPerShot *= 2.0f;
		}
	}

	public void increaseRangeShot()
	{
		for (int i = 0; i < shotSpawns.Length; i++) {
			shotSpawns [i].GetComponent <WeaponController_Player>().delayPerShot *= 2.0f;
		}
	}


	public void activateShotSpawn()
	{
		int count = 0;
		// Scans upward from the first locked index and enables at most two inactive spawns,
		// advancing the counter for each one; active spawns are skipped without counting. With six
		// spawns and a counter of 2, spawns 2 and 3 turn on and the counter becomes 4. Newly
		// enabled spawns are not started here.
		for(int i=activeShotSpawnNumber; i<shotSpawns.Length; i++)
		{
			if (false == shotSpawns [i].activeSelf) {
				shotSpawns [i].SetActive (true);
				count++;
				activeShotSpawnNumber++;
				if (2 == count) {
					break;
				}
			}
		}
	}

	/// <summary>
	/// With six spawns and two on by default, the cycle is: fire 2, unlock to 4, fire 4, unlock to
	/// 6, fire 6, reset to 2 and unlock again to 4.
	/// </summary>
	IEnumerator showShotDemoMoreShotSpawn()
	{
		int totalShotSPawnNumber = shotSpawns.Length;
		int defaultActiveShotSpawnNumber = 0;

		for (int i = 0; i < totalShotSPawnNumber; i++) {
			if (shotSpawns [i].activeSelf) {
				defaultActiveShotSpawnNumber++;
			}
		}

		while (true) {
			for (int i = 0; i < activeShotSpawnNumber; i++) {
				shotSpawns [i].gameObject.GetComponent <WeaponController_Player> ().startShot ();
			}

			yield return new WaitForSeconds (demoShotShowCaseDelay);

			if (activeShotSpawnNumber == totalShotSPawnNumber) {
				resetShotSpawn (totalShotSPawnNumber, defaultActiveShotSpawnNumber, shotSpawns);
				activeShotSpawnNumber = defaultActiveShotSpawnNumber;

				yield return new WaitForSeconds (demoShotShowCaseDelay);
			}

			int count = 0;

			for (int i = activeShotSpawnNumber; i < shotSpawns.Length; i++) {
				if (false == shotSpawns [i].activeSelf) {
					shotSpawns [i].SetActive (true);
					// A short wait after enabling the spawn before it is told to fire.
					yield return new WaitForSeconds (0.01f);
					shotSpawns [i].GetComponent <WeaponController_Player> ().startShot ();
					count++;
					activeShotSpawnNumber++;
					if (2 == count) {
						break;
					}
				} else {
					shotSpawns [i].gameObject.GetComponent <WeaponController_Player> ().startShot ();
				}
			}

			yield return new WaitForSeconds (demoShotShowCaseDelay);

		}
	}

	/// <summary>
	/// Treats the default spawns as the leading ones, so every index from the default count upward
	/// is turned off.
	/// </summary>
	void resetShotSpawn(int totalNumOfShotSpawn, int defaultActivatedShotSpawn, GameObject[] shotSpawns)
	{
		for (int i = defaultActivatedShotSpawn; i < totalNumOfShotSpawn; i++) {
			shotSpawns [i].SetActive (false);
		}
	}

	IEnumerator showShotDemoMoreFireRate()
	{
		int upgradeCount = 0;
		int totalShotSPawnNumber = shotSpawns.Length;
		int defaultActiveShotSpawnNumber = 0;

		for (int i = 0; i < totalShotSPawnNumber; i++) {
			if (shotSpawns [i].activeSelf) {
				defaultActiveShotSpawnNumber++;
			}
		}



		for(int i=0; i<defaultActiveShotSpawnNumber; i++)
		{
			if(shotSpawns[i].activeSelf)
			{
				shotSpawns [i].GetComponent <WeaponController_Player> ().startShot ();

			}
		}


		yield return new WaitForSeconds (demoShotShowCaseDelay);

		while (true) {
			
			for(int i=0; i<shotSpawns.Length; i++)
			{
				if(shotSpawns[i].activeSelf)
				{
					shotSpawns [i].GetComponent <WeaponController_Player> ().speedUpFireRate ();
					Debug.Log ("--- delayPerShot :" + shotSpawns [i].name + " / " + shotSpawns [i].GetComponent<WeaponController_Player> ().delayPerShot);

				}
			}
			upgradeCount++;
			yield return new WaitForSeconds (demoShotShowCaseDelay);

			// Resets after maxUpgradeCount - 1 = 3 speed-ups, restoring the rate on every spawn.
			if (upgradeCount == maxUpgradeCount - 1) {
				upgradeCount = 0;
				for (int i = 0; i < shotSpawns.Length; i++) {
					shotSpawns [i].GetComponent <WeaponController_Player> ().recoverFireRate ();
					Debug.Log ("--- delayPerShot :" + shotSpawns [i].name + " / " + shotSpawns [i].GetComponent<WeaponController_Player> ().delayPerShot);

				}
			}
		}
	}


	IEnumerator showShotDemoMoreBullet()
	{
		int upgradeCount = 0;
		while (true) {

			for(int i=activeShotSpawnNumber; i<shotSpawns.Length; i++)
			{
				if(shotSpawns[i].activeSelf && true == shotSpawns[i].activeSelf)
				{
					// Only spawns from the first locked index onward double. A shotCount of 3 goes
					// 6, 12, 24, 48 and then returns to orgShotCount after the fourth step.
					shotSpawns [i].GetComponent <WeaponController_Player> ().shotCount *= 2;

				}
			}
			upgradeCount++;
			yield return new WaitForSeconds (demoShotShowCaseDelay);

			if(upgradeCount == maxUpgradeCount)
			{
				for(int i=activeShotSpawnNumber; i<shotSpawns.Length; i++)
				{
					upgradeCount = 0;
					shotSpawns [i].GetComponent <WeaponController_Player> ().shotCount = orgShotCount;

				}
			}
		}
	}

	IEnumerator showShotDemoMoreShotTime()
	{
		while (true) {
			int count = 0;
			// Unlocks up to two spawns per step without starting them; once all are on, the loop
			// only waits.
			for (int i = activeShotSpawnNumber; i < shotSpawns.Length; i++) {
				if (false == shotSpawns [i].activeSelf) {
					shotSpawns [i].SetActive (true);
					count++;
					activeShotSpawnNumber++;
					if (2 == count) {
						break;
					}
				}
			}
			yield return new WaitForSeconds (demoShotShowCaseDelay);
		}

	}




}
