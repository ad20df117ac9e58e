using UnityEngine;
using System.Collections;

/// <summary>
/// Starts the Uni Bullet Hell shot routine on this object after a delay, each time it is enabled.
/// </summary>
public class UbhBnbEnabler : MonoBehaviour
{

    public float delayTime;

    void OnEnable()
    {
        startShot(delayTime);
    }

    public void startShot(float delayTime)
    {
        // A negative delay waits one second; the coroutine waits on the clamped parameter.
        if (delayTime < 0)
        {
            delayTime = 1f;
        }

        StartCoroutine(startShooting(delayTime));
    }

    IEnumerator startShooting(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        transform.GetComponent<UbhShotCtrl>().StartShotRoutine();
    }
    
}
