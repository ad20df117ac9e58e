/*
 * Whenever the object is enabled, waits delayTime seconds and then starts the UbhShotCtrl shot
 * routine on the same object; a negative delay is replaced by 2 seconds.
 */
using UnityEngine;
using System.Collections;

public class EnemyShotEnabler_NEC : MonoBehaviour
{

    public float delayTime = 0;
    void OnEnable()
    {
        startShot(delayTime);
    }

    public void startShot(float delayTime)
    {
        // Only the parameter changes here; the delayTime field keeps its value.
        if (delayTime < 0)
        {
            delayTime = 2f;
        }
        StartCoroutine(startShooting(delayTime));
    }

    private IEnumerator startShooting(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        transform.GetComponent<UbhShotCtrl>().StartShotRoutine();
    }
}
