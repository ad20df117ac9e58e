/*
 * Runs a timed special weapon attached to the player: spWpStart plays one strike sequence of the
 * moon shot and the reflect bar, and spWpStop cancels it and hides both. Start must run first,
 * because it parents this object to playerBody and records the moon shot's rotation, which each
 * strike restores.
 */
using UnityEngine;
using System.Collections;

public class SpWp_SuperMoon : MonoBehaviour
{

    public GameObject playerBody;
    public GameObject circularShot;
    public GameObject reflectBar;
    public GameObject moonShot;
    public GameObject moonShotSpawn1;
    public GameObject moonShotSpawn2;

    private Quaternion moonShotOrgRotation;

    private UbhShotCtrl ubhShotCtrl;
    private Coroutine strikeRoutine;

    public float delayTimeShoot = 5;
    public float delayTimeReflectBar = 10;

    void Start()
    {
        transform.parent = playerBody.transform;

        moonShotOrgRotation = moonShot.transform.rotation;
    }

    public void spWpStart()
    {
        // With these arguments the shot and bar appear 1 s after the call, the shot hides at 3 s
        // and the bar at 18 s.
        strikeRoutine = StartCoroutine(strikeShooting(2,15));
    }

    public void spWpStop()
    {
        if (strikeRoutine != null) StopCoroutine(strikeRoutine);
        moonShot.SetActive(false);
        reflectBar.SetActive(false);
    }

    IEnumerator strikeShooting(float shotAliveTime, float barAliveTime)
    {
        moonShot.transform.rotation = moonShotOrgRotation;
        yield return new WaitForSeconds(1);

        while (true)
        {
            moonShot.SetActive(true);
            moonShotSpawn1.GetComponent<WeaponController_Player_Mult>().enableShoot();
            moonShotSpawn2.GetComponent<WeaponController_Player_Mult>().enableShoot();

            reflectBar.SetActive(true);
            yield return new WaitForSeconds(shotAliveTime);
            moonShot.SetActive(false);

            yield return new WaitForSeconds(barAliveTime);
            reflectBar.SetActive(false);

            break;

        }
    }

}
