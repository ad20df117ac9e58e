/*
 * Sits on a child collider of the player and turns 2D trigger contacts with enemies, their bullets
 * and explosions into calls to the parent PlayerController's procHitEffect. Bullets are returned
 * to their own pools before the hit is applied.
 */
using UnityEngine;

public class HitTrigger : MonoBehaviour 
{
	private PlayerController playerController;
    private Header.ITEM_TYPE itemType;

	// Use this for initialization
	void Start () 
	{		
		// The PlayerController must be on the direct parent.
		playerController = transform.parent.GetComponent<PlayerController>();
		
		if( playerController == null )
		{
            Debug.Log("Cannot find 'GameController' script");
        }
    }

    void OnTriggerEnter2D(Collider2D other)
	{
		// Enemy bodies cause a hit but stay in play.
		if (other.gameObject.tag == "Enemy" || other.gameObject.tag == "EnemyUbh"
			 || other.gameObject.tag == "EnemyBoss") {
			playerController.procHitEffect ();
		} else if (other.tag == "EnemyBolt") {			
			// Bolts come from the Header.POOL_BULLET pool and are despawned there instead of being
			// destroyed.
			PathologicalGames.PoolManager.Pools[Header.POOL_BULLET].Despawn(other.gameObject.transform);
            playerController.procHitEffect();
		} else if (other.tag == "UbhBullet") {
			// The UbhBullet collider is on a child, so the UbhSimpleBullet component is read from
			// its parent.
			UbhSimpleBullet simpleBullet = other.transform.parent.GetComponent<UbhSimpleBullet>();
			UbhSingletonMonoBehavior<UbhObjectPool>.instance.ReleaseBullet(simpleBullet, false);
			playerController.procHitEffect ();
		} else if (other.tag == "ExplodeEnemy") {
			playerController.procHitEffect();
		}
    }

	/// <summary>
	/// Explosions keep dealing hits on every physics step while the player overlaps them, not just
	/// on entry.
	/// </summary>
	void OnTriggerStay2D(Collider2D other)
	{
		if (other.tag == "ExplodeEnemy") {
			playerController.procHitEffect();
		}
	}

	/// <summary>
	/// Player character hit 
	/// </summary>
	public void hit()
	{
        // Lets other scripts apply a hit without a collision.
        playerController.procHitEffect ();
    }
}
