/*
 * Every genWait seconds, spawns a random cloud from the cloud pool at a random x within
 * ±spawnValues.x and height spawnValues.y.
 */
using UnityEngine;
using System.Collections;

public class CloudGenerator : MonoBehaviour
{
		public GameObject[] clouds;
		public Vector2 spawnValues;
		public bool isGenCloud = true;
		public float genWait = 2f;
	
		void Start ()
		{
		
				StartCoroutine (genCloud ());
		
		}
	
		IEnumerator genCloud ()
		{

				// isGenCloud is checked once per cloud, so clearing it stops generation after the
				// current wait.
				while (isGenCloud) {
		
						GameObject cloud = clouds [Random.Range (0, clouds.Length)];
		
						Vector2 spawnPosition = new Vector2 (Random.Range (-spawnValues.x, spawnValues.x), spawnValues.y);
		
			
						PathologicalGames.PoolManager.Pools [Header.POOL_CLOUD].Spawn (cloud.transform, spawnPosition, cloud.transform.rotation);
		
		
						yield return new WaitForSeconds (genWait);
		
				}
		}
}
