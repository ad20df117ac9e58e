/*
 * Drives a pooled enemy along a spline path through spawn, damage and death. Enabling the object,
 * or calling startActing, waits until Start has run init, then restores health and starts the
 * spline from waypoint 0. Touching a Boundary trigger arms the enemy after a short delay and
 * scales its health for the wave. Player bullets then lower health through procHit, and a boss
 * only takes damage after StartUbhShotList has set hitStatus. At zero health procEnemyDead plays
 * effects, adds score and either drops items and despawns at once or, for a boss, runs a timed
 * explosion sequence before despawning.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
using DarkTonic.MasterAudio;

public class EnemyController : MonoBehaviour
{
    /// <summary>
    /// Seconds between touching a Boundary trigger and enableState; hits that land before then are
    /// ignored because activeState is still false.
    /// </summary>
    private float delayBeforeTriggerEnable = 0.5f;
    private Vector3 zeroPos = new Vector3(0f, 0f, 0f);

    public bool isLastBoss;

    [Space(20)]
    public GameController gameController;

    public Header.EnemySizeType enemySizeType;
    public Header.EnemyHealthGrade enemyHealthGrade;
    /// <summary>
    /// When set, the boss death despawns the parent transform instead of this object.
    /// </summary>
    public bool partOfBody;

    public GameObject explosion;
    public int explosionTimes;
    public AudioClip explosionSnd;
    public AudioClip explosionSndBoss;
    public GameObject coin;
    public GameObject coinControllerBoss;
    public GameObject powerOrb;

    public float enemyHealth;
    /// <summary>
    /// Health as set in the Inspector, captured once in init; every respawn and every death
    /// restores enemyHealth to it, and enableState applies the wave modifier on top of it.
    /// </summary>
    private float orgHealth;
    public GameObject bossEnergyBarObj;
    public int enemyScore;
    /// <summary>
    /// Set at death and cleared in waitUntilInit; while true, the trigger handlers and procHit
    /// apply no damage.
    /// </summary>
    private bool enemyDead;

    private Transform explosionStart;
    private Transform explosionEnd;
    public float explosionStartDelayTime;
    public float explosionDelayTimeBig;

    private SpriteRenderer spRenderer;
    private Vector3 coinForce;

    public GameObject[] shotSpawn;
    public GameObject[] coinBank;

    public GameObject bossDropper;
    public GameObject[] explosionStarts;
    public GameObject[] explosionEnds;
    public GameObject energyBarObject;

    /// <summary>
    /// False until enableState runs after a Boundary contact, and false again after death; hits are
    /// ignored while it is false.
    /// </summary>
    private bool activeState = false;
    private SWS.splineMove enemySplineMove;
    /// <summary>
    /// Spline speed saved before the boss death sequence slows the path to 1.0, and restored before
    /// the despawn.
    /// </summary>
    public float splineMoveOrgSpeed;
    /// <summary>
    /// Set by init; waitUntilInit polls it because OnEnable runs before Start on first activation,
    /// when orgHealth and the sprite renderer are not yet set.
    /// </summary>
    private bool initialized = false;

    private UbhShotCtrl shotCtrl;

    /// <summary>
    /// Counts physics steps spent inside a laser beam; only every beamHitDivider-th step deals
    /// damage.
    /// </summary>
    private int beamHitCounter = 0;
    private bool isflashing = false;
    /// <summary>
    /// Boss only: set by StartUbhShotList and cleared in OnDisable; while false, boss hits use up
    /// the bullet but deal no damage.
    /// </summary>
    private bool hitStatus = false;

    private void Start()
    {
        init();
    }

    /// <summary>
    /// The sprite renderer is looked up among the children, and a boss takes the shared energy bar
    /// from gameController and shows it.
    /// </summary>
    private void init()
    {
        orgHealth = enemyHealth;
        spRenderer = gameObject.GetComponentInChildren<SpriteRenderer>();
        if(gameObject.tag == "EnemyBoss")
        {
            bossEnergyBarObj = gameController.bossEnergyBarObj;
            bossEnergyBarObj.SetActive(true);
        }
        initialized = true;
    }

    private IEnumerator CR_enableState()
    {
        yield return new WaitForSeconds(delayBeforeTriggerEnable);
        enableState();
    }

    public void disableState()
    {
        activeState = false;
    }        
    /// <summary>
    /// Health is multiplied in place, so this relies on waitUntilInit having just restored
    /// orgHealth. For example, 100 with a modifier of 1.5 becomes 150, and a second call before a
    /// reset would make it 225. A boss also pushes the truncated value to the boss bar.
    /// </summary>
    public void enableState()
    {
        activeState = true;
        if(gameObject.tag == "EnemyBoss")
        {
            enemyHealth = gameController.waveHealthModifierBoss * enemyHealth;
            gameController.initBossHealth((int)enemyHealth);
            gameController.showBossHealthBar();
        }
        else
        {
            enemyHealth = gameController.waveHealthModifier * enemyHealth;
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Boundary")
        {
            StartCoroutine(CR_enableState());
        }

        if (other.tag == "ubhPlayerBullet" ||
            other.tag == "ubhPlayerBulletExplode" ||
            other.tag == "ubhPlayerBulletPiercing" ||
            other.tag == "Bolt" ||
            other.tag == "piercingBolt" ||
            other.tag == "ExplodeBolt" ||
            other.tag == "laserBeam"
            )
        {
            // Dead or not yet armed enemies let projectiles pass without damage and without
            // releasing the bullet.
            if (enemyDead || !activeState) return;
            procHit(other);
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "laserBeam")
        {
            if (enemyDead || !activeState) return;
            // Damage is throttled while a beam overlaps. With beamHitDivider 5 the counter values
            // 0, 5 and 10 hit, so one step in five deals damage. A divider of zero would throw.
            if (beamHitCounter % gameController.beamHitDivider == 0)
                procHit(other);
            beamHitCounter++;
            // Wraps the counter before it can overflow; it is not reset on respawn, so the next
            // beam may start partway through a cycle.
            if (beamHitCounter >= 50000)
                beamHitCounter = 0;
        }
    }

    /// <summary>
    /// Damage is Header.getBulletDamage for the WeaponPower on the collider, or zero when the
    /// collider has none; afterwards the projectile is disposed of according to its tag.
    /// </summary>
    private void procHit(Collider2D other)
    {
        if (enemyDead) return;

        if (gameObject.tag != "EnemyBoss")
        {
            // StartCoroutine cannot run on an inactive object, so the flash is started only while
            // the object is active.
            if (gameObject.activeSelf)
            {
                StartCoroutine(flashWhenHit(Header.DELAY_HIT_FLASH));
            }
            WeaponPower weaponPower = other.gameObject.GetComponent<WeaponPower>();
            float damage = 0;
            if (weaponPower != null)
            {
                damage = Header.getBulletDamage(weaponPower.weaponGroupName, weaponPower.weaponBaseDamage);
            }
            enemyHealth -= damage;
        }
        if(gameObject.tag == "EnemyBoss")
        {
            // A boss takes damage only once StartUbhShotList has run, and the bar is updated with
            // the truncated health.
            if (hitStatus)
            {
                if (gameObject.activeSelf)
                {
                    StartCoroutine(flashWhenHit(Header.DELAY_HIT_FLASH));
                }
                WeaponPower weaponPower = other.gameObject.GetComponent<WeaponPower>();
                float damage = 0;
                if (weaponPower != null)
                {
                    damage = Header.getBulletDamage(weaponPower.weaponGroupName, weaponPower.weaponBaseDamage);
                }
                enemyHealth -= damage;
                gameController.updateBossHealth((int)enemyHealth);
            }
            else
            {
                // An invulnerable boss still uses up the projectile the same way as below, then
                // returns before the death check.
                if (other.gameObject.tag == "ubhPlayerBulletExplode")
                {
                    other.gameObject.GetComponent<SpawnExplodeObj>().spawnExplode();
                }
                else if (other.gameObject.tag == "ubhPlayerBulletPiercing" || "laserBeam" == other.gameObject.tag)
                {
                    //do nothing.
                }
                else
                {
                    UbhBullet ubhBullet = other.transform.parent.GetComponentInParent<UbhBullet>();
                    if (ubhBullet != null) UbhObjectPool.instance.ReleaseBullet(ubhBullet, false);
                }
                return;
            }
        }


        // Death is checked before the projectile is disposed of, so the killing bullet is still
        // released or exploded afterwards.
        if (enemyHealth <= 0)
        {
            enemyDead = true;
            procEnemyDead(other);
        }
        // Explode bullets trigger their own explosion, and piercing bullets and beams stay alive.
        // Any other bullet goes back to the UbhObjectPool through the UbhBullet found above the
        // collider's parent, so that collider needs a parent.
        if (other.gameObject.tag == "ubhPlayerBulletExplode")
        {
            other.gameObject.GetComponent<SpawnExplodeObj>().spawnExplode();
        }
        else if(other.gameObject.tag == "ubhPlayerBulletPiercing" || other.gameObject.tag == "laserBeam")
        {
            //do nothing.
        }
        else
        {
            UbhBullet ubhBullet = other.transform.parent.GetComponentInParent<UbhBullet>();
            if (ubhBullet != null) UbhObjectPool.instance.ReleaseBullet(ubhBullet, false);
        }
    }

    /// <summary>
    /// Plays the sound and stops any bullet patterns, then branches. A boss keeps its object alive
    /// for the explosion coroutine and hides the bar. Other enemies drop items, spawn a pooled
    /// explosion that is recycled after 1.5 seconds and despawn at once.
    /// </summary>
    private void procEnemyDead(Collider2D other)
    {
        if (explosionSnd != null)
        {
            MasterAudio.PlaySound(explosionSnd.name);
        }
        if (gameObject.tag == "EnemyUbh" || gameObject.tag == "EnemyBoss")
        {
            StopUbhShot();
        }

        if (gameObject.tag == "EnemyBoss")
        {
            StartCoroutine(procBossDeadExplosion());
            gameController.hideBossHealthBar();
        }
        else
        {
            procNormalDrop();
            Transform explosionObj = PoolManager.Pools[Header.POOL_EXPLOSION].Spawn(explosion.gameObject.transform, transform.position, transform.rotation);
            explosionObj.GetComponent<SelfDestructByTime>().resetTimer();
            PoolManager.Pools[Header.POOL_EXPLOSION].Despawn(explosionObj,1.5f);
            PoolManager.Pools[Header.POOL_ENEMY].Despawn(gameObject.transform);
        }

        // These resets run in both branches, so a pooled enemy comes back white, at original
        // health and unarmed; score is added once per death.
        enemyDead = true;
        spRenderer.color = Color.white;
        isflashing = false;
        enemyHealth = orgHealth;
        gameController.addScore(enemyScore);
        disableState();
    }

    /// <summary>
    /// Example timing: explosionTimes 5 with explosionStartDelayTime 0.2, then three
    /// explosionStarts at explosionDelayTimeBig 0.5, takes 1.0 + 1.5 = 2.5 seconds before the
    /// despawn.
    /// </summary>
    private IEnumerator procBossDeadExplosion()
    {
        // The next round is set up at the start of the sequence, not after it ends.
        if(isLastBoss)
        {
            gameController.setUpNextRound();
        }
        if(gameObject.tag == "EnemyBoss")
        {
            bossEnergyBarObj.SetActive(false);
        }
        Transform coinController = PoolManager.Pools[Header.POOL_ITEM].Spawn(
                                                                coinControllerBoss.gameObject.transform, 
                                                                transform.position, transform.rotation);
        coinController.GetComponent<CoinController>().StartAct();

        SWS.splineMove enemySplineMove = gameObject.GetComponent<SWS.splineMove>();

        // Enemy bullets are cleared, and the path speed is saved and dropped to 1.0 so the boss
        // keeps moving slowly while it explodes.
        gameController.procCleanAllEnemyBullet();
        splineMoveOrgSpeed = enemySplineMove.speed;
        enemySplineMove.ChangeSpeed(1.0f);

        for (int i = 0; i < explosionTimes; i++)
        {
            // Small explosions are scattered within 3 units of the boss on each axis.
            Vector3 explosionPos = getRandomPosV3(gameObject);

            PoolManager.Pools[Header.POOL_EXPLOSION].Spawn(explosion.gameObject.transform, 
                                                                explosionPos, 
                                                                transform.rotation);
            MasterAudio.PlaySound(explosionSnd.name);
            yield return new WaitForSeconds(explosionStartDelayTime);
        }

        // Each big explosion spawns at the boss centre, one after another.
        for (int i = 0; i < explosionStarts.Length; i++)
        {
            explosionStart = PoolManager.Pools[Header.POOL_EXPLOSION].Spawn(explosionStarts[i].transform, transform.position, transform.rotation);
            if(explosionSnd != null)
            {
                MasterAudio.PlaySound(explosionSnd.name);

            }
            yield return new WaitForSeconds(explosionDelayTimeBig);
        }
        if (explosionEnds.Length > 0)
        {
            // The int overload of Random.Range excludes the upper bound, so any entry of
            // explosionEnds can be chosen.
            explosionEnd = PoolManager.Pools[Header.POOL_EXPLOSION].Spawn(explosionEnds[UnityEngine.Random.Range(0, explosionEnds.Length)].transform, transform.position, transform.rotation);
            if (explosionSndBoss != null)
            {
                MasterAudio.PlaySound(explosionSndBoss.name);

            }
        }
        // Clearing bossEncounter and restoring the path before the despawn leaves the pooled boss
        // ready for its next spawn; a body part despawns its parent so the whole boss returns to
        // the pool.
        gameController.bossEncounter = 0;

        enemySplineMove.ChangeSpeed(splineMoveOrgSpeed);
        spRenderer.color = Color.white;
        enemySplineMove.ResetToStart();
        if (partOfBody)
        {
            PoolManager.Pools[Header.POOL_ENEMY].Despawn(transform.parent);
        }
        else
        {
            PoolManager.Pools[Header.POOL_ENEMY].Despawn(gameObject.transform);
        }
    }

    /// <summary>
    /// Spawns the item dropper at the boss and hands it orgHealth, the health before any wave
    /// modifier.
    /// </summary>
    private void procBossDrop()
    {
        Transform dropperObj=
                PoolManager.Pools[Header.POOL_ITEM].Spawn(bossDropper.transform, transform.position, transform.rotation);
        dropperObj.GetComponent<ItemDropController>().StartDrop(orgHealth);
    }

    /// <summary>
    /// Coin and power orb are optional; each is spawned at this position when assigned.
    /// </summary>
    private void procNormalDrop()
    {
        if (coin != null)
        {
            Transform coinObj =
                    PoolManager.Pools[Header.POOL_ITEM].Spawn(coin.transform, transform.position, transform.rotation);
        }

        if (powerOrb != null)
        {
            Transform powerOrbObj=
                    PoolManager.Pools[Header.POOL_ITEM].Spawn(powerOrb.transform, transform.position, transform.rotation);
        }
    }

    /// <summary>
    /// isflashing is set while a flash runs, so a hit during it starts no second flash that would
    /// turn the sprite white early.
    /// </summary>
    private IEnumerator flashWhenHit(float delayTime)
    {
        if(!isflashing)
        {
            isflashing = true;
            spRenderer.color = Color.red;
            yield return new WaitForSeconds(delayTime);
            spRenderer.color = Color.white;
            isflashing = false;
        }
        yield return new WaitForSeconds(delayTime);
    }

    /// <summary>
    /// Example: position (2, 5, 1) with adX 1 and adY -2 gives (1, 7, 0); z is always set to 0.
    /// </summary>
    private Vector3 getRandomPosV3(GameObject obj)
    {
        //Returns random position on 'this' obj
        Vector3 pos = obj.transform.position;
        float adX = UnityEngine.Random.Range(-3f, 3f);
        float adY = UnityEngine.Random.Range(-3f, 3f);

        Vector3 newPos = new Vector3(pos.x - adX, pos.y - adY, 0f);

        return newPos;
    }

    /// <summary>
    /// Starts the same wait-and-reset coroutine as OnEnable.
    /// </summary>
    public void startActing()
    {
        StartCoroutine(waitUntilInit(0.5f));
    }
         
    /// <summary>
    /// Returns the spline mover to its start point without restarting it.
    /// </summary>
    public void stopActing()
    {
        enemySplineMove = gameObject.GetComponent<SWS.splineMove>();
        enemySplineMove.ResetToStart();
    }
    private void OnEnable()
    {
        StartCoroutine(waitUntilInit(0.5f));
    }

    /// <summary>
    /// On deactivation a boss becomes unhittable until StartUbhShotList runs again, shooting stops,
    /// the path resets and the object is parked at y 40.
    /// </summary>
    private void OnDisable()
    {
        if(gameObject.tag == "EnemyBoss")
        {
            hitStatus = false;
        }
        StopUbhShot();
        transform.GetComponent<SWS.splineMove>().ResetToStart();
        transform.position = new Vector3(0f, 40f, 0f);
    }

    /// <summary>
    /// Starts only the spawners that are active, and makes a boss hittable.
    /// </summary>
    public void StartUbhShotList()
    {
        hitStatus = true;
        for (int i = 0; i < shotSpawn.Length; i++)
        {
            if (shotSpawn[i].activeSelf)
            {
                shotSpawn[i].GetComponent<UbhShotCtrl>().StartShotRoutine();
            }
        }
    }

    /// <summary>
    /// Unlike StartUbhShotList, this stops every spawner, active or not, and also each
    /// UbhLaserController under it; every shotSpawn entry needs a UbhShotCtrl.
    /// </summary>
    private void StopUbhShot()
    {
        for (int i = 0; i < shotSpawn.Length; i++)
        {
            shotCtrl = shotSpawn[i].GetComponent<UbhShotCtrl>();
            shotCtrl.StopShotRoutine();
            Component[] components = shotCtrl.GetComponentsInChildren(typeof(UbhLaserController));
            for(int j = 0; j < components.Length; j++)
            {
                components[j].GetComponent<UbhLaserController>().stopLaser();
            }
        }
    }

    /// <summary>
    /// Polls every delayTime seconds until init has run, then readies the enemy for a new life.
    /// </summary>
    private IEnumerator waitUntilInit(float delayTime)
    {
        while (!initialized)
        {
            yield return new WaitForSeconds(delayTime);
        }
        if (gameObject.tag == "EnemyBoss")
        {
            gameController.bossEncounter = 1;
            // Uses enemyHealth from the previous life, since health is only reset two lines later;
            // enableState sets the bar again with the wave modifier.
            gameController.initBossHealth((int)enemyHealth);
        }
        // enemyDead is cleared here, but activeState stays false until the next Boundary contact
        // arms the enemy.
        enemyDead = false;
        enemyHealth = orgHealth;
        enemySplineMove = gameObject.GetComponent<SWS.splineMove>();
        enemySplineMove.GoToWaypoint(0);
        enemySplineMove.StartMove();
    }
}
