/*
 * Plays a sound and spawns three particle prefabs from the shared particle pool at this object's
 * position and rotation. It then hands each back to the pool after its own system's duration.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using PathologicalGames;

public class PickHeroSoul : MonoBehaviour {

	/// <summary>
	/// Prefabs to spawn. Each must carry a ParticleSystem on its root, or reading its duration
	/// below fails.
	/// </summary>
	public GameObject spawnParticle1;
	public GameObject spawnParticle2;
	public GameObject spawnParticle3;

	// Use this for initialization
	void Start () {
	
	}

	public void startSpawn(){
				// play sound
		MasterAudio.PlaySound ("SpawnHeroSoul");

		// pool - generate particle
        Transform particle1 = PoolManager.Pools[Header.POOL_PARTICLE].Spawn(spawnParticle1.transform, transform.position, transform.rotation);
        Transform particle2 = PoolManager.Pools[Header.POOL_PARTICLE].Spawn(spawnParticle2.transform, transform.position, transform.rotation);
        Transform particle3 = PoolManager.Pools[Header.POOL_PARTICLE].Spawn(spawnParticle3.transform, transform.position, transform.rotation);
      
        ParticleSystem ps1 = particle1.transform.GetComponent<ParticleSystem>();
        ParticleSystem ps2 = particle2.transform.GetComponent<ParticleSystem>();
		ParticleSystem ps3 = particle3.transform.GetComponent<ParticleSystem>();

         //despawn after the particle duration
        PoolManager.Pools[Header.POOL_PARTICLE].Despawn(particle1, ps1.main.duration);
		// The second argument is a delay in seconds, so the despawn is scheduled, not immediate.
		PoolManager.Pools[Header.POOL_PARTICLE].Despawn(particle2, ps2.main.duration);
		PoolManager.Pools[Header.POOL_PARTICLE].Despawn(particle3, ps3.main.duration);
	}



}
