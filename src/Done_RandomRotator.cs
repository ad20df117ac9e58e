using UnityEngine;

public class Done_RandomRotator : MonoBehaviour
{
	public float tumble;
	
	void Start ()
	{
		// The spin rate is at most tumble, since insideUnitSphere has length at most one.
		GetComponent<Rigidbody>().angularVelocity = Random.insideUnitSphere * tumble;
	}
}
