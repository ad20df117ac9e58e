using UnityEngine;

/// <summary>
/// Holds waypoint objects only; it has no behaviour.
/// </summary>
public class EnemyMovingController : MonoBehaviour {

	public GameObject[] wayPoint;

	// Update is called once per frame
	void Update () {
	
	}
}
