/*
 * setEnable starts a half-second TweenScale toward scale 1 whose curve peaks at 7 at 70% of the
 * time and ends at 5, so an object starting at zero scale finishes five times larger.
 */
using UnityEngine;

public class UIScaleAnimationBig : MonoBehaviour
{
    private float startDelay = 0;
    private float duration = 0.5f;
    private Vector3 scaleTo = new Vector3(1, 1, 1);
    private AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0.0F, 0.0F, 0, 1F), new Keyframe(0.7F, 7F, 7, 1F), new Keyframe(1.0F, 5F, 5, 0F));

    private void init()
    {
        TweenScale tweenTarget = TweenScale.Begin(this.gameObject, duration, scaleTo);
        tweenTarget.duration = duration;
        tweenTarget.delay = startDelay;
        tweenTarget.animationCurve = animationCurve;
    }

    public void setEnable()
    {
        this.init();
    }
}
