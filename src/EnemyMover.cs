using UnityEngine;

/// <summary>
/// Moves straight along its local up axis at a fixed speed set once in Start.
/// </summary>
public class EnemyMover : MonoBehaviour
{
    public float speed;

	// Use this for initialization
	void Start ()
    {
        GetComponent<Rigidbody2D>().velocity = transform.up * speed;
	}
}
