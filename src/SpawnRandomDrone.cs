/*
 * Plays a spawn effect at this object: startSpawn plays the SpawnDrone sound, takes three particle
 * prefabs from the particle pool at this transform's position and rotation, and hands each
 * instance back to the pool after its system's duration.
 */
using UnityEngine;
using PathologicalGames;
using DarkTonic.MasterAudio;

public class SpawnRandomDrone : MonoBehaviour
{
    public GameObject spawnParticle1;
    public GameObject spawnParticle2;
    public GameObject spawnParticle3;

    void Start()
    {

    }

    public void startSpawn()
    {      
        MasterAudio.PlaySound("SpawnDrone");

        Transform spawn1 = PoolManager.Pools[Header.POOL_PARTICLE].Spawn(spawnParticle1.transform, this.transform.position, this.transform.rotation);
        Transform spawn2 = PoolManager.Pools[Header.POOL_PARTICLE].Spawn(spawnParticle2.transform, this.transform.position, this.transform.rotation);
        Transform spawn3 = PoolManager.Pools[Header.POOL_PARTICLE].Spawn(spawnParticle3.transform, this.transform.position, this.transform.rotation);

        ParticleSystem par1Component = spawn1.transform.GetComponent<ParticleSystem>();
        ParticleSystem par2Component = spawn2.transform.GetComponent<ParticleSystem>();
        ParticleSystem par3Component = spawn3.transform.GetComponent<ParticleSystem>();

        // The timed Despawn returns each instance to the pool after main.duration seconds; each
        // prefab needs a ParticleSystem for that read to work.
        PoolManager.Pools[Header.POOL_PARTICLE].Despawn(spawn1, par1Component.main.duration);
        PoolManager.Pools[Header.POOL_PARTICLE].Despawn(spawn2, par2Component.main.duration);
        PoolManager.Pools[Header.POOL_PARTICLE].Despawn(spawn3, par3Component.main.duration);
    }

    
}
