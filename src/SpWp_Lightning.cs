/*
 * Drives a lightning special weapon on the player. spWpStart runs two coroutines that each wait a
 * second and then spawn bolts from the SuperLightningPool, handing each to SelfFadeOut to fade and
 * despawn itself. The small loop drops strikeCount bolts at random x along a fixed low line; the
 * big loop drops strikeCountBig bolts at the player's x, then plays a strike sound and half a
 * second later starts the UbhShotCtrl shot routine. Start must run first, since it parents the
 * object to playerBody and caches ubhShotCtrl.
 */
using System.Collections;
using DarkTonic.MasterAudio;
using PathologicalGames;
using UnityEngine;

public class SpWp_Lightning : MonoBehaviour
{
	public GameObject playerBody;
	public GameObject[] lightnings;
	public GameObject[] lightningBigs;
	public bool isLightning;
	bool isBigStriking;
	
	public int strikeCount = 15;
	public int strikeCountBig = 15;

	private UbhShotCtrl ubhShotCtrl;
	Coroutine strikeRoutine;
	Coroutine strikeBigRoutine;
	// Use this for initialization
	void Start()
	{
		gameObject.transform.parent = playerBody.transform;
		ubhShotCtrl =  gameObject.GetComponent<UbhShotCtrl>();
	}

	public void spWpStart()
    {
        strikeRoutine = StartCoroutine(strikeLightning(lightnings, 0.05f, 0.1f));
        strikeBigRoutine = StartCoroutine(strikeLightningBig(0.3f, 0.3f));
    }

	public void spWpStop()
	{
		// StopCoroutine(null) throws, so a stop before any start does nothing.
		if (strikeRoutine != null) StopCoroutine(strikeRoutine);
		if (strikeBigRoutine != null) StopCoroutine(strikeBigRoutine);
	}

	IEnumerator strikeLightning(GameObject[] obj, float fadeOutTime, float delayTime)
	{
		int curCount = 0;
		int i = 0;

		yield return new WaitForSeconds(1f);

		while (true)
		{
			// Picks from the lightnings field; the int Random.Range excludes its upper bound, so
			// the index runs from 0 to Length - 1.
			GameObject lightningObj = lightnings[Random.Range(0, lightnings.Length)] ;
			Transform lightning = PoolManager.Pools["SuperLightningPool"].Spawn(lightningObj.transform, lightningObj.transform.position, lightningObj.transform.rotation);

			// x lies in [-16, 16] on the line y -5.5, z -4, replacing the prefab position used at
			// spawn.
			Vector3 pos = new Vector3(Random.Range(-16f, 16f), -5.5f, -4f);
			lightning.position = pos;

			lightning.GetComponent<SelfFadeOut>().StartFadeOut(fadeOutTime);
            i++;
			curCount++;

            // The count is checked before the wait, so strikeCount 15 gives 15 bolts and 14 gaps:
            // 1 + 14 × 0.1 = 2.4 s from start. strikeCount must be at least 1 for the loop to end.
            if (curCount == strikeCount)
			{
				curCount = 0;
				break;
			}
			yield return new WaitForSeconds(delayTime);
		}
	}

	IEnumerator strikeLightningBig(float fadeOutTime, float delayTime)
    {
		// Stays true until the last big bolt; stopping this routine midway leaves it true and
		// skips the final shot routine.
		isBigStriking = true;

		int curCount = 0;
        int i = 0;

        yield return new WaitForSeconds(1f);

        while (true)
        {
            GameObject lightningObj = lightningBigs[Random.Range(0, lightningBigs.Length)];
            Transform lightning = PoolManager.Pools["SuperLightningPool"].Spawn(lightningObj.transform, lightningObj.transform.position, lightningObj.transform.rotation);

            Vector3 pos = new Vector3(playerBody.transform.position.x, 0f, 0f);
            lightning.position = pos;

            lightning.GetComponent<SelfFadeOut>().StartFadeOut(fadeOutTime);
            i++;
            curCount++;

            if (curCount == strikeCountBig)
            {
                curCount = 0;
                break;
            }
            // With 15 big bolts the loop ends at 1 + 14 × 0.3 = 5.2 s, followed by the sound, and
            // the shot routine starts at 5.7 s.
            yield return new WaitForSeconds(delayTime);
        }
		isBigStriking = false;

		MasterAudio.PlaySound("Lightning Strike 01_var");

		yield return new WaitForSeconds(0.5f);

        ubhShotCtrl.StartShotRoutine();
    }

} //end of class
