/*
 * Starts and stops UbhShotCtrl shot routines on the active shot spawns, with a separate spawn for
 * the super shot, and demo mode blocks StartShot. Start fills ubhShotCtrl with one component per
 * spawn.
 */
using UnityEngine;

public class PlayerUbhShotController : MonoBehaviour {
	
	public bool isDemoMode;


	public GameObject[] shotSpawns;
	public GameObject shotSpawnSuperShot;
	UbhShotCtrl[] ubhShotCtrl;
	Transform[] shotSpawnSubTr;

	[HideInInspector]
	public bool showDemoShotCase;

	public float demoShotShowCaseDelay;

	// Use this for initialization
	void Start ()
	{
		ubhShotCtrl = new UbhShotCtrl[shotSpawns.Length];
		for (int i = 0; i < shotSpawns.Length; i++) {
			ubhShotCtrl [i] = shotSpawns [i].GetComponent<UbhShotCtrl> ();
		}

	}

	public void StartShot ()
	{

		if (false == isDemoMode) {
			for (int i = 0; i < shotSpawns.Length; i++) {
				if (shotSpawns [i].activeSelf) {
					shotSpawns [i].GetComponent<UbhShotCtrl> ().StartShotRoutine ();
				}
			}
		}
	}

	public void StopShot ()
	{
		for (int i = 0; i < shotSpawns.Length; i++) {
			if (shotSpawns [i].activeSelf) {
				shotSpawns [i].GetComponent<UbhShotCtrl> ().StopShotRoutine ();
			}
		}
		
	}


	public void StartDemo ()
	{
		// StartDemo only makes sure the delay is positive, defaulting to 1.5 s.
		if (demoShotShowCaseDelay <= 0) {
			demoShotShowCaseDelay = 1.5f;
		}
	}

	public void startSuperShot ()
	{
		
		shotSpawnSuperShot.GetComponent<UbhShotCtrl> ().StartShotRoutine ();
	}

}
