/*
 * Caches the splineMove speed in Start and lets callers set a new speed through ChangeSpeed or
 * restore the cached one once Start has run.
 */
using UnityEngine;
using SWS;
public class splineMoveSpeedControl : MonoBehaviour {

    public float speed;
    private float orgSpeed;

	// Use this for initialization
	void Start () {
        orgSpeed = transform.GetComponent<splineMove>().speed;
	}

    public void setSpeed(float speed) {
        transform.GetComponent<splineMove>().ChangeSpeed( speed );     
    }

    public void setOrgSpeed(float speed) {
        transform.GetComponent<splineMove>().ChangeSpeed( orgSpeed ) ;     
    }
}
