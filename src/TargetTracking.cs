/*
 * Homing projectile: StartShoot looks once for an active collider on the target layer within a
 * circle around the projectile. FixedUpdate then steers toward that target, or flies straight
 * along its local up axis when there is no live target. mSpeed is reassigned on every path, so
 * only the constants in the code decide the speed. TimeOut returns the projectile to the bullet
 * pool after mTimeUp seconds.
 */
using System.Collections;
using UnityEngine;

public class TargetTracking : MonoBehaviour
{
    public float scanTargetRange;                     /** 목표를 스캔할 원의 반지름 */
    public float scanMinDepth;                        /** 스캔 최소 Z 깊이 */
    public float scanMaxDepth = 8.0f;                 /** 스캔 최대 Z 깊이 */
    public int targetLayer = Header.TARGET_LAYER;
    public float mSpeed;                              /** 목표물로 유도 되는 속도 */
    public Transform mTarget;                         /** 스캔된 목표물 */
    public bool explode;                              /** 범위폭발 여부 */
    public float explodePower;                        /** 폭발력 */
    public float explodeRange;                        /** 폭발범위 */
    public float mTimeUp;
    public GameObject explodeParticle;                /** 폭발 이펙트 */

    public Color c1 = Color.yellow;
    public Color c2 = Color.red;

    public float idleTime = 0.5f;

    Vector2 dist = new Vector2();

    public float alignSpeed = 1.0f;
    public float velocity = 10.0f;

    private LayerMask mTargetLayer;
    private Vector2 curPosition;


    private Vector3 step;

    void Start()
    {


    }

    public void StartShoot()
    {
        // Converts the layer index to a bit mask, e.g. layer 8 becomes 256.
        int scanLayer = 1 << targetLayer;
        curPosition = new Vector2(transform.position.x, transform.position.y);
        Collider2D cols = Physics2D.OverlapCircle(curPosition, scanTargetRange, scanLayer, scanMinDepth, scanMaxDepth);

        if (cols != null && cols.transform.gameObject.activeSelf == true)
        {
            mTarget = cols.transform;
            mSpeed = 0.01f;
        }
        else
        {
            mSpeed = 60f;
        }
    }


    void FixedUpdate()
    {
        if (mTarget != null && mTarget.gameObject.activeSelf == true)
        {

            mSpeed = 0.01f;
            float angle = 0;

            // The target is expressed in the projectile's local space. Atan2(x, y) measures its
            // angle from local up, e.g. local (1, 1) gives 45, and rotating by -45 about z turns
            // up to face it, so the heading snaps onto the target on each step.
            Vector3 relative = transform.InverseTransformPoint(mTarget.position);

            angle = Mathf.Atan2(relative.x, relative.y) * Mathf.Rad2Deg;

            transform.Rotate(0, 0, -angle);
            transform.position = Vector2.MoveTowards(transform.position, mTarget.transform.position, mSpeed * Time.deltaTime);
        }
        else
        {
            mSpeed = 60f;
            transform.Translate(Vector3.up * mSpeed * Time.deltaTime);
        }
    }

    IEnumerator TimeOut()
    {
        yield return new WaitForSeconds(mTimeUp);
        PathologicalGames.PoolManager.Pools[Header.POOL_BULLET].Despawn(transform);

    }
}
