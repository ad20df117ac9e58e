/*
 * Swings the object back and forth about its z axis, turning turnSpeed degrees per second and
 * reversing direction each time elpTime passes rotateTime.
 */
using UnityEngine;

public class WeaponRotate : MonoBehaviour
{
    /** 회전 속도 */
    public float turnSpeed;
    /** 회전 시간 */
    public float rotateTime;
    public float rotateRemainTime;
    /** 경과 시간 */
    public float elpTime;
    /** 회전 방향 여부 */
    public bool directForward;

    void Start()
    {

    }

    void Update()
    {
        if (directForward == true)
        {
            transform.Rotate(Vector3.forward, turnSpeed * Time.deltaTime);
        }
        else
        {
            transform.Rotate(Vector3.back, turnSpeed * Time.deltaTime);
        }

        elpTime += Time.deltaTime;

        // E.g. turnSpeed 90 and rotateTime 1 give swings of roughly 90 degrees each way.
        if(elpTime > rotateTime)
        {
            elpTime = 0;
            directForward = !directForward;
        }

    }
}
