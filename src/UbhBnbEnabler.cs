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
        // The clamped value is the parameter, not the field the coroutine waits on.
        if (delayTime < 0)
        {
            delayTime = 1f;
        }

        StartCoroutine(startShooting());
    }

    IEnumerator startShooting()
    {
        yield return new WaitForSeconds(delayTime);
        transform.GetComponent<UbhShotCtrl>().StartShotRoutine();
    }
    
}
