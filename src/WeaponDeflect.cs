/*
 * Stores the attached Rigidbody's velocity into oldVelocity on every physics step.
 */
using UnityEngine;

public class WeaponDeflect : MonoBehaviour
{
    private Vector3 oldVelocity;

    void FixedUpdate()
    {
        oldVelocity = GetComponent<Rigidbody>().velocity;
    }
}
