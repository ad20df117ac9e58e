/*
 * Awake and close collapse the object to zero scale; setEnable tweens it from there to full size
 * over 0.2 seconds.
 */
using UnityEngine;

public class UIScaleAnimation : MonoBehaviour
{
    private float startDelay = 0;
    private float duration = 0.2f;
    private Vector3 scaleTo = new Vector3(1, 1, 1);
    /// <summary>
    /// The factor reaches 1.2 at 70% of the time and ends at 1, so a pop from zero overshoots to
    /// scale 1.2 and then settles at 1.
    /// </summary>
    private AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0.0F, 0.0F, 0, 1F), new Keyframe(0.7F, 1.2F, 1, 1F), new Keyframe(1.0F, 1.0F, 1, 0F));

    void Awake()
    {
        setDisable();
    }

    private void init()
    {
        TweenScale tweenTarget = TweenScale.Begin(this.gameObject, duration, scaleTo);
        tweenTarget.duration = duration;
        tweenTarget.delay = startDelay;
        tweenTarget.animationCurve = animationCurve;
    }

    public void close()
    {
        this.setDisable();
    }
    public void setDisable()
    {
        this.gameObject.transform.localScale = new Vector3(0, 0, 0);
    }
    public void setEnable()
    {
        this.init();
    }
}
