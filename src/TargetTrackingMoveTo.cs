/*
 * Homing projectile that picks its target from a fixed rectangle instead of a circle: StartShoot
 * scans the area between scanStartPos and scanEndPos once and starts TimeOut. Update then turns
 * toward the target at mSpeed, or flies along local up at mSpeedUp when there is no live target.
 * After mTimeUp seconds the projectile is despawned to the bullet pool whether or not it reached
 * anything.
 */
using System.Collections;
using UnityEngine;

public class TargetTrackingMoveTo : MonoBehaviour
{
    public float scanTargetRange;                     /** 목표를 스캔할 원의 반지름 */
    public float scanMinDepth;                        /** 스캔 최소 Z 깊이 */
    public float scanMaxDepth = 8.0f;                 /** 스캔 최대 Z 깊이 */
    public int targetLayer = Header.TARGET_LAYER;
    public float mSpeed;                              /** 목표물로 유도 되는 속도 */
    public float mSpeedUp;                            /** 목표물이 없을 때 이동 속도 */
    public Transform mTarget;                         /** 스캔된 목표물 */
    public bool explode;                              /** 범위폭발 여부 */
    public float explodePower;                        /** 폭발력 */
    public float explodeRange;                        /** 폭발범위 */
    public float mTimeUp;
    public GameObject explodeParticle;                /** 폭발 이펙트 */

    private LayerMask mTargetLayer;

    Vector2 dist = new Vector2();
    private Vector2 curPosition;
    private float range;

    public Vector2 scanStartPos;
    public Vector2 scanEndPos;


    Collider2D cols;

    void Start()
    {

    }

    public void StartShoot()
    {
        int scanLayer = 1 << targetLayer;
        transform.Rotate(0, 0, 0);
        curPosition = new Vector2(transform.position.x, transform.position.y);


        // The corners are used as world positions, not as offsets from the projectile, so the scan
        // area does not follow it; only one overlapping collider is returned.
        cols = Physics2D.OverlapArea(scanStartPos, scanEndPos, scanLayer, scanMinDepth, scanMaxDepth);


        // mTarget is only written when a live collider is found, so a miss leaves whatever value
        // it already held.
        if (cols != null && cols.transform.gameObject.activeSelf == true)
        {
            mTarget = cols.transform;
        }
        StartCoroutine(TimeOut());
    }

    void Update()
    {
        if (mTarget != null && mTarget.gameObject.activeSelf == true)
        {
            float angle = 0;

            Vector3 relative = transform.InverseTransformPoint(mTarget.position);

            angle = Mathf.Atan2(relative.x, relative.y) * Mathf.Rad2Deg;

            transform.Rotate(0, 0, -angle);
            transform.position = Vector2.MoveTowards(transform.position, mTarget.transform.position, mSpeed * Time.deltaTime);
        }
        else
        {
            transform.Translate(Vector3.up * mSpeedUp * Time.deltaTime);
        }


    }

    IEnumerator TimeOut()
    {
        yield return new WaitForSeconds(mTimeUp);
        PathologicalGames.PoolManager.Pools[Header.POOL_BULLET].Despawn(transform);
    }
}
