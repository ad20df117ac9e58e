// Stand-in for Uni Bullet Hell (asset store): UbhBaseShot (bullet settings and the helpers a shot
// pattern fires with) and UbhShotCtrl (runs a list of shots in order, with delays, looping).
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class UbhBaseShot : UbhMonoBehaviour
{
    public GameObject m_bulletPrefab;
    public int m_bulletNum = 10;
    public float m_bulletSpeed = 2f;
    public bool m_useAutoRelease = false;
    public float m_autoReleaseTime = 10f;

    protected bool m_shooting;
    UbhShotCtrl m_shotCtrl;
    int m_firedCount;

    /// <summary>True from the start of a volley until FinishedShot.</summary>
    public bool shooting { get { return m_shooting; } }

    /// <summary>How many volleys this shot has reported fired.</summary>
    public int firedCount { get { return m_firedCount; } }

    public virtual bool lockOnShot { get { return false; } }

    /// <summary>The controller running this shot (set by it, else found on this object or a parent).</summary>
    public UbhShotCtrl shotCtrl
    {
        get
        {
            if (m_shotCtrl == null)
            {
                m_shotCtrl = GetComponentInParent<UbhShotCtrl>();
            }
            return m_shotCtrl;
        }
    }

    public void SetShotCtrl(UbhShotCtrl ctrl)
    {
        m_shotCtrl = ctrl;
    }

    public abstract void Shot();

    protected virtual void OnDisable()
    {
        // Coroutines end with the object, so a volley in flight ends too.
        m_shooting = false;
    }

    /// <summary>Marks a volley as fired.</summary>
    public void FiredShot()
    {
        m_firedCount++;
    }

    /// <summary>Ends the volley: the shot can be fired again.</summary>
    public void FinishedShot()
    {
        m_shooting = false;
    }

    /// <summary>A bullet of m_bulletPrefab from the pool, placed at position (null without a prefab).</summary>
    protected UbhBullet GetBullet(Vector3 position)
    {
        if (m_bulletPrefab == null)
        {
            Debug.LogWarning("Cannot generate a bullet because BulletPrefab is not set: " + name);
            return null;
        }
        return UbhObjectPool.instance.GetBullet(m_bulletPrefab, position);
    }

    /// <summary>Sends the bullet off at speed along angle, weaving when waveRange is set, released after m_autoReleaseTime if asked.</summary>
    protected void ShotBullet(UbhBullet bullet, float speed, float angle, float waveSpeed = 0f, float waveRange = 0f)
    {
        if (bullet == null)
        {
            return;
        }
        UbhShotCtrl ctrl = shotCtrl;
        bullet.Shot(this, speed, angle, waveSpeed, waveRange, m_useAutoRelease ? m_autoReleaseTime : 0f,
                    ctrl != null ? ctrl.m_axisMove : UbhUtil.AXIS.X_AND_Y);
    }
}

public class UbhShotCtrl : UbhMonoBehaviour
{
    [System.Serializable]
    public class ShotInfo
    {
        public UbhBaseShot m_shotObj;
        public float m_afterDelay;
    }

    public UbhUtil.AXIS m_axisMove = UbhUtil.AXIS.X_AND_Y;
    public bool m_loop = true;
    public List<ShotInfo> m_shotList = new List<ShotInfo>();

    bool m_shooting;
    Coroutine m_routine;

    public bool shooting { get { return m_shooting; } }

    /// <summary>Runs the shot list (after startDelay); does nothing while it already runs.</summary>
    public void StartShotRoutine(float startDelay = 0f)
    {
        if (m_shooting)
        {
            return;
        }
        if (m_shotList == null || m_shotList.Count == 0)
        {
            Debug.LogWarning("Cannot shot because ShotList is empty: " + name);
            return;
        }
        m_shooting = true;
        m_routine = StartCoroutine(ShotCoroutine(startDelay));
    }

    public void StopShotRoutine()
    {
        if (m_routine != null)
        {
            StopCoroutine(m_routine);
            m_routine = null;
        }
        m_shooting = false;
    }

    void OnDisable()
    {
        m_routine = null;
        m_shooting = false;
    }

    IEnumerator ShotCoroutine(float startDelay)
    {
        yield return UbhUtil.WaitForSeconds(startDelay);
        int index = 0;
        bool waitedThisPass = false;
        while (m_shotList.Count > 0)
        {
            ShotInfo info = m_shotList[index];
            if (info != null && info.m_shotObj != null && info.m_shotObj.gameObject.activeInHierarchy)
            {
                info.m_shotObj.SetShotCtrl(this);
                info.m_shotObj.Shot();
            }
            if (info != null && info.m_afterDelay > 0f)
            {
                waitedThisPass = true;
                yield return UbhUtil.WaitForSeconds(info.m_afterDelay);
            }

            if (++index >= m_shotList.Count)
            {
                if (!m_loop)
                {
                    break;
                }
                index = 0;
                if (!waitedThisPass)
                {
                    // A loop with no delays fires once per step rather than hanging the step.
                    yield return null;
                }
                waitedThisPass = false;
            }
        }
        m_routine = null;
        m_shooting = false;
    }
}
