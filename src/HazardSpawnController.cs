/*
 * Spawns endless waves of pooled hazards along a horizontal line once startSpawn is called. Each
 * wave runs hazardCount rounds. Each round picks one random prefab, spawns hazardsSpawnCount of it
 * with spawnIntervalWait between spawns, then waits spawnWait. Waves are separated by waveWait.
 * While bossEncounter equals 1, rounds spawn nothing and only wait waveWait.
 */
using System.Collections;
using UnityEngine;
using PathologicalGames;

public class HazardSpawnController : MonoBehaviour {
  public enum EnemyType    { NoShot, SimpleGunner, HeavyGunner, Boss };
  
  public EnemyType enemyType;

  /// <summary>
  /// x is the half-width of the horizontal spawn range and y is the spawn height.
  /// </summary>
  public Vector3 spawnAreaValues;
  public GameObject[] hazards;
  public int[] hazardsSpawnCount;

  public float spawnIntervalWait;
  public int hazardCount;
  public float spawnWait;
  public float startWait;
  public float waveWait;
  
  private GameController gameController;
  private int spawnTarget;
  private float posX;
  
  void Start () {
    GameObject gameControllerObject = GameObject.FindGameObjectWithTag ("GameController");
    if (gameControllerObject != null)
    {
      gameController = gameControllerObject.GetComponent <GameController>();
    }
    if (gameController == null)
    {
      Util.Msg ("Cannot find 'GameController' script");
    }
  }

  public void startSpawn() {
    StartCoroutine ("SpawnWaves");
  }

  IEnumerator SpawnWaves() {
    yield return new WaitForSeconds (startWait);    
    while (true) {
      for(int i = 0; i < hazardCount; i++) {
        // A skipped round still uses up one of the wave's hazardCount iterations.
        if (gameController.bossEncounter == 1) {
          yield return new WaitForSeconds (waveWait);      
          continue;
        }
        spawnTarget = Random.Range(0, hazards.Length);
        // hazardsSpawnCount is indexed in parallel with hazards, so it needs at least as many
        // entries.
        for(int j = 0; j < hazardsSpawnCount[spawnTarget]; j++) {
          GameObject hazard = hazards[spawnTarget];
          var enemy = PoolManager.Pools[Header.POOL_HAZARD].Spawn (hazard.transform, 
          spawnAreaValues, 
          hazard.transform.rotation);
          // For example, with spawnAreaValues (6, 10, 0) the hazard lands at a random x in [-6,
          // 6], at y 10 and z 0. This overrides the position passed to Spawn.
          posX = Random.Range(-spawnAreaValues.x, spawnAreaValues.x);
          enemy.transform.position = new Vector3(posX, spawnAreaValues.y, 0);
          yield return new WaitForSeconds (spawnIntervalWait);      
        }
        yield return new WaitForSeconds (spawnWait);      

      }
      yield return new WaitForSeconds (waveWait);      
      
    }
  }
}
