/*
 * Makes an object fall with growing force: StartAddForce sets a unit downward velocity, then after
 * one second adds five ever larger downward pushes 0.2 seconds apart, and StopAddforce halts both.
 */
using UnityEngine;
using System.Collections;

public class SelfAddForce : MonoBehaviour {

	public float orgDropSpeed;
	float dropSpeed;
	Coroutine addForceRoutine;

	public void StartAddForce(){
		// Resetting here and stopping an earlier ramp keep it from carrying over from an earlier call.
		dropSpeed = orgDropSpeed;
		transform.GetComponent<Rigidbody2D>().velocity = Vector3.down;
		if (addForceRoutine != null) {
			StopCoroutine (addForceRoutine);
		}
		addForceRoutine = StartCoroutine (StartAddForce(1.0f, 0.2f));
	}

	public void StopAddforce(){
		transform.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
		if (addForceRoutine != null) {
			StopCoroutine (addForceRoutine);
			addForceRoutine = null;
		}
	}

	IEnumerator StartAddForce(float startDelay, float delay){
		yield return new WaitForSeconds (startDelay);
		for (int i = 0; i < 5; i++) {
			// With orgDropSpeed 10, dropSpeed runs 20 to 60, so the pushes are 10, 15, 20, 25, 30.
			dropSpeed += orgDropSpeed;
			GetComponent<Rigidbody2D>().AddForce(Vector3.down * dropSpeed * 0.5f);
			yield return new WaitForSeconds (delay);
		}
	}
}
