/*
 * Handles an enemy with no movement of its own that is hit through 3D trigger colliders. Start
 * finds the GameController and PlayerController by tag and records the starting health.
 * startActing waits for that, then restores health and starts the weapons on each shotSpawn.
 * Player projectiles deal damage on entry, and piercing bolts deal it again on every physics step
 * they overlap. At zero health the enemy stops firing, adds score and either drops items and
 * despawns at once or, for a boss, plays a fixed explosion sequence and leaves an item dropper
 * before despawning.
 */
using System.Collections;
using UnityEngine;
using PathologicalGames;

public class EnemyController_No_Spline : MonoBehaviour
{
    private GameController gameController;
    private PlayerController playerController;

    public GameObject explosion;
    public GameObject coin;
    public GameObject powerOrb;

    public float enemyHealth;
    private float orgHealth;
    public int enemyScore;
    private bool enemyDead;

    private SpriteRenderer spRenderer;
    private Vector3 coinForce;

    public GameObject[] shotSpawn;
    public GameObject[] coinBank;

    public GameObject bossDropper;
    public GameObject[] explosionStarts;
    public GameObject[] explosionEnds;

    private bool initialized = false;
    private bool isflashing = false;

    private void Start()
    {
        init();
    }

    /// <summary>
    /// A missing controller is only logged, and its field stays null.
    /// </summary>
    private void init()
    {
        // Get GameController
        GameObject gameControllerObject = GameObject.FindGameObjectWithTag("GameController");
        if (gameControllerObject != null)
        {
            gameController = gameControllerObject.GetComponent<GameController>();
        }
        if (gameController == null)
        {
            Debug.Log("Cannot find 'GameController' script");
        }

        // Get PlayerController
        GameObject playerObject = GameObject.FindGameObjectWithTag("PlayerBase");
        if (playerObject != null)
        {
            playerController = playerObject.GetComponent<PlayerController>();
        }
        if (playerController == null)
        {
            Debug.Log("Cannot find 'PlayerController' script");
        }

        orgHealth = enemyHealth;
        spRenderer = gameObject.GetComponent<SpriteRenderer>();

        initialized = true;
    }

    private void OnTriggerEnter(Collider other)
    {
        // Non-projectile contacts are ignored before the projectile checks.
        if (
            other.tag == "Boundary" ||
            other.tag == "Enemy" ||
            other.tag == "power" ||
            other.tag == "speedUp" ||
            other.tag == "System" ||
            other.tag == "shotSpawn" ||
            other.tag == "coin" ||
            other.tag == "magnetCoin" ||
            other.tag == "magnetPower" ||
            other.tag == "EnemyBolt" ||
            other.tag == "System"
            )
        {
            return;
        }
        if (
            other.tag == "ubhPlayerBullet" ||
            other.tag == "ubhPlayerBulleteExplode" ||
            other.tag == "ubhPlayerBulletPiercing" ||
            other.tag == "Bolt" ||
            other.tag == "piercingBolt" ||
            other.tag == "ExplodeBolt" ||
            other.tag == "laserBeam"
            )
        {
            // There is no arming step here; a hit counts as soon as the enemy is alive.
            if (enemyDead) return;
            procHit(other);
        }
    }

    private void OnTriggerStay(Collider other)
    {
        // A piercing bolt is not despawned on hit, so while it overlaps a tagged enemy it deals
        // full damage on every physics step, on top of the hit from OnTriggerEnter.
        if (other.tag == "piercingBolt")
        {
            if (gameObject.tag == "Enemy" || gameObject.tag == "EnemyUbh" || gameObject.tag == "EnemyBoss")
            {
                if (enemyDead) return;
                procHit(other);
            }
        }
    }

    /// <summary>
    /// Every hit flashes for 0.05 seconds, and bosses take damage at all times.
    /// </summary>
    private void procHit(Collider other)
    {
        if (gameObject.activeSelf)
        {
            StartCoroutine(flashWhenHit(0.05f));
        }
        WeaponPower weaponPower = other.gameObject.GetComponent<WeaponPower>();
        float damage = 0;
        if (weaponPower != null)
        {
            damage = Header.getBulletDamage(weaponPower.weaponGroupName, weaponPower.weaponBaseDamage);
        }
        enemyHealth -= damage;
        // A hit that brings health to 0 or below kills the enemy; the enemyDead flag set there
        // blocks later hits until the next startActing.
        if (enemyHealth <= 0)
        {
            procEnemyDead(other);
        }
        // Non-piercing projectiles are used up by despawning them through the enemy pool.
        if (other.gameObject.tag != "piercingBolt")
        {
            PoolManager.Pools[Header.POOL_ENEMY].Despawn(other.gameObject.transform);
        }
    }

    /// <summary>
    /// Stops every UbhShotCtrl and any WeaponController_Enemy so nothing keeps firing during the
    /// death sequence; each shotSpawn needs a UbhShotCtrl.
    /// </summary>
    private void procEnemyDead(Collider other)
    {
        enemyDead = true;
        if (gameObject.tag == "EnemyUbh" || gameObject.tag == "EnemyBoss")
        {
            for (int i = 0; i < shotSpawn.Length; i++)
            {
                shotSpawn[i].GetComponent<UbhShotCtrl>().StopShotRoutine();
                WeaponController_Enemy enemyWeapon = shotSpawn[i].GetComponent<WeaponController_Enemy>();
                if (enemyWeapon != null)
                {
                    enemyWeapon.stopShoot();
                }
            }
        }

        if (gameObject.tag == "EnemyBoss")
        {
            StartCoroutine(procBossDeadExplosion());
        }
        else
        {
            procNormalDrop();
            Transform explosionObj = PoolManager.Pools[Header.POOL_PARTICLE].Spawn(explosion.gameObject.transform, transform.position, transform.rotation);
            PoolManager.Pools[Header.POOL_PARTICLE].Despawn(explosionObj, 3f);
            PoolManager.Pools[Header.POOL_ENEMY].Despawn(gameObject.transform);
        }
        // Resets for reuse: health is restored now, while enemyDead stays true until the next
        // startActing clears it.
        spRenderer.color = Color.white;
        isflashing = false;
        enemyHealth = orgHealth;
        gameController.addScore(enemyScore);
    }

    /// <summary>
    /// Fixed timing: five small explosions 0.2 s apart take 1.0 s, then comes the item drop, then
    /// three big ones 0.5 s apart take 1.5 s, then one random final explosion, about 2.5 s before
    /// the despawn. explosionStarts needs at least three entries and explosionEnds at least one.
    /// </summary>
    private IEnumerator procBossDeadExplosion()
    {
        int explosionTimes = 5;
        float explosionDelayTime = 0.2f;
        float explosionDelayTimeBig = 0.5f;
        for (int i = 0; i < explosionTimes; i++)
        {
            Vector3 explosionPos = getRandomPosV3(gameObject);

            Transform explosionObj = PoolManager.Pools[Header.POOL_PARTICLE].Spawn(explosion.gameObject.transform, explosionPos, transform.rotation);
            PoolManager.Pools[Header.POOL_PARTICLE].Despawn(explosionObj, 3f);
            yield return new WaitForSeconds(explosionDelayTime);
        }
        procBossDrop();
        for (int i = 0; i < 3; i++)
        {
            Transform explosionStart = PoolManager.Pools[Header.POOL_PARTICLE].Spawn(explosionStarts[i].transform, transform.position, transform.rotation);
            PoolManager.Pools[Header.POOL_PARTICLE].Despawn(explosionStart, 4f);
            yield return new WaitForSeconds(explosionDelayTimeBig);
        }
        Transform explosionEnd = PoolManager.Pools[Header.POOL_PARTICLE].Spawn(explosionEnds[Random.Range(0, explosionEnds.Length)].transform, transform.position, transform.rotation);
        PoolManager.Pools[Header.POOL_PARTICLE].Despawn(explosionEnd, 4f);

        // Enemy bullets are cleared only after the sequence ends.
        gameController.bossEncounter = 0;
        gameController.procCleanAllEnemyBullet();
        PoolManager.Pools[Header.POOL_ENEMY].Despawn(gameObject.transform);
    }

    private void procBossDrop()
    {
        Transform dropperObj =
                PoolManager.Pools[Header.POOL_ITEM].Spawn(bossDropper.transform, transform.position, transform.rotation);
        dropperObj.GetComponent<ItemDropController>().StartDrop(orgHealth);
    }

    private void procNormalDrop()
    {
        if (coin != null)
        {
            Transform coinObj =
                    PoolManager.Pools[Header.POOL_ITEM].Spawn(coin.transform, transform.position, transform.rotation);
            // A reused coin may keep its old velocity, so it is zeroed before the push up and
            // sideways; the int overload of Random.Range gives an x force from -100 to 99.
            coinObj.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            float xForce = Random.Range(-100, 100);
            coinForce = new Vector3(xForce, 10, 0);
            coinObj.GetComponent<Rigidbody2D>().AddForce(coinForce);
            coinObj.GetComponent<SelfAddForce>().StartAddForce();
        }


        if (powerOrb != null)
        {
            Transform powerOrbObj =
                    PoolManager.Pools[Header.POOL_ITEM].Spawn(powerOrb.transform, transform.position, transform.rotation);

        }
    }

    /// <summary>
    /// The isflashing guard keeps overlapping hits from ending the red tint early.
    /// </summary>
    private IEnumerator flashWhenHit(float delayTime)
    {
        if (!isflashing)
        {
            isflashing = true;
            spRenderer.color = Color.red;
            yield return new WaitForSeconds(delayTime);
            spRenderer.color = Color.white;
            isflashing = false;
        }
    }

    /// <summary>
    /// Example: position (0, 10, 5) with adX 2 and adY 1 gives (-2, 9, 0).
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

    public void startActing(SWS.PathManager pathContainer)
    {
        // Each spawn, first or reused from the pool, resets health and starts the weapons once
        // init has run.
        StartCoroutine(waitUntilInit(0.5f, pathContainer));
    }
    /// <summary>
    /// Polls every delayTime seconds, logging each wait, until Start has run init.
    /// </summary>
    private IEnumerator waitUntilInit(float delayTime, SWS.PathManager pathContainer)
    {
        while (!initialized)
        {
            Debug.Log("Wait until init");
            yield return new WaitForSeconds(delayTime);
        }
        Debug.Log("Init fin");
        enemyDead = false;
        enemyHealth = orgHealth;
        // Ubh-tagged enemies and bosses start both their UbhShotCtrl pattern and any
        // WeaponController_Enemy; other enemies start only a WeaponController_Enemy, when one is
        // present.
        if (gameObject.tag == "EnemyUbh" || gameObject.tag == "EnemyBoss")
        {
            for (int i = 0; i < shotSpawn.Length; i++)
            {
                shotSpawn[i].GetComponent<UbhShotCtrl>().StartShotRoutine();
                WeaponController_Enemy enemyWeapon = shotSpawn[i].GetComponent<WeaponController_Enemy>();
                if (enemyWeapon != null)
                {
                    enemyWeapon.startShoot();
                }
            }
        }
        else
        {
            for (int i = 0; i < shotSpawn.Length; i++)
            {
                WeaponController_Enemy enemyWeapon = shotSpawn[i].GetComponent<WeaponController_Enemy>();
                if (enemyWeapon != null)
                {
                    enemyWeapon.startShoot();
                }
            }
        }

        // bossEncounter is set only after the weapons start, and the boss death sequence clears
        // it.
        if (gameObject.tag == "EnemyBoss")
        {
            gameController.bossEncounter = 1;
        }
    }
}
