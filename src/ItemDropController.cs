/*
 * After a delay, spawns pooled coins at this object's position, one per 50 health, each pushed by
 * a random sideways and fixed upward force before SelfAddForce starts its fall, then despawns this
 * object to the item pool. Start drops for 1000 health; StartDrop drops for any amount.
 */
using UnityEngine;
using System.Collections;

public class ItemDropController: MonoBehaviour {

	public GameObject[] coinBank;
	float bossHealth;
	GameObject coin;
	public float delayPerDrop =0.01f;

	Vector3 coinForce;
	public float coinForceX;
	public float coinForceY;
	public float delayTime = 0.5f;

	void Start(){
		StartCoroutine(Drop(delayTime, 1000.0f));
	}

	public void StartDrop(float bossHealth){
		StartCoroutine(Drop(delayTime, bossHealth));
	}
	IEnumerator Drop(float delayTime, float bossHealth){
		yield return new WaitForSeconds (delayTime);
		// The cast applies before dividing, so 1000 gives 20 coins and 49 gives none.
		int dropNum = (int)bossHealth / 50;
		for (int i = 0; i < dropNum; i++) {
			GameObject coinPrefab = coinBank [Random.Range (0, coinBank.Length)];
			Vector3 spawnPosition = transform.position;
			Transform coin = PathologicalGames.PoolManager.Pools[Header.POOL_ITEM].Spawn(coinPrefab.transform, spawnPosition, coinPrefab.transform.rotation);
			coin.GetComponent<Rigidbody2D> ().velocity = Vector3.zero;
			float xForce = Random.Range(-coinForceX,coinForceX);
			coinForce = new Vector3(xForce, coinForceY, 0);
			coin.GetComponent<Rigidbody2D> ().AddForce (coinForce);
			coin.GetComponent<SelfAddForce> ().StartAddForce ();
			yield return new WaitForSeconds (delayPerDrop);
		}
		PathologicalGames.PoolManager.Pools[Header.POOL_ITEM].Despawn(this.gameObject.transform);
		yield return null;
	}
}
