/*
 * Spins the object about its local forward axis at turnSpeed degrees per second.
 */
using UnityEngine;

public class BulletRotate : MonoBehaviour {

    public float turnSpeed;

    void Start () {

    }

    void FixedUpdate () {

        transform.Rotate (Vector3.forward, turnSpeed * Time.deltaTime);

    }

}
