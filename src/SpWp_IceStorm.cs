/*
 * spWpStart plays the star-fall drop sound and starts a coroutine that only waits its one-second
 * start delay and then ends; delayTime is passed but not read.
 */
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using PathologicalGames;
using UnityEngine;


public class SpWp_IceStorm : MonoBehaviour
{
	void Start()
	{
    }

    public void spWpStart()
    {
		MasterAudio.PlaySound("StarFall_dropFx");

        StartCoroutine(iceStorm(1.0f, 0.1f));
    }

    private IEnumerator iceStorm(float startDelay, float delayTime)
    {
        yield return new WaitForSeconds(startDelay);
    }
}
