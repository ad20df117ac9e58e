/*
 * Moves a falling star toward an end point chosen by doLaunch. When it touches an object tagged
 * impactFloor, it plays an impact sound, returns itself to the star-fall pool after a second and
 * leaves a pooled impact effect that is also removed after a second. SpWp_StarFall spawns these
 * and calls doLaunch right after.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using PathologicalGames;

public class FallMover : MonoBehaviour
{
	public GameObject explosion;
	private Vector3 endPos;
	private float increment = 0.25f;

	public int speed = 10;

	void Start()
	{
		
	}
	public void doLaunch( )
	{
		// x lies in [-15, 15], y between -10 and 20, and z is 0.
		float start_x = Random.Range(-15.0f, 15.0f);
		float start_y = Random.Range(20f, -10.0f);
		float start_z = 0;
		endPos = new Vector3(start_x, start_y, start_z);
	}

	void FixedUpdate()
	{
		// Covers a quarter of the remaining distance each physics step, so after 4 steps 0.75^4 ≈
		// 32% of the gap is left; before doLaunch, endPos is the zero vector.
		transform.position = Vector3.Lerp(transform.position, endPos, increment);
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "impactFloor")
        {
			// Objects whose name contains this prefab name get the medium impact sound; all others
			// get the small one.
			if(transform.name.Contains("CFX3_LightBall_A_x16"))
			{
				MasterAudio.PlaySound("StarFall_ImpactSound_MediumL");
			}
			else
			{
				MasterAudio.PlaySound("StarFall_ImpactSound_small");
			}
            PoolManager.Pools["SpWpStarFallPool"].Despawn(transform, 1.0f);

			Transform impact = PoolManager.Pools["ParticleEffectPool"].Spawn(explosion.transform, transform.position, transform.rotation);
			PoolManager.Pools["ParticleEffectPool"].Despawn(impact, 1.0f);
        }
    }
}
