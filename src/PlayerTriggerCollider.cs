/*
 * Fetches the PlayerController at Start and logs a message if none is found; its 2D trigger
 * handler takes no action.
 */
using UnityEngine;


public class PlayerTriggerCollider : MonoBehaviour
{

	public PlayerController playerControllerObj;

	PlayerController playerController;

	void Start ()
	{
		playerController = playerControllerObj.GetComponent<PlayerController>();
		if (playerController == null)
		{
			Debug.Log ("Cannot find 'GameController' script");
		}
	}
		

	void OnTriggerEnter2D(Collider2D other)
	{
	}
}
