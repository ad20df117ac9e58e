/*
 * startShot has an empty body, so calling it has no effect.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class DroneSpShotController : MonoBehaviour
{
    public void startShot()
    {
    }

}
