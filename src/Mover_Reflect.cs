/*
 * Moves a pooled bullet in a straight line and flips one velocity axis on each tagged wall
 * contact. A counter decides when it despawns, and leaving the Boundary volume also despawns it.
 */
using UnityEngine;

/// <summary>
/// Bullet that bounces off tagged walls up to reflectLimit times, then returns to the Header.POOL_BULLET pool.
/// </summary>
public class Mover_Reflect : MonoBehaviour
{
	public float speed;
	public int reflectLimit;
	private int reflectCur;

	void Start ()
	{
		// Start sets the velocity along transform.up, while setMoving and the despawn resets use
		// transform.forward.
		GetComponent<Rigidbody>().velocity = transform.up * speed;
	}

	public void setMoving()
    {
        GetComponent<Rigidbody>().velocity = transform.forward * speed;
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "bouncerLeft") {
            if (checkReflectLimit())
			{
				// A side wall flips x and scales the speed by 1.1, and z is zeroed. For example,
				// (2, 5, 0) becomes (-2.2, 5.5, 0).
				Vector3 newVel = 
                    new Vector3(-(GetComponent<Rigidbody>().velocity.x * 1.1f), (GetComponent<Rigidbody>().velocity.y * 1.1f), 0f);
				GetComponent<Rigidbody>().velocity = newVel;
				reflectCur++;
			}
		}
		else if (other.tag == "bouncerRight") {
            if (checkReflectLimit())
			{
				Vector3 newVel = 
                    new Vector3(-(GetComponent<Rigidbody>().velocity.x * 1.1f), (GetComponent<Rigidbody>().velocity.y * 1.1f), 0f);
				GetComponent<Rigidbody>().velocity = newVel;
				reflectCur++;
			}
		} 
		else if (other.tag == "bouncerTop") {
            if (checkReflectLimit())
			{
				// A top or bottom wall flips y instead, so (2, 5, 0) becomes (2.2, -5.5, 0).
				Vector3 newVel = 
                    new Vector3((GetComponent<Rigidbody>().velocity.x * 1.1f), -(GetComponent<Rigidbody>().velocity.y * 1.1f), 0f);
				GetComponent<Rigidbody>().velocity = newVel;
				reflectCur++;
			}
		}
		else if (other.tag == "bouncerBottom") {
			if (checkReflectLimit())
			{
				Vector3 newVel = 
                    new Vector3((GetComponent<Rigidbody>().velocity.x * 1.1f), -(GetComponent<Rigidbody>().velocity.y * 1.1f), 0f);
				GetComponent<Rigidbody>().velocity = newVel;
				reflectCur++;
			}
		}
	}

	void OnTriggerExit (Collider other)
	{
		if (other.tag == "Boundary") {
			// The counter and velocity are reset before despawning, so a respawned bullet starts
			// with no bounces counted.
			reflectCur = 0;
			GetComponent<Rigidbody>().velocity = transform.forward * speed;
			PathologicalGames.PoolManager.Pools[Header.POOL_BULLET].Despawn(gameObject.transform);
		}
	}

	/// <summary>
	/// Returns false and despawns once reflectCur has reached reflectLimit. With reflectLimit 3,
	/// the fourth wall contact removes the bullet, and with 0 the first contact does.
	/// </summary>
	bool checkReflectLimit() {
		if (reflectCur >= reflectLimit) {
			reflectCur = 0;
			GetComponent<Rigidbody>().velocity = transform.forward * speed;
			PathologicalGames.PoolManager.Pools[Header.POOL_BULLET].Despawn(gameObject.transform);
			return false;
		} else {
			return true;
		}
	}
}
