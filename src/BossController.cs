/*
 * Spawns bosses from the bosses array through the enemy pool in one of two modes, chosen by the
 * stored game mode. startSpawn runs either a timed cycle or continuous boss waves. Both call
 * spawnNextBoss, which advances curBossNumber and sets the shared GameController's bossEncounter
 * to 1, and the loops read that flag to decide when to wait.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using PathologicalGames;

public class BossController : MonoBehaviour
{
		
		public GameObject[] bosses;

		public Vector3 spawnValues;
		public int hazardCount;
		public float spawnWait;
		public float startWait;
		public float waveWait;
		public float nextBossWait;
		int curBossNumber;
		System.DateTime startTime = System.DateTime.Now;

		GameController gameController;
	


		void Start ()
		{
	
				// gameController is needed by every spawn path, so startSpawn must not run before
				// this Start.
				gameController = gameObject.GetComponent<GameController> ();


		}
	
		public void startSpawn ()
		{
				//回数制限ゲームがどうかの見分け
				int gameMode = ObscuredPrefs.GetInt (Header.GAME_MODE);
				Util.Msg ("--- GAME MODE : " + gameMode);
				// Normal mode uses the timed cycle; any other mode value runs the continuous
				// waves.
				if (gameMode == (int)Header.GameMode.Normal) {
						StartCoroutine ("spawnNormalWave");
				} else {
						StartCoroutine ("SpawnBossWaves");
				}
		
		}

		IEnumerator SpawnBossWaves ()
		{
		
				//最初の正常チェックステージでソルジャーが出ないように
				if (!gameController.bossAct) {
						yield return new WaitForSeconds (waveWait);
				}
		
				while (true) {
						for (int i = 0; i < bosses.Length;) {
				
								//ボスステージでボスがなくなったらならないTimeは待つ
								if (gameController.bossEncounter == 1) {
										yield return new WaitForSeconds (waveWait);
								} else {
										spawnNextBoss (curBossNumber++);
										yield return new WaitForSeconds (spawnWait);
								}
				
						}
		
						yield return new WaitForSeconds (waveWait);
				}


		}


		//ボー:リスポーン関数
		public void spawnNextBoss (int bossNum)
		{
				// Only the local copy is incremented, and it is compared below to wrap the shared
				// counter. With three bosses, spawning index 2 makes bossNum 3, so curBossNumber
				// returns to 0.
				GameObject boss = bosses [bossNum++];

				Vector3 spawnPosition = new Vector3 (spawnValues.x, spawnValues.y, spawnValues.z);

				Transform bossLoc = PoolManager.Pools [Header.POOL_ENEMY].Spawn (boss.transform, spawnPosition, boss.transform.rotation);

				bossLoc.GetComponent<EnemyController> ().startActing ();
				bossLoc.GetComponent<EnemyController> ().gameController = gameController;
				bossLoc.GetComponent<EnemyController> ().enemyHealth = bossLoc.GetComponent<EnemyController> ().enemyHealth * gameController.waveHealthModifierBoss;
	
				gameController.bossEncounter = 1;
		
				if (bosses.Length == bossNum) {
						curBossNumber = 0;
				}
		}


		IEnumerator spawnNormalWave ()
		{

				int bossPreparing = 0;
				
				while (true) {
			
						// While an encounter is flagged and no boss is being prepared, startTime
						// is pushed forward each pass so the countdown stays at zero.
						if (gameController.bossEncounter == 1 && bossPreparing != 1) {
								startTime = System.DateTime.Now;
								yield return new WaitForSeconds (1f);
						}
			
						System.DateTime curTime = System.DateTime.Now;
						System.TimeSpan timeCal = curTime - startTime;
			
						// Seconds is the 0–59 seconds component of the span.
						int timeCalSeconds = timeCal.Seconds;
						
						// Inside the standby window before launch, bossPreparing stops the reset
						// above so the countdown can reach the launch period.
						if (timeCalSeconds > Header.BOSS_LAUNCH_PERIOD - Header.BOSS_LAUNCH_PERIOD_STANBY) {
								
								//ボスが来るまで敵の湧きをとめる
								gameController.bossEncounter = 1;
								bossPreparing = 1;
						}
				
						if (timeCalSeconds > Header.BOSS_LAUNCH_PERIOD) {
				
								startTime = System.DateTime.Now;
					
								spawnNextBoss (curBossNumber++);
					
								bossPreparing = 0;
				
						}
				
						yield return new WaitForSeconds (1f);
			
		
				}
		
		}



}
