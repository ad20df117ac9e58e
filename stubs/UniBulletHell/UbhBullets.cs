// Stand-in for Uni Bullet Hell (asset store): UbhBullet, UbhSimpleBullet and UbhObjectPool,
// the pool that hands out bullets per prefab and takes them back (deactivated) for reuse.
using System.Collections.Generic;
using UnityEngine;

public class UbhBullet : UbhMonoBehaviour
{
    UbhBaseShot m_parentShot;
    bool m_shooting;
    float m_speed, m_angle, m_waveSpeed, m_waveRange, m_releaseTime, m_selfTime;
    UbhUtil.AXIS m_axisMove;

    public float speed { get { return m_speed; } }
    public float angle { get { return m_angle; } }
    public UbhBaseShot parentShot { get { return m_parentShot; } }

    /// <summary>
    /// Starts the bullet: each step it moves speed units/s along angle (degrees, 0 up, 180 down),
    /// weaving by up to waveRange/2 degrees either side when waveSpeed and waveRange are set; it goes
    /// back to the pool after releaseTime seconds when that is above 0.
    /// </summary>
    public void Shot(UbhBaseShot parentShot, float speed, float angle, float waveSpeed, float waveRange,
                     float releaseTime, UbhUtil.AXIS axisMove)
    {
        m_parentShot = parentShot;
        m_speed = speed;
        m_angle = angle;
        m_waveSpeed = waveSpeed;
        m_waveRange = waveRange;
        m_releaseTime = releaseTime;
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

        if (m_releaseTime > 0f && m_selfTime >= m_releaseTime)
        {
            UbhObjectPool.instance.ReleaseBullet(this);
            return;
        }

        float moveAngle = m_angle;
        if (m_waveSpeed > 0f && m_waveRange > 0f)
        {
            // The wave phase advances waveSpeed/100 radians per 60th of a second.
            moveAngle += m_waveRange / 2f * System.MathF.Sin(m_selfTime * 60f * m_waveSpeed / 100f);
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
    public UbhBullet GetBullet(GameObject prefab, Vector3 position)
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

        UbhBullet bullet = list.Find(b => !b.gameObject.activeSelf);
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

    /// <summary>Stops the bullet and deactivates it for reuse (destroy is kept for the callers; none asks for it).</summary>
    public void ReleaseBullet(UbhBullet bullet, bool destroy = false)
    {
        if (bullet == null)
        {
            return;
        }
        bullet.OnFinishedShot();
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
