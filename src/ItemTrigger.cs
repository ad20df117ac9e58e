/*
 * Collects coin, power and heal pickups that touch the player's child collider. Each one goes back
 * to the Header.POOL_ITEM pool, and its type and value are passed to the parent PlayerController.
 */
using UnityEngine;

public class ItemTrigger : MonoBehaviour {
    private PlayerController playerController;
    private Header.ITEM_TYPE itemType;

    // Use this for initialization
    void Start()
    {
        playerController = transform.parent.GetComponent<PlayerController>();

        if (playerController == null)
        {
            Debug.Log("Cannot find 'playerController' script");
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if ((other.tag == "coin") || (other.tag == "power") || (other.tag == "heal"))
        {
            // The item type is read before the item is despawned.
            itemType = other.gameObject.GetComponent<ItemController>().itemType;
            // enterMagnet is cleared so that a pooled item does not start its next use with the
            // flag still set.
            other.gameObject.GetComponent<ItemController>().enterMagnet = false;
            PathologicalGames.PoolManager.Pools[Header.POOL_ITEM].Despawn(other.gameObject.transform);
            playerController.onItemCollect(itemType, other.gameObject.GetComponent<ItemController>().itemValue);
        }
    }
}
