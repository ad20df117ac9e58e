/*
 * Each physics step moves this object part of the way toward a parent object's position plus an
 * x/y offset, so it trails that object. With firstFollower set to 1 the parent is found by the
 * playerBody tag; otherwise it keeps the parent already assigned.
 */
using UnityEngine;
using UnityEngine.UI;
public class Chaser : MonoBehaviour
{
	public int firstFollower;
	public GameObject parent;
	public float smoothTime = 2f;
	public float xOffset = 3f;
	public float yOffset = 3f;

	void Start ()
	{
		Debug.Log("----------------START ");

		if(firstFollower == 1)
		{
			Debug.Log("----------------START FirstFollower");
			// Returns null if no object carries the tag, which leaves FixedUpdate doing nothing.
			parent = GameObject.FindGameObjectWithTag("playerBody");
		}
		else
		{
			Debug.Log("----------------START NOT FIRST");
		}
		Debug.Log("----------------START END");
	}

	void FixedUpdate()
	{
		if(parent != null)
		{
			// The blend factor is Time.deltaTime times smoothTime; with a 0.02 s step and
			// smoothTime 2 it is 0.04, so each step closes 4% of the remaining gap.
			float xx = Mathf.Lerp(transform.position.x, parent.transform.position.x + xOffset, Time.deltaTime * smoothTime);
			float yy = Mathf.Lerp(transform.position.y, parent.transform.position.y + yOffset, Time.deltaTime * smoothTime);

			Vector2 targetPosition = new Vector2(xx, yy);

			// Assigning a Vector2 to a position sets z to 0.
			transform.position = targetPosition;
		}
	}
}
