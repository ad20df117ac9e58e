/*
 * Starts the object's UbhShotCtrl shot routine on enable and stops it on disable.
 */
using UnityEngine;

public class enableShot : MonoBehaviour {

	void OnEnable()
	{
		transform.GetComponent<UbhShotCtrl>().StartShotRoutine();
	}

	void OnDisable()
	{
		transform.GetComponent<UbhShotCtrl>().StopShotRoutine();
	}
}
