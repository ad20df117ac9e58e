/*
 * Destroys the GameObject once its particle system, children included, is no longer alive,
 * checking once a second from each enable.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ParticleSystem))]
public class UbhAutoDespawnParticle : UbhMonoBehaviour
{
    void OnEnable()
    {
        StartCoroutine(CheckIfAliveCoroutine());
    }

    IEnumerator CheckIfAliveCoroutine()
    {
        ParticleSystem pSystem = GetComponent<ParticleSystem>();

        while (true)
        {
            yield return new WaitForSeconds(1);

            if (pSystem.IsAlive(true) == false)
            {
                Destroy(gameObject);
            }
        }
    }
}
