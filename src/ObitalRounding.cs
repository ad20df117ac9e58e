using UnityEngine;

public class ObitalRounding : MonoBehaviour
{

	//Target to orbit around
	public Transform target;

	//Distance from target
	public Vector3 relativeDistance;


	public float orbitDistance = 10f;
	public float orbitDegreesPerSec = 180f;


	void Start ()
	{
		// The offset at start fixes the orbit radius. Without a target, the value set in the
		// Inspector is kept.
		if(target != null)
			relativeDistance = transform.position - target.position;
	}

	void Orbit()
	{
		if(target != null)
		{
			//Keep us at the relative distance from the target
			transform.position = target.position + relativeDistance;
   
			//Rotate around the target...
			transform.RotateAround(target.position, Vector3.forward, orbitDegreesPerSec * Time.deltaTime);
      
			//Update the relative distance for the next frame
			relativeDistance = transform.position - target.position;
		}
	}

	/// <summary>
	/// Runs after Update, so the target's movement this frame is followed.
	/// </summary>
	void LateUpdate()
	{
		Orbit();
	}

}
