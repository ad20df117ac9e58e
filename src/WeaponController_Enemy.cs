/*
 * Fires bullets from the shared bullet pool in repeating bursts: startShoot resets the shot
 * counter and starts StartShooting, and stopShoot ends that coroutine. Shots spawn at shotSpawn,
 * which Start defaults to this object's own transform.
 */
using System.Collections;
using UnityEngine;

public class WeaponController_Enemy : MonoBehaviour
{
    /** 발사할 탄 프리팹 */
    public GameObject shot;
    /** 발사할 탄이 스폰될 시작 벡터 */
    public Transform shotSpawn;

    /** 현재 개수 */
    private int curCount;
    /** 한번에 총알 발사 횟수 */
    public int shotCount;
    /** 개별 발사 간격 */
    public float delayPerShot;
    /** 연사일 경우 발사 간격 */
    public float delayPerConsequence;

    /** 발사음 */
    public AudioClip shotAudio;

    /** 첫 발사 지연시간 */
    public float firstShotDelay;

    private Coroutine shootingRoutine;

    void Start()
    {
        if (shotSpawn == null)
        {
            shotSpawn = gameObject.transform;
        }
    }

    public void startShoot()
    {
        curCount = shotCount;

        shootingRoutine = StartCoroutine(StartShooting());
    }

    public void stopShoot()
    {
        if (shootingRoutine != null)
        {
            StopCoroutine(shootingRoutine);
            shootingRoutine = null;
        }
    }

    IEnumerator StartShooting()
    {
        yield return new WaitForSeconds(firstShotDelay);

        while (true)
        {

            // Every shot is preceded by one wait. With shotCount 3, firstShotDelay is followed by
            // three shots, each after delayPerShot. The counter then reaches 0 and refills, and
            // the next shot follows a delayPerConsequence wait, so each later cycle gives four
            // shots.
            if (curCount == 0)
            {
                curCount = shotCount;
                yield return new WaitForSeconds(delayPerConsequence);
            }
            else if (curCount > 0)
            {
                curCount--;
                yield return new WaitForSeconds(delayPerShot);
            }

            Transform bullet = PathologicalGames.PoolManager.Pools[Header.POOL_BULLET]
             .Spawn(shot.transform, shotSpawn.position, shotSpawn.rotation);
            bullet.rotation = shotSpawn.rotation;
        }


    }
}
