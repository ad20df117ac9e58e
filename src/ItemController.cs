/*
 * Drives a pooled pickup. Each time it is enabled it falls under gravity. A "magnetPower" trigger
 * halts its motion and sets enterMagnet, after which Update pulls it toward the player's hitPoint
 * every frame, and an "ItemTrigger" collider despawns it back to the item pool. OnEnable resets
 * the magnet flag and physics because a despawned instance is reused.
 */
using UnityEngine;

public class ItemController : MonoBehaviour {

    public Header.ITEM_TYPE itemType;
    public int itemValue;
    public float increment;

    private Quaternion rotation;

    private Transform otherObj;
    public bool enterMagnet;

    private PlayerController playerController;

    private float force;

    private bool isEnable = true;

    void Start () {
        GameObject playerObject = GameObject.FindGameObjectWithTag ("PlayerBase");
        if (playerObject != null) {
            playerController = playerObject.GetComponent<PlayerController>();
        }
        if (playerController == null) {
                Util.Msg("Cannot find 'GameController' script");
        }
        // At an increment of 0 the Lerp would never move the item, so an unset value defaults to
        // 0.3.
        if( increment == 0 ) {
            increment = 0.3f;
        }
        enterMagnet = false;
    }

    void OnDisable () {

    }

	void OnEnable () {
        enterMagnet = false;
        isEnable = true;
        GetComponent<Rigidbody2D>().gravityScale = 1.0f;
        GetComponent<Rigidbody2D>().velocity = Vector3.down;
	}

    void OnTriggerEnter2D ( Collider2D other ) 
    {
        if ( other.tag == "ItemTrigger" ) {
            PathologicalGames.PoolManager.Pools[Header.POOL_ITEM].Despawn(this.gameObject.transform);
            enterMagnet = false;
        } else if ( other.tag == "magnetPower" ) {
            enterMagnet = true;
            transform.GetComponent<SelfAddForce>().StopAddforce();
            transform.GetComponent<Rigidbody2D>().gravityScale = 0.0f;
            transform.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
            otherObj = other.transform.parent;
        } else {
            return;
        }
    }

    void Update () 
    {
        if( !isEnable ) {
            return;
        }

        if ( enterMagnet ) {
            if ( transform != null ) {
                GetComponent<Rigidbody2D>().gravityScale = 0.0f;
                GetComponent<Rigidbody2D>().velocity = Vector3.zero;
                // Lerp with a fixed fraction closes that share of the remaining gap each frame,
                // 30% at 0.3, so the approach speed depends on frame rate.
                transform.position = Vector2.Lerp( transform.position,  
                                                 playerController.hitPoint.transform.position, increment );
            }

        }
    }

}
