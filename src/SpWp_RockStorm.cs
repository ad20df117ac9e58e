using System.Collections;
using DarkTonic.MasterAudio;
using UnityEngine;

public class SpWp_RockStorm : MonoBehaviour
{
    void Start()
    {
    }

    /// <summary>
    /// Plays the drop sound, then the coroutine waits startDelay and ends.
    /// </summary>
    public void spWpStart()
    {
        MasterAudio.PlaySound("StarFall_dropFx");
        StartCoroutine(rockStorm(1.0f, 0.1f));
    }

    IEnumerator rockStorm(float startDelay, float delayTime)
    {
        yield return new WaitForSeconds(startDelay);
    }
}
