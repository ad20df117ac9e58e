// Stand-in for Uni Bullet Hell (asset store): UbhBullet, UbhSimpleBullet and UbhObjectPool,
// the pool that hands out bullets per prefab and takes them back (deactivated) for reuse.
using System.Collections.Generic;
using UnityEngine;

public class UbhBullet : UbhMonoBehaviour
{
    UbhBaseShot m_parentShot;
    bool m_shooting;
    float m_speed, m_angle, m_accelSpeed, m_accelTurn, m_selfTime;
    bool m_homing;
    Transform m_homingTarget;
    float m_homingAngleSpeed;
    bool m_sinWave, m_sinWaveInverse;
    float m_sinWaveSpeed, m_sinWaveRangeSize;
    bool m_pauseAndResume, m_useAutoRelease, m_useMaxSpeed, m_useMinSpeed;
    float m_pauseTime, m_resumeTime, m_autoReleaseTime, m_maxSpeed, m_minSpeed;
    UbhUtil.AXIS m_axisMove;

    public float speed { get { return m_speed; } }
    public float angle { get { return m_angle; } }
    public UbhBaseShot parentShot { get { return m_parentShot; } }

    /// <summary>
    /// Starts the bullet: each step it moves speed units/s along angle (degrees, 0 up, 180 down),
    /// speed changing by accelSpeed/s and angle by accelTurn deg/s (or turning toward the homing
    /// target at homingAngleSpeed deg/s), weaving by +-sinWaveRangeSize/2 degrees when sinWave.
    /// </summary>
    public void Shot(UbhBaseShot parentShot, float speed, float angle, float accelSpeed, float accelTurn,
                     bool homing, Transform homingTarget, float homingAngleSpeed,
                     bool sinWave, float sinWaveSpeed, float sinWaveRangeSize, bool sinWaveInverse,
                     bool pauseAndResume, float pauseTime, float resumeTime,
                     bool useAutoRelease, float autoReleaseTime,
                     bool useMaxSpeed, float maxSpeed, bool useMinSpeed, float minSpeed,
                     UbhUtil.AXIS axisMove)
    {
        m_parentShot = parentShot;
        m_speed = speed;
        m_angle = angle;
        m_accelSpeed = accelSpeed;
        m_accelTurn = accelTurn;
        m_homing = homing;
        m_homingTarget = homingTarget;
        m_homingAngleSpeed = homingAngleSpeed;
        m_sinWave = sinWave;
        m_sinWaveSpeed = sinWaveSpeed;
        m_sinWaveRangeSize = sinWaveRangeSize;
        m_sinWaveInverse = sinWaveInverse;
        m_pauseAndResume = pauseAndResume;
        m_pauseTime = pauseTime;
        m_resumeTime = resumeTime;
        m_useAutoRelease = useAutoRelease;
        m_autoReleaseTime = autoReleaseTime;
        m_useMaxSpeed = useMaxSpeed;
        m_maxSpeed = maxSpeed;
        m_useMinSpeed = useMinSpeed;
        m_minSpeed = minSpeed;
        m_axisMove = axisMove;
        m_selfTime = 0f;
        m_shooting = true;
        Face(m_angle);
    }

    /// <summary>Stops the movement (the pool calls this on release).</summary>
    public void OnFinishedShot()
    {
        m_shooting = false;
        m_parentShot = null;
        m_homingTarget = null;
    }

    void OnDisable()
    {
        m_shooting = false;
    }

    void Update()
    {
        if (!m_shooting)
        {
            return;
        }
        float dt = Time.deltaTime;
        m_selfTime += dt;

        if (m_useAutoRelease && m_autoReleaseTime > 0f && m_selfTime >= m_autoReleaseTime)
        {
            UbhObjectPool.instance.ReleaseBullet(this);
            return;
        }
        if (m_pauseAndResume && m_selfTime >= m_pauseTime && m_selfTime < m_resumeTime)
        {
            return;
        }

        if (m_homing && m_homingTarget != null && m_homingAngleSpeed > 0f)
        {
            float target = UbhUtil.GetAngleFromTwoPosition(transform, m_homingTarget, m_axisMove);
            float diff = UbhUtil.GetNormalizedAngle(target - m_angle + 180f) - 180f;
            float maxTurn = m_homingAngleSpeed * dt;
            m_angle = UbhUtil.GetNormalizedAngle(m_angle + System.Math.Clamp(diff, -maxTurn, maxTurn));
        }
        else
        {
            m_angle += m_accelTurn * dt;
        }

        m_speed += m_accelSpeed * dt;
        if (m_useMaxSpeed && m_speed > m_maxSpeed) m_speed = m_maxSpeed;
        if (m_useMinSpeed && m_speed < m_minSpeed) m_speed = m_minSpeed;

        float moveAngle = m_angle;
        if (m_sinWave && m_sinWaveSpeed > 0f && m_sinWaveRangeSize > 0f)
        {
            // The wave phase advances sinWaveSpeed/100 radians per 60th of a second.
            float wave = System.MathF.Sin(m_selfTime * 60f * m_sinWaveSpeed / 100f);
            moveAngle += m_sinWaveRangeSize / 2f * wave * (m_sinWaveInverse ? -1f : 1f);
        }

        transform.position = transform.position + UbhUtil.GetDirection(moveAngle, m_axisMove) * (m_speed * dt);
        Face(moveAngle);
    }

    void Face(float angle)
    {
        transform.rotation = m_axisMove == UbhUtil.AXIS.X_AND_Z
            ? Quaternion.Euler(0f, -angle, 0f)
            : Quaternion.Euler(0f, 0f, angle);
    }
}

public class UbhSimpleBullet : UbhBullet
{
}

public class UbhObjectPool : UbhSingletonMonoBehavior<UbhObjectPool>
{
    readonly Dictionary<GameObject, List<UbhBullet>> m_pooled = new Dictionary<GameObject, List<UbhBullet>>();

    /// <summary>An inactive bullet made from this prefab, else a new copy (under the pool), placed and activated.</summary>
    public UbhBullet GetBullet(GameObject prefab, Vector3 position, bool forceInstantiate = false)
    {
        if (prefab == null)
        {
            return null;
        }
        List<UbhBullet> list;
        if (!m_pooled.TryGetValue(prefab, out list))
        {
            list = new List<UbhBullet>();
            m_pooled.Add(prefab, list);
        }
        list.RemoveAll(b => b == null);

        UbhBullet bullet = null;
        if (!forceInstantiate)
        {
            bullet = list.Find(b => !b.gameObject.activeSelf);
        }
        if (bullet == null)
        {
            GameObject go = Instantiate(prefab, position, prefab.transform.rotation);
            go.transform.SetParent(transform);
            bullet = go.GetComponent<UbhBullet>();
            if (bullet == null)
            {
                bullet = go.AddComponent<UbhBullet>();
            }
            list.Add(bullet);
        }
        bullet.transform.position = position;
        bullet.gameObject.SetActive(true);
        return bullet;
    }

    /// <summary>Stops the bullet and deactivates it for reuse (or destroys it).</summary>
    public void ReleaseBullet(UbhBullet bullet, bool destroy = false)
    {
        if (bullet == null)
        {
            return;
        }
        bullet.OnFinishedShot();
        if (destroy)
        {
            foreach (List<UbhBullet> list in m_pooled.Values)
            {
                list.Remove(bullet);
            }
            Destroy(bullet.gameObject);
            return;
        }
        bullet.gameObject.SetActive(false);
    }

    /// <summary>The pool's bullets that are out now (a copy: safe to release while looping).</summary>
    public IEnumerable<UbhBullet> ActiveBullets
    {
        get
        {
            var active = new List<UbhBullet>();
            foreach (List<UbhBullet> list in m_pooled.Values)
            {
                foreach (UbhBullet b in list)
                {
                    if (b != null && b.gameObject.activeSelf)
                    {
                        active.Add(b);
                    }
                }
            }
            return active;
        }
    }
}
