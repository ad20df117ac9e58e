using UnityEngine;

public class LaserBeamCollider : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	void OnTriggerEnter2D(Collider2D other){
		if (other.tag == "PlayerHitPoint") {
			other.GetComponent<HitTrigger> ().hit ();
		}
	}

	/// <summary>
	/// This repeats the hit every physics step while the player stays in the beam.
	/// </summary>
	void OnTriggerStay2D(Collider2D other){
		if (other.tag == "PlayerHitPoint") {
			other.GetComponent<HitTrigger> ().hit ();
		}
	}

}
