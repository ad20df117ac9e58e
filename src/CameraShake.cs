/*
 * Shakes the object's transform around the pose it had at Start, with an intensity that shrinks by
 * a fixed step each frame. Shake sets that intensity, and Update applies random offsets and counts
 * down until the intensity reaches zero.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {

    private Vector3 originPosition;
    private Quaternion originRotation;
    public float shake_decay;
    public float shake_intensity;

	// Use this for initialization
	void Start () {
        // The rest pose is captured once here, so every shake offsets from this position and
        // rotation even if the object moved after Start.
        originPosition = transform.position;
        originRotation = transform.rotation;
    }
	
	// Update is called once per frame
	void Update () {
        if (shake_intensity > 0)
        {
            transform.position = originPosition + Random.insideUnitSphere * shake_intensity;
            transform.rotation = new Quaternion(
                originRotation.x + Random.Range(-shake_intensity, shake_intensity) * .2f,
                originRotation.y + Random.Range(-shake_intensity, shake_intensity) * .2f,
                originRotation.z + Random.Range(-shake_intensity, shake_intensity) * .2f,
                originRotation.w + Random.Range(-shake_intensity, shake_intensity) * .2f);
            // With the values from Shake (0.1 and 0.02) the shake lasts roughly five frames.
            shake_intensity -= shake_decay;
        }
    }

    public void Shake()
    {
        // A call made while a shake is running does nothing, so shakes do not stack or restart.
        if (shake_intensity > 0)
            return;

        shake_intensity = .1f;
        shake_decay = 0.02f;
    }
}
