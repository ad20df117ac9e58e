/*
 * Plays a strike sound, then fades the renderer's material alpha from 1 toward 0 and returns the
 * object to the SuperLightningPool. SpWp_Lightning calls StartFadeOut on each bolt it spawns.
 */
using System.Collections;
using DarkTonic.MasterAudio;
using PathologicalGames;
using UnityEngine;

public class SelfFadeOut : MonoBehaviour
{
    public void StartFadeOut(float fadeOutTime)
    {
        MasterAudio.PlaySound("Lightning Strike 04_var");

        // A coroutine cannot run on an inactive object, so an inactive one is despawned at once.
        if (gameObject.activeSelf)
        {
            StartCoroutine(fadeOut(fadeOutTime));
        }
        else
        {
            PoolManager.Pools["SuperLightningPool"].Despawn(gameObject.transform);
        }
    }


    private IEnumerator fadeOut(float fadeOutTime)
    {
        // Alpha drops by 0.1 once per frame, about ten frames in all.
        for (float i = 1f; i >= 0; i -= 0.1f)
        {
            Color color = new Vector4(1, 1, 1, i);
            gameObject.GetComponent<Renderer>().material.color = color;
            yield return null;
        }

        PoolManager.Pools["SuperLightningPool"].Despawn(gameObject.transform);
    }
}
