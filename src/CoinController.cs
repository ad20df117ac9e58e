/*
 * Drops coins from this object's position after startWait. Each coin is a random prefab from the
 * item pool, gets a random sideways push and a fixed upward one, and is handed to its
 * SelfAddForce. StartAct resets the count and starts the loop, which ends by despawning this
 * object.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;


public class CoinController : MonoBehaviour
{


		public GameObject[] hazards;
		public Vector3 spawnValues;
		public int hazardCount;
		public float spawnWait;
		public float startWait;
		public float waveWait;
		
		public float coinForceX;
		public float coinForceY;
	
		Vector3 coinForce;
	
		private int coinDropCount;



		public void StartAct ()
		{
				coinDropCount = 0;
				StartCoroutine (SpawnWaves ());
		}

		IEnumerator SpawnWaves ()
		{
			
				yield return new WaitForSeconds (startWait);
			
				// With hazardCount 5, the first pass drops 5 coins; 5 <= 5 still holds, so a
				// second pass drops 5 more and the loop ends at 10.
				while (coinDropCount <= hazardCount) {
						for (int i = 0; i < hazardCount; i++) {
								GameObject hazard = hazards [Random.Range (0, hazards.Length)];
				
								//生成
								Transform coin = PoolManager.Pools [Header.POOL_ITEM].Spawn (hazard.transform, transform.position, hazard.transform.rotation);
				
								// Clears velocity left over from the pooled coin's earlier use so
								// only the new force sets its motion.
								coin.GetComponent<Rigidbody2D> ().velocity = Vector3.zero;
								float xForce = Random.Range (-coinForceX, coinForceX);
								coinForce = new Vector3 (xForce, coinForceY, 0f);
								coin.GetComponent<Rigidbody2D> ().AddForce (coinForce);
								coin.GetComponent<SelfAddForce> ().StartAddForce ();
			
							
								coinDropCount++;
				
								yield return new WaitForSeconds (spawnWait);
						}
				}

				PoolManager.Pools [Header.POOL_ITEM].Despawn (gameObject.transform); //just to be safe as needed
	
		}



}
