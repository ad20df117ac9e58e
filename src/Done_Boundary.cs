/*
 * Holds x and z limits, editable in the Inspector because it is serializable.
 */
using UnityEngine;

[System.Serializable]
public class Done_Boundary
{
	public float xMin, xMax, zMin, zMax;
}
