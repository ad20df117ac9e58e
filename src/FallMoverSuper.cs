/*
 * Falls and impacts as FallMover does, but doLaunch aims at targetFocus's position flattened to z
 * 0 when one is given. The impact plays the large sound and uses a 2 second despawn delay for both
 * the star and its effect.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using PathologicalGames;

public class FallMoverSuper : MonoBehaviour
{
	public GameObject explosion;
    public Vector3 endPos;
	private float increment = 0.25f;

	public int speed = 10;

	void Start()
	{
		
	}
	public void doLaunch(GameObject targetFocus )
	{

		// These values are used only when targetFocus is null: x in [-10, 10], y between -5 and
		// 15.
		float start_x = Random.Range(-10.0f, 10.0f);
		float start_y = Random.Range(15f, -5.0f);
		float start_z = 0;
		
		if(targetFocus != null)
		{
			endPos = targetFocus.transform.position;
            // Flattened so the star lands in the z 0 plane, like the random targets.
            endPos.z = 0.0f;
        }
		else
		{
			endPos = new Vector3(start_x, start_y, start_z);
		}
	}

	void FixedUpdate()
	{
		// Covers a quarter of the remaining distance per physics step, as in FallMover.
		transform.position = Vector3.Lerp(transform.position, endPos, increment);
	}


    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "impactFloor")
        {
			MasterAudio.PlaySound("StarFall_ImpactSound_Large");

			PoolManager.Pools["SpWpStarFallPool"].Despawn(transform, 2.0f);
			Transform impact = PoolManager.Pools["ParticleEffectPool"].Spawn(explosion.transform, transform.position, transform.rotation);
			PoolManager.Pools["ParticleEffectPool"].Despawn(impact, 2.0f);
        }

    }
}
