/*
 * Drives a star-fall special weapon on the player. spWpStart plays the drop sound and runs a
 * small-star and a medium-star coroutine in parallel; each waits a second, then spawns stars from
 * the SpWpStarFallPool at startPos and calls FallMover.doLaunch to send them to a random point.
 * With superDrop set to 1, the end of the small loop stops the drop sound, and the end of the
 * medium loop shows targetFocus and starts a super-star loop whose FallMoverSuper stars all aim at
 * targetFocus, hiding it again when done.
 */
using System.Collections;
using DarkTonic.MasterAudio;
using PathologicalGames;
using UnityEngine;

public class SpWp_StarFall : MonoBehaviour
{
	public int superDrop;
	
	public int dropNum;
	public int mediumDropNum;
	public int superDropNum;

	public GameObject[] fallStars;
	
	public GameObject fallMediumStar;
	public GameObject fallSuperStar;
	
	public GameObject targetFocus;
	public GameObject playerBody;

	/// <summary>
	/// Every star of all three sizes spawns here; its mover's Lerp then pulls it toward its target.
	/// </summary>
	private Vector3 startPos = new Vector3(25.0f, 30f, -50f);
	// Use this for initialization
	void Start ()
	{
        gameObject.transform.parent = playerBody.transform;
	}

	public void spWpStart()
	{
        MasterAudio.PlaySound("StarFall_dropFx");

		StartCoroutine(dropSmallStar(1.0f, 0.1f));
		StartCoroutine(dropMediumStar(1.0f, 0.3f));
	}

	private IEnumerator dropSmallStar(float startDelay, float delayTime)
	{
		int curDropNum = 0;
 
		yield return new WaitForSeconds(startDelay);

      
		while (true)
		{
			curDropNum++;
			// The counter is raised before the check, so dropNum 3 spawns 3 stars with a wait
			// after each and breaks on the fourth pass.
			if(curDropNum > dropNum)
			{
				curDropNum = 0;

				if(superDrop == 1)
				{
					MasterAudio.StopAllOfSound("StarFall_dropFx");
				}
				break;
			}

			// The int Range excludes its upper bound, so the last two entries of fallStars are
			// never picked here; with 5 entries only indices 0 to 2 are used.
			GameObject fallObj = fallStars[Random.Range(0, fallStars.Length - 2)];


			Transform star = PoolManager.Pools["SpWpStarFallPool"].Spawn(fallObj.transform, startPos, transform.rotation);
			star.GetComponent<FallMover>().doLaunch();

			yield return new WaitForSeconds(delayTime);
		}
	}

	private IEnumerator dropMediumStar(float startDelay, float delayTime)
	{
		int curDropNum = 0;
 
		yield return new WaitForSeconds(startDelay);

       
		while (true)
		{
			curDropNum++;
			if (curDropNum > mediumDropNum)
			{
				curDropNum = 0;

				if (superDrop == 1)
				{
					targetFocus.SetActive(true);

					// Started only after the last medium star's gap, and it waits one more second
					// before its first super star.
					StartCoroutine(dropSuperStar(1.0f, 0.5f));
				}
				break;
			}

			Transform star = PoolManager.Pools["SpWpStarFallPool"].Spawn(fallMediumStar.transform, startPos, transform.rotation);
			star.GetComponent<FallMover>().doLaunch();

			// A random gap between 0.1 and 0.3 seconds; the delayTime argument is not read in this
			// loop.
			float randDelay = Random.Range(0.1f, 0.3f);
			yield return new WaitForSeconds(randDelay);

		}
	}

	private IEnumerator dropSuperStar(float startDelay, float delayTime)
	{
		int curDropNum = 0;

		yield return new WaitForSeconds(startDelay);


		while (true)
		{
			curDropNum++;
			if (curDropNum > superDropNum)
			{
				// Hidden once superDropNum stars have been spawned, so 3 stars at 0.5 s gaps hide
				// it 1.5 s after the first super star.
				targetFocus.SetActive(false);
				curDropNum = 0;
				break;
			}

			Transform star = PoolManager.Pools["SpWpStarFallPool"].Spawn(fallSuperStar.transform, startPos, transform.rotation);
			// Each super star reads targetFocus's position at launch, so moving targetFocus
			// between launches changes where later stars land.
			star.GetComponent<FallMoverSuper>().doLaunch(targetFocus);

			yield return new WaitForSeconds(delayTime);
		}
	}


} //end of class
