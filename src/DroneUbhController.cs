/*
 * Sends start, stop and five-second fire-rate boost commands to each WeaponController_Player on
 * the objects in shotList.
 */
using UnityEngine;
using System.Collections;

public class DroneUbhController : MonoBehaviour {
	public GameObject[] shotList;
	public GameObject superShot;

	public void startDroneShot()
	{
		for( int i=0 ; i<shotList.Length ; i++ ){
			shotList[i].GetComponent<WeaponController_Player>().startShot();
		}
	}
	
	public void stopDroneShot()
	{
		for( int i=0 ; i<shotList.Length ; i++ ){
			shotList[i].GetComponent<WeaponController_Player>().stopShot();
		}
	}

	public void SpeedUpFireRate() 
	{
		for( int i=0 ; i<shotList.Length ; i++ ){
			// Starts one coroutine per weapon, so the boosts run in parallel and end together.
			StartCoroutine(SpeedUpFireRateCoroutine(shotList[i], 5));	
		}
	}

	/// <summary>
	/// Boost and revert are paired inside one coroutine, so every speedUpFireRate here is followed
	/// by a speedDownFireRate after delayTime seconds.
	/// </summary>
	IEnumerator SpeedUpFireRateCoroutine(GameObject shotController, float delayTime)
	{
		shotController.GetComponent<WeaponController_Player>().speedUpFireRate();
		yield return new WaitForSeconds(delayTime);
		shotController.GetComponent<WeaponController_Player>().speedDownFireRate();
	}

	public void startSuperShot()
	{
		Debug.Log("XXXXXXXXXXXXXXXXXXX Super shot triggered");
	}
}
