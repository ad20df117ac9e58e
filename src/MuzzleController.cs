/*
 * startMuzzFlash shows the muzzle object for delayTime seconds and then hides it. A delay left at
 * 0 becomes 0.2 seconds in Start, and nothing happens when muzzle is unset.
 */
using UnityEngine;
using System.Collections;

public class MuzzleController : MonoBehaviour
{
	public GameObject muzzle;
	public float delayTime;

	private bool flashing = false;
	// Use this for initialization
	void Start ()
	{
		if(delayTime == 0)
		{
			delayTime = 0.2f;
		}
	}

	public void startMuzzFlash()
	{
		if(muzzle!= null)
		{
			StartCoroutine(flashMuzzle());
		}
	}

	IEnumerator flashMuzzle()
	{
		muzzle.SetActive(true);
		yield return new WaitForSeconds(delayTime);
		muzzle.SetActive(false);
	}
}
