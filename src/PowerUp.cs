/*
 * At Start, finds the objects tagged GameController and Player and takes their controllers,
 * logging a message when either is missing. When a collider tagged Player enters its trigger, the
 * power-up destroys itself.
 */
using UnityEngine;

public class PowerUp : MonoBehaviour
{
		public GameObject powerUpSplash;

		private GameController gameController;
	    private PlayerController playerController;

		void Start ()
		{

				GameObject gameControllerObject = GameObject.FindGameObjectWithTag ("GameController");
				if (gameControllerObject != null) {
						gameController = gameControllerObject.GetComponent<GameController> ();
				}
				if (gameController == null) {
						Debug.Log ("Cannot find 'GameController' script");
				}

				GameObject playerControllerObject = GameObject.FindGameObjectWithTag ("Player");
				if (playerControllerObject != null) {
						playerController = playerControllerObject.GetComponent<PlayerController> ();
				}
				if (playerController == null) {
						Debug.Log ("Cannot find 'GameController' script");
				}
		}

		void OnTriggerEnter (Collider other)
		{
				// Uses the 3D trigger callback, so only 3D colliders reach this check.
				if (other.tag == "Player") {
						Destroy (gameObject);
				}
		}
}
