/*
 * Turns this object about the z axis to face the transform found by tag, which defaults to Player,
 * on each physics step while aim is set.
 */
using UnityEngine;

public class AimTarget : MonoBehaviour {

	private float aimAngle;
	Transform aimTarget;
	public string aimTargetTag;
	public bool aim = false;

	// Use this for initialization
	void Start () {
		if (aimTargetTag == string.Empty || aimTargetTag == null) {
			aimTargetTag = "Player";
		}

		aimTarget = UbhUtil.GetTransformFromTagName(aimTargetTag, false);
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if (aim == true) {
			aimAngle = UbhUtil.GetAngleFromTwoPosition(transform, aimTarget, UbhUtil.AXIS.X_AND_Y);
			transform.rotation = Quaternion.Euler(0, 0, aimAngle);
		}
	}
}
