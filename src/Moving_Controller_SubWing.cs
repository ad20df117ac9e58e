using UnityEngine;

public class Moving_Controller_SubWing : MonoBehaviour
{

    public bool rotate;
    public bool lookAtPlayer;

    //Target to orbit around
    public Transform rotateTarget;

    //Distance from target
    public Vector3 relativeDistance;

    //Target to look as
    public Transform lookAtTarget;

    public float orbitDegreesPerSec = 180.0f;

    /// <summary>
    /// Zero speed and a zero offset count as unset. They become 180 degrees per second and (7, 7,
    /// 0), so a true zero cannot be kept.
    /// </summary>
    void Start()
    {
        if (orbitDegreesPerSec == 0)
            orbitDegreesPerSec = 180f;

        if (relativeDistance == Vector3.zero)
            relativeDistance = new Vector3(7f, 7f, 0f);
    }

    void Orbit()
    {
        // Storing the offset after rotating means a moving target carries the orbit with it.
        if (rotateTarget != null && rotate)
        {
            //Keep us at the relative distance from the target
            transform.position = rotateTarget.position + relativeDistance;

            //Rotate around the target...
            transform.RotateAround(rotateTarget.position, Vector3.forward, orbitDegreesPerSec * Time.deltaTime);

            //Update the relative distance for the next frame
            relativeDistance = transform.position - rotateTarget.position;
        }
    }

    void LookAt()
    {
        if (lookAtTarget != null && lookAtPlayer)
            transform.LookAt(lookAtTarget);
    }

    /// <summary>
    /// Runs after Update, so this frame's target movement is already applied before orbiting and
    /// aiming.
    /// </summary>
    void LateUpdate()
    {
        Orbit();
        LookAt();
    }

}
