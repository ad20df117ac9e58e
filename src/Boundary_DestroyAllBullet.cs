/*
 * Removes enemy bullets that touch this trigger on enter, stay and exit alike. EnemyBolt objects
 * are despawned to the bullet pool. UbhBullet objects are released to the UniBulletHell object
 * pool. Whichever of the three events fires first catches the bullet.
 */
using UnityEngine;
using PathologicalGames;

public class Boundary_DestroyAllBullet : MonoBehaviour
{
	
		public GameObject puffEffect;

		void OnTriggerStay2D (Collider2D other)
		{
				if (other.tag == "EnemyBolt") {
						PoolManager.Pools [Header.POOL_BULLET].Despawn (other.gameObject.transform);
				} else if (other.tag == "UbhBullet") {
						// The search begins at the collider's parent, so the collider sits on a
						// child of the bullet; a null result is skipped.
						UbhBullet b = other.transform.parent.GetComponentInParent<UbhBullet> ();
						if (b != null) {
								UbhSingletonMonoBehavior<UbhObjectPool>.instance.ReleaseBullet (b);
						}
				}
		}
		//作動
		void OnTriggerEnter2D (Collider2D other)
		{
				if (other.tag == "EnemyBolt") {
						PoolManager.Pools [Header.POOL_BULLET].Despawn (other.gameObject.transform);
				} else if (other.tag == "UbhBullet") {
						UbhBullet b = other.transform.parent.GetComponentInParent<UbhBullet> ();
						if (b != null) {
								UbhSingletonMonoBehavior<UbhObjectPool>.instance.ReleaseBullet (b);
						}
			
			
				}
		}
	
		void OnTriggerExit2D (Collider2D other)
		{
		
				if (other.tag == "EnemyBolt") {
						PoolManager.Pools [Header.POOL_BULLET].Despawn (other.gameObject.transform);
				} else if (other.tag == "UbhBullet") {
						UbhBullet b = other.transform.parent.GetComponentInParent<UbhBullet> ();
						if (b != null) {
								UbhSingletonMonoBehavior<UbhObjectPool>.instance.ReleaseBullet (b);
						}
			
			
				}

		}
	
}
