/*
 * Spawns pooled enemies in waves once startSpawn starts the coroutine. A wave runs only while the
 * game controller's bossAct and spawnMinions are both true. Within a wave, each step either waits
 * while bossEncounter is 1 or picks a random hazard and spawns it hazardsSpawnCount[index] times.
 * The enemy type decides between single and paired spawns and how paths are drawn. Each spawned
 * enemy gets the game controller, its health scaled by waveHealthModifier, a path container and a
 * startActing call.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class EnemySpawnController : MonoBehaviour
{
	GameController gameController;

	/// <summary>
	/// Selects the spawn pattern. Boss matches none of the branches in the loop, so for it only the
	/// pacing waits run.
	/// </summary>
	public enum EnemyType {
		NoShot,
		SimpleGunner,
		HeavyGunner,
		PairGunner,
		Boss
	}
	public EnemyType enemyType;
	/// <summary>
	/// Every enemy spawns at this one point, and its assigned path moves it from there.
	/// </summary>
	public Vector3 spawnAreaValues;
	public GameObject[] hazards;
	public GameObject[] hazardsPair;
	/// <summary>
	/// Parallel to hazards: entry i is how many times hazard i spawns each time it is picked.
	/// </summary>
	public int[] hazardsSpawnCount;
	public float spawnIntervalWait;
	public int hazardCount;
	public float spawnWait;
	public float startWait;
	public float waveWait;

	public SWS.PathManager[] enemyPathContainerArray;
	/// <summary>
	/// Parallel to enemyPathContainerArray. One random index picks from both, so a pair's two paths
	/// stay matched.
	/// </summary>
	public SWS.PathManager[] enemyPathContainerArrayPair;

	SWS.PathManager enemyWayPointPath;
	SWS.PathManager enemyWayPointPathPair;
	int randomWayPointNum;
	int SpawnTarget;

	void Start()
	{
		// The game controller must sit on this same GameObject, because every spawned enemy
		// receives this reference.
		gameController = gameObject.GetComponent<GameController>();
	}

	public void startSpawn() {
		StartCoroutine ("SpawnWaves");
	}
	
	IEnumerator SpawnWaves()
	{
		yield return new WaitForSeconds(startWait);
		while (true)
		{
			// Both flags are checked once per waveWait, so a change takes effect within that
			// interval.
			if (gameController.bossAct == false) {
				yield return new WaitForSeconds(waveWait);
				continue;
			}

			if (gameController.spawnMinions == false) {
				yield return new WaitForSeconds(waveWait);
				continue;
			}

			// hazardCount counts picks, not enemies. During a boss encounter a step only waits, so
			// the boss fight uses up picks of the wave.
			for (int i = 0; i < hazardCount; i++)
			{
				if (gameController.bossEncounter == 1) {
					yield return new WaitForSeconds(waveWait);
				} else {
					// The int Range excludes its upper bound, so every entry of hazards can be
					// picked; with 3 entries 0, 1 and 2 come up.
					SpawnTarget = UnityEngine.Random.Range (0,hazards.Length);

					// For these types the path pair is drawn once per pick, so every repeat of
					// that pick follows the same pair of paths.
					if (enemyType == EnemyType.NoShot || EnemyType.SimpleGunner == enemyType) { // 병렬 형태임 - 적군 소환시 좌우 위치가 일렬이 아니라 전후로 선이어짐

						randomWayPointNum = UnityEngine.Random.Range (0, enemyPathContainerArray.Length);
						enemyWayPointPath = enemyPathContainerArray [randomWayPointNum];
						enemyWayPointPathPair = enemyPathContainerArrayPair [randomWayPointNum];
					}

					for (int j = 0; j < hazardsSpawnCount [SpawnTarget]; j++) {	// 소환 몇마리? - 소환 단위

						if (enemyType == EnemyType.NoShot) {	//. shotless type
							
							GameObject hazard = hazards [SpawnTarget];
							// For this type the pair is a second copy of the same hazard prefab,
							// differing from its twin only in its path.
							GameObject hazardPair = hazards [SpawnTarget];

							// Both enemies spawn at the same point, and only their two paths
							// separate them.
							Transform enemyObj = PoolManager.Pools [Header.POOL_ENEMY].Spawn (hazard.transform, spawnAreaValues, hazard.transform.rotation);
							Transform enemyObjPair = PoolManager.Pools [Header.POOL_ENEMY].Spawn (hazardPair.transform, spawnAreaValues, hazardPair.transform.rotation);

							enemyObj.GetComponent<EnemyController> ().gameController = gameController;
							enemyObjPair.GetComponent<EnemyController> ().gameController = gameController;
							enemyObj.GetComponent<EnemyController> ().enemyHealth *= gameController.waveHealthModifier;
							// The pair enemy's own health takes the modifier as its twin's does;
							// with base 10 and modifier 2 both get 20.
							enemyObjPair.GetComponent<EnemyController> ().enemyHealth *= gameController.waveHealthModifier;

							enemyObj.GetComponent<SWS.splineMove> ().pathContainer = enemyWayPointPath;  // splineMove 필요
							enemyObjPair.GetComponent<SWS.splineMove> ().pathContainer = enemyWayPointPathPair;  // splineMove 필요

							enemyObj.GetComponent<EnemyController> ().startActing ();  
							enemyObjPair.GetComponent<EnemyController> ().startActing ();  
							
						} else if (enemyType == EnemyType.SimpleGunner) {
							
							GameObject hazard = hazards [SpawnTarget];
							GameObject hazardPair = hazards [SpawnTarget];
							
							Transform enemyObj = PoolManager.Pools [Header.POOL_ENEMY].Spawn (hazard.transform, spawnAreaValues, hazard.transform.rotation);
							Transform enemyObjPair = PoolManager.Pools [Header.POOL_ENEMY].Spawn (hazardPair.transform, spawnAreaValues, hazardPair.transform.rotation);

							enemyObj.GetComponent<EnemyController> ().gameController = gameController;
							enemyObjPair.GetComponent<EnemyController> ().gameController = gameController;
							enemyObj.GetComponent<EnemyController> ().enemyHealth *= gameController.waveHealthModifier;
							enemyObjPair.GetComponent<EnemyController> ().enemyHealth *= gameController.waveHealthModifier;

							enemyObj.GetComponent<SWS.splineMove> ().pathContainer = enemyWayPointPath;  // splineMove 필요
							enemyObjPair.GetComponent<SWS.splineMove> ().pathContainer = enemyWayPointPathPair;  // splineMove 필요

							enemyObj.GetComponent<EnemyController> ().startActing ();  
							enemyObjPair.GetComponent<EnemyController> ().startActing ();  
							
						} else if (enemyType == EnemyType.HeavyGunner) {
							
							GameObject hazard = hazards [SpawnTarget];
							
							Transform enemyObj = PoolManager.Pools [Header.POOL_ENEMY].Spawn (hazard.transform, spawnAreaValues, hazard.transform.rotation);
							
							enemyObj.GetComponent<EnemyController> ().gameController = gameController;
							enemyObj.GetComponent<EnemyController> ().enemyHealth *= gameController.waveHealthModifier;

							// HeavyGunner and PairGunner draw a new path for each spawn inside the
							// count loop.
							randomWayPointNum = UnityEngine.Random.Range (0, enemyPathContainerArray.Length);
							enemyWayPointPath = enemyPathContainerArray [randomWayPointNum];
							
							enemyObj.GetComponent<SWS.splineMove> ().pathContainer = enemyWayPointPath;  // splineMove 필요

							enemyObj.GetComponent<EnemyController> ().startActing ();  
							
						}else if (enemyType == EnemyType.PairGunner) {	//. 이동루틴을 다르게함.
							
							GameObject hazard = hazards [SpawnTarget];
							// Only PairGunner takes its twin from hazardsPair, at the same index
							// as the main hazard, so hazardsPair must be at least as long as
							// hazards.
							GameObject hazardPair = hazardsPair [SpawnTarget];

							Transform enemyObj = PoolManager.Pools [Header.POOL_ENEMY].Spawn (hazard.transform, spawnAreaValues, hazard.transform.rotation);
							Transform enemyObjPair = PoolManager.Pools [Header.POOL_ENEMY].Spawn (hazardPair.transform, spawnAreaValues, hazardPair.transform.rotation);
							
							enemyObj.GetComponent<EnemyController> ().gameController = gameController;
							enemyObjPair.GetComponent<EnemyController> ().gameController = gameController;
							enemyObj.GetComponent<EnemyController> ().enemyHealth *= gameController.waveHealthModifier;
							enemyObjPair.GetComponent<EnemyController> ().enemyHealth *= gameController.waveHealthModifier;

							randomWayPointNum = UnityEngine.Random.Range (0, enemyPathContainerArray.Length);
							enemyWayPointPath = enemyPathContainerArray [randomWayPointNum];
							enemyWayPointPathPair = enemyPathContainerArrayPair [randomWayPointNum];

							enemyObj.GetComponent<SWS.splineMove> ().pathContainer = enemyWayPointPath;  // splineMove 필요
							enemyObjPair.GetComponent<SWS.splineMove> ().pathContainer = enemyWayPointPathPair;  // splineMove 필요
							
							enemyObj.GetComponent<EnemyController> ().startActing ();  
							enemyObjPair.GetComponent<EnemyController> ().startActing ();  
						}

						// spawnIntervalWait separates repeats of one pick, spawnWait below
						// separates picks, and waveWait separates waves.
						yield return new WaitForSeconds (spawnIntervalWait);
						}

					yield return new WaitForSeconds (spawnWait);
				}
			}

			// A wave takes about hazardCount × (count × spawnIntervalWait + spawnWait). With 3
			// picks of 2 enemies, 0.5 and 1 seconds, that is 3 × (2 × 0.5 + 1) = 6 seconds before
			// this wait.
			yield return new WaitForSeconds(waveWait);
		}
	}
}
