/*
 * Moves this camera along local x to one of five inspector-set positions, one method per menu
 * screen, keeping the current local y and a fixed z.
 */
using UnityEngine;

public class MoveCamera : MonoBehaviour {
	// front camera position
	public float cameraPosition1;
	/// <summary>
	/// Each field is a local x value. They pair in order with main, setting, shop, ranking and
	/// config.
	/// </summary>
	public float cameraPosition2;
	public float cameraPosition3;
	public float cameraPosition4;
	public float cameraPosition5;

	// DO NOT CHAGE THIS VALUE !
	private float cameraZPosition = -500.0f;

	public void moveCameraToMain(){
		// Keeps the local y; z is always forced to -500.
		transform.localPosition = new Vector3(cameraPosition1,transform.localPosition.y,cameraZPosition);
		// Logs the world position, which differs from the local one just set when the parent is
		// offset.
		Debug.Log (transform.position);
	}

	public void moveCameraToSetting(){
		transform.localPosition = new Vector3(cameraPosition2,transform.localPosition.y,cameraZPosition);
		Debug.Log (transform.position);
	}

	public void moveCameraToShop(){
		transform.localPosition = new Vector3(cameraPosition3,transform.localPosition.y,cameraZPosition);
		Debug.Log (transform.position);
	}

	public void moveCameraToRanking(){
		transform.localPosition = new Vector3(cameraPosition4,transform.localPosition.y,cameraZPosition);
		Debug.Log (transform.position);
	}

	public void moveCameraToConfig(){
		transform.localPosition = new Vector3(cameraPosition5,transform.localPosition.y,cameraZPosition);
		Debug.Log (transform.position);
	}
}
