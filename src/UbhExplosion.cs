/*
 * Destroys its own GameObject when OnAnimationFinish is invoked.
 */
using UnityEngine;

public class UbhExplosion : UbhMonoBehaviour
{
    void OnAnimationFinish()
    {
        Destroy(gameObject);
    }
}
