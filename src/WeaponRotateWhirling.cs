/*
 * Repeatedly decides at random whether to spin. The coroutine started in Start either rotates the
 * object and shows rotShot for whirlingTime seconds, then restores the default rotation, or skips
 * the spin; in both cases it waits delayPerReExcute before trying again. isWhirling marks a spin
 * in progress, which FixedUpdate only logs.
 */
using UnityEngine;
using System.Collections;

public class WeaponRotateWhirling : MonoBehaviour
{
    public float turnSpeed;
    public GameObject rotShot;

    /** 회오리 실행 시간 */
    public float whirlingTime = 2;
    /** 회오리 재실행 대기 시간 */
    public float delayPerReExcute = 2;
    /** 좌우 회전 방향 랜덤 분배 */
    public float randomFlagVal = 5.0f;
    private float curTime;
    private bool isWhirling;
    private bool isEnable = true;

    void Start()
    {
        StartCoroutine(StartWhirlRandomizer());

    }

    void FixedUpdate()
    {
        if (isWhirling == true)
        {
            Debug.Log(" FixedUpdate isWhirling : " + isWhirling);

        }
    }

    IEnumerator StartWhirlRandomizer()
    {
        while (isEnable)
        {
            // The integer overload returns 0 to 99, so with randomFlagVal 5 the values 6 to 99
            // spin, which is 94 chances in 100.
            float flag = Random.Range(0, 100);

            if (flag > randomFlagVal)
            {
                isWhirling = true;
                Debug.Log(" StartWhirlRandomizer Whirling now: " + isWhirling);
                rotShot.SetActive(true);

                while (curTime < whirlingTime)
                {
                    transform.Rotate(Vector3.forward, turnSpeed * Time.deltaTime);
                    curTime += Time.deltaTime;
                    yield return null;
                }
                rotShot.SetActive(false);

                isWhirling = false;
                // LookRotation(Vector3.forward) is the identity rotation, which undoes the spin.
                Quaternion newRotation = Quaternion.LookRotation(Vector3.forward);
                transform.rotation = newRotation;

                curTime = 0;
            }
            else
            {
                Debug.Log(" StartWhirlRandomizer : not great");

            }

            yield return new WaitForSeconds(delayPerReExcute);
        }
    }
}
