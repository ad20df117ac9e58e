// Stand-in for Uni Bullet Hell (asset store): UbhMonoBehaviour, UbhSingletonMonoBehavior<T>,
// UbhUtil (angles, scaled-time waits, tag lookup, SetLocalScale), UbhGameManager.
using System.Collections;
using UnityEngine;

public class UbhMonoBehaviour : MonoBehaviour
{
}

/// <summary>One instance per scene: the one found in the scene, else one made on a new object.</summary>
public class UbhSingletonMonoBehavior<T> : UbhMonoBehaviour where T : UbhMonoBehaviour
{
    static T s_instance;

    public static T instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = FindObjectOfType<T>();
                if (s_instance == null)
                {
                    s_instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return s_instance;
        }
    }
}

public static class UbhUtil
{
    public enum AXIS
    {
        X_AND_Y,
        X_AND_Z,
    }

    public static readonly Vector2 VECTOR2_ZERO = new Vector2(0f, 0f);
    public static readonly Vector2 VECTOR2_ONE = new Vector2(1f, 1f);

    /// <summary>Waits waitTime seconds of scaled game time (a time scale of 0 waits forever).</summary>
    public static IEnumerator WaitForSeconds(float waitTime)
    {
        if (waitTime > 0f) yield return new UnityEngine.WaitForSeconds(waitTime);
    }

    /// <summary>An active scene object with that tag (a random one if randomSelect), else null.</summary>
    public static Transform GetTransformFromTagName(string tagName, bool randomSelect)
    {
        if (string.IsNullOrEmpty(tagName))
        {
            return null;
        }
        GameObject target = null;
        if (randomSelect)
        {
            GameObject[] all = GameObject.FindGameObjectsWithTag(tagName);
            if (all != null && all.Length > 0)
            {
                target = all[Random.Range(0, all.Length)];
            }
        }
        else
        {
            target = GameObject.FindGameObjectWithTag(tagName);
        }
        return target != null ? target.transform : null;
    }

    /// <summary>
    /// Angle in degrees from one position to the other: 0 up (+y, or +z on X_AND_Z), 90 left,
    /// 180 down, 270 right. Bullets fired at this angle head for the target.
    /// </summary>
    public static float GetAngleFromTwoPosition(Transform fromTrans, Transform toTrans, AXIS axisMove)
    {
        if (fromTrans == null || toTrans == null)
        {
            return 0f;
        }
        Vector3 from = fromTrans.position;
        Vector3 to = toTrans.position;
        float dx = to.x - from.x;
        float d2 = axisMove == AXIS.X_AND_Z ? to.z - from.z : to.y - from.y;
        return GetNormalizedAngle(Mathf.Atan2(d2, dx) * Mathf.Rad2Deg - 90f);
    }

    /// <summary>The angle brought into 0..360.</summary>
    public static float GetNormalizedAngle(float angle)
    {
        angle %= 360f;
        return angle < 0f ? angle + 360f : angle;
    }

    /// <summary>Unit direction for an angle: X_AND_Y (-sin, cos, 0), X_AND_Z (-sin, 0, cos).</summary>
    public static Vector3 GetDirection(float angle, AXIS axisMove)
    {
        float rad = angle * System.MathF.PI / 180f;
        float x = -System.MathF.Sin(rad);
        float c = System.MathF.Cos(rad);
        return axisMove == AXIS.X_AND_Z ? new Vector3(x, 0f, c) : new Vector3(x, c, 0f);
    }

    public static void SetLocalScale(this Transform transform, float x, float y, float z)
    {
        transform.localScale = new Vector3(x, y, z);
    }
}

public class UbhGameManager : UbhMonoBehaviour
{
    public bool m_scaleToFit;

    /// <summary>True while this manager is alive and active in the running scene.</summary>
    public bool IsPlaying()
    {
        return this != null && enabled && gameObject.activeInHierarchy;
    }
}
