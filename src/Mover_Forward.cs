/*
 * Moves along local forward by speed times deltaTime each physics step, plus once at Start.
 */
using UnityEngine;

public class Mover_Forward : MonoBehaviour
{


	public float speed;

	void Start(){
		transform.Translate (Vector3.forward * speed * Time.deltaTime);
	}

	void FixedUpdate ()
	{
		transform.Translate (Vector3.forward * speed * Time.deltaTime);
	}

	public void resetMove(){
		
	}

}
